/*
 * Runs a boss dash that charges from wall to wall a set number of times. Start sets up the
 * per-enemy MyData, rolls one random yaw per dash, and on the master picks the first wall point.
 * Update speeds the enemy toward that point, drops ice-ground effects while it has ice armor, and
 * on a wall hit either picks the next point or ends early. UpdateAttackTargetPosition finds each
 * point by raycast and, in multiplayer, sends the dash index and point; DoResponse applies them on
 * the receiving side. IsFinish reports completion once InnerState reaches RANDOM_DASH_TIMES.
 */
using UnityEngine;

public class FrostStoneRandomDashState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		/// <summary>
		/// Index of the current dash; IsFinish ends the state when it equals RANDOM_DASH_TIMES.
		/// </summary>
		public int InnerState;
		public Vector3 Direction;

		public Vector3 Position;
		public Vector3 NextPosition;

		public float Speed;
		public Timer Timer = new Timer();

		public float StartTime;
		/// <summary>
		/// Random yaw per dash index, read only for odd indices in UpdateAttackTargetPosition.
		/// </summary>
		public float[] Rotate;

		public GameObject DashSmoke2;

		/// <summary>
		/// Position where the last ice-ground patch was spawned, used to space patches apart.
		/// </summary>
		public Vector3 LastPosition;
	}

	public FrostStoneRandomDashState()
        : base()
    {
	}
	
	public override void Start(Enemy enemy)
	{
		if (!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this,new MyData());
		}
		MyData data = enemy.StateData[this] as MyData;
		data.InnerState = 0;
		data.Timer.SetTimer(0.1f, false);

        enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
		enemy.LookAtTargetHorizontal();

		data.Speed = 0;
		data.LastPosition = enemy.GetPosition();

		// One extra slot is needed because the last wall hit increments InnerState to
		// RANDOM_DASH_TIMES before UpdateAttackTargetPosition reads Rotate[InnerState].
		data.Rotate = new float[FrostStoneParameter.RANDOM_DASH_TIMES + 1];
		for(int i=0;i<FrostStoneParameter.RANDOM_DASH_TIMES + 1;i++)
		{
			data.Rotate[i] = Random.Range(-FrostStoneParameter.RANDOM_DASH_DELTA_ANGLE,FrostStoneParameter.RANDOM_DASH_DELTA_ANGLE);
		}

		if (enemy.IsMasterPlayer)
		{
			// Direction is seeded with the facing because UpdateAttackTargetPosition reverses
			// Direction when the target is within RANDOM_DASH_CHANGE_DIR_DISTANCE.
			data.Direction = enemy.GetTransform().forward;
			UpdateAttackTargetPosition(enemy,data);
			data.Position = data.NextPosition;
			data.Direction = data.Position - enemy.GetPosition();
		}
		// Wall hits within the first second of each dash are ignored in Update.
		data.StartTime = Time.time;
		enemy.LookAtPointHorizontalAtOnce(data.Position);
		
		FrostStone frost = enemy as FrostStone;
		frost.ResetAttack(frost.mSkill.RandomDashAttackSkill);	

        frost.CurrentRandomDashHitNum = 0;

	    Pool.sAllocate("SW2_Effect/B3_Dash01_smoke", enemy.GetPosition(), 4.0f);
	    data.DashSmoke2 = Pool.sGetInstance().Allocate("SW2_Effect/B3_Dash02_smoke");
	    data.DashSmoke2.transform.parent = enemy.GetTransform();
	    data.DashSmoke2.transform.localPosition = Vector3.zero;

        frost.PlaySoundLoop(AudioName.FROSTSTONE_DASH);
    }
	
	public override void Update(Enemy enemy, float deltaTime)
	{
		MyData data = enemy.StateData[this] as MyData;
		FrostStone frost = enemy as FrostStone;

		if (data.InnerState < FrostStoneParameter.RANDOM_DASH_TIMES)
		{	//没达到最大攻击次数
				
			//走动
			Vector3 dir = data.Position - enemy.GetPosition();
			// Moves by Speed along the flattened-or-not direction to Position, plus a fixed
			// downward offset every frame; this uses Time.deltaTime rather than the deltaTime
			// parameter.
			frost.MoveDelta(data.Speed*dir.normalized*Time.deltaTime + Vector3.down);
			float maxSpeed = !frost.IsHardMode()?FrostStoneParameter.RANDOM_DASH_MAX_SPEED[0]:FrostStoneParameter.RANDOM_DASH_MAX_SPEED[1];
			// Speed starts at 0 on each dash and ramps linearly; with ACCELERATE 20 and a max of
			// 10 it reaches full speed after 0.5 seconds.
			data.Speed = Mathf.MoveTowards(data.Speed,maxSpeed,Time.deltaTime*FrostStoneParameter.RANDOM_DASH_ACCELERATE);

			if (frost.HasIceArmor)
			{
				// Squared distance is compared against a squared threshold, so a patch appears
				// each time the enemy has moved that far since the last one.
				if (Vector3.SqrMagnitude(enemy.GetPosition() - data.LastPosition) >= FrostStoneParameter.ICE_GROUND_VFX_DISTANCE_SQR)
				{
					data.LastPosition = enemy.GetPosition();
					GameObject vfx = Pool.sAllocate("SW2_Effect/B3_IceGround",enemy.GetPosition() + new Vector3(0,0.4f,0));
	                FrostStoneIceGroundScript iceGround = vfx.GetComponent<FrostStoneIceGroundScript>();
					iceGround.Duration = 5.0f;
					iceGround.SetDamageInfo(FrostStoneParameter.GetInstance(),(int)FrostStoneParameter.ICEGROUND_DAMAGE_TYPE);
					iceGround.Attacker = enemy;
					iceGround.Reset();
				}
			}

			//下一个点
			if (frost.IsMasterPlayer && frost.mWallCheck.IsHitWall && Time.time - data.StartTime > 1.0f)
			{
                //最后一次碰墙停止
                if (!frost.IsHardMode() && frost.CurrentRandomDashHitNum >= FrostStoneParameter.RANDOM_DASH_QUIT_HIT_NUM) 
                {
                    data.InnerState = FrostStoneParameter.RANDOM_DASH_TIMES;
                }
                else
                {
                    // InnerState is advanced before the point is chosen, so the odd/even rotation
                    // and the sent byte use the new index; after the first wall hit it becomes 1
                    // and the direction is turned by Rotate[1].
                    data.InnerState++;
                    data.Speed = 0;
                    UpdateAttackTargetPosition(enemy,data);
                    data.Position = data.NextPosition;
                    data.Direction = data.Position - enemy.GetPosition();
                    data.StartTime = Time.time;
                    enemy.LookAtPointHorizontalAtOnce(data.Position);
                    // Resets the skill so the new dash can hit again.
                    frost.ResetAttack(frost.mSkill.RandomDashAttackSkill);
                }
			}
			
			//攻击
			frost.CheckHit2(frost.mSkill.RandomDashAttackSkill);
		}
	}

    public override void End(Enemy enemy)
    {
        // Returns the attached smoke to the pool and stops the looping dash sound.
        MyData data = this.GetData<FrostStoneRandomDashState.MyData>(enemy);
        if (data.DashSmoke2 != null)
        {
            Pool.sGetInstance().Deallocate(data.DashSmoke2);
        }

        enemy.StopSound(AudioName.FROSTSTONE_DASH);
    }
	
	public override bool IsFinish(GameUnit gameUnit)
	{
		MyData data = gameUnit.StateData[this] as MyData;
		return data.InnerState == FrostStoneParameter.RANDOM_DASH_TIMES;
	}

	private void UpdateAttackTargetPosition(Enemy enemy,MyData data)
	{
		Vector3 dir = Vector3.zero;
		// Close to the target the enemy heads back opposite its current dash direction; otherwise
		// it heads at the target, both flattened to the ground plane.
		if (Vector3.Magnitude(enemy.GetTargetPosition() - enemy.GetPosition()) < FrostStoneParameter.RANDOM_DASH_CHANGE_DIR_DISTANCE)
		{
			dir = -data.Direction;
			dir.y = 0;
			dir = dir.normalized;
		}
		else
		{
			dir = enemy.GetTargetPosition() - enemy.GetPosition();
			dir.y = 0;
			dir = dir.normalized;
		}
		
		// Odd dashes are turned by that dash's random yaw; even dashes keep the straight
		// direction.
		if (data.InnerState % 2 == 1)
		{
			dir = Quaternion.Euler(0,data.Rotate[data.InnerState],0) * dir;//偶数次，奇数的攻击角色不容易躲 
		}	
		
		Ray ray = new Ray(enemy.GetPosition()+Vector3.up,dir);
		RaycastHit hit;
		// Casts up to 500 units from one unit above the enemy against the wall layer only; without
		// a hit, NextPosition keeps its previous value and an error is logged.
		if(Physics.Raycast(ray,out hit,500,1 << PhysicsLayer.WALL_AGAINST_PALYER))
		{
			data.NextPosition = hit.point;
		}
		else
		{
			Debug.LogError("居然没墙？？");
		}	

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            // Payload size 13 is one byte for the index plus three 4-byte floats for the point.
            EnemyStateDataRequest request = new EnemyStateDataRequest(enemy.EnemyID, enemy.GetConditionStateId(this), 13);
			request.Data.AddByte((byte)data.InnerState);
            request.Data.AddVector3(data.NextPosition);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
	}

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
        MyData data = this.GetData<FrostStoneRandomDashState.MyData>(gameUnit);
        // Reads the byte and the vector in the order UpdateAttackTargetPosition writes them, then
        // resets speed, timer and attack as the master does.
        data.InnerState = buffer.ReadByte();
		
        FrostStone frost = gameUnit as FrostStone;		
		data.Position = buffer.ReadVector3();
        data.Direction = data.Position - gameUnit.GetPosition();
        data.Speed = 0;
        data.StartTime = Time.time;
        frost.LookAtPointHorizontalAtOnce(data.Position);
        frost.ResetAttack(frost.mSkill.RandomDashAttackSkill);
    }
}
