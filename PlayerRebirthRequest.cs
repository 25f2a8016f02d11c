/*
 * Tells the server that this player is reborn; the packet id alone carries it. The server gives the
 * player its health back and passes the rebirth to the others as PlayerRebirthResponse.
 */
public class PlayerRebirthRequest : Request
{
	public PlayerRebirthRequest() : base()
	{
		requestID = OnlinePacketID.C_PLAYER_REBIRTH;
	}
}
