/*
 * Tells the other players whether this player fires and whether it moves. The server puts the
 * sender's channel id in front and relays it as SendPlayerInputResponse.
 */
using UnityEngine;

public class SendPlayerInputRequest : Request
{
	protected bool mFire;
	protected bool mIsMoving;

	public SendPlayerInputRequest(bool fire, bool isMoving) : base()
	{
		requestID = OnlinePacketID.C_SEND_PLAYER_INPUT;
		mFire = fire;
		mIsMoving = isMoving;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(2);
		buffer.AddBool(mFire);
		buffer.AddBool(mIsMoving);
		return buffer;
	}
}
