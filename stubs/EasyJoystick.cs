// Stand-in for the Easy Touch joystick (a store asset): JoystickAxis is the player's thumb, set by
// the host. Each frame it turns XAxisTransform about up by axis.x * speed.x degrees a second and
// moves YAxisTransform along its forward by axis.y * speed.y units a second.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public Vector2 speed;
    public Transform XAxisTransform;
    public Transform YAxisTransform;
    public Vector2 JoystickAxis;

    void Update()
    {
        if (XAxisTransform != null)
        {
            XAxisTransform.rotation = Quaternion.AngleAxis(JoystickAxis.x * speed.x * Time.deltaTime, Vector3.up) * XAxisTransform.rotation;
        }
        if (YAxisTransform != null)
        {
            YAxisTransform.position = YAxisTransform.position + YAxisTransform.forward * (JoystickAxis.y * speed.y * Time.deltaTime);
        }
    }
}
