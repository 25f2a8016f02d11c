/*
 * Announces that this player used a kill streak: the streak id and whether it was a copy. The
 * server puts the sender's channel id in front and relays it as KillStreakUsedResponse.
 */
using UnityEngine;

public class KillStreakUsedRequest : Request
{
	protected int mKillStreakID;
	protected bool mIsCopy;

	public KillStreakUsedRequest(int killStreakID, bool isCopy) : base()
	{
		requestID = OnlinePacketID.C_KILL_STREAK_USED;
		mKillStreakID = killStreakID;
		mIsCopy = isCopy;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(5);
		buffer.AddInt(mKillStreakID);
		buffer.AddBool(mIsCopy);
		return buffer;
	}
}
