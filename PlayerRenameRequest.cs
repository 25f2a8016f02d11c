/*
 * Sends a new player name; the body holds only that string, in whatever form BytesBuffer.AddString
 * writes it.
 */
using UnityEngine;

public class PlayerRenameRequest : Request
{
	protected string			mPlayerName;

	public PlayerRenameRequest( string playerName ) : base()
	{
		requestID = ( short ) OnlinePacketID.C_PLAYER_NAME;
		
		mPlayerName = playerName;
	}
	
	//Body( string ) 														- player name
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer();
		buffer.AddString( mPlayerName );
		
		return buffer;
	}
}
