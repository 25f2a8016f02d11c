/*
 * Keeps the clock of the game server. While connected, Loop sends a time request every period
 * seconds, at most maxLoopTimes times (-1 for ever), carrying the local milliseconds of the send.
 * Synchronize takes the server's time from the reply and adds half the round trip; NetworkTime then
 * runs on from that moment. LastSynTime is when the link last answered.
 */
using UnityEngine;

public class TimeManager
{
	protected static TimeManager instance;

	public float LastSynTime;

	protected float mPeriod = 1.0f;
	protected int mMaxLoopTimes = 1;
	protected int mLoopTimes;
	protected float mLastSendTime;
	protected byte mSendId;
	protected long mServerTime;
	protected float mServerTimeAt;

	public static TimeManager GetInstance()
	{
		if (instance == null)
		{
			instance = new TimeManager();
		}
		return instance;
	}

	public TimeManager()
	{
	}

	public void Init()
	{
		mLoopTimes = 0;
		mLastSendTime = -mPeriod;
		mSendId = 0;
		mServerTime = 0;
		mServerTimeAt = Time.realtimeSinceStartup;
	}

	public void setMaxLoopTimes(int times)
	{
		mMaxLoopTimes = times;
	}

	public void setPeriod(float period)
	{
		mPeriod = period;
	}

	public long NetworkTime
	{
		get { return mServerTime + (long)((Time.realtimeSinceStartup - mServerTimeAt) * 1000.0f); }
	}

	public void Loop()
	{
		if (mMaxLoopTimes >= 0 && mLoopTimes >= mMaxLoopTimes)
		{
			return;
		}
		if (Time.realtimeSinceStartup - mLastSendTime < mPeriod)
		{
			return;
		}
		NetworkManager networkMgr = GameApp.GetInstance().GetNetworkManager();
		if (networkMgr == null)
		{
			return;
		}
		mLastSendTime = Time.realtimeSinceStartup;
		mLoopTimes++;
		mSendId++;
		networkMgr.SendRequest(new TimeSynchronizeRequest(mSendId, (long)(Time.realtimeSinceStartup * 1000.0f)));
	}

	public void Synchronize(int time, int id, long timeAtSend)
	{
		LastSynTime = Time.time;
		if (timeAtSend <= 0)
		{
			return;
		}
		long now = (long)(Time.realtimeSinceStartup * 1000.0f);
		mServerTime = time + (now - timeAtSend) / 2;
		mServerTimeAt = Time.realtimeSinceStartup;
	}
}
