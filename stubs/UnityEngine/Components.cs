// Stand-in for the rest of Unity's engine types that the game calls: Time, PlayerPrefs (kept in
// memory), Debug, the Animator's parameters and IK goals (readable back), colliders, Rigidbody,
// Renderer, AudioSource and the inspector attributes. Nothing here simulates physics or renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Unscaled;
        internal static double s_Time;

        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static bool HasKey(string key) => s_Ints.ContainsKey(key);
        public static int GetInt(string key) => s_Ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => s_Ints[key] = value;
        public static void DeleteAll() => s_Ints.Clear();
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        readonly Dictionary<(AvatarIKGoal, string), object> m_IK = new Dictionary<(AvatarIKGoal, string), object>();

        public void SetBool(string name, bool value) => m_Parameters[name] = value;
        public bool GetBool(string name) => m_Parameters.TryGetValue(name, out object value) && (bool)value;
        public void SetInteger(string name, int value) => m_Parameters[name] = value;
        public int GetInteger(string name) => m_Parameters.TryGetValue(name, out object value) ? (int)value : 0;

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => m_IK[(goal, "positionWeight")] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => m_IK[(goal, "rotationWeight")] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => m_IK[(goal, "position")] = position;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => m_IK[(goal, "rotation")] = rotation;
        public float GetIKPositionWeight(AvatarIKGoal goal) => m_IK.TryGetValue((goal, "positionWeight"), out object value) ? (float)value : 0;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => m_IK.TryGetValue((goal, "position"), out object value) ? (Vector3)value : Vector3.zero;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        /// <summary>The clip that PlayOneShot played last.</summary>
        public AudioClip lastOneShot { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale) => lastOneShot = clip;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class MultilineAttribute : Attribute
    {
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Nothing of it is called; it holds the namespace that LevelManager imports.</summary>
    public class AudioMixer : Object
    {
    }
}
