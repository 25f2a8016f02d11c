// Stand-in for NGUI 3.0's UICamera: the camera and touch position of the last UI event.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
    public static Vector2 lastTouchPosition;
}
