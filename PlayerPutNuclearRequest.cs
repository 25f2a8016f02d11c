/*
 * Tells the server this player set off a nuclear strike; the packet id alone carries it.
 */
using UnityEngine;

public class PlayerPutNuclearRequest : Request
{
	public PlayerPutNuclearRequest() : base()
	{
		requestID = OnlinePacketID.C_PLAYER_PUT_NUCLEAR;
	}
}
