using UnityEngine;

namespace Utiltiy
{
    /// <summary>
    /// Follow camera: stands distance behind the target and height above it, looking along the
    /// target's forward pitched down by Angle degrees.
    /// </summary>
    public class VehicleCamera : MonoBehaviour
    {
        public Transform target;
        public float height;
        public float distance;
        public float Angle;

        /// <summary>
        /// Seconds that the camera still holds still; GameManagerMaster.PauseCamMovement sets it.
        /// </summary>
        [HideInInspector]
        public float holdTime;

        void LateUpdate()
        {
            if (holdTime > 0)
            {
                holdTime -= Time.deltaTime;
                return;
            }
            // No character is followed until a level or a switch sets the target.
            if (target == null)
            {
                return;
            }
            transform.SetPositionAndRotation(target.position - target.forward * distance + Vector3.up * height, Quaternion.LookRotation(target.forward) * Quaternion.Euler(Angle, 0, 0));
        }
    }
}
