/*
 * Flies the boss through a bomb-laying run as a six-step machine kept in MyData.InnerState. It
 * walks back to a shared arena point, rises, and flies an outward spiral while dropping pooled
 * bombs. It then circles at a fixed radius for a set time, flies straight out to a landing point
 * and descends onto the floor. Start must run first to reset the step and fetch the arena point;
 * Update then advances one step each time its condition is met, and IsFinish reports completion at
 * step 6. FlyRound is shared by the spiral and circling steps; it moves the boss and drops bombs
 * based on accumulated flight distance.
 */
using UnityEngine;
using System.Collections.Generic;

//-------------------------------------------------------------------------------
//  布雷阶段状态类
//  此状态下，CQ浮起，像水母一样螺旋飞行并向下丢炸弹，最后飞到外圈落回地面。
//-------------------------------------------------------------------------------
public class CrimsonQueenExplosionSpawnState : EnemyState
{

	/// <summary>
	/// Per-unit state. InnerState counts 0 walk-in, 1 rise, 2 spiral, 3 circle, 4 fly out, 5
	/// descend, 6 done. StartPosition is the horizontal center all radii are measured from,
	/// BombDistance is the distance flown since the last bomb, and BombList keeps every bomb
	/// dropped so a later Start can detonate leftovers.
	/// </summary>
	public class MyData : GameUnitStateData
	{
		public int InnerState = 0;
		public Vector3 StartPosition;
		public Vector3 EndPosition;
		public float MoveUpSpeed;
		public float FlySpeed;
		public float BombDistance = 0f;
		public float OutsideMoveStartTime;
		public List<CrimsonQueenBomb> BombList = new List<CrimsonQueenBomb>();
	}

	public override void Start(Enemy enemy)
	{

		MyData data = GetData<MyData>(enemy);

		data.InnerState = 0;

		// 记录起始位置
		GameObject startPos = GameObject.Find("__BossStartPosition");
		// The marker is looked up by name and shared with other states, so the first state to run
		// fixes the arena center at the target's position and later runs reuse it.
		if (startPos == null)
		{
			startPos = new GameObject("__BossStartPosition");
			startPos.transform.position = enemy.GetTarget().GetPosition();
		}
		data.StartPosition = startPos.transform.position;
		data.MoveUpSpeed = CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_SPEED;
		data.FlySpeed = CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_SPEED;

		enemy.LookAtPointHorizontalAtOnce(data.StartPosition);
		enemy.PlayAnimation("run", WrapMode.Loop);

		enemy.MoveToward(data.StartPosition, CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_TO_START_SPEED);

		// Bombs still active from an earlier run of this state are detonated here; null or
		// inactive entries are skipped.
		foreach (CrimsonQueenBomb bomb in data.BombList)
		{
			if (bomb != null && bomb.gameObject.activeSelf)
			{
				bomb.Explode();
			}
		}
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		MyData data = GetData<MyData>(enemy);
		CrimsonQueen cq = enemy as CrimsonQueen;
		// 飘回起始地点
		if (data.InnerState == 0)
		{
			// A squared distance under 1 means the boss is within 1 unit of the center.
			if (Vector3.SqrMagnitude(enemy.GetPosition() - data.StartPosition) < 1f)
			{
				data.InnerState++;
				enemy.PlayAnimation("fly01", WrapMode.ClampForever);
				enemy.StopNavMesh();

				// 朝向玩家
				if (enemy.GetTarget() != null)
				{
					enemy.GetTransform().LookAt(enemy.GetTarget().GetPosition());
				}
			}
		}
		else
		{
			// 先螺线飘起
			if (data.InnerState == 1)
			{
				// Rising starts only once the animation time reaches the configured rise time; the
				// speed then grows each frame by the acceleration, so the climb speeds up.
				if (enemy.CurrentAnimTime >= CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_TIME)
				{
					enemy.GetTransform().Translate(0f, data.MoveUpSpeed * Time.deltaTime, 0f, Space.World);
					data.MoveUpSpeed += CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_ACC * Time.deltaTime;

					if (enemy.GetPosition().y - data.StartPosition.y > CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_HEIGHT)
					{
						data.InnerState++;
						enemy.PlayAnimation("fly02", WrapMode.Loop);

						// 接下来要往下丢炸弹，防止正下方留下空白区，水平移动一下
						data.StartPosition -= enemy.GetTransform().right;
						// The one-unit shift above also makes the horizontal offset from the
						// center non-zero; directly above the center, the cross product in
						// FlyRound would be zero and the boss would not move. The distance is
						// reset so the first bomb waits a full interval.
						data.BombDistance = 0f;
					}
				}
			}
			// 水母飞行
			else if (data.InnerState == 2)
			{
				// FlyRound returns the squared horizontal distance from the center, hence the
				// comparison against the squared maximum radius.
				float radius = FlyRound(cq, data, true);

				// 达到边缘距离后，离开边缘
				if (radius > CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_MAX_RADIUS * CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_MAX_RADIUS)
				{
					data.InnerState++;
					data.OutsideMoveStartTime = Time.time;
				}
			}
			// 飞到边缘
			else if (data.InnerState == 3)
			{
				FlyRound(cq, data, false);

				// Circling lasts OUTSIDE_MOVE_TIME seconds, measured from the time stored on
				// entering step 3.
				if (Time.time - data.OutsideMoveStartTime > CrimsonQueenParameter.EXPLOSION_SPAWN_OUTSIDE_MOVE_TIME)
				{
					data.InnerState++;
					Vector3 diff = enemy.GetPosition() - data.StartPosition;
					diff.y = 0f;
					// The landing point lies on the line from the center through the boss, at
					// FLY_BACK_RADIUS from the center and at the current height, so step 4 is a
					// straight, level flight.
					Vector3 outside = data.StartPosition + diff.normalized * CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_BACK_RADIUS;
					outside.y = enemy.GetPosition().y;
					data.EndPosition = outside;
					enemy.GetTransform().LookAt(data.EndPosition);
				}
			}
			else if (data.InnerState == 4)
			{
				enemy.GetTransform().position = Vector3.MoveTowards(enemy.GetPosition(), data.EndPosition, data.FlySpeed * Time.deltaTime);

				Vector3 diff = enemy.GetPosition() - data.EndPosition;
				if (diff.sqrMagnitude < 1f)
				{
					data.InnerState++;
					enemy.PlayAnimation("fly03", WrapMode.ClampForever);

					Ray ray = new Ray(enemy.GetPosition(), Vector3.down);
					RaycastHit hit;
					// The ray checks only the floor layer, straight down with no length limit; if
					// nothing is hit, the boss lands where it is, at the center's height plus the
					// same small lift.
					if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << PhysicsLayer.FLOOR))
					{
						data.EndPosition = hit.point + new Vector3(0f, 0.1f, 0f);  // 地面加高一点避免模型破面
					}
					else
					{
						data.EndPosition = enemy.GetPosition();
						data.EndPosition.y = data.StartPosition.y + 0.1f;
					}
				}
			}
			// 逐渐飞下
			else if (data.InnerState == 5)
			{
				enemy.GetTransform().Translate(Vector3.down * CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_DOWN_SPEED * Time.deltaTime);

				// Once the boss passes below the landing height it is snapped onto it, so a large
				// frame step never leaves it under the floor; step 6 then ends the state.
				if (enemy.GetPosition().y < data.EndPosition.y)
				{
					enemy.GetTransform().position = data.EndPosition;
					data.InnerState++;
				}
			}


		}

	}

	public override void End(Enemy enemy)
	{
		enemy.StopNavMesh();
	}

	public override bool IsFinish(GameUnit gameUnit)
	{
		MyData data = GetData<MyData>(gameUnit);

		return data.InnerState == 6;
	}

	/// <summary>
	/// Moves the boss one frame around the center and drops a bomb whenever enough distance has
	/// been flown. With rotate true it follows a tilted tangent, so the radius changes and traces
	/// the spiral; otherwise it is pinned to the maximum radius.
	/// </summary>
	private float FlyRound(EnemyBoss enemy, MyData data, bool rotate)
	{
		// 往下丢炸弹
		if (data.BombDistance > CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_INTERVAL_DISTANCE[enemy.GetMindStateInt()])
		{
			data.BombDistance = 0f;

			GameObject obj = Pool.sGetInstance().Allocate("Enemy/L1/Boss/Weapon/CqBomb", enemy.GetPosition());

			CrimsonQueenBomb bomb = obj.GetComponent<CrimsonQueenBomb>();
			data.BombList.Add(bomb);
			bomb.Reset();
			bomb.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.EXPLOSION_SPAWN);
			bomb.Attacker = enemy;
			bomb.KnockSpeed = CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_KNOCK_SPEED;

			DestructibleObjectScript des = obj.GetComponent<DestructibleObjectScript>();
			// Heroic difficulty gives bombs the HERO hit points; a bomb destroyed by damage calls
			// Explode through onDead.
			des.MaxHp = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.HEROIC
				? CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_HP_HERO : CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_HP;
			des.DoNotDestroy = true;
			des.onDead = bomb.Explode;
			des.Activate();

			AudioManager.GetInstance().PlaySoundAt(AudioName.CRIMSONQUEEN_BOMB_DROP, obj.transform.position);

		}

		// 离起始位置的向量
		Vector3 diff = enemy.GetPosition() - data.StartPosition;
		diff.y = 0f;
		// 计算向量，垂直于与起始位置连线的向量，螺线飘
		Vector3 vec = Vector3.Cross(diff, Vector3.up);
		Vector3 diffVec = vec.normalized;
		// 螺线飘
		if (rotate)
		{
			// Turning the tangent by a fixed yaw tilts it off the circle, so the distance to the
			// center changes every frame.
			diffVec = Quaternion.Euler(0f, CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_ROTATE_ANGLE, 0f) * diffVec;
			enemy.GetTransform().Translate(diffVec * data.FlySpeed * Time.deltaTime, Space.World);
		}
		// 水平飞行
		else
		{
			Vector3 pos = enemy.GetPosition() + diffVec * data.FlySpeed * Time.deltaTime;
			Vector3 posDef = pos - data.StartPosition;
			posDef.y = 0f;
			// The stepped position is projected back onto the circle of maximum radius, so only
			// the angle around the center changes.
			pos = data.StartPosition + posDef.normalized * CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_MAX_RADIUS;
			pos.y = enemy.GetPosition().y;
			enemy.GetTransform().position = pos;
		}

		enemy.GetTransform().LookAt(enemy.GetPosition() + diffVec);

		// Distance is accumulated before the speed grows, and the speed keeps increasing
		// throughout both flying steps.
		data.BombDistance += data.FlySpeed * Time.deltaTime;
		data.FlySpeed += CrimsonQueenParameter.EXPLOSION_SPAWN_FLY_ACC * Time.deltaTime;

		// The returned squared radius is the one measured before this frame's move.
		return diff.sqrMagnitude;
	}
}
