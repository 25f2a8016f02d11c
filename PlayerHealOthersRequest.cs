/*
 * Tells the server this player heals another one: the healed player's channel id and the heal
 * factor.
 */
using UnityEngine;

public class PlayerHealOthersRequest : Request
{
	protected int mPlayerID;
	protected int mHealFactor;

	public PlayerHealOthersRequest(int playerID, int healFactor) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_HEAL_OTHERS;
		mPlayerID = playerID;
		mHealFactor = healFactor;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(8);
		buffer.AddInt(mPlayerID);
		buffer.AddInt(mHealFactor);
		return buffer;
	}
}
