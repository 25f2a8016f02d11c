// Stand-in for NGUI 3.0's UIDrawCall: only its Clipping enum is used; nothing is drawn.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, AlphaClip, SoftClip }
}
