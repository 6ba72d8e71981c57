/*
 * Trigger volume that either ends the level or forwards a named trigger event, depending on
 * callType. In LEVEL_END mode, a collider that matches m_Tag or layer PLAYER has its Rigidbody
 * frozen, the guide arrow is switched off in LevelState, and Success is called on the LevelManager
 * found among this object's parents. In LEVEL_MANAGER mode, a tag match freezes the collider's own
 * Rigidbody, may move the player to the first child's pose, and calls one method on
 * LevelManager.instance.lbehaviours chosen by methodCall. A collider that does not match can show
 * instruction text, and leaving the trigger always hides the instructions.
 */
using UnityEngine;
using UnityEngine.UI;


public class TriggerLevelEnd : MonoBehaviour
{
    /// <summary>
    /// TAG or LAYER; read only in LEVEL_END mode, because LEVEL_MANAGER mode always matches by tag.
    /// </summary>
    public DetectionBase detectionBase;
    public CallType callType;
    public MethodCall methodCall;
    public GameObject particles;
    /// <summary>
    /// When true, this object needs at least one child, whose position and rotation go to
    /// LevelManager.instance.PlayerPosNRot before the event fires.
    /// </summary>
    public bool RequirePosition;

    /// <summary>
    /// Used only in LEVEL_MANAGER mode, for colliders that lack m_Tag; instructionsText is the text
    /// shown then.
    /// </summary>
    public bool showDoingWrongInfo;
    [Multiline]
    public string instructionsText;

    /// <summary>
    /// Layer index compared with other.gameObject.layer in LAYER detection; as a private field it
    /// is not shown in the Inspector.
    /// </summary>
    int PLAYER = 8;
    public string m_Tag="Player";

    private void Awake()
    {

       
    }

   
    private void OnTriggerEnter(Collider other)
    {
        if (callType.Equals(CallType.LEVEL_END))
        {
            if (detectionBase.Equals(DetectionBase.TAG))
            {
                if (other.gameObject.CompareTag(m_Tag))
                {
                    if (particles != null)
                    {
                        particles.SetActive(false);
                    }

                    // Freezes the collider's own Rigidbody if it has one, otherwise the nearest
                    // Rigidbody up its parent chain, so a child collider on the player still stops
                    // the whole body; with neither, freezing is skipped.
                    if (other.gameObject.GetComponent<Rigidbody>() != null)
                    {
                        other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    else if (other.gameObject.GetComponentInParent<Rigidbody>() != null)
                    {
                        other.gameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }

                    Utiltiy.LevelState.ArrowNotNeeded();
                    // Success Call
                    gameObject.GetComponentInParent<LevelManager>().Success();
                }

            }
            else if (detectionBase.Equals(DetectionBase.LAYER))
            {
                // Unlike the tag branch, this expects a Rigidbody directly on the collider's
                // object and does not search its parents.
                if (other.gameObject.layer == PLAYER)
                {
                    if (particles != null)
                    {
                        particles.SetActive(false);
                    }
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    Utiltiy.LevelState.ArrowNotNeeded();
                    gameObject.GetComponentInParent<LevelManager>().Success();
                }
            }
        }
        else if(callType.Equals(CallType.LEVEL_MANAGER))
        {
            if (other.gameObject.CompareTag(m_Tag))
            {
                if (particles != null)
                {
                    particles.SetActive(false);
                }
                Utiltiy.LevelState.ArrowNotNeeded();

                // Only a Rigidbody on the collider's own object is frozen here, and the arrow is
                // cleared before the event whatever methodCall is.
                if (other.gameObject.GetComponent<Rigidbody>() != null)
                {
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                }

                // Every case has the same shape: an optional reposition, then the lbehaviours
                // method named after the enum value, so PLAYER_TWO_TRIGGER calls PlayerTwoTrigger.
                switch (methodCall)
                {
                    case MethodCall.TRIGGER:
                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.Triggered();
                        break;

                    case MethodCall.PLAYER_ONE_TRIGGER:
                        
                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.PlayerOneTrigger();
                        break;
                    case MethodCall.PLAYER_TWO_TRIGGER:
                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.PlayerTwoTrigger();
                        break;
                    case MethodCall.PLAYER_THREE_TRIGGER:
                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }

                        LevelManager.instance.lbehaviours.PlayerThreeTrigger();
                        break;
                    case MethodCall.PLAYER_FOUR_TRIGGER:
                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }

                        LevelManager.instance.lbehaviours.PlayerFourTrigger();
                        break;

                    case MethodCall.GENERIC_TRIGGER:

                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.GenericTrigger();
                        break;

                    case MethodCall.GENERIC_2_TRIGGER:

                        if (RequirePosition)
                        {
                            LevelManager.instance.PlayerPosNRot(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.Generic2Trigger();
                        break;
                }
            }
            else
            {
                // FindObjectOfType searches the scene each time this runs; the text is set before
                // the instructions are shown.
                if (showDoingWrongInfo)
                {
                    Utiltiy.GameManagerMaster gameManagerMaster = FindObjectOfType<Utiltiy.GameManagerMaster>();
                    gameManagerMaster.setInstructions(instructionsText);
                    gameManagerMaster.ShowInstructnions();
                }
            }
        }
        
    }
    /// <summary>
    /// Runs for every collider that leaves, matching or not, and looks up GameManagerMaster again
    /// on each exit.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        Utiltiy.GameManagerMaster gameManagerMaster = FindObjectOfType<Utiltiy.GameManagerMaster>();
        gameManagerMaster.HideInstructions();
    }

    /// <summary>
    /// How LEVEL_END mode recognises the player: by m_Tag or by layer PLAYER.
    /// </summary>
    public enum DetectionBase
    {
        TAG,
        LAYER
    }

    /// <summary>
    /// Chooses between ending the level directly and forwarding an event through
    /// LevelManager.instance.
    /// </summary>
    public enum CallType
    {
        LEVEL_END,
        LEVEL_MANAGER
    }

    /// <summary>
    /// Picks which lbehaviours method LEVEL_MANAGER mode calls; each value maps to exactly one
    /// method.
    /// </summary>
    public enum MethodCall
	{
        TRIGGER,
        PLAYER_ONE_TRIGGER,
        PLAYER_TWO_TRIGGER,
        PLAYER_THREE_TRIGGER,
        PLAYER_FOUR_TRIGGER,
        GENERIC_TRIGGER,
        GENERIC_2_TRIGGER
    }
}
