/*
 * Small snowball volley of the frost-stone boss. In multiplayer the local player picks a spread of
 * landing points around a ground target and sends them at most every 0.1 s until the trigger time;
 * remote copies receive them in DoResponse. At the trigger the local player recomputes the points
 * once more, then each instance launches one pooled ball per point at a fixed horizontal speed
 * along a parabola. The last point is always the target itself, and the others fan out on
 * alternating sides of it.
 */
using UnityEngine;

/// <summary>
/// 雪人的小雪球.
/// </summary>
public class PlayerFrostStoneSmallSnowBallState : PlayerBossState
{
    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public Vector3[] Positions;
        public Timer Timer = new Timer();
    }

    public const float SnowBallDistance = 40;

    public GameUnitStateComponent component = new GameUnitStateComponent();

    public PlayerFrostStoneSmallSnowBallState()
    {
    }

    public override void Start(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        data.InnerState = 0;

        // The timer limits position updates sent during the wind-up to one per 0.1 s.
        data.Timer.SetTimer(0.1f, false);

        Player player = gameUnit as Player;
        player.PlayAnimation("snowball", WrapMode.ClampForever);
        player.GetAnimationObject().animation["snowball"].speed = FrostStoneParameter.FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED[2];

         // Only a local player in multiplayer computes positions at Start; single-player fills
         // them at the trigger.
         if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
         {
             // 获得目标位置
             component.UpdateTargetPositionOnGround(gameUnit, SnowBallDistance, true, false);

             data.Positions = GetPositions(player.GetPosition(), player.GetTargetPosition());

             SendPositions(player);
         }
        // 喷雾
        Pool.sAllocate("SW2_Effect/B3_Snowball01_smoke", player.GetPosition(), 4);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;

        if (player.IsAnimationTriggered(0.35f))
        {
            player.PlaySound(AudioName.FROSTSTONE_SNOWBALL);
        }

        MyData data = player.StateData[this] as MyData;

        if (player.IsLocal() && player.CurrentAnimTime < FrostStoneParameter.SMALL_SNOW_BALL_TRIGGER_TIME
            && data.Timer.Ready() 
            && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            // Do restarts the timer so the next send waits another 0.1 s.
            data.Timer.Do();

            // 获得目标位置
            component.UpdateTargetPositionOnGround(gameUnit, SnowBallDistance, true, false);

            data.Positions = GetPositions(player.GetPosition(), player.GetTargetPosition());

            SendPositions(player);
        }

        if (player.IsAnimationTriggered(FrostStoneParameter.SMALL_SNOW_BALL_TRIGGER_TIME))
        {
            // 方向矫正。
            if (player.IsLocal())
            {
                // 获得目标位置
                component.UpdateTargetPositionOnGround(gameUnit, SnowBallDistance, true, false);

                // The points are recomputed just before the throw so the volley aims where the
                // target is now; remote instances use the last set they received.
                data.Positions = GetPositions(player.GetPosition(), player.GetTargetPosition());
            }

            foreach (Vector3 pos in data.Positions)
            {
                Vector3 beginPosition = player.GetPosition() + player.GetTransform().forward * 4;

                Vector3 speed = pos - beginPosition;
                // 保证水平，高度上升了也没事。
                speed.y = 0;

                // Flight time follows from distance at a fixed horizontal speed; for example, 30
                // units at 15 per second takes 2 s. Launch speed H/time and acceleration 2·vy/time
                // bring the ball back to launch height on arrival, with an apex of H/4.
                float time = speed.magnitude / FrostStoneParameter.SMALL_SNOW_BALL_HORIZONTAL_SPEED;
                speed = speed.normalized * FrostStoneParameter.SMALL_SNOW_BALL_HORIZONTAL_SPEED;
                speed.y += FrostStoneParameter.SMALL_SNOW_BALL_HEIGHT / time;

                float acceleration = speed.y * 2 / time;

                GameObject snowBallGameObject = Pool.sAllocate("SW2_Effect/B3_Snowball01_ball");
                snowBallGameObject.transform.position = beginPosition;
                // A pooled ball may already carry the script, so the script is reused or added
                // once before its fields are set and Reset is called.
                ParaHitCheckScript script = snowBallGameObject.GetComponent<ParaHitCheckScript>();
                if (script == null)
                {
                    script = snowBallGameObject.AddComponent<ParaHitCheckScript>();
                }
                script.Speed = speed;
                script.Gravity = -acceleration;
                script.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.SMALL_SNOW_BALL);
                script.Vfx = "SW2_Effect/B3_Snowball01_hit";
                script.VfxSound = AudioName.FROSTSTONE_SNOWBALL;
                script.VfxDuration = 2;
                script.Attacker = gameUnit;
                script.Reset();
                script.SetRadius(1.2f);
            }
        }

        StartIdleWhenAnimFinish(player);
    }

    public override void End(GameUnit gameUnit)
    { }

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
        MyData data = GetData<MyData>(gameUnit);
        // Exactly SMALL_SNOW_BALL_NUM vectors are read, which matches what SendPositions writes,
        // because GetPositions always allocates that many.
        data.Positions = new Vector3[FrostStoneParameter.SMALL_SNOW_BALL_NUM];
        for (int i = 0; i < data.Positions.Length; i++)
        {
            data.Positions[i] = buffer.ReadVector3();
        }
    }

    private void SendPositions(Player player)
    {
        MyData data = GetData<MyData>(player);
        // The payload reserves three floats per point; for example, 5 points need 5·3·4 = 60
        // bytes.
        PlayerBossStateDataRequest req = new PlayerBossStateDataRequest(player.GetChannelID(), ID, data.Positions.Length * 3 * sizeof(float));
        for (int i = 0; i < data.Positions.Length; i++)
        {
            req.Data.AddVector3(data.Positions[i]);
        }

        GameApp.GetInstance().GetNetworkManager().SendRequest(req);
    }

    /// <summary>
    /// 传入自己的位置和目标的位置，获得一堆坐标。
    /// 
    /// 选取一个中心线。
    /// 中心线随机旋转45~135度。
    /// 随机一个半径R。
    /// 最后一个点为目标坐标。
    /// </summary>
    private Vector3[] GetPositions(Vector3 thisPos, Vector3 targetPos)
    {
        // Each point except the last is the target plus the direction to the target turned about Y
        // by a random 45 to 135 degrees, positive for even i and negative for odd i, and scaled by
        // a random radius within SAMLL_SNOW_BALL_RADIUS. Facing +Z, a turn of 90 degrees with
        // radius 3 lands at target + (3, 0, 0). If the target equals the player's position, the
        // direction is zero and every point collapses onto the target.
        Vector3[] result = new Vector3[FrostStoneParameter.SMALL_SNOW_BALL_NUM];

        Vector3 forward = targetPos - thisPos;
        forward = forward.normalized;

        Vector3 centerPosition = targetPos;

        for (int i = 0; i < FrostStoneParameter.SMALL_SNOW_BALL_NUM - 1; i++)
        {
            int dir = i % 2 == 0 ? 1 : -1;
            result[i] = centerPosition + Quaternion.Euler(0, Random.Range(dir * 45f, dir * 135f), 0) * forward * Random.Range(FrostStoneParameter.SAMLL_SNOW_BALL_RADIUS.x, FrostStoneParameter.SAMLL_SNOW_BALL_RADIUS.y);
        }
        result[result.Length - 1] = centerPosition;

        return result;
    }
}
