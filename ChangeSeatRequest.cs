/*
 * Asks the server to move the player to another seat; the body is the single seat id byte.
 */
using UnityEngine;

public class ChangeSeatRequest : Request
{
	public byte seatID;

	public ChangeSeatRequest( byte seatId ) : base()
	{
		requestID = ( short ) OnlinePacketID.C_CHANGE_SEAT;
		
		seatID = seatId;
	}
	
	//Body( byte ) 															- seat id
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer( 1 );
		buffer.AddByte( seatID );
		
		return buffer;
	}
}
