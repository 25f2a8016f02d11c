/*
 * Shortens the remaining time of the local player's current vehicle. The value is sent in
 * hundredths, so a short of 250 becomes 2.5.
 */
using UnityEngine;

class PlayerHitVehicleResponse : Response
{
    private float reducedTime;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        reducedTime = buffer.ReadShort() / 100.0f;
    }

    public override void ProcessLogic()
    {
        if (GameApp.GetInstance().GetGameWorld() == null)
        {
            return;
        }
        Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        // Ignored when there is no local player or it is not in a vehicle.
        if (player != null && player.mVehicle != null)
        {
            player.mVehicle.ReduceDuringTime(reducedTime);
        }
    }
}
