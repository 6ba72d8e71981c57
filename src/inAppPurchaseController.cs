/*
 * Shows the choice selected by gameplay.count and hides the other two. It also points the player
 * camera's VehicleCamera at that choice and enables its button set, and getCurrentChoice returns
 * the selection. This runs in Awake, so it happens before any Start method runs.
 */
using Utiltiy;
using UnityEngine;

public class inAppPurchaseController : MonoBehaviour
{
    public GameObject FirstChoice, SecondChoice, ThirdChoice;
    public GameObject PlayerCam;
    public GameObject buttonsForFC,buttonsForSC,buttonsForTC;
    GameObject CurrentChoice;

    private void Awake()
    {
        if (gameplay.count == 0)
        {
            FirstChoice.SetActive(true);
            CurrentChoice = FirstChoice;
            SecondChoice.SetActive(false);
            ThirdChoice.SetActive(false);
            PlayerCam.GetComponent<VehicleCamera>().target = FirstChoice.transform;
            buttonsForFC.SetActive(true);
        } else if (gameplay.count == 1)
        {
            SecondChoice.SetActive(true);
            CurrentChoice = SecondChoice;
            FirstChoice.SetActive(false);
            ThirdChoice.SetActive(false);
            PlayerCam.GetComponent<VehicleCamera>().target = SecondChoice.transform;
            buttonsForSC.SetActive(true);
        } else if (gameplay.count == 2)
        {
            ThirdChoice.SetActive(true);
            CurrentChoice = ThirdChoice;
            FirstChoice.SetActive(false);
            SecondChoice.SetActive(false);
            PlayerCam.GetComponent<VehicleCamera>().target = ThirdChoice.transform;
            buttonsForTC.SetActive(true);
        } else
        {
            // An out-of-range count falls back to showing the first choice and its buttons, but
            // leaves CurrentChoice null and the camera target unchanged.
            FirstChoice.SetActive(true);
            SecondChoice.SetActive(false);
            ThirdChoice.SetActive(false);
            buttonsForFC.SetActive(true);
        }
    }

    /// <summary>
    /// Null when gameplay.count is outside 0 to 2.
    /// </summary>
    public GameObject getCurrentChoice() { return CurrentChoice; }
}
