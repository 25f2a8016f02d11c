/*
 * Requests data for one room; the body is just the room id, written as a two-byte short.
 */
using UnityEngine;

public class GetRoomDataRequest : Request
{
	//room id
	protected short	roomID;
	
	public GetRoomDataRequest( short roomID ) : base ()
	{
		requestID = ( short ) OnlinePacketID.C_GET_ROOM_DATA;
		
		this.roomID = roomID;
	}
	
	//Body( short ) 															- room id
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer( 2 );
		buffer.AddShort( roomID );
		
		return buffer;	
	}
}
