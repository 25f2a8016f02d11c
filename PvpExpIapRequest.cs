/*
 * Asks the server to deliver the PvP experience pack bought in the store; the packet id alone
 * carries it, and PvpExpIapResponse answers.
 */
using UnityEngine;

public class PvpExpIapRequest : Request
{
	public PvpExpIapRequest() : base()
	{
		requestID = OnlinePacketID.C_PVP_EXP_IAP;
	}
}
