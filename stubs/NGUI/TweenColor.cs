// Stand-in for NGUI 3.0's TweenColor: changes the color of the object's widget from `from` to `to`.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponentInChildren<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }
}
