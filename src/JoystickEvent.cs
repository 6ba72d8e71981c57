using UnityEngine;

/// <summary>
/// Drives a character's walk and run animations from the joystick. PlayerSwitching keeps it enabled
/// only on the chosen character, so only that one walks.
/// </summary>
public class JoystickEvent : MonoBehaviour
{
    public EasyJoystick stick;
    Animator m_Animator;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    void Update()
    {
        m_Animator.SetBool("walk", stick.JoystickAxis.magnitude > 0);
    }

    /// <summary>
    /// PlayerSwitching.getPlayer sets the speed back to 3 and run off.
    /// </summary>
    public void Run()
    {
        stick.speed.y = 6;
        m_Animator.SetBool("run", true);
    }

    public void Stop()
    {
        stick.speed.y = 0;
        m_Animator.SetBool("walk", false);
        m_Animator.SetBool("run", false);
    }
}
