/*
 * Sends the prestige packet with an empty body, so only its packet id is transmitted.
 */
using UnityEngine;

public class PlayerPrestigeRequest : Request
{
	public PlayerPrestigeRequest() : base ()
	{
		requestID = ( short ) OnlinePacketID.C_PLAYER_PRESTIGE;
	}
	
	public override BytesBuffer GetBody()
	{
		byte bodyLength = 0;	
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
	return buffer;
	}
}
