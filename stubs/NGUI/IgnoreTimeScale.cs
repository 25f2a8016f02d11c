// Stand-in for NGUI 3.0's IgnoreTimeScale: base of scripts that step by real time, unaffected by Time.timeScale.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    float mLast = -1f;

    public float realTimeDelta { get; private set; }

    protected virtual void OnEnable()
    {
        mLast = Time.realtimeSinceStartup;
        realTimeDelta = 0f;
    }

    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        realTimeDelta = mLast < 0f ? 0f : Mathf.Max(0f, now - mLast);
        mLast = now;
        return realTimeDelta;
    }
}
