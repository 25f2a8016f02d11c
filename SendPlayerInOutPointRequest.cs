/*
 * Tells the server this player entered or left a control point: the flag, then the point id.
 */
using UnityEngine;

public class SendPlayerInOutPointRequest : Request
{
	protected bool mIsIn;
	protected byte mPointID;

	public SendPlayerInOutPointRequest(bool isIn, byte pointID) : base()
	{
		requestID = OnlinePacketID.C_SEND_PLAYER_IN_OUT_POINT;
		mIsIn = isIn;
		mPointID = pointID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(2);
		buffer.AddBool(mIsIn);
		buffer.AddByte(mPointID);
		return buffer;
	}
}
