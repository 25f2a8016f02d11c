/*
 * Asks the server to create a void of a type; the body is the type byte. SwVoidCreateResponse
 * answers with the new void and the materials left.
 */
using UnityEngine;

public class SwVoidCreateRequest : Request
{
	protected byte mType;

	public SwVoidCreateRequest(ESwVoidType type) : base()
	{
		requestID = OnlinePacketID.C_SW_VOID_CREATE;
		mType = (byte)type;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(1);
		buffer.AddByte(mType);
		return buffer;
	}
}
