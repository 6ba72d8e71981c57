// Stand-in for Unity's UI (UnityEngine.UI) and navigation (UnityEngine.AI): the members the game
// calls. Image fades its alpha over time as CrossFadeAlpha asks; nothing is drawn. NavMeshAgent
// walks straight to its destination (no navigation mesh) and stops stoppingDistance short.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> m_Listeners = new List<Action>();

            public void AddListener(Action call) => m_Listeners.Add(call);
            public void Invoke() => m_Listeners.ForEach(call => call());
        }
    }

    public class Image : MonoBehaviour
    {
        public float alpha = 1;
        float m_Target = 1, m_Speed;
        bool m_Unscaled;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_Target = alpha;
            m_Speed = duration > 0 ? Math.Abs(alpha - this.alpha) / duration : float.MaxValue;
            m_Unscaled = ignoreTimeScale;
        }

        void Update()
        {
            float step = m_Speed * (m_Unscaled ? Time.s_Unscaled : Time.deltaTime);
            alpha = Math.Abs(m_Target - alpha) <= step ? m_Target : alpha + Math.Sign(m_Target - alpha) * step;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float stoppingDistance;
        public float speed = 3.5f;
        Vector3? m_Destination;

        /// <summary>
        /// Always returns true, whereas Unity's agent returns false when it cannot request a path,
        /// such as when it is off the navigation mesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            return true;
        }

        void Update()
        {
            if (m_Destination is Vector3 destination)
            {
                float left = Vector3.Distance(transform.position, destination) - stoppingDistance;
                transform.position = Vector3.MoveTowards(transform.position, destination, Math.Clamp(speed * Time.deltaTime, 0, Math.Max(left, 0)));
            }
        }
    }
}
