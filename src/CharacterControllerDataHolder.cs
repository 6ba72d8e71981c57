using UnityEngine;

/// <summary>
/// One capsule shape for the CharacterController; HookItem keeps the player's own and the hooked one.
/// </summary>
[System.Serializable]
public struct CharacterControllerDataHolder
{
    public Vector3 center;
    public float radius;
    public float height;
}
