/*
 * Runs a timed door pass for characters entering this trigger. For a tag in Tags, it opens the
 * door through the parent Animator, hides the parent's first child and disables this trigger. It
 * also disables the BoxCollider found in Start if that collider is solid, activates the check
 * objects and next room, and may start a DoubleCheck countdown. Two seconds later shutDoor nudges
 * the character toward that child; three seconds after that it closes the door, restores the
 * colliders and child, and deactivates the previous room. A tag in SimpleDoorTags only opens the
 * door and closes it five seconds later.
 */
using UnityEngine;
using System.Collections;

public class InnerDoorOpenOutside : MonoBehaviour
{

    public GameObject previousRoomItems;
    public GameObject nextRoomItems;
    public GameObject outterDCheck;
    public GameObject innerDCheck;
    public GameObject doubleCheck;
    public string[] Tags;
    public string[] SimpleDoorTags;

    Animator m_Animator;

    BoxCollider boxcollider;

    Transform insideObject;
    

    void Start()
    {
        m_Animator = GetComponentInParent<Animator>();
        // The search begins at the parent, so this object's own trigger collider is never
        // returned; the collider found here is the one that shutDoor re-enables.
        boxcollider = transform.parent.GetComponentInParent<BoxCollider>();
        insideObject = transform.parent.GetChild(0).transform;
    }

    void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (other.gameObject.CompareTag(Tags[i]))
            {
                m_Animator.SetBool("openDoor", true);
                if (insideObject != null)
                {
                    insideObject.gameObject.SetActive(false);
                }

                // Turning this trigger off stops the character from restarting the sequence while
                // it runs; shutDoor turns it back on after five seconds.
                GetComponent<BoxCollider>().enabled = false;
                if (outterDCheck != null)
                {
                    outterDCheck.SetActive(true);
                }
                if (innerDCheck != null)
                {
                    innerDCheck.SetActive(true);
                }
                if (nextRoomItems != null)
                {
                    nextRoomItems.SetActive(true);
                }
                if (nextRoomItems != null && doubleCheck != null)
                {
                    doubleCheck.GetComponent<DoubleCheck>().enabled = true;
                    doubleCheck.GetComponent<DoubleCheck>().StartCountDown();
                }
                // A tag listed twice in Tags matches twice and starts two overlapping shutDoor
                // runs.
                StartCoroutine(shutDoor(other.gameObject));
                if (!boxcollider.isTrigger)
                {
                    boxcollider.enabled = false;
                }
            }
        }
        if (SimpleDoorTags.Length > 0)
        {
            for (int i = 0; i < SimpleDoorTags.Length; i++)
            {
                if (other.gameObject.CompareTag(SimpleDoorTags[i]))
                {
                    m_Animator.SetBool("openDoor", true);
                    StartCoroutine(SimpeDoorShut());
                    if (!boxcollider.isTrigger)
                    {
                        boxcollider.enabled = false;
                    }
                }
            }
        }
    }

    IEnumerator shutDoor (GameObject player)
    {
        yield return new WaitForSeconds(2);
        if (insideObject != null)
        {
            player.transform.position = Vector3.MoveTowards(player.transform.position, insideObject.position, Time.deltaTime * 2);
        }

        yield return new WaitForSeconds(3);
        m_Animator.SetBool("openDoor", false);

        GetComponent<BoxCollider>().enabled = true;

        if (insideObject)
        {
            insideObject.gameObject.SetActive(true);
        }

        boxcollider.enabled = true;
        if (previousRoomItems != null)
        {
            previousRoomItems.SetActive(false);
        }
        
        
    }

    IEnumerator SimpeDoorShut ()
    {
        yield return new WaitForSeconds(5);
        
        m_Animator.SetBool("openDoor", false);
        
    }
}
