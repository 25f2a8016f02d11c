// Stand-in for NGUI 3.0's UIAnchor: a marker component; nothing is positioned against the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
