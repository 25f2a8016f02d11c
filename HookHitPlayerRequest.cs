/*
 * Tells the other players that a hook caught a player: the pull point in tenths of a unit, then the
 * caught player's channel id, as HookHitPlayerResponse reads them.
 */
using UnityEngine;

public class HookHitPlayerRequest : Request
{
	protected int mPlayerID;
	protected Vector3 mPoint;

	public HookHitPlayerRequest(int playerID, Vector3 point) : base()
	{
		requestID = OnlinePacketID.C_HOOK_HIT_PLAYER;
		mPlayerID = playerID;
		mPoint = point;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(10);
		buffer.AddShort((short)(mPoint.x * 10f));
		buffer.AddShort((short)(mPoint.y * 10f));
		buffer.AddShort((short)(mPoint.z * 10f));
		buffer.AddInt(mPlayerID);
		return buffer;
	}
}
