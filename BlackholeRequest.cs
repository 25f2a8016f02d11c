/*
 * Tells the server a black hole opened: its position and radius in tenths of a unit, its speed, its
 * owner, its duration and whether it attracts.
 */
using UnityEngine;

public class BlackholeRequest : Request
{
	protected BlackHole mHole;

	public BlackholeRequest(BlackHole hole) : base()
	{
		requestID = OnlinePacketID.C_BLACKHOLE;
		mHole = hole;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(16);
		buffer.AddShort((short)(mHole.x * 10f));
		buffer.AddShort((short)(mHole.z * 10f));
		buffer.AddShort((short)(mHole.radius * 10f));
		buffer.AddShort((short)mHole.speed);
		buffer.AddInt(mHole.owner.GetChannelID());
		buffer.AddShort((short)(mHole.BlackHoleDuringTime * 10f));
		buffer.AddBool(mHole.isAttract);
		return buffer;
	}
}
