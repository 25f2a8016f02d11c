/*
 * Claims the gold of a finished daily quest; the body is the quest's index, and
 * TryGetQuestGoldResponse answers.
 */
using UnityEngine;

public class TryGetQuestGoldRequest : Request
{
	protected byte mIndex;

	public TryGetQuestGoldRequest(byte index) : base()
	{
		requestID = OnlinePacketID.C_TRY_GET_QUEST_GOLD;
		mIndex = index;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(1);
		buffer.AddByte(mIndex);
		return buffer;
	}
}
