/*
 * Moves the player off the current vehicle in a way chosen by vehicle type. ATV and long sword
 * dismounts play the vehicle's get-off animation in place, and ATVs are pushed forward. The long
 * sword cannon dismount instead slides the player to a landing point on the floor with the
 * character controller off. Any other case goes to idle at once, and every case is forced to idle
 * after 5 seconds. End clears the cached landing point and brings the gun back.
 */
using UnityEngine;

public class PlayerGetOffCarrierState : PlayerState
{
    public const float MoveSpeed = 5f;
    /// <summary>
    /// Vector3.zero means no landing point has been set yet; it is computed on the first frame and
    /// cleared in LeaveState.
    /// </summary>
    private Vector3 targetPosition = Vector3.zero;

    public override void NextState(Player player, float deltaTime)
    {
        if (player.mVehicle != null && (player.mVehicle.VehicleType == EVehicleType.ATV_LASER
            || player.mVehicle.VehicleType == EVehicleType.ATV_MINI
            || player.mVehicle.VehicleType == EVehicleType.LONG_SWORD))
        {
            player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.GetOffCarrier, WrapMode.ClampForever);

            if (player.mVehicle.VehicleType != EVehicleType.LONG_SWORD)
            {
                // Drives the vehicle forward along its own z axis at MoveSpeed, 5 units per
                // second.
                player.mVehicle.GetTransform().Translate(0f, 0f, MoveSpeed * Time.deltaTime, Space.Self);
            }

            if (player.IsAnimationFinish())
            {
                player.SetState(Player.IDLE_STATE);
            }
        }
        else if (player.mVehicle != null && player.mVehicle.VehicleType == EVehicleType.LONG_SWORD_CANNON)
        {            
            if (targetPosition == Vector3.zero)
            {
                float deltaHeight = player.mVehicle.GetDeltaHeight();
                targetPosition = player.mVehicle.GetPosition() + 2.5f * player.GetTransform().forward;
                // Worked: the ray starts 2.5 above the point 2.5 ahead and reaches 8 down, so it
                // finds floor up to 5.5 below that point. The target then sits 0.1 above the hit.
                Ray downRay = new Ray(targetPosition + 2.5f * Vector3.up, Vector3.down);
                RaycastHit hit;                
                if (Physics.Raycast(downRay, out hit, 8f, 1 << PhysicsLayer.FLOOR))
                {
                    targetPosition = hit.point + new Vector3(0f, 0.1f, 0f);
                }
                else
                {
                    targetPosition = player.mVehicle.GetPosition() + new Vector3(0f, 0.1f, 0f);
                }
            }

            player.PlayAnimationAllLayers(player.mVehicle.GetNamePrefex() + "_" + AnimationString.GetOffCarrier, WrapMode.ClampForever);
            // The controller stays off while SetPosition places the player, and is turned back on
            // only when the animation ends.
            player.GetCharacterController().enabled = false;

            GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToLongSwordMain(Time.deltaTime);

            Vector3 newPosition = Vector3.MoveTowards(player.GetPosition(), targetPosition, MoveSpeed * Time.deltaTime);
            player.SetPosition(newPosition);

            // A remote player's interpolation is given the new transform so it follows the slide.
            if (!player.IsLocal())
            {
                ((RemotePlayer)player).GetInterpolation().SetTransform(player.GetTransform());
            }

            if (player.IsAnimationFinish())
            {
                player.GetCharacterController().enabled = true;
                player.mVehicle = null;
                player.SetState(Player.IDLE_STATE);
            }
        }   
        else
        {
            player.SetState(Player.IDLE_STATE);
        }

        // Timeout: 5 seconds after the state started, the player goes idle whatever the animation
        // is doing.
        if (Time.time - player.StateStartTime > 5f)
        {
            player.SetState(Player.IDLE_STATE);
        }
    }

    public override void End(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        LeaveState(player);
    }

    private void LeaveState(Player player)
    {
        targetPosition = Vector3.zero;
        player.StopAnimation();
        player.GetWeapon().GunOn();
    }
}
