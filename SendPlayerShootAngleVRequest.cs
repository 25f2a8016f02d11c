/*
 * Tells the other players this player's vertical aim angle while it fires. The server puts the
 * sender's channel id in front and relays it as SendPlayerShootAngleVResponse.
 */
using UnityEngine;

public class SendPlayerShootAngleVRequest : Request
{
	protected short mAngleV;

	public SendPlayerShootAngleVRequest(short angleV) : base()
	{
		requestID = OnlinePacketID.C_SEND_PLAYER_SHOOT_ANGLE_V;
		mAngleV = angleV;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(2);
		buffer.AddShort(mAngleV);
		return buffer;
	}
}
