/*
 * Tells the other players that this boss player's state moved to an inner step: the state's id, then
 * the inner state. The server puts the sender's channel id in front.
 */
using UnityEngine;

public class PlayerBossStateInnerStateRequest : Request
{
	protected byte mStateID;
	protected byte mInnerState;

	public PlayerBossStateInnerStateRequest(PlayerBossState state, int innerState) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_BOSS_STATE_INNER_STATE;
		mStateID = state.ID;
		mInnerState = (byte)innerState;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(2);
		buffer.AddByte(mStateID);
		buffer.AddByte(mInnerState);
		return buffer;
	}
}
