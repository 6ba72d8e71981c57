/*
 * Plays the walk animation until the object nears a stopping point, then stops it and disables
 * itself.
 */
using UnityEngine;

public class FriendController : MonoBehaviour
{
    Animator m_Animator;
    public GameObject m_StoppingPoint;
    Vector3 stopPoint;

    float RMDist;
    bool walking=true;

    void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_Animator.SetBool("walk", true);
        // Captured once, so moving the stopping point later has no effect.
        stopPoint = m_StoppingPoint.transform.position;
    }
    void Update()
    {
        RMDist = Vector3.Distance(transform.position, stopPoint);
        if (RMDist < 1f && walking)
        {
            m_Animator.SetBool("walk", false);
            walking = false;
            this.enabled = false;
        }
    }
}
