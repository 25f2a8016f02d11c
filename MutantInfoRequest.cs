/*
 * Sends a player who just joined a giant betrayal match the time the boss player still needs to win:
 * that player's channel id (the server sends the rest to that player only), then the info type 0 and
 * the time, as MutantInfoResponse reads them.
 */
using UnityEngine;

public class MutantInfoRequest : Request
{
	protected float mBossWinTime;
	protected int mNewPlayerID;

	public MutantInfoRequest(float bossWinTime, int newPlayerID) : base()
	{
		requestID = OnlinePacketID.C_MUTANT_INFO;
		mBossWinTime = bossWinTime;
		mNewPlayerID = newPlayerID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(9);
		buffer.AddInt(mNewPlayerID);
		buffer.AddByte(0);
		buffer.AddFloat(mBossWinTime);
		return buffer;
	}
}
