/*
 * Requests the room list for a room type and the player's rank. Both are single bytes, so the body
 * is two bytes with the type first.
 */
using UnityEngine;

public class GetRoomListRequest : Request
{
	public byte roomType;   //0:quick join room 1:create room
	public byte rankID;
	
	public GetRoomListRequest( byte roomType, byte rankID ) : base ()
	{
		requestID = ( short ) OnlinePacketID.C_GET_ROOM_LIST;
		
		this.roomType = roomType;
		this.rankID = rankID;
	}
	
	//Body( byte ) 															- room type
	//Body( byte ) 															- the rank id of the player
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer( 2 );
		buffer.AddByte( roomType );
		buffer.AddByte( rankID );
		
		return buffer;
	}
}
