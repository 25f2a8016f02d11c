/*
 * Mounts the player onto mVehicle, which must stay set for the whole state. On each frame it plays
 * the get-on animation. Once the animation reaches the vehicle's StartMoveTime, it moves the
 * player toward the seat and turns them to face the vehicle's forward. When the animation
 * finishes, the player snaps to the seat and enters the vehicle idle state. The local camera
 * script stays off until End.
 */
using UnityEngine;

public class PlayerGetOnCarrierState : PlayerState
{
    private const float RotateSpeed = 10000f;

    public override void NextState(Player player, float deltaTime)
    {
        player.PlayAnimationAllLayers(player.mVehicle.GetNamePrefex() + "_" + AnimationString.GetOnCarrier, WrapMode.ClampForever);

        float deltaHeight = player.mVehicle.GetDeltaHeight();

        Vector3 desitination = player.mVehicle.GetPosition() + Vector3.up * deltaHeight;

        if (player.mVehicle.VehicleType == EVehicleType.LONG_SWORD_CANNON)
        {
            // The cannon seat sits half a unit behind the vehicle's position.
            desitination -= player.mVehicle.GetTransform().forward * 0.5f;
        }

        if (player.IsAnimationPlayed(player.mVehicle.StartMoveTime))
        {
            float speed = Vector3.Distance(player.GetPosition(), desitination);
            // Speed is the squared distance clamped to 5..100 units per second: 3 units away gives
            // 9, 1 away gives 5, and 12 away gives 100.
            speed = Mathf.Clamp(Mathf.Pow(speed, 2), 5f, 100f);
            Vector3 newPosition = Vector3.MoveTowards(player.GetPosition(), desitination, speed * Time.deltaTime);
            player.SetPosition(newPosition);

            // RotateSpeed times the frame time is far more than a half turn in radians, so the
            // player faces the vehicle's forward in one step.
            Vector3 forward = Vector3.RotateTowards(player.GetTransform().forward, player.mVehicle.GetForward(), RotateSpeed * Time.deltaTime, RotateSpeed);
            player.GetTransform().LookAt(player.GetPosition() + forward);
        }

        if (player.IsLocal())
        {
            InputController inputHandler = player.inputController;
            inputHandler.CameraRotation = new Vector2();
            ThirdPersonStandardCameraScript camera = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
            camera.Enable = false;
        }

        if (player.IsAnimationFinish())
        {
            player.GetTransform().position = desitination;
            player.mVehicle.FinishGetOn();
            player.SetState(Player.VEHICLE_IDLE_STATE);
        }

        if (player.mVehicle.IsAnimationFinish())
        {
            player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
        }
    }

    public override void End(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        if (player.IsLocal())
        {
            ThirdPersonStandardCameraScript camera = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
            camera.Enable = true;
        }
    }
}
