/*
 * Signals joining a team and starting the game; the packet id carries the meaning and the body is
 * empty.
 */
using UnityEngine;

public class PlayerJoinTeamStartGameRequest : Request
{
	public PlayerJoinTeamStartGameRequest() : base ()
	{
		requestID = ( short ) OnlinePacketID.C_PLAYER_JOIN_TEAM_START_GAME;
	}
	
	public override BytesBuffer GetBody()
	{
		byte hostPlayerRankIDLen = 0;	
		
		BytesBuffer buffer = new BytesBuffer( hostPlayerRankIDLen );
		
		return buffer;
	}
}
