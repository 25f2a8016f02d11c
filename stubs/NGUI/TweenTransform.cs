// Stand-in for NGUI 3.0's TweenTransform: moves position, rotation and scale from the `from` transform (or where it began) to the `to` transform.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    bool mHasStart;
    Vector3 mPos, mScale;
    Quaternion mRot;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        Transform t = transform;
        if (from == null && !mHasStart) { mHasStart = true; mPos = t.position; mRot = t.rotation; mScale = t.localScale; }
        Vector3 p0 = from != null ? from.position : mPos;
        Quaternion r0 = from != null ? from.rotation : mRot;
        Vector3 s0 = from != null ? from.localScale : mScale;
        t.position = p0 * (1f - factor) + to.position * factor;
        t.rotation = Quaternion.Slerp(r0, to.rotation, factor);
        t.localScale = s0 * (1f - factor) + to.localScale * factor;
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform to)
    {
        return Begin(go, duration, null, to);
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = Begin<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.mHasStart = false;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
