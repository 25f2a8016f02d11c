/*
 * Throws a volley of snowballs that land around and behind the player. The master computes landing
 * points with GetPositions; in multiplayer it resends them on a timer until the throw moment, and
 * DoResponse stores them on other copies. When the animation reaches SMALL_SNOW_BALL_TRIGGER_TIME,
 * each point gets a pooled projectile launched from four units in front of the enemy, with a
 * velocity and gravity that bring it back to launch height at that point.
 */
using UnityEngine;

public class FrostStoneSmallSnowBallAttackState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public int InnerState;
		public Timer Timer = new Timer();
		public Vector3[] Positions;
	}
	
	public FrostStoneSmallSnowBallAttackState()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
        if (!enemy.StateData.ContainsKey(this))
        {
            enemy.StateData.Add(this, new MyData());
        }
        MyData data = enemy.StateData[this] as MyData;
		data.InnerState = 0;
        // A 0.1 second timer throttles how often the master resends the points.
        data.Timer.SetTimer(0.1f, false);

		enemy.PlayAnimation("snowball",WrapMode.ClampForever);

        if (enemy.IsMasterPlayer && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
			data.Positions = GetPositions(enemy.GetPosition(),enemy.GetTargetPosition());
            SendPositions(enemy);
        }

		enemy.LookAtTargetHorizontal();
		Pool.sAllocate("SW2_Effect/B3_Snowball01_smoke",enemy.GetPosition(),4);
	}
	
	public override void Update(Enemy enemy, float deltaTime)
	{
		if (enemy.IsAnimationTriggered(0.35f)){
			enemy.PlaySound(AudioName.FROSTSTONE_SNOWBALL);
		}
		MyData data = enemy.StateData[this] as MyData;
        // Before the throw, the master refreshes and sends the points at most once per timer
        // period, so remote copies hold points close to the player's current position.
        if (enemy.IsMasterPlayer && enemy.CurrentAnimTime < FrostStoneParameter.SMALL_SNOW_BALL_TRIGGER_TIME && data.Timer.Ready() && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            data.Timer.Do();
            data.Positions = GetPositions(enemy.GetPosition(),enemy.GetTargetPosition());
            SendPositions(enemy);
        }

		if (enemy.IsAnimationTriggered(FrostStoneParameter.SMALL_SNOW_BALL_TRIGGER_TIME))
		{
			if (enemy.IsMasterPlayer)
			{
                // The master recomputes the points at the throw frame without sending them, so its
                // final points can differ from the last sent ones.
                data.Positions = GetPositions(enemy.GetPosition(),enemy.GetTargetPosition());
			}
			
			// On other copies the points are the ones last received through DoResponse.
			for(int i=0;i<data.Positions.Length;i++)
			{
				Vector3 pos = enemy.GetPosition() + enemy.GetTransform().forward * 4;
                Vector3 target = data.Positions[i];
                Vector3 dir = target - pos;
                dir.y = 0;
                // Flight time is horizontal distance over horizontal speed; with gravity 2*vy/time
                // the height returns to zero at that time. Example: distance 20 and speed 10 give
                // time 2; HEIGHT 4 gives vy 2 and gravity 2.
                float time = dir.magnitude / FrostStoneParameter.SMALL_SNOW_BALL_HORIZONTAL_SPEED;
                Vector3 speed = dir.normalized * FrostStoneParameter.SMALL_SNOW_BALL_HORIZONTAL_SPEED;
                speed.y += FrostStoneParameter.SMALL_SNOW_BALL_HEIGHT / time;
                float gravity = 2 * speed.y / time;

                GameObject vfx = Pool.sAllocate("SW2_Effect/B3_Snowball01_ball");
                vfx.transform.position = pos;
                ParaHitCheckScript snowBall = vfx.GetComponent<ParaHitCheckScript>();
                // A pooled object may lack the hit script, so it is added on first use.
                if (snowBall == null)
                {
                    snowBall = vfx.AddComponent<ParaHitCheckScript>();
                }
                snowBall.Speed = speed;
                snowBall.Gravity = -gravity;
                snowBall.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.SMALL_SNOW_BALL_DAMAGE_TYPE);
                snowBall.Vfx = "SW2_Effect/B3_Snowball01_hit";
                snowBall.VfxSound = AudioName.FROSTSTONE_SNOWBALL;
                snowBall.VfxDuration = 2.0f;
                snowBall.Attacker = enemy;
                snowBall.Reset();
			}
		}
	}

    public override void End(Enemy enemy)
    {
    }

    private void SendPositions(Enemy enemy)
    {
        FrostStoneSmallSnowBallAttackState.MyData data = this.GetData<FrostStoneSmallSnowBallAttackState.MyData>(enemy);
        // Reserves three 4-byte floats per point; five points would need 60 bytes.
        EnemyStateDataRequest request = new EnemyStateDataRequest(enemy.EnemyID, enemy.GetConditionStateId(this), data.Positions.Length * 3 * 4);
        for (int i = 0; i < data.Positions.Length; i++)
        {
            request.Data.AddVector3(data.Positions[i]);
        }
        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
    }

    private Vector3[] GetPositions(Vector3 enemyPos, Vector3 playerPos)
    {
        // The last slot is the point behind the player; the others are scattered around it.
        Vector3[] positions = new Vector3[FrostStoneParameter.SMALL_SNOW_BALL_NUM];
        Vector3 playerDir = playerPos - enemyPos;
        playerDir = playerDir.normalized;

        //在玩家背后的位置
        Vector3 behindPlayerPos = playerPos + playerDir * FrostStoneParameter.SMALL_SNOW_BALL_BEHIND_PLAYER_DISTANCE;

        for (int i = 0; i < FrostStoneParameter.SMALL_SNOW_BALL_NUM - 1; i++)
        {
            // Even indices rotate by positive angles and odd indices by negative ones, putting the
            // points on alternating sides.
            int sign = (i % 2) == 0 ? 1 : -1;
            //45~135随机角度
            positions[i] = behindPlayerPos + Quaternion.Euler(0, Random.Range(sign*45f,sign*135f), 0) * playerDir * Random.Range(FrostStoneParameter.SAMLL_SNOW_BALL_RADIUS.x,FrostStoneParameter.SAMLL_SNOW_BALL_RADIUS.y);
        }

        positions[positions.Length - 1] = behindPlayerPos;

        return positions;
    }

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
        MyData data = this.GetData<MyData>(gameUnit);
        // Reads SMALL_SNOW_BALL_NUM vectors, matching the count that GetPositions always produces.
        data.Positions = new Vector3[FrostStoneParameter.SMALL_SNOW_BALL_NUM];
        for (int i = 0; i < data.Positions.Length; i++)
        {
            data.Positions[i] = buffer.ReadVector3();
        }
    }
}
