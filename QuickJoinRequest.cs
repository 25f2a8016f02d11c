/*
 * Requests a quick join with just the chosen rank and ping: one byte, then a short, three bytes in
 * all.
 */
using UnityEngine;

public class QuickJoinRequest : Request
{
	private byte mRankId;
	private short ping;
	
	public QuickJoinRequest( byte rankId, short ping ) : base()
	{
		requestID = ( short ) OnlinePacketID.C_QUICK_JOIN;
		
		mRankId = rankId;
		this.ping = ping;
	}
	
	//Body( byte ) 															- the rank which the player selected in CreateRoomPage
	//Body( short ) 														- ping value
	public override BytesBuffer GetBody()
	{
        byte bodyLength = 3;
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
		buffer.AddByte( mRankId );
		buffer.AddShort( ping );	
		
		return buffer;
	}
}
