// Stand-in for Unity's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the members the game calls and Unity's rules for them (a destroyed object
// equals null; Destroy acts at the end of the frame; deactivating a GameObject stops the
// coroutines of its behaviours). The frames that call the behaviours are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public string name;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_Destroyed, bNull = b is null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject, or the GameObject of a component, with its children and components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy(null);
            Engine.Wake(copy);
            return original is Component c ? (T)(Object)copy.m_Components[source.m_Components.IndexOf(c)] : (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            (copy as GameObject ?? ((Component)(Object)copy).gameObject).transform.SetPositionAndRotation(position, rotation);
            return copy;
        }

        public static void Destroy(Object obj) => Engine.s_Doomed.Add(obj);

        /// <summary>The first T on an active GameObject.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.s_Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.s_Objects.Add(this);
        }

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            // Walks up through every parent whatever its active state, whereas Unity's
            // GetComponentInParent without includeInactive skips inactive GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default;
            }
            T found = GetComponent<T>();
            return found != null ? found : transform.m_Children.Select(c => c.gameObject.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c != null);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            m_Active = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                Engine.s_Routines.Where(r => !r.m_Owner.gameObject.activeInHierarchy).ToList().ForEach(r => r.m_Done = true);
            }
        }

        /// <summary>Calls the named method on every behaviour of this object, enabled or not.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName);
            }
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            m_Components.Add(component);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name) { tag = tag, layer = layer, m_Active = m_Active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = parent is null ? transform.position : transform.localPosition;
            copy.transform.localRotation = parent is null ? transform.rotation : transform.localRotation;
            foreach (Component component in m_Components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field as is. References into the copied hierarchy
                // still point at the original's objects, lists and arrays are shared, and private
                // unserialized fields keep their values. Unity's Instantiate copies serialized
                // fields, giving new arrays and lists, and points references inside the hierarchy
                // at the new copies.
                Component clone = (Component)component.Clone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.m_Awoken = behaviour.m_Started = false;
                }
                copy.Attach(clone);
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal object Clone() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;

        /// <summary>Runs the routine at once up to its first yield; the frames run the rest.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { m_Owner = this, m_Routine = routine };
            Engine.s_Routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.m_Done = true;

        /// <summary>
        /// Writes straight to the console, whereas Unity's print logs through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>Keeps the pose relative to the parent, so children follow it.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get => m_Parent is null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
            set => localPosition = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Transform GetChild(int index) => m_Children[index];

        /// <summary>Keeps the world pose.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            SetPositionAndRotation(worldPosition, worldRotation);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            SetPositionAndRotation(point + turn * (position - point), turn * rotation);
        }
    }
}
