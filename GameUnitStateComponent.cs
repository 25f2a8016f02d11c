/*
 * Keeps a player's aim target in the world up to date. Both update methods act only for the local
 * player, and no more than once per 0.1 s unless forced. Each casts a ray from the main camera
 * through the reticle against walls and floor, then stores the hit point or a fallback point as
 * the target. If asked, SendTargetPosition then passes the target on in boss-versus-player mode.
 * The two methods share one timer, so a call to either one holds off the other as well.
 */
using UnityEngine;

public class GameUnitStateComponent
{
    /// <summary>
    /// One throttle shared by both update methods.
    /// </summary>
    private Timer mUpdateTargetPositionTimer = new Timer(0.1f, false);

    public void UpdateTargetPosition(GameUnit gameUnit, float length, bool force, bool isSend = true)
    {
        // Enemies and remote players never get a target here.
        if (gameUnit.GameUnitType == EGameUnitType.ENEMY)
        {
            return;
        }
        Player player = gameUnit as Player;

        if (player.IsLocal())
        {
            if (force || mUpdateTargetPositionTimer.Ready())
            {
                mUpdateTargetPositionTimer.Do();

                ThirdPersonStandardCameraScript camSctipt = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                Transform camTransform = camSctipt.transform;

                // The reticle's screen point is placed on the near clip plane, so the ray runs
                // from the camera through the reticle.
                Vector3 midPoint = Camera.main.ScreenToWorldPoint(new Vector3(camSctipt.ReticlePosition.x, camSctipt.ReticlePosition.y, Camera.main.nearClipPlane));
                Vector3 dir_ = (midPoint - camTransform.position).normalized;
                Ray raycast = new Ray(camTransform.position, dir_);
                RaycastHit hit;

                // The mask is built by OR-ing one bit per layer, so only walls, transparent walls
                // and floor can stop the ray.
                if (Physics.Raycast(raycast, out hit, length, (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.TRANSPARENT_WALL) | (1 << PhysicsLayer.FLOOR)))
                {
                    gameUnit.SetTargetPosition(hit.point);
                }
                else
                {
                    // On a miss, the target lies length further along the ray from the near-plane
                    // point.
                    gameUnit.SetTargetPosition(midPoint + dir_ * length);
                }

                if (isSend)
                {
                    SendTargetPosition(player);
                }
            }
        }
    }

    public void UpdateTargetPositionOnGround(GameUnit gameUnit, float length, bool force, bool isSend = true)
    {
        if (gameUnit.GameUnitType == EGameUnitType.ENEMY)
        {
            return;
        }
        Player player = gameUnit as Player;

        if (player == null)
        {
            Debug.LogError("不是player。");
        }

        if (player.IsLocal())
        {
            if (force || mUpdateTargetPositionTimer.Ready())
            {
                mUpdateTargetPositionTimer.Do();

                ThirdPersonStandardCameraScript camSctipt = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                Transform camTransform = camSctipt.transform;

                Vector3 midPoint = Camera.main.ScreenToWorldPoint(new Vector3(camSctipt.ReticlePosition.x, camSctipt.ReticlePosition.y, Camera.main.nearClipPlane));
                Vector3 dir_ = (midPoint - camTransform.position).normalized;
                Ray raycast = new Ray(camTransform.position, dir_);
                RaycastHit hit;

                if (Physics.Raycast(raycast, out hit, length, (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.TRANSPARENT_WALL) | (1 << PhysicsLayer.FLOOR)))
                {
                    gameUnit.SetTargetPosition(hit.point);
                }
                else
                {
                    // On a miss, the target is taken along the unit's own facing instead of the
                    // camera ray. Forward (0,0,1), position (2,0,3) and length 100 give (2,0,103).
                    gameUnit.SetTargetPosition(gameUnit.GetTransform().TransformDirection(Vector3.forward) * length + gameUnit.GetPosition());
                }

                if (isSend)
                {
                    SendTargetPosition(player);
                }
            }
        }
    }

    private void SendTargetPosition(Player player)
    {
        if (player.IsLocal())
        {
            // Only boss-versus-player mode sends the target; all other modes keep it local.
            if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
            {
                PlayerBossChangeTargetPositionRequest req = new PlayerBossChangeTargetPositionRequest(player.GetChannelID(), player.GetTargetPosition(), player.GetPosition());
                GameApp.GetInstance().GetNetworkManager().SendRequest(req);
            }
        }
    }
}
