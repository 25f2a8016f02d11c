/*
 * Sends the skills a boss player chose: a count byte, then one byte per skill id, as
 * PlayerBossChooseSkillResponse reads them.
 */
using UnityEngine;

public class PlayerBossChooseSkillRequest : Request
{
	protected byte[] mSkillIDs;

	public PlayerBossChooseSkillRequest(byte[] skillIDs) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_BOSS_CHOOSE_SKILL;
		mSkillIDs = (byte[])skillIDs.Clone();
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(1 + mSkillIDs.Length);
		buffer.AddByte((byte)mSkillIDs.Length);
		buffer.AddBytes(mSkillIDs);
		return buffer;
	}
}
