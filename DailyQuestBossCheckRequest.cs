/*
 * Tells the server a boss of a daily quest was beaten: the quest's index, the boss and whether it
 * was heroic. The server answers with the quest's new state in DailyQuestInfoResponse.
 */
using UnityEngine;

public class DailyQuestBossCheckRequest : Request
{
	protected byte mIndex;
	protected byte mBossType;
	protected byte mIsHeroic;

	public DailyQuestBossCheckRequest(byte index, byte bossType, byte isHeroic) : base()
	{
		requestID = OnlinePacketID.C_DAILY_QUEST_BOSS_CHECK;
		mIndex = index;
		mBossType = bossType;
		mIsHeroic = isHeroic;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(3);
		buffer.AddByte(mIndex);
		buffer.AddByte(mBossType);
		buffer.AddByte(mIsHeroic);
		return buffer;
	}
}
