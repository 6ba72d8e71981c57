using UnityEngine;

namespace Utiltiy
{
    /// <summary>
    /// What every level start does through LevelManager.instance: the arrow, the instructions and
    /// the level's specifics.
    /// </summary>
    public static class LevelUtility
    {
        /// <summary>
        /// The arrow is the Pointer under the character, shown or hidden even while inactive; it
        /// becomes LevelManager's ManagerArrow.
        /// </summary>
        public static void ArrowToLook(GameObject player, Transform target, bool show)
        {
            Pointer arrow = player.GetComponentInChildren<Pointer>(true);
            LevelManager.instance.ManagerArrow = arrow.transform;
            arrow.point = target;
            arrow.gameObject.SetActive(show);
        }

        public static void PlayerArrowToLook(Transform target, bool show)
        {
            ArrowToLook(LevelManager.instance.m_Player, target, show);
        }

        /// <summary>
        /// With popUp, the text also opens the start pop-up.
        /// </summary>
        public static void setInstructions(string text, bool popUp)
        {
            LevelManager.instance.m_InsText.text = text;
            if (popUp)
            {
                LevelManager.instance.m_StartText.text = text;
                GameManagerMaster.instance.ShowStartPopUp();
            }
        }

        public static void setCurrentLevelSpecifitcs(GameObject specifics, bool active)
        {
            LevelManager.instance.CLevelSpecifics = specifics;
            specifics.SetActive(active);
        }
    }
}
