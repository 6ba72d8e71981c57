/*
 * Gives a tagged character a job when it enters this trigger. The character's PlayerController is
 * held as an IPlayerMovementListener and receives the data for the job that jobtype selects:
 * picking up, placing, throwing particles, switching an item's state or playing an animation. It
 * also receives nextState when one is set, and the pickup button is shown; leaving the trigger
 * hides the button. This object's first child marks the position the job uses, and for placing
 * also the rotation.
 */
using UnityEngine.UI;
using UnityEngine;

public class pickItemAI : MonoBehaviour { 
    
    public GameObject item;
    public GameObject m_Particles;

    public GameObject nextState;

    [Header ("Job Requires Next State")]
    public bool isNextState = true;

    /// <summary>
    /// The inspector limits this to 1 or 2; every job except PLAY_ANIMATION passes it to the
    /// listener.
    /// </summary>
    [Range(1, 2)]
    public int m_Animation = 1;

    /// <summary>
    /// Also limited to 1 or 2; it is sent only through NeedCarry, which only the pickup and place
    /// jobs call.
    /// </summary>
    [Range (1 , 2)]
    public int m_CarryAnimations = 1;

    public Button pickup;

    public string[] Tags;

    [Header ("Play Other Animation with carry")]
    public bool m_PlayOtherAnim = true;

    public enum JOBTYPE
        {
        PICKUP_ITEM,
        PLACE_ITEM,
        THROW_PARTICLES,
        SWITCH_ITEM_STATE,
        PLAY_ANIMATION
        }

    public JOBTYPE jobtype;

    public bool m_CarryAnimation;
    public bool requirePosition;

    /// <summary>
    /// Set again on each matching entry and used only inside that call; holding a PlayerController
    /// here requires that it implements this interface.
    /// </summary>
    IPlayerMovementListener listener;
    
    

    void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (other.gameObject.CompareTag(Tags[i]))
            {
                if (jobtype.Equals(JOBTYPE.PICKUP_ITEM))
                {
                    // A tagged character must carry a PlayerController; with none, listener is
                    // null and the first call on it throws.
                    listener = other.gameObject.GetComponent<PlayerController>();
                    listener.NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                    listener.ItemToPickUp(item, m_Animation, m_Particles);

                    // The UnityEngine.Object bool conversion makes this false when nextState is
                    // unassigned or destroyed, so NextState is skipped.
                    if (nextState)
                    {
                        listener.NextState(nextState, this.gameObject);
                    }

                    if (requirePosition)
                    {
                        // A child is needed here only when requirePosition is set, while the
                        // place, particle and switch jobs read child 0 every time.
                        var pickUpPosition = this.gameObject.transform.GetChild(0).gameObject.transform.position;
                        listener.PlayerPosition(pickUpPosition);
                    }
                    pickup.gameObject.SetActive(true);
                }else if (jobtype.Equals(JOBTYPE.PLACE_ITEM))
                {
                    listener = other.gameObject.GetComponent<PlayerController>();
                    var placePosition = this.gameObject.transform.GetChild(0).gameObject.transform.position;
                    var placeRotation = this.gameObject.transform.GetChild(0).gameObject.transform.rotation;
                    listener.NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                    listener.PlaceItem(item, placePosition, m_Animation, placeRotation, m_Particles);

                    if (nextState)
                    {
                        listener.NextState(nextState, this.gameObject);
                    }
                    pickup.gameObject.SetActive(true);
                }else if (jobtype.Equals(JOBTYPE.THROW_PARTICLES))
                {
                    listener = other.gameObject.GetComponent<PlayerController>();
                    var ParticlesPosition = this.gameObject.transform.GetChild(0).gameObject.transform.position;
                    listener.ThrowParticles(this.gameObject, ParticlesPosition, m_Animation, m_Particles);

                    if (nextState)
                    {
                        listener.NextState(nextState, this.gameObject);
                    }
                    pickup.gameObject.SetActive(true);
                }else if (jobtype.Equals(JOBTYPE.SWITCH_ITEM_STATE))
                {
                    listener = other.gameObject.GetComponent<PlayerController>();
                    var itemPosition = this.gameObject.transform.GetChild(0).gameObject.transform.position;
                    listener.ItemStateChange(item, m_Animation, m_Particles);

                    if (nextState)
                    {
                        listener.NextState(nextState, this.gameObject);
                    }
                    pickup.gameObject.SetActive(true);
                }else if (jobtype.Equals (JOBTYPE.PLAY_ANIMATION))
                {
                    listener = other.gameObject.GetComponent<PlayerController>();
                    listener.PlayAnimation();
                    // Unlike the other jobs, this one shows the button before NextState is sent.
                    pickup.gameObject.SetActive(true);

                    if (nextState)
                    {
                        listener.NextState(nextState, this.gameObject);
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (other.gameObject.CompareTag(Tags[i]))
            {
                // Any tagged collider leaving hides the button, even if another tagged character
                // is still inside.
                pickup.gameObject.SetActive(false);
            }
        }
    }
}
