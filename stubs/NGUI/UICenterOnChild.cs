// Stand-in for NGUI 3.0's UICenterOnChild: Recenter picks the child nearest the panel's center, moves the draggable panel onto it and calls onFinished.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;

    public GameObject centeredObject { get; private set; }

    void OnEnable() { Recenter(); }

    public void Recenter()
    {
        UIDraggablePanel drag = null;
        for (Transform t = transform; t != null && drag == null; t = t.parent) drag = t.GetComponent<UIDraggablePanel>();
        Transform root = drag != null ? drag.transform : transform.parent;
        Vector4 cr = drag != null ? drag.panel.clipRange : Vector4.zero;
        Vector3 center = new Vector3(cr.x, cr.y, 0f);

        Transform best = null;
        Vector3 bestOffset = Vector3.zero;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            Vector3 offset = PositionIn(child, root) - center;
            offset.z = 0f;
            if (offset.sqrMagnitude < min) { min = offset.sqrMagnitude; best = child; bestOffset = offset; }
        }
        if (best == null) return;

        centeredObject = best.gameObject;
        if (drag != null) drag.MoveRelative(-bestOffset);
        if (onFinished != null) onFinished();
    }

    static Vector3 PositionIn(Transform t, Transform root)
    {
        Vector3 p = Vector3.zero;
        for (; t != null && t != root; t = t.parent) p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
        return p;
    }
}
