/*
 * Uploads the mithril value; the buffer gets room for one int and UserState.WriteMithril fills it.
 */
using UnityEngine;

public class UploadMithril : Request
{
	protected UserState	userState;
	public UploadMithril( UserState userState ) : base()
	{
		requestID = ( short ) OnlinePacketID.C_PLAYER_UPLOAD_MITHRIL;
		
		this.userState = userState;
	}
	
	public override BytesBuffer GetBody()
	{
		byte bodyLength = sizeof( int );
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
		userState.WriteMithril( buffer );
		
		return buffer;
	}
}
