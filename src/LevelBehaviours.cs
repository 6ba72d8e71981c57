using UnityEngine;

/// <summary>
/// LevelManager's story hooks, called by the LEVEL_MANAGER zones: each player hook puts the current
/// character at the pose LevelManager keeps and opens the dialog, whose closing succeeds the level.
/// </summary>
[System.Serializable]
public class LevelBehaviours : ILevelTriggers
{
    public GameObject m_Theif;
    public GameObject m_Theif2;
    public GameObject m_Guard2;
    [HideInInspector]
    public CutSceneManager cutSceneManager;

    public void ShowOnMiniMap(GameObject g)
    {
        g.GetComponent<MapMarker>().isActive = true;
    }

    public void HideFromMiniMap(GameObject g)
    {
        g.GetComponent<MapMarker>().isActive = false;
    }

    /// <summary>
    /// The thief that is active, the first or the second, starts running.
    /// </summary>
    public void PlayerOneTrigger2()
    {
        GameObject theif = m_Theif.activeInHierarchy ? m_Theif : m_Theif2;
        theif.GetComponent<HumanAIMovement>().Run();
    }

    public void Triggered()
    {
        TriggerSuccess();
    }

    public void PlayerOneTrigger()
    {
        OpenDialog();
    }

    public void PlayerTwoTrigger()
    {
        OpenDialog();
    }

    public void PlayerThreeTrigger()
    {
        OpenDialog();
    }

    public void PlayerFourTrigger()
    {
        OpenDialog();
    }

    public void GenericTrigger()
    {
        OpenDialog();
    }

    public void Generic2Trigger()
    {
        OpenDialog();
    }

    void OpenDialog()
    {
        PlayerPosNRot(LevelManager.instance.m_PPosition, LevelManager.instance.m_PRotation);
        cutSceneManager.m_Dialog.SetActive(true);
    }

    public void DialogClosed()
    {
        cutSceneManager.m_Dialog.SetActive(false);
        TriggerSuccess();
    }

    public void TriggerSuccess()
    {
        LevelManager.instance.Success();
    }

    public void PlayerPosNRot(Vector3 Pos, Quaternion Rot)
    {
        LevelManager.instance.m_Player.transform.SetPositionAndRotation(Pos, Rot);
    }
}
