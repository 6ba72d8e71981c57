/*
 * Keeps RoomItems active while tagged characters are nearby: SwitchOffRoom schedules the room to
 * be hidden, and a tagged character entering this trigger cancels that pending coroutine, held in
 * disableRoutine, and shows the room again.
 */
using UnityEngine;
using System.Collections;

public class OutterDoubleCheck : MonoBehaviour
{

    bool count;

    public GameObject RoomItems;

    bool PlayerEntered;

    public string[] Tags;

    public float time = 10;

    Coroutine disableRoutine;
    
    public void SwitchOffRoom()
    {
        
            // Hides the room after 6 s unless a tagged character enters first; a second call
            // starts the 6 s again.
            if (disableRoutine != null)
            {
                StopCoroutine(disableRoutine);
            }
            disableRoutine = StartCoroutine(DisableAllItems());   
    }

    IEnumerator DisableAllItems ()
    {
        yield return new WaitForSeconds(6);
        RoomItems.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (other.gameObject.CompareTag(Tags[i]))
            {
                if (disableRoutine != null)
                {
                    StopCoroutine(disableRoutine);
                    // Clearing the handle after stopping it means a later SwitchOffRoom call finds
                    // nothing to stop.
                    disableRoutine = null;
                }
                if (RoomItems.activeInHierarchy == false)
                {
                    RoomItems.SetActive(true);

                }
            }
        }
    }
}
