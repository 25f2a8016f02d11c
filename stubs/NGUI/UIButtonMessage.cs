// Stand-in for NGUI 3.0's UIButtonMessage: a click sends its function name to the target object (its own object when unset), as a page's button wires it.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
