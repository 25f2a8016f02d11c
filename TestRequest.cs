/*
 * Test packet whose body is five ints, each set to 1, twenty bytes in all.
 */
using UnityEngine;

public class TestRequest : Request
{
	public TestRequest() : base()
	{
		requestID = ( short ) OnlinePacketID.C_TEST;
	}
	
	public override BytesBuffer GetBody()
	{
		//4 is a integer length
		byte bodyLength = 4 * 5;
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
		
		for ( int i = 0; i < 5; i++ )
		{
			buffer.AddInt( 1 );
		}
		
		return buffer;
	}
}
