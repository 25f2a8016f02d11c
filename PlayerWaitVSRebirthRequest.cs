/*
 * Asks the server to let this player, dead in a versus match, wait for its rebirth; the packet id
 * alone carries it. The server answers with the wait (PlayerWaitVSRebirthResponse) and, once it is
 * over, lets the player be reborn (PlayerVSCanRebirthResponse).
 */
public class PlayerWaitVSRebirthRequest : Request
{
	public PlayerWaitVSRebirthRequest() : base()
	{
		requestID = OnlinePacketID.C_PLAYER_WAIT_VS_REBIRTH;
	}
}
