using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A thief or guard: once Run is called, its NavMeshAgent heads for destination every frame, so a
/// moving destination is followed.
/// </summary>
public class HumanAIMovement : MonoBehaviour
{
    public Transform destination;
    bool m_Running;

    public void Run()
    {
        GetComponent<Animator>().SetBool("run", true);
        m_Running = true;
    }

    void Update()
    {
        if (m_Running)
        {
            GetComponent<NavMeshAgent>().SetDestination(destination.position);
        }
    }
}
