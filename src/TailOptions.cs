using UnityEngine;


public class TailOptions : MonoBehaviour
{
    public Animator m_Animator;
    public string[] Tags; 
    public GameObject OpenTailButton;
    public GameObject CloseTailButton;
    public GameObject PickUpButton;
    /// <summary>
    /// OpenTail sets this and CloseTail clears it; Update does nothing while it is false.
    /// </summary>
    [HideInInspector]
    public bool isChecking;
  
    /// <summary>
    /// Runs every frame but acts only while isChecking is true. It re-applies the collider state
    /// each frame instead of once, so a child that becomes active later is picked up on the next
    /// frame.
    /// </summary>
    private void Update()
    {
        if(isChecking)
        {
            if (m_Animator.GetBool("open"))
            {
                // Level 1 targets child 4 first and falls back to child 7 only when 4 is inactive;
                // if neither is active, nothing changes. Level 4 follows the same rule with
                // children 3 and 6.
                if (Utiltiy.LevelState.CurrentLevel == 1)
                {
                    if(LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                    else if(LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (Utiltiy.LevelState.CurrentLevel == 4)
                {
                    if(LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                    else if(LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                
            }
            else
            {
                // Reached only when open is false while isChecking is still true, because
                // CloseTail clears both at once; it disables the same collider and also hides the
                // pick-up button.
                if (Utiltiy.LevelState.CurrentLevel == 1)
                {
                    if (LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    else if (LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    PickUpButton.SetActive(false);
                }
                else if (Utiltiy.LevelState.CurrentLevel == 4)
                {
                    if (LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    else if (LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }

                    PickUpButton.SetActive(false);
                }
            }
        }
       

    }


    /// <summary>
    /// Every entry in Tags is tested, so a duplicate tag only repeats the same SetActive call, and
    /// an empty Tags array means no button ever appears. The button shown is the opposite of the
    /// current open state.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (other.gameObject.CompareTag(Tags[i]))
            {
                if(m_Animator.GetBool("open"))
                {
                    CloseTailButton.SetActive(true);
                }
                else
                {
                    OpenTailButton.SetActive(true);
                }
                
            }
        }
    }

    /// <summary>
    /// For a matching collider, hides both buttons and disables the level collider without changing
    /// the open bool or isChecking. If checking is still on and open is true, the next Update
    /// enables the collider again.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (other.gameObject.CompareTag(Tags[i]))
            {
                CloseTailButton.SetActive(false);
                OpenTailButton.SetActive(false);

                if (Utiltiy.LevelState.CurrentLevel == 1)
                {
                    if (LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    else if (LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else if (Utiltiy.LevelState.CurrentLevel == 4)
                {
                    if (LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    else if (LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// After this call, open and isChecking are both true, so the next Update enables the level
    /// collider; the open button is swapped for the close button.
    /// </summary>
    public void OpenTail()
    {
        OpenTailButton.SetActive(false);
        m_Animator.SetBool("open",true);
        isChecking = true;
        CloseTailButton.SetActive(true);
    }

    /// <summary>
    /// Clears isChecking together with open, so Update stops running its collider logic; the
    /// collider keeps whatever state it last had.
    /// </summary>
    public void CloseTail()
    {
        m_Animator.SetBool("open", false);
        isChecking = false;
        CloseTailButton.SetActive(false);
        PickUpButton.SetActive(false);

    }
}
