// Stand-in for NGUI 3.0's TweenHeight: changes the height of the object's widget from `from` to `to`.
using UnityEngine;

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.height = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }
}
