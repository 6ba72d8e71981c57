using UnityEngine;

public class Pointer : MonoBehaviour {

	public Transform point;
	
	// Update is called once per frame
	void LateUpdate () {
        // LateUpdate runs after every Update, so the aim uses point's final position for this
        // frame.
        transform.LookAt(point);
	}
}
