/*
 * Requests the mithril price; only the packet id matters, since GetBody returns an empty buffer.
 */
using UnityEngine;

public class GetMithrilPriceRequest : Request 
{
	public GetMithrilPriceRequest() : base()
	{
		requestID = ( short )OnlinePacketID.C_GET_MITHRIL_PRICE;
	}

	public override BytesBuffer GetBody()
	{
		byte bodyLength = 0;
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
        return buffer;
	}
}
