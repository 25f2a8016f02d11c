// Stand-in for NGUI 3.0's UISlider: holds a value in 0..1 (snapped to numberOfSteps); a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : IgnoreTimeScale
{
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}
