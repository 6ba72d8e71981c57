/*
 * Turns a trigger volume into a level step. In LEVEL_END mode, a collider matched by tag or layer
 * has its Rigidbody frozen, the particles disabled and the arrow cleared, and then Success is
 * called on the LevelManager above this object. In LEVEL_MANAGER mode, a tagged collider is
 * frozen, optionally snapped to this object's first child, and passed to one lbehaviours method
 * chosen by methodCall. Other colliders can show a corrective instruction. Any collider leaving
 * hides the instruction panel.
 */
using UnityEngine;
using Utiltiy;

public class TransistionIntoState : MonoBehaviour
{
    public string m_Tag = "Player";
    
    /// <summary>
    /// Layer index matched in LAYER detection; it is separate from LevelManager.PLAYER, which is
    /// 10.
    /// </summary>
    private int PLAYER = 8;

    public enum DetectionBase
    {
        TAG, LAYER
    }

    /// <summary>
    /// Read only in LEVEL_END mode; LEVEL_MANAGER mode always matches by tag.
    /// </summary>
    public DetectionBase detectionBase;
    
    public enum CallType
    {
        LEVEL_END, LEVEL_MANAGER
    }

    public enum MethodCall
    {
        TRIGGER, PLAYER_ONE_TRIGGER, PLAYER_TWO_TRIGGER, PLAYER_THREE_TRIGGER, PLAYER_FOUR_TRIGGER, GENERIC_TRIGGER, GENERIC_2_TRIGGER
    }

    public CallType callType;
    public MethodCall methodCall;

    public GameObject particles;
    /// <summary>
    /// When set, the entering object is moved to this object's first child pose, so that child must
    /// exist.
    /// </summary>
    public bool RequirePosition;
    /// <summary>
    /// Used only in LEVEL_MANAGER mode, for colliders that lack m_Tag.
    /// </summary>
    public bool showDoingWrongInfo;
    [Multiline]
    public string instructionsText;

    private void OnTriggerEnter(Collider other)
    {
        if(callType.Equals(CallType.LEVEL_END))
        {
            if(detectionBase.Equals(DetectionBase.TAG))
            {
                
                if (other.gameObject.CompareTag(m_Tag))
                {
                    if (particles != null)
                    {
                        particles.SetActive(false);
                    }
                    // If the collider's own object has no Rigidbody, the search moves upward
                    // through its parents. FreezeAll stops all movement and rotation, so the
                    // player stays put while successWait runs.
                    if (other.gameObject.GetComponent<Rigidbody>() != null)
                    {
                        other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    else
                    {
                        other.gameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    LevelState.ArrowNotNeeded();
                    // Found through the hierarchy rather than LevelManager.instance, so this
                    // volume must sit under a LevelManager.
                    gameObject.GetComponentInParent<LevelManager>().Success();
                }
            }
            else if(detectionBase.Equals(DetectionBase.LAYER))
            {
                if (other.gameObject.layer == PLAYER)
                {
                    if (particles != null)
                    {
                        particles.SetActive(false);
                    }
                    // The layer branch reads the Rigidbody from the collider's own object only,
                    // with no parent lookup.
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    LevelState.ArrowNotNeeded();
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
                LevelState.ArrowNotNeeded();


                // There is no parent lookup here, so a tagged collider without its own Rigidbody
                // is left unfrozen before the dispatch.
                if (other.gameObject.GetComponent<Rigidbody>() != null)
                {
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                }
                // Each case optionally snaps the object to the first child and then calls exactly
                // one LevelBehaviours method; the cases differ only in that method.
                switch (methodCall)
                {
                    case MethodCall.TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.Triggered();
                        break;

                    case MethodCall.PLAYER_ONE_TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.PlayerOneTrigger();
                        break;

                    case MethodCall.PLAYER_TWO_TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.PlayerTwoTrigger();
                        break;

                    case MethodCall.PLAYER_THREE_TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.PlayerThreeTrigger();
                        break;

                    case MethodCall.PLAYER_FOUR_TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.PlayerFourTrigger();
                        break;
                    case MethodCall.GENERIC_TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.GenericTrigger();
                        break;
                    case MethodCall.GENERIC_2_TRIGGER:
                        if (RequirePosition)
                        {
                            other.gameObject.transform.SetPositionAndRotation(transform.GetChild(0).transform.position, transform.GetChild(0).transform.rotation);
                        }
                        LevelManager.instance.lbehaviours.Generic2Trigger();
                        break;

                }

            }
            else if(showDoingWrongInfo)
            {
                // Reached when a collider without m_Tag enters; the scene is searched for
                // GameManagerMaster on every such entry.
                var gameManagerMaster = FindObjectOfType<GameManagerMaster>();
                gameManagerMaster.setInstructions(instructionsText);
                gameManagerMaster.ShowInstructnions();
            }
        }
    }

    /// <summary>
    /// Runs for every collider that leaves, in either mode and whether or not it matched, and
    /// searches the scene each time.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        var gameManagerMaster = FindObjectOfType<GameManagerMaster>();
        gameManagerMaster.HideInstructions();
    }
}
