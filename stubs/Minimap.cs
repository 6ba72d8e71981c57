// Stand-in for the minimap (a store asset): the map follows playerTransform and shows each
// MapMarker whose isActive is set. Nothing is drawn.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

public class MapMarker : MonoBehaviour
{
    public bool isActive;
}
