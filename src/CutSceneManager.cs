using UnityEngine;

/// <summary>
/// Sits beside LevelManager and holds the level's dialog, which LevelBehaviours opens and closes.
/// </summary>
public class CutSceneManager : MonoBehaviour
{
    public GameObject m_Dialog;
}
