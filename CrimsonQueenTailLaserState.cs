/*
 * Runs a charged tail-laser sweep in three steps. The boss charges while the first animation
 * plays, then fires a pooled laser while rotating for a fixed time, then waits for the closing
 * animation. The turn direction comes from the target's side; in multiplayer the master sends it
 * so other clients rotate the same way through DoResponse. End returns the laser and hides the
 * charge effect if the state is left early.
 */
using UnityEngine;

//-------------------------------------------------------------------------------
//  尾部激光
//  ===============================================================================
//  CQ长激光
//  此状态下，CQ蓄力后从尾部射出一条长激光，并旋转一段时间进行扫射。
//-------------------------------------------------------------------------------
public class CrimsonQueenTailLaserState : EnemyState
{
	/// <summary>
	/// InnerState is 0 charge, 1 fire, 2 wind-down. Point is the boss's laser mount, and SideValue
	/// is +1 or -1 and sets the turn direction.
	/// </summary>
	public class MyData : GameUnitStateData
	{
		public int InnerState;
		public Transform Point;
		public GameObject Laser;
		public float StartTime;
		public float SideValue;
		public GameObject VFX;
	}

	public override void Start(Enemy enemy)
	{
		CrimsonQueen cq = enemy as CrimsonQueen;
		MyData data = GetData<MyData>(enemy);
		
		data.InnerState = 0;
		data.Point = cq.LaserPoint;

		// The charge effect is attached to the mount so it moves with it; it is hidden and dropped
		// once charging ends.
		data.VFX = Pool.sGetInstance().Allocate("SW2_Effect/B5_Laser_Charge_small");
		data.VFX.transform.parent = data.Point;
		data.VFX.transform.localPosition = Vector3.zero;

		enemy.PlayAnimation("laser01", WrapMode.ClampForever);
		enemy.LookAtTargetHorizontal();

		enemy.PlaySound(AudioName.DEADEYE_LASER_LONG0);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		MyData data = GetData<MyData>(enemy);
		CrimsonQueen cq = enemy as CrimsonQueen;
		
		// 蓄力
		if (data.InnerState == 0)
		{
			if (enemy.IsAnimationFinish())
			{
				data.VFX.SetActive (false);
				data.VFX = null;
				data.InnerState = 1;

				// 播放激光动画
				enemy.PlayAnimation("laser02", WrapMode.Loop);

				enemy.PlaySoundLoopSingle(AudioName.CRIMSONQUEEN_LASER02);

				// 开始记录激光输出时间
				data.StartTime = Time.time;
				data.Laser = Pool.sGetInstance().Allocate("SW2_Effect/B5_laser");
				LaserScript laser = GameWorld.GetComponent<LaserScript>(data.Laser);
				laser.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.TAIL_LASER);
				laser.Attacker = enemy;
				laser.KnockSpeed = CrimsonQueenParameter.TAIL_LASER_KNOCK_SPEED;

				data.Laser.transform.eulerAngles = enemy.GetTransform().eulerAngles;
				// The laser sits 1 unit along the mount's local x axis, and this placement is
				// repeated each frame while firing.
				data.Laser.transform.position = data.Point.TransformPoint(1f, 0f, 0f);

				// 根据目标所在的方向选取旋转方向
				if (enemy.GetTarget() != null)
				{
					// The y component of forward crossed with the direction to the target is
					// positive when the target is to the right. For example, forward (0,0,1) and
					// direction (1,0,0) give y = 1, so the boss turns toward the target; with no
					// target it turns left.
					float value = Vector3.Cross(enemy.GetTransform().forward, enemy.GetTarget().GetPosition() - enemy.GetPosition()).y;
					data.SideValue = value > 0f ? 1 : -1;
				}
				else
				{
					data.SideValue = -1f;
				}

				// Free turning is switched off while this state rotates the boss itself.
				enemy.SetCanTurn(false);

				// 网游需要同步旋转方向
				if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && enemy.IsMasterPlayer)
				{
					EnemyStateDataRequest request = new EnemyStateDataRequest((int)enemy.EnemyID, enemy.GetConditionStateId(this));
					request.Data.AddBool(data.SideValue > 0f);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
			}
		}
		// 激光输出状态，自身会在旋转一定的时间后终止
		else if (data.InnerState == 1)
		{
			// The rotation speed is in degrees per second around world up, signed by SideValue.
			enemy.GetTransform().Rotate(new Vector3(0f, CrimsonQueenParameter.TAIL_LASER_ROTATE_SPEED * Time.deltaTime * data.SideValue, 0f), Space.World);
			data.Laser.transform.position = data.Point.TransformPoint(1f, 0f, 0f);
			data.Laser.transform.LookAt(data.Laser.transform.position + enemy.GetTransform().forward);

			// The sweep lasts TAIL_LASER_DURATION seconds from when firing began.
			if (Time.time - data.StartTime > CrimsonQueenParameter.TAIL_LASER_DURATION)
			{
				data.InnerState = 2;
				enemy.PlayAnimation("laser03", WrapMode.ClampForever);

				if (data.Laser != null)
				{
					Pool.sGetInstance().Deallocate(data.Laser);
					data.Laser = null;
					enemy.StopSound(AudioName.CRIMSONQUEEN_LASER02);
				}
			}
		}
		// 等待收尾动画结束
		else if (data.InnerState == 2)
		{
		}
	}

	public override void End(Enemy enemy)
	{
		MyData data = GetData<MyData>(enemy);
		
		// A laser still present here means the state ended during firing.
		if (data.Laser != null)
		{
			Pool.sGetInstance().Deallocate(data.Laser);
			data.Laser = null;
		}

		if (data.VFX != null) {
			data.VFX.SetActive (false);
		}

		enemy.StopSound(AudioName.CRIMSONQUEEN_LASER02);
	}

	public override bool IsFinish(GameUnit gameUnit)
	{
		MyData data = GetData<MyData>(gameUnit);
		// The state finishes only after the wind-down animation completes.
		return data.InnerState == 2 && gameUnit.IsAnimationFinish();
	}

	public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
	{
		MyData data = GetData<MyData>(gameUnit);
		
		// The master sends true for a right turn.
		bool right = buffer.ReadBool();
		data.SideValue = right ? 1f : -1f;
	}
}
