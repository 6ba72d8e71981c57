using UnityEngine;

public class RotateAroundObject : MonoBehaviour
{
    public Transform player;
    public Vector3 axis;
    public float angle;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // angle is in degrees per frame, so speed depends on frame rate. For example, 2 at 60 fps
        // gives 120 degrees a second.
        transform.RotateAround(player.position, axis, angle);
    }
}
