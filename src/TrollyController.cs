/*
 * Lets a player hook onto this trolley and keeps copies of items placed in it. When a collider
 * with a listed tag enters and its PlayerController reports nothing picked up, this object, the
 * hand and player anchors and the particles are handed to its HookItem, and the hook button is
 * shown; leaving hides the button. PlaceItem clones an item into m_Items and hides the original.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrollyController : MonoBehaviour
{
    public string[] playerTags;
    public Transform LeftHand;
    public Transform RightHand;
    public Transform m_PlayerPosition;
    public Transform m_Items;
    public GameObject m_Particles;

    public List<Transform> CartItems;

    float offset;

    /// <summary>
    /// The clone loses any Rigidbody, is parented under m_Items at the original's position and
    /// added to CartItems, while the original is deactivated; offset grows by one on each call.
    /// </summary>
    public void PlaceItem(Transform item)
    {
        Transform clone = Instantiate(item);
        clone.position = new Vector3(clone.position.x + offset, clone.position.y, item.position.z + offset);
        offset++;
        clone.gameObject.SetActive(false);
        if(clone.GetComponent<Rigidbody>()!=null)
        {
            Destroy(clone.GetComponent<Rigidbody>());
        }
        item.gameObject.SetActive(false);
        clone.SetParent(m_Items);
        clone.position = item.position;
        clone.gameObject.SetActive(true);
        CartItems.Add(clone);
    }

    private void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < playerTags.Length; i++)
        {
            // Colliders with a matching tag must carry both PlayerController and HookItem
            // components.
            if (other.gameObject.CompareTag(playerTags[i]) && !other.gameObject.GetComponent<PlayerController>().b_PickedUp)
            {
                other.gameObject.GetComponent<HookItem>().ItemAvailableToHook(gameObject, LeftHand, RightHand, m_PlayerPosition, m_Particles);
                other.gameObject.GetComponent<HookItem>().showHookButton();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        for (int i = 0; i < playerTags.Length; i++)
        {
            if (other.gameObject.CompareTag(playerTags[i]))
            {
                other.gameObject.GetComponent<HookItem>().hideHookButton();
            }
        }
    }
}
