/*
 * Tells the other players which boss state this player entered; the body is the state's id. The
 * server puts the sender's channel id in front, as PlayerBossStateResponse reads it.
 */
using UnityEngine;

public class PlayerBossStateRequest : Request
{
	protected byte mStateID;

	public PlayerBossStateRequest(PlayerBossState state) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_BOSS_STATE;
		mStateID = state.ID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(1);
		buffer.AddByte(mStateID);
		return buffer;
	}
}
