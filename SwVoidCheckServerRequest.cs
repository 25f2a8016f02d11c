/*
 * Asks whether the void server is up; the packet id alone carries it.
 */
using UnityEngine;

public class SwVoidCheckServerRequest : Request
{
	public SwVoidCheckServerRequest() : base()
	{
		requestID = OnlinePacketID.C_SW_VOID_CHECK_SERVER;
	}
}
