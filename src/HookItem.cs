/*
 * Attaches the player to an item and lets them move with it. ItemAvailableToHook records the item,
 * the two hand grips and a player pose. HookIt then snaps the player to that pose, parents the
 * item to the hooking point, enlarges the character controller and lowers joystick speed.
 * UnHookItem detaches the item and restores the collider shape saved in Start. While hooked,
 * OnAnimatorIK pins both hands to the grips. ItemAvailableToHook must run before HookIt or
 * PlaceItem, since both use the item it stores.
 */
using UnityEngine;
using UnityEngine.AI;
using Utiltiy;

public class HookItem : MonoBehaviour
{
    public GameObject m_HookingPoint;
    public GameObject m_HookButton;
    public GameObject m_UnHookButton;
    GameObject m_Item;
    GameObject m_Particles;
    Transform m_LeftHPosition;
    Transform m_RightHPosition;
    Transform m_HookPosition;
    Animator m_Animator;
    /// <summary>
    /// True while an item is hooked; OnAnimatorIK and CheckAndLeave read it.
    /// </summary>
    bool isAvail;

    /// <summary>
    /// Index 0 is the unhooked controller shape, copied from the capsule collider in Start; index 1
    /// is the fixed, larger shape used while hooked.
    /// </summary>
    public CharacterControllerDataHolder[] characterData = new CharacterControllerDataHolder[2];

    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();
        characterData[0].center = gameObject.GetComponent<CapsuleCollider>().center;
        characterData[0].radius = gameObject.GetComponent<CapsuleCollider>().radius;
        characterData[0].height = gameObject.GetComponent<CapsuleCollider>().height;

        characterData[1].center = new Vector3(0f, 1.64f, 1.21f);
        characterData[1].radius = 1f;
        characterData[1].height = 3.07f;

    }

    public void HookIt()
    {
        m_HookButton.SetActive(false);
        showUnHookButton();
        isAvail = true;
        // The particle object is optional, so it is hidden only when ItemAvailableToHook was given
        // one.
        if (m_Particles != null)
        {
            m_Particles.SetActive(false);
        }
        gameObject.GetComponent<CharacterController>().center = characterData[1].center;
        gameObject.GetComponent<CharacterController>().radius = characterData[1].radius;
        gameObject.GetComponent<CharacterController>().height = characterData[1].height;
        // Snaps to the stored pose so the hands start at the grip transforms.
        transform.SetPositionAndRotation(m_HookPosition.position, m_HookPosition.rotation);
        // Parenting makes the item follow the player until UnHookItem clears the parent.
        m_Item.transform.SetParent(m_HookingPoint.transform);
        // Half the unhooked speed of 80 that UnHookItem sets back.
        gameObject.GetComponent<JoystickEvent>().stick.speed.x = 40;
        GameManagerMaster.instance.PauseCamMovement();
    }
    public void PlaceItem(Transform item)
    {
        // The stored item must carry a TrollyController.
        m_Item.GetComponent<TrollyController>().PlaceItem(item); 
    }
    public void ItemAvailableToHook(GameObject item, Transform leftHand, Transform rightHand, Transform playerTransform, GameObject particle = null)
    {
        m_Item = item;
        m_LeftHPosition = leftHand;
        m_RightHPosition = rightHand;
        m_HookPosition = playerTransform;
        m_Particles = particle;
    }
    public void UnHookItem()
    {
        m_Item.transform.parent = null;
        isAvail = false;
        m_UnHookButton.SetActive(false);
        gameObject.GetComponent<CharacterController>().center = characterData[0].center;
        gameObject.GetComponent<CharacterController>().radius = characterData[0].radius;
        gameObject.GetComponent<CharacterController>().height = characterData[0].height;
        gameObject.GetComponent<JoystickEvent>().stick.speed.x = 80;
        GameManagerMaster.instance.PauseCamMovement();
    }

    /// <summary>
    /// Unhooks only when an item is hooked, so callers need not check the state first.
    /// </summary>
    public void CheckAndLeave()
    {
        if (isAvail)
        {
            UnHookItem();
        }
    }

    public void showHookButton()
    {
        m_HookButton.SetActive(true);
    }
    public void showUnHookButton()
    {
        m_UnHookButton.SetActive(true);
    }
    public void hideHookButton()
    {
        m_HookButton.SetActive(false);
    }
    public void hideUnHookButton()
    {
        m_UnHookButton.SetActive(false);
    }
    


    /// <summary>
    /// Full IK weight pins both hands to the grip transforms; zero weight returns the hands to the
    /// animation.
    /// </summary>
    void OnAnimatorIK()
    {
        if (isAvail)
        {
            m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
            m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
            m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_LeftHPosition.position);
            m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_LeftHPosition.rotation);
            m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
            m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHPosition.position);
            m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_RightHPosition.rotation);
        }
        else
        {
            m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
            m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
            m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
            m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
        }

    }

   
}
