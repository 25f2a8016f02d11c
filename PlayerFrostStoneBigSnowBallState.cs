/*
 * Big snowball throw for the frost-stone boss. Start plays the clip, spawns launch smoke and fixes
 * a ground target up to SnowBallDistance ahead. Update turns the player at a capped rate and keeps
 * tracking the target. At the trigger time it launches one pooled ball that flies a parabola onto
 * the target. Flight length is set by BIG_SNOW_BALL_TIME and BIG_SNOW_BALL_HEIGHT rather than by
 * distance, so farther targets get faster balls.
 */
using UnityEngine;

/// <summary>
/// 雪人的大雪球.
/// </summary>
public class PlayerFrostStoneBigSnowBallState : PlayerBossState
{
    public class MyData : GameUnitStateData
    {
        public int InnerState;
    }

    public const float SnowBallDistance = 40;

    public GameUnitStateComponent component = new GameUnitStateComponent();

    public PlayerFrostStoneBigSnowBallState()
    {
    }

    public override void Start(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        data.InnerState = 0;

        Player player = gameUnit as Player;
        player.PlayAnimation("snowball2", WrapMode.ClampForever);
        player.GetAnimationObject().animation["snowball2"].speed = FrostStoneParameter.FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED[3];

        // 喷雾
        Pool.sAllocate("SW2_Effect/B3_Snowball02_smoke", gameUnit.GetPosition(), 4);

        // 获得目标位置
        component.UpdateTargetPositionOnGround(gameUnit, SnowBallDistance, true, true);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        StartIdleWhenAnimFinish(player);

        // 平滑旋转。
        RestrictRotationSpeed(player, FrostStoneParameter.BIG_SNOW_BALL_ROTATE_SPEED);

        // The target is refreshed every frame with the first flag false; at the trigger it is
        // refreshed again with true before the ball is aimed.
        component.UpdateTargetPositionOnGround(gameUnit, SnowBallDistance, false, true);

        if (player.IsAnimationTriggered(FrostStoneParameter.BIG_SNOW_BALL_TRIGGER_TIME))
        { // 方向矫正。
            component.UpdateTargetPositionOnGround(gameUnit, SnowBallDistance, true, true);

            // The ball starts 4 units in front of the player, and its velocity is measured from
            // there rather than from the player's position.
            Vector3 beginPosition = player.GetPosition() + player.GetTransform().forward * 4;

            Vector3 speed = player.GetTargetPosition() - beginPosition;
            // 保证水平，高度上升了也没事。
            speed.y = 0;

            // Horizontal velocity covers the distance in exactly BIG_SNOW_BALL_TIME; for example,
            // 20 units over 2 s gives 10 per second.
            speed /= FrostStoneParameter.BIG_SNOW_BALL_TIME;

            // With devSpeed = 2H/T² and an upward speed of H/T, a ball accelerated down by
            // devSpeed is back at launch height after T. Its apex is H/4; for H = 8 and T = 2 that
            // means devSpeed 4, upward speed 4 and an apex of 2.
            float devSpeed = FrostStoneParameter.BIG_SNOW_BALL_HEIGHT * 2 / (FrostStoneParameter.BIG_SNOW_BALL_TIME * FrostStoneParameter.BIG_SNOW_BALL_TIME);
            speed += new Vector3(0, devSpeed * FrostStoneParameter.BIG_SNOW_BALL_TIME, 0) / 2;

            GameObject snowBallGameObject = Pool.sAllocate("SW2_Effect/B3_Snowball02_ball");
            snowBallGameObject.transform.position = beginPosition;
            // A pooled object may already carry the script, so the script is reused or added once.
            // Reset is called only after all of its fields are set.
            var frostStoneBigSnowBallScript = snowBallGameObject.GetComponent<FrostStoneBigSnowBallScript>();
            if (frostStoneBigSnowBallScript == null)
            {
                frostStoneBigSnowBallScript = snowBallGameObject.AddComponent<FrostStoneBigSnowBallScript>();
            }
            frostStoneBigSnowBallScript.Speed = speed;
            frostStoneBigSnowBallScript.Gravity = -devSpeed;
            frostStoneBigSnowBallScript.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.BIG_SNOW_BALL);
            frostStoneBigSnowBallScript.ExplodeRadius = FrostStoneParameter.BIG_SNOW_BALL_EXPLODE_RADIUS;
            frostStoneBigSnowBallScript.Vfx = "SW2_Effect/B3_Snowball02_hit";
            frostStoneBigSnowBallScript.VfxSound = AudioName.FROSTSTONE_SNOWBALL2_END;
            frostStoneBigSnowBallScript.VfxDuration = 2;
            frostStoneBigSnowBallScript.Reset();
            frostStoneBigSnowBallScript.SetRadius(2.6f);
        }
    }

    public override void End(GameUnit gameUnit)
    { }

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    { }
}
