/*
 * Holds one pending zone job per character and carries it out when the pick-up or shovel button is
 * pressed. A zone first calls one job setter (ItemToPickUp, PlaceItem, DropItem, ThrowParticles,
 * ItemStateChange or PlayAnimation), which goes through SetJob and clears any older stage and
 * stand point. PlayerPosition and NextState must therefore come after that setter to survive.
 * DoJob then moves the character, animates it, performs the job, switches the stage and clears the
 * job, glow, stage and stand point, but keeps NeedCarry's settings.
 */
using UnityEngine;

/// <summary>
/// Each character's IPlayerMovementListener. An item zone hands it one job with its settings, and
/// PickUpItem (the pickup button) does it: the character moves to the given point first, the
/// zone's glow is hidden after, and then the next stage is switched on and the zone off.
/// </summary>
public class PlayerController : MonoBehaviour, IPlayerMovementListener
{
    public Transform m_CarryPoint;
    [HideInInspector]
    public bool b_PickedUp;

    /// <summary>
    /// Null means no job is pending; a press then runs only DoJob's cleanup.
    /// </summary>
    PickItem.JOBTYPE? m_Job;
    GameObject m_Item;
    GameObject m_StateParticles;
    Vector3 m_Position;
    Quaternion m_Rotation;
    int m_Animation;
    /// <summary>
    /// Neither SetJob nor DoJob resets these three, so a NeedCarry call stays in force for later
    /// jobs until it is called again.
    /// </summary>
    bool m_Carry;
    bool m_OtherAnim;
    int m_CarryAnim;
    bool m_HasPlayerPosition;
    Vector3 m_PlayerPosition;
    GameObject m_NextState;
    GameObject m_PreState;

    public void ItemToPickUp(GameObject item, int Animation, GameObject stateParticles = null)
    {
        SetJob(PickItem.JOBTYPE.PICKUP_ITEM, item, Animation, stateParticles);
    }

    /// <summary>
    /// Call after the job setter, because SetJob clears this flag.
    /// </summary>
    public void PlayerPosition(Vector3 position)
    {
        m_HasPlayerPosition = true;
        m_PlayerPosition = position;
    }

    public void PlaceItem(GameObject item, Vector3 position, int Animation, Quaternion rotation, GameObject stateParticles = null)
    {
        SetJob(PickItem.JOBTYPE.PLACE_ITEM, item, Animation, stateParticles);
        m_Position = position;
        m_Rotation = rotation;
    }

    public void DropItem(GameObject item, Vector3 position, int Animation, Quaternion rotation, GameObject stateParticles = null)
    {
        SetJob(PickItem.JOBTYPE.DROP_ITEM, item, Animation, stateParticles);
        m_Position = position;
        m_Rotation = rotation;
    }

    /// <summary>
    /// The copy of stateParticles appears at position, under parent.
    /// </summary>
    public void ThrowParticles(GameObject parent, Vector3 position, int Animation, GameObject stateParticles = null)
    {
        // Here the item slot holds the parent that the particle copy goes under.
        SetJob(PickItem.JOBTYPE.THROW_PARTICLES, parent, Animation, stateParticles);
        m_Position = position;
    }

    public void NeedCarry(bool carry, bool other, int carryAnim)
    {
        m_Carry = carry;
        m_OtherAnim = other;
        m_CarryAnim = carryAnim;
    }

    public void ItemStateChange(GameObject item, int Animation, GameObject stateParticles = null)
    {
        SetJob(PickItem.JOBTYPE.SWITCH_ITEM_STATE, item, Animation, stateParticles);
    }

    public void PlayAnimation()
    {
        // There is no item and the animation is 1; DoJob sets the animation, and with no case for
        // this job it does nothing else.
        SetJob(PickItem.JOBTYPE.PLAY_ANIMATION, null, 1, null);
    }

    public void NextState(GameObject nxtState, GameObject preState)
    {
        m_NextState = nxtState;
        m_PreState = preState;
    }

    public void PickUpItem()
    {
        // Plays the animation the job was handed, where UseShovel always plays 3.
        DoJob(m_Animation);
    }

    /// <summary>
    /// The same as PickUpItem with animation 3, the shovel.
    /// </summary>
    public void UseShovel()
    {
        DoJob(3);
    }

    /// <summary>
    /// Each zone hands the job first, so a new job drops the stage and position of an older one.
    /// </summary>
    void SetJob(PickItem.JOBTYPE job, GameObject item, int animation, GameObject stateParticles)
    {
        m_Job = job;
        m_Item = item;
        m_Animation = animation;
        m_StateParticles = stateParticles;
        m_NextState = null;
        m_HasPlayerPosition = false;
    }

    void DoJob(int animation)
    {
        // Example: ItemToPickUp(juice, 2, glow), PlayerPosition(p) and NextState(stage, zone),
        // then a press, move the character to p, set Animation to 2, collect and hook the juice,
        // hide the glow, show the stage and hide the zone.
        if (m_Job != null)
        {
            if (m_HasPlayerPosition)
            {
                transform.position = m_PlayerPosition;
            }
            Animator animator = GetComponent<Animator>();
            // Carry off sets only Animation; carry on sets carry, and sets Animation as well only
            // when other was given.
            if (m_Carry)
            {
                animator.SetInteger("carry", m_CarryAnim);
            }
            if (!m_Carry || m_OtherAnim)
            {
                animator.SetInteger("Animation", animation);
            }
            switch (m_Job)
            {
                case PickItem.JOBTYPE.PICKUP_ITEM:
                    PlayerCollection.ItemCollected.Add(m_Item);
                    if (m_Carry)
                    {
                        m_Item.transform.SetParent(m_CarryPoint);
                        m_Item.transform.SetPositionAndRotation(m_CarryPoint.position, m_CarryPoint.rotation);
                        b_PickedUp = true;
                    }
                    else
                    {
                        // Without carry, the item goes to this character's HookItem instead of the
                        // hand.
                        GetComponent<HookItem>().PlaceItem(m_Item.transform);
                    }
                    break;
                case PickItem.JOBTYPE.PLACE_ITEM:
                case PickItem.JOBTYPE.DROP_ITEM:
                    m_Item.transform.SetParent(null);
                    m_Item.transform.SetPositionAndRotation(m_Position, m_Rotation);
                    b_PickedUp = false;
                    // Dropping differs from placing only in hiding the item once it is put down.
                    if (m_Job == PickItem.JOBTYPE.DROP_ITEM)
                    {
                        m_Item.SetActive(false);
                    }
                    break;
                case PickItem.JOBTYPE.THROW_PARTICLES:
                    // A copy of the glow is made at the stored position under the given parent;
                    // the original glow is then hidden below.
                    Instantiate(m_StateParticles, m_Position, Quaternion.identity).transform.SetParent(m_Item.transform);
                    break;
                case PickItem.JOBTYPE.SWITCH_ITEM_STATE:
                    m_Item.SetActive(!m_Item.activeSelf);
                    break;
            }
        }
        // These run even when no job is pending, so a NextState call alone still switches the
        // stages on a press.
        if (m_StateParticles != null)
        {
            m_StateParticles.SetActive(false);
        }
        if (m_NextState != null)
        {
            m_NextState.SetActive(true);
            // m_PreState must be set together with m_NextState, or this call throws.
            m_PreState.SetActive(false);
        }
        // After this clearing, a second press with no new job does nothing.
        m_Job = null;
        m_StateParticles = null;
        m_NextState = null;
        m_HasPlayerPosition = false;
    }
}
