/*
 * Asks to start the game; the packet id alone carries the request and the body is empty.
 */
using UnityEngine;

public class StartGameRequest : Request
{
	public StartGameRequest() : base()
	{
		requestID = ( short ) OnlinePacketID.C_START_GAME;
	}

	public override BytesBuffer GetBody()
	{
		byte bodyLength = 0;
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
        return buffer;
	}
}
