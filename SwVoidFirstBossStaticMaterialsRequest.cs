/*
 * Claims the materials of the first boss challenge; the packet id alone carries it.
 */
using UnityEngine;

public class SwVoidFirstBossStaticMaterialsRequest : Request
{
	public SwVoidFirstBossStaticMaterialsRequest() : base()
	{
		requestID = OnlinePacketID.C_SW_VOID_FIRST_BOSS_STATIC_MATERIALS;
	}
}
