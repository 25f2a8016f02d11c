// Stand-in for NGUI 3.0's UITweener: while enabled, steps its factor by delta/duration after the delay, samples it, and at the end fires onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mWait, mFactor, mDir = 1f;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    protected virtual void Start() { Update(); }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        if (!mStarted) { mStarted = true; mWait = delay; }
        if (mWait > 0f) { mWait -= delta; return; }

        mFactor += (duration > 0f ? delta / duration : 1000f) * mDir;
        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDir = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDir = 1f; }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            EventDelegate.Execute(onFinished);
            if ((mFactor == 1f && mDir > 0f) || (mFactor == 0f && mDir < 0f)) enabled = false;
        }
        else Sample(mFactor, false);
    }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Reset()
    {
        mStarted = false;
        mFactor = mDir < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        // The clamped factor goes straight to OnUpdate, so every tween here is linear; NGUI's
        // UITweener first shapes it by its method and animationCurve.
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDir = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
