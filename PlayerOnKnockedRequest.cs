/*
 * Tells the other players that a player was knocked back: the player's channel id, then the speed,
 * as PlayerOnKnockedResponse reads them.
 */
using UnityEngine;

public class PlayerOnKnockedRequest : Request
{
	protected short mSpeed;
	protected int mPlayerID;

	public PlayerOnKnockedRequest(float speed, int playerID) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_ON_KNOCKED;
		mSpeed = (short)(speed * 100f);
		mPlayerID = playerID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(6);
		buffer.AddInt(mPlayerID);
		buffer.AddShort(mSpeed);
		return buffer;
	}
}
