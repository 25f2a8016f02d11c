// Stand-in for NGUI 3.0's UICenterOnChild: Recenter picks the child nearest the panel's center and springs the draggable panel onto it over the next frames (as SpringPanel does), then calls onFinished.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();

    public float springStrength = 8f;
    public OnFinished onFinished;

    public GameObject centeredObject { get; private set; }

    UIDraggablePanel mDrag;
    Vector3 mLeft;
    bool mSpringing;

    void OnEnable() { Recenter(); }

    public void Recenter()
    {
        Vector3 center = Center();
        Transform best = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            Vector3 offset = PositionIn(child) - center;
            offset.z = 0f;
            if (offset.sqrMagnitude < min) { min = offset.sqrMagnitude; best = child; }
        }
        if (best != null) CenterOn(best);
    }

    internal void CenterOn(Transform child)
    {
        Vector3 offset = PositionIn(child) - Center();
        offset.z = 0f;
        centeredObject = child.gameObject;
        mLeft = -offset;
        mSpringing = true;
        // Without a UIDraggablePanel above, Update ends the spring at once and calls onFinished;
        // NGUI's UICenterOnChild warns and disables itself instead.
        if (mDrag == null) Update();
    }

    void Update()
    {
        if (!mSpringing) return;
        Vector3 step = mLeft;
        // Because this uses Time.deltaTime, the spring follows Time.timeScale; NGUI's SpringPanel
        // steps by real time.
        if (mDrag != null && mLeft.magnitude >= 0.001f) step = mLeft * (1f - Mathf.Pow(1f - 0.001f * springStrength, Mathf.Min(Time.deltaTime, 1f) * 1000f));
        if (mDrag != null) mDrag.MoveRelative(step);
        mLeft -= step;
        if (mDrag != null && mLeft.magnitude >= 0.001f) return;
        mSpringing = false;
        if (onFinished != null) onFinished();
    }

    Vector3 Center()
    {
        mDrag = null;
        for (Transform t = transform; t != null && mDrag == null; t = t.parent) mDrag = t.GetComponent<UIDraggablePanel>();
        Vector4 cr = mDrag != null ? mDrag.panel.clipRange : Vector4.zero;
        return new Vector3(cr.x, cr.y, 0f);
    }

    Vector3 PositionIn(Transform t)
    {
        Transform root = mDrag != null ? mDrag.transform : transform.parent;
        Vector3 p = Vector3.zero;
        for (; t != null && t != root; t = t.parent) p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
        return p;
    }
}
