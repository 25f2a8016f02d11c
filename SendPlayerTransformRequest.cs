/*
 * Tells the other players where this player is and where it faces, with the network time of the
 * send: the position in tenths, the facing in degrees. The server puts the sender's channel id in
 * front and relays it as SendPlayerTransformResponse.
 */
using UnityEngine;

public class SendPlayerTransformRequest : Request
{
	protected Vector3 mPosition;
	protected float mEulerAnglesY;
	protected int mTimeStamp;

	public SendPlayerTransformRequest(Vector3 position, float eulerAnglesY, int timeStamp) : base()
	{
		requestID = OnlinePacketID.C_SEND_PLAYER_TRANSFORM;
		mPosition = position;
		mEulerAnglesY = eulerAnglesY;
		mTimeStamp = timeStamp;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(12);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddShort((short)mEulerAnglesY);
		buffer.AddInt(mTimeStamp);
		return buffer;
	}
}
