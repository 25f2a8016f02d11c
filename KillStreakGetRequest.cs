/*
 * Asks the server for the kill streaks this player has earned; the packet id alone carries it.
 */
using UnityEngine;

public class KillStreakGetRequest : Request
{
	public KillStreakGetRequest() : base()
	{
		requestID = OnlinePacketID.C_KILL_STREAK_GET;
	}
}
