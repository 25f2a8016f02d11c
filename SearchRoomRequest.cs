/*
 * Searches rooms by text; the buffer is sized from the string's encoded length before the text is
 * written.
 */
using System;
using UnityEngine;

public class SearchRoomRequest : Request
{
	public String mSearchText;
	public SearchRoomRequest(string text) : base()
	{
		requestID = ( short ) OnlinePacketID.C_SEARCH_ROOM;
		mSearchText = text;
	}
	
	/* body (string) */
	public override BytesBuffer GetBody()
	{
        byte bodyLength = BytesBuffer.GetStringByteLength(mSearchText);	
		BytesBuffer buffer = new BytesBuffer( bodyLength );
		buffer.AddString(mSearchText);
		return buffer;
	}
}
