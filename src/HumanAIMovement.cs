using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A thief or guard: once Run is called, its NavMeshAgent heads for destination every frame, so a
/// moving destination is followed.
/// </summary>
public class HumanAIMovement : MonoBehaviour
{
    public Transform destination;
    NavMeshAgent m_Agent;
    bool m_Running;

    void Awake()
    {
        m_Agent = GetComponent<NavMeshAgent>();
    }

    public void Run()
    {
        GetComponent<Animator>().SetBool("run", true);
        m_Running = true;
    }

    void Update()
    {
        if (m_Running)
        {
            m_Agent.SetDestination(destination.position);
        }
    }
}
