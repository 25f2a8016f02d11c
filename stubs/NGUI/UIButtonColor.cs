// Stand-in for NGUI 3.0's UIButtonColor: holds its tween target (its own object unless set).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;

    protected virtual void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }
}
