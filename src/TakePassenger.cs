/*
 * When the player car enters this trigger, it fades out a black panel, swaps the helper model for
 * the optional male object, turns off its own collider and particles, shows the end position and
 * points LevelState.pointer at it, then deactivates itself. Any other object on the player layer
 * gets a hint on the start canvas instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TakePassenger : MonoBehaviour
{
    public GameObject particles, helpingMale, endPosition, startCanvas, BlackPanel;
    public Text startText;
    public Image blackScreen;
    public GameObject male;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "PlayerCar")
        {
            BlackPanel.SetActive(true);
            // The coroutine runs on blackScreen instead of this component because this object is
            // deactivated below, and Unity stops coroutines owned by an inactive object.
            blackScreen.StartCoroutine(fadeOut());
            helpingMale.SetActive(false);
            // male is optional; when it is null, this step is skipped.
            if(male!=null)
            {

                male.SetActive(true);
            }
            particles.SetActive(false);
            GetComponent<BoxCollider>().enabled = false;
            endPosition.SetActive(true);
            Utiltiy.LevelState.pointer = endPosition.transform.position;
            this.gameObject.SetActive(false);
        }
        else if (other.gameObject.layer == LevelManager.PLAYER)
        {
            // Any other object on the player layer gets a hint instead of the pickup.
            startText.text = "Come with a bike or Car";
            startCanvas.SetActive(true);
        }
    }

    System.Collections.IEnumerator fadeOut()
    {
        // Fades alpha to zero over two seconds, then waits the same two seconds before hiding the
        // panel, so the fade finishes first.
        blackScreen.CrossFadeAlpha(0, 2f, false);
        yield return new WaitForSeconds(2);
        BlackPanel.SetActive(false);
    }
}
