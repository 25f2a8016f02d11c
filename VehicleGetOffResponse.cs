/*
 * Makes a player leave their vehicle when the server says so; the message holds only the owner's
 * user ID.
 */
using UnityEngine;

public class VehicleGetOffResponse : Response
{
    protected int vehicleOwerId;

	public VehicleGetOffResponse() : base () 
	{
	}
	
	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
        vehicleOwerId = buffer.ReadInt();
        Debug.Log("Send VGO Response");
	}
	
	public override void ProcessLogic()
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null)
        {
			return;
		}
        // VS modes ignore the message outside battle.
        if (world.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode()) {
            return;
        }
        Player vehicleOwnerPlayer = world.GetPlayerByUserID(this.vehicleOwerId);
		// The local player is handled on its own: only a long sword cannon is forced off, and
		// other vehicle types are left as they are.
		if(vehicleOwnerPlayer == world.GetLocalPlayer())
		{
			if (vehicleOwnerPlayer.mVehicle != null && vehicleOwnerPlayer.mVehicle.VehicleType == EVehicleType.LONG_SWORD_CANNON) {
                ((VehicleLongSwordCannon)vehicleOwnerPlayer.mVehicle).ForceGetOff();
            }
            return;
		}
		// Remote players leave through the ordinary GetOff, which is skipped when the player or
		// vehicle is missing.
		if(vehicleOwnerPlayer != null && vehicleOwnerPlayer.mVehicle != null)
			vehicleOwnerPlayer.mVehicle.GetOff();
	}
}
