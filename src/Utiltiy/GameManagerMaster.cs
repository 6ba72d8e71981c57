using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Utiltiy
{
    /// <summary>
    /// Sits on the GameManager beside PlayerSwitching and an AudioSource. Start runs the tutorial
    /// wait to its end and then the level that LevelState.CurrentLevel names (1 to 10; any other
    /// value starts none). Update opens the fail and level-complete windows and hides the arrow once
    /// it is not needed.
    /// </summary>
    public class GameManagerMaster : MonoBehaviour
    {
        public static GameManagerMaster instance;

        public GameObject m_StartPopUp;
        public GameObject m_Instructions;
        public Text m_InstructionsText;
        public GameObject m_FailWindow;
        public GameObject m_LevelCompleteWindow;

        [HideInInspector]
        public bool isfailed;

        void Awake()
        {
            instance = this;
        }

        IEnumerator Start()
        {
            LevelManager levelManager = LevelManager.instance;
            yield return StartCoroutine(levelManager.TutorialWait());
            System.Action[] levels = { levelManager.LevelOne, levelManager.LevelTwo, levelManager.LevelThree, levelManager.LevelFour, levelManager.LevelFive,
                levelManager.LevelSix, levelManager.LevelSeven, levelManager.LevelEight, levelManager.LevelNine, levelManager.LevelTen };
            if (LevelState.CurrentLevel >= 1 && LevelState.CurrentLevel <= levels.Length)
            {
                levels[LevelState.CurrentLevel - 1]();
            }
        }

        /// <summary>
        /// The tutorial's button: the tutorial is marked seen, and the game goes on as at Start.
        /// </summary>
        public void CloseTutorial()
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            StartCoroutine(Start());
        }

        void Update()
        {
            m_FailWindow.SetActive(isfailed);
            if (LevelState.levelCleared())
            {
                m_LevelCompleteWindow.SetActive(true);
            }
            if (!LevelState.isArrowNeeded() && LevelManager.instance.ManagerArrow != null)
            {
                LevelManager.instance.ManagerArrow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The player camera holds still for half a second while the character is moved.
        /// </summary>
        public void PauseCamMovement()
        {
            GetComponent<PlayerSwitching>().cam.GetComponent<VehicleCamera>().holdTime = 0.5f;
        }

        public void ShowStartPopUp()
        {
            m_StartPopUp.SetActive(true);
        }

        public void setInstructions(string text)
        {
            m_InstructionsText.text = text;
        }

        public void ShowInstructnions()
        {
            m_Instructions.SetActive(true);
        }

        public void HideInstructions()
        {
            m_Instructions.SetActive(false);
        }
    }
}
