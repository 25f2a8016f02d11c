/*
 * Reports a skill trigger for the server's check: whether the check turns on or off, the trigger
 * type and the skill id.
 */
using UnityEngine;

public class PlayerSkillCheckRequest : Request
{
	protected bool mIsOnCheck;
	protected byte mTriggerType;
	protected int mSkillID;

	public PlayerSkillCheckRequest(bool isOnCheck, byte triggerType, int skillID) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_SKILL_CHECK;
		mIsOnCheck = isOnCheck;
		mTriggerType = triggerType;
		mSkillID = skillID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(6);
		buffer.AddBool(mIsOnCheck);
		buffer.AddByte(mTriggerType);
		buffer.AddInt(mSkillID);
		return buffer;
	}
}
