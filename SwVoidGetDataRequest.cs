/*
 * Asks the server for this player's voids, materials and slot count; the packet id alone carries it.
 */
using UnityEngine;

public class SwVoidGetDataRequest : Request
{
	public SwVoidGetDataRequest() : base()
	{
		requestID = OnlinePacketID.C_SW_VOID_GET_DATA;
	}
}
