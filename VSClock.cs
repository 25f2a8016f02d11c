/*
 * The clock of a match: it counts up from its start on the game's time, can be set from the
 * server's time, stops at the end of the match, and tells the time left of a timed match.
 */
using UnityEngine;

public class VSClock
{
	protected float mTotalTime;
	protected float mStartTime;
	protected float mStopTime;
	protected bool mStopped;

	public VSClock(float totalTime)
	{
		mTotalTime = totalTime;
		Restart();
	}

	public void Restart()
	{
		mStartTime = Time.time;
		mStopped = false;
	}

	public void StopAtEnd()
	{
		mStopTime = GetCurrentTime();
		mStopped = true;
	}

	public void SetCurrentTime(float time)
	{
		mStartTime = Time.time - time;
		mStopTime = time;
	}

	public float GetCurrentTime()
	{
		return mStopped ? mStopTime : Time.time - mStartTime;
	}

	public int GetCurrentTimeSeconds()
	{
		return (int)GetCurrentTime();
	}

	public float GetTimeLeft()
	{
		return mTotalTime - GetCurrentTime();
	}
}
