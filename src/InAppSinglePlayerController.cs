/*
 * Picks this object's material from gameplay.count: 0, 1 and 2 map to the first, second and third
 * choice, and any other value leaves the renderer's material unchanged.
 */
using UnityEngine;

public class InAppSinglePlayerController : MonoBehaviour
{
    public Material firstChoice, SecondChoice, ThirdChoice;
    // Start is called before the first frame update
    void Start()
    {
        if (gameplay.count == 0)
        {
            this.gameObject.GetComponent<Renderer>().material = firstChoice;
        }
        else if (gameplay.count == 1)
        {
            this.gameObject.GetComponent<Renderer>().material = SecondChoice;
        }
        else if (gameplay.count == 2)
        {
            this.gameObject.GetComponent<Renderer>().material = ThirdChoice;
        }
    }
}
