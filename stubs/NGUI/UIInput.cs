// Stand-in for NGUI 3.0's UIInput: holds the text typed into it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}
