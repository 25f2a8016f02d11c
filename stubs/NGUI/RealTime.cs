// Stand-in for NGUI 3.0's RealTime: time and per-frame delta that ignore Time.timeScale.
using UnityEngine;

public static class RealTime
{
    static int mFrame = -1;
    static float mLast, mDelta;

    public static float time { get { return Time.realtimeSinceStartup; } }

    public static float deltaTime
    {
        get
        {
            int f = Time.frameCount;
            if (f != mFrame)
            {
                float now = Time.realtimeSinceStartup;
                // Unlike NGUI's, this delta is not clamped to one second.
                mDelta = mFrame < 0 || f < mFrame ? 0f : (now - mLast) / (f - mFrame);
                mFrame = f;
                mLast = now;
            }
            return mDelta;
        }
    }
}
