/*
 * Claims the final reward of the day's quests; the packet id alone carries it, and
 * TryGetQuestFinalResponse answers.
 */
using UnityEngine;

public class TryGetDailyQuestFinalRequest : Request
{
	public TryGetDailyQuestFinalRequest() : base()
	{
		requestID = OnlinePacketID.C_TRY_GET_DAILY_QUEST_FINAL;
	}
}
