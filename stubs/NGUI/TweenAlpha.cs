// Stand-in for NGUI 3.0's TweenAlpha: fades the alpha of the object's UIPanel, or else of its widget, from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) return p.alpha;
            UIWidget w = GetComponentInChildren<UIWidget>();
            return w != null ? w.alpha : 0f;
        }
        set
        {
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) { p.alpha = value; return; }
            UIWidget w = GetComponentInChildren<UIWidget>();
            if (w != null) w.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
