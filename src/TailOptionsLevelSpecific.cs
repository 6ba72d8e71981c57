/*
 * Variant of TailOptions that declares its own Update with the same per-level collider rules.
 * While isChecking is true, the BoxCollider on child 4 or 7 in level 1, or on child 3 or 6 in
 * level 4, is enabled when the Animator's open bool is true and disabled when it is false. Unlike
 * the base class, the closed branch here leaves PickUpButton alone. PullExit logs a message and
 * then disables the same collider without checking the open bool.
 */
using UnityEngine;


 public class TailOptionsLevelSpecific : TailOptions
{
    /// <summary>
    /// Like the base version, it reads activeInHierarchy each frame, and the first active child in
    /// each pair wins: if children 4 and 7 are both active in level 1, only child 4 is touched.
    /// </summary>
    private void Update()
    {
       if(isChecking)
        {
            if (m_Animator.GetBool("open"))
            {
                if (Utiltiy.LevelState.CurrentLevel == 1)
                {
                    if (LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l1Specifics.transform.GetChild(7).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (Utiltiy.LevelState.CurrentLevel == 4)
                {
                    if (LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.activeInHierarchy)
                    {
                        LevelManager.instance.m_l4Specifics.transform.GetChild(6).gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                }
            }
            else
            {
                // Closing only disables the collider; this class does not hide the pick-up button
                // here.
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
    /// Takes no arguments and applies the closed-state collider rule regardless of state, so it
    /// disables the collider even while isChecking and open are true. A later Update with open true
    /// enables it again.
    /// </summary>
    void PullExit()
    {
        print("Pulled Trigger");
        // Levels other than 1 and 4 produce only the log line.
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
