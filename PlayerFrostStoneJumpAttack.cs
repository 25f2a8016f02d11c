/*
 * Frost-stone jump attack in three inner steps stored in MyData. Step 0 crouches while turning
 * toward a ground target up to Distance away, step 1 flies a parabola to that target, and step 2
 * lands, checks hits once and returns to idle after the clip. Flight velocities are solved from
 * JUMP_ATTACK_TIME and JUMP_ATTACK_HEIGHT at the moment the start clip finishes. In
 * boss-versus-player mode the local player also sends step 2, which remote copies apply through
 * ChangeInnerState.
 */
using UnityEngine;

/// <summary>
/// 雪人的跳跃攻击。
/// </summary>
public class PlayerFrostStoneJumpAttack : PlayerBossState
{
    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public Vector3 Speed;
        public Vector3 Position;
        public float Gravity;
        public float startJumpingTime;
    }

    public const float Distance = 40;
    public const float JumpingLastTime = 3;

    private GameUnitStateComponent component = new GameUnitStateComponent();

    public PlayerFrostStoneJumpAttack()
    { }

    public override void Start(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        data.InnerState = 0;

        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.ENEMY_JUMPSTART, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.ENEMY_JUMPSTART].speed = FrostStoneParameter.FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED[4];

        player.PlaySound(AudioName.FROSTSTONE_JUMP01);

        // 获得目标位置
        component.UpdateTargetPositionOnGround(player, Distance, true, true);
    }

    public override void Update(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        Player player = gameUnit as Player;

        if (data.InnerState == 0)
        {
            // 平滑旋转。
            RestrictRotationSpeed(player, FrostStoneParameter.JUMP_ATTACK_ROTATE_SPEED);

            component.UpdateTargetPositionOnGround(player, Distance, false, true);

            if (player.IsAnimationFinish())
            {
                data.InnerState = 1;
                data.startJumpingTime = Time.time;
                player.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);

                // Horizontal velocity is the flat distance to the target divided by
                // JUMP_ATTACK_TIME, so the arc lands on the target after that time.
                Vector3 speed = player.GetTargetPosition() - player.GetPosition();
                speed.y = 0;

                data.Speed = speed / FrostStoneParameter.JUMP_ATTACK_TIME;
                // Upward speed H/T with gravity -2H/T² brings the unit back to its start height
                // after T, with an apex of H/4; for H = 8 and T = 2 that means speed 4, gravity -4
                // and an apex of 2 reached after 1 s.
                data.Speed.y = FrostStoneParameter.JUMP_ATTACK_HEIGHT / FrostStoneParameter.JUMP_ATTACK_TIME;
                data.Gravity = -data.Speed.y * 2 / FrostStoneParameter.JUMP_ATTACK_TIME;
                // The target is kept so the landing test can compare heights against it.
                data.Position = player.GetTargetPosition();

                player.PlaySoundLoop(AudioName.FROSTSTONE_JUMP_ATTACK);

                player.ResetAttack(player.FrostStoneSkill.JumpAttackSkill);
            }
        }
        else if (data.InnerState == 1)
        {
            // Moving by the average of the old and new velocity keeps each frame's displacement
            // exact under constant gravity.
            Vector3 deltaSpeed = data.Speed;

            data.Speed += new Vector3(0, Time.deltaTime * data.Gravity, 0);

            deltaSpeed += data.Speed;
            deltaSpeed /= 2;
            // 跳跃是速度叠加模式。
            player.MoveDelta(deltaSpeed * Time.deltaTime);

            // 跳跃结束检查。
            if ((player.GetPosition().y < data.Position.y + 0.5f
                && player.GetCharacterController().isGrounded) 
                || Time.time - data.startJumpingTime > JumpingLastTime)
            {
                data.InnerState = 2;

                // Hits are checked only once, at the moment of landing.
                player.CheckHit2(player.FrostStoneSkill.JumpAttackSkill);

                player.StopSound(AudioName.FROSTSTONE_JUMP_ATTACK);

                player.PlayAnimation(AnimationString.ENEMY_JUMPING, WrapMode.ClampForever);
                GameObject smokeObject = Pool.sAllocate("SW2_Effect/B3_Jump02_smoke", player.GetPosition(), 2);
                player.PlaySound(AudioName.FROSTSTONE_JUMP02);

                if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
                {
                    PlayerBossStateInnerStateRequest req = new PlayerBossStateInnerStateRequest(this, data.InnerState);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(req);
                }
            }
        }
        else if (data.InnerState == 2)
        {
            // Step 2 moves the unit down 1 unit per second while the landing clip plays.
            player.MoveDelta(Vector3.down * Time.deltaTime);
            StartIdleWhenAnimFinish(player);
        }
    }

    public override void End(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        // The flight loop is stopped in case the state ends before landing.
        player.StopSound(AudioName.FROSTSTONE_JUMP_ATTACK);
    }

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    { }

    /// <summary>
    /// Repeats the landing clip, smoke and sound for a remote copy when step 2 arrives; any other
    /// value is logged as an error.
    /// </summary>
    public override void ChangeInnerState(Player player, int innerState)
    {
        if (innerState == 2)
        {
            MyData data = GetData<MyData>(player);
            data.InnerState = 2;

            player.PlayAnimation(AnimationString.ENEMY_JUMPING, WrapMode.ClampForever);
            GameObject smokeObject = Pool.sAllocate("SW2_Effect/B3_Jump02_smoke", player.GetPosition(), 2);
            player.PlaySound(AudioName.FROSTSTONE_JUMP02);
        }
        else
        {
            UnityEngine.Debug.LogError("innerState 不对");
        }
    }
}
