/*
 * Declares three callback contracts: level trigger events, player carry-and-item events, and a job
 * with a single method to run. UnityEngine supplies the Vector3, Quaternion and GameObject
 * parameter types.
 */
using UnityEngine;

public interface ILevelTriggers
{
    /// <summary>
    /// Each trigger method takes no arguments, so an implementer learns only which trigger fired.
    /// </summary>
    void Triggered();
    void PlayerOneTrigger();
    void PlayerTwoTrigger();
    void PlayerThreeTrigger();
    void PlayerFourTrigger();
    void GenericTrigger();
    void Generic2Trigger();
    void TriggerSuccess();
    /// <summary>
    /// TriggerLevelEnd calls a method of this name on LevelManager, passing its first child's
    /// position and rotation.
    /// </summary>
    void PlayerPosNRot(Vector3 Pos, Quaternion Rot);
}

public interface IPlayerMovementListener
{
    /// <summary>
    /// The stateParticles parameters default to null, so callers may leave them out.
    /// </summary>
    void ItemToPickUp(GameObject item, int Animation, GameObject stateParticles = null);
    void PlayerPosition(Vector3 position);
    void PlaceItem(GameObject item, Vector3 position, int Animation, Quaternion rotation, GameObject stateParticles = null);
    void DropItem(GameObject item, Vector3 position, int Animation, Quaternion rotation, GameObject stateParticles = null);
    void ThrowParticles(GameObject parent, Vector3 position, int Animation, GameObject stateParticles = null);
    void NeedCarry(bool carry, bool other, int carryAnim);
    void ItemStateChange(GameObject item, int Animation, GameObject stateParticles = null);
    void PlayAnimation();
    void NextState(GameObject nxtState, GameObject preState);
}


public interface IAIJobExecute
{
    void Execute();
}
