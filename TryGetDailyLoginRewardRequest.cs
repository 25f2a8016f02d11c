/*
 * Claims today's daily login reward; the packet id alone carries it, and
 * TryGetDailyLoginRewardResponse answers with the reward or the error code of a refused claim.
 */
using UnityEngine;

public class TryGetDailyLoginRewardRequest : Request
{
	public TryGetDailyLoginRewardRequest() : base()
	{
		requestID = OnlinePacketID.C_TRY_GET_DAILY_LOGIN_REWARD;
	}
}
