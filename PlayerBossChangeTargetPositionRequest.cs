/*
 * Sends where a boss player aims and stands: its channel id, the target position and its own
 * position, each in tenths of a unit.
 */
using UnityEngine;

public class PlayerBossChangeTargetPositionRequest : Request
{
	protected int mPlayerID;
	protected Vector3 mTarget;
	protected Vector3 mPosition;

	public PlayerBossChangeTargetPositionRequest(int playerID, Vector3 target, Vector3 position) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_BOSS_CHANGE_TARGET_POSITION;
		mPlayerID = playerID;
		mTarget = target;
		mPosition = position;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(16);
		buffer.AddInt(mPlayerID);
		buffer.AddShort((short)(mTarget.x * 10f));
		buffer.AddShort((short)(mTarget.y * 10f));
		buffer.AddShort((short)(mTarget.z * 10f));
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		return buffer;
	}
}
