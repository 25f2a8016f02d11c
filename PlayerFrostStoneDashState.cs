/*
 * Frost-stone dash as a three-step inner state machine kept in per-unit MyData. Step 0 plays the
 * wind-up clip, step 1 charges forward checking hits until Distance has been covered, and step 2
 * plays the recovery clip and returns to idle. Only the local player moves and counts distance. In
 * boss-versus-player mode the local player sends the target at the start and the switch to step 2,
 * which remote copies apply through ChangeInnerState. Smoke attached to the player and a looping
 * sound start on entering step 1, and End releases them whichever step the state is left from.
 */
using UnityEngine;

/// <summary>
/// 雪人的冲刺。
/// </summary>
public class PlayerFrostStoneDashState : PlayerBossState
{
    public const float Distance = 40;

    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public Vector3 DashTarget;
        public GameObject DashSmoke2;
        public Vector3 LastPosition;
        public float MoveDistance;
    }

    public PlayerFrostStoneDashState()
    {
    }

    public override void Start(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        data.InnerState = 0;
        data.MoveDistance = 0;

        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_DASH01].speed = FrostStoneParameter.FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED[5];
        // 获得目标位置
        player.SetTargetPosition(player.GetPosition() + player.GetTransform().forward * 20);

        if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
        {
            PlayerBossChangeTargetPositionRequest req = new PlayerBossChangeTargetPositionRequest(player.GetChannelID(), player.GetTargetPosition(), player.GetPosition());
            GameApp.GetInstance().GetNetworkManager().SendRequest(req);
        }
    }

    public override void Update(GameUnit gameUnit)
    {
        MyData data = gameUnit.StateData[this] as MyData;
        Player player = gameUnit as Player;

        var parameter = player.DashAttackParameter;
        if (data.InnerState == 0)
        {
            // Step 1 begins once CurrentAnimTime reaches 1, and ResetAttack runs before step 1
            // starts checking hits.
            if (player.CurrentAnimTime >= 1)
            {
                ++data.InnerState;
                player.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);

                player.ResetAttack(player.FrostStoneSkill.DashAttackSkill);

                // 停滞的喷雾
                Pool.sAllocate("SW2_Effect/B3_Dash01_smoke", player.GetPosition(), 4);

                // 创建喷雾
                data.DashSmoke2 = Pool.sGetInstance().Allocate("SW2_Effect/B3_Dash02_smoke");
                // The smoke is parented to the player at zero offset so it follows the charge. It
                // is the one pooled object this state holds, so every exit path returns it.
                data.DashSmoke2.transform.parent = player.GetTransform();
                data.DashSmoke2.transform.localPosition = Vector3.zero;

                player.PlaySoundLoop(AudioName.FROSTSTONE_DASH);
            }
        }
        else if (data.InnerState == 1)
        {
            player.CheckHit2(player.FrostStoneSkill.DashAttackSkill);

            // 往前冲。
            if (player.IsLocal())
            {
                player.SimpleMoveWithGravity(player.GetTransform().forward * parameter.DASH_SPEED[0]);
                // Distance accumulates speed times frame time, not measured displacement; for
                // example, speed 40 at 0.02 s adds 0.8 per frame and reaches 40 after 50 frames
                // even if the player is blocked.
                data.MoveDistance += parameter.DASH_SPEED[0] * Time.deltaTime;
                if (data.MoveDistance >= Distance)
                {
                    ++data.InnerState;
                    // The reference is cleared after deallocation so that End and ChangeInnerState
                    // skip returning it again.
                    Pool.sGetInstance().Deallocate(data.DashSmoke2);
                    data.DashSmoke2 = null;
                    player.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);

                    if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
                    {
                        PlayerBossStateInnerStateRequest req = new PlayerBossStateInnerStateRequest(this, data.InnerState);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(req);
                    }
                }
            }
        }
        else if (data.InnerState == 2)
        {
            StartIdleWhenAnimFinish(player);
        }
    }

    public override void End(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);

        if (data.DashSmoke2 != null)
        {
            Pool.sGetInstance().Deallocate(data.DashSmoke2);
            data.DashSmoke2 = null;
        }
        // Stopping the sound runs even if the dash ended before step 1 started it.
        gameUnit.StopSound(AudioName.FROSTSTONE_DASH);
    }

    /// <summary>
    /// Remote side of the step-2 message. It performs the same smoke cleanup and plays the same
    /// recovery clip as the local transition; any other step value is logged as an error and
    /// otherwise ignored.
    /// </summary>
    public override void ChangeInnerState(Player player, int innerState)
    {
        MyData data = GetData<MyData>(player);

        if (innerState == 2)
        {
            data.InnerState = 2;
            

            if (data.DashSmoke2 != null)
            {
                Pool.sGetInstance().Deallocate(data.DashSmoke2);
                data.DashSmoke2 = null;
            }
            player.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
        }
        else
        {
            UnityEngine.Debug.LogError("ChangeInnerState " + innerState);
        }
    }

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
    }
}
