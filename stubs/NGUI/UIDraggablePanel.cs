// Stand-in for NGUI 3.0's UIDraggablePanel: moves its panel's content (the panel and its clip offset) by scroll steps, then recenters.
using UnityEngine;

public class UIDraggablePanel : IgnoreTimeScale
{
    public Vector3 scale = new Vector3(1f, 0f, 0f);
    public float scrollWheelFactor = 50f;

    Vector3 mStart;
    bool mHasStart;

    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p : gameObject.AddComponent<UIPanel>();
        }
    }

    void Awake() { mStart = transform.localPosition; mHasStart = true; }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        Vector4 cr = p.clipRange;
        cr.x -= relative.x;
        cr.y -= relative.y;
        p.clipRange = cr;
    }

    public void ResetPosition()
    {
        if (mHasStart) MoveRelative(mStart - transform.localPosition);
    }

    public void Scroll(float delta)
    {
        // The whole step moves the panel at once here; NGUI's UIDraggablePanel adds it to a scroll
        // momentum that is spent over later frames.
        MoveRelative(-scale * (delta * scrollWheelFactor));
        UICenterOnChild c = GetComponentInChildren<UICenterOnChild>();
        if (c != null) c.Recenter();
    }
}
