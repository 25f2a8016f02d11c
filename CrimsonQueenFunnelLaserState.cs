/*
 * Runs the drone laser attack with two counters from the base state's MyData. InnerState2 follows
 * the boss's own animations: walk to the center, open, hold loop and close. InnerState follows the
 * drones: launch, wait for the launch animation, laser flights, return, retract and done. Start
 * sends the boss to the shared arena point, and Update advances both counters each frame; the
 * boss's close animation starts only after the drones are back. In multiplayer only the master
 * picks flight targets, and other clients receive them through DoResponse, which also rebuilds the
 * drones if the launch was missed.
 */
using UnityEngine;

//-------------------------------------------------------------------------------
//  Bee激光
//  ===============================================================================
//  此状态下，CQ走到场地中央，发射数个Bee向场地扩散后射出激光。
//-------------------------------------------------------------------------------
public class CrimsonQueenFunnelLaserState : CrimsonQueenBaseFunnelLaserState
{

	public override void Start(Enemy enemy)
	{
		MyData data = GetData<MyData>(enemy);
		
		data.InnerState = 0;
		data.InnerState2 = 0;
		data.AttackNum = 0;
		// Funnels is cleared so End can tell whether drones were taken during this run.
		data.Funnels = null;

		// This is the same shared center marker used by the other arena states; if it is absent,
		// it is created at the target's position.
		GameObject startPos = GameObject.Find("__BossStartPosition");
		if (startPos == null)
		{
			startPos = new GameObject("__BossStartPosition");
			startPos.transform.position = enemy.GetTarget().GetPosition();
		}
		data.StartPosition = startPos.transform.position;

		enemy.LookAtPointHorizontalAtOnce(data.StartPosition);
		enemy.PlayAnimation("run", WrapMode.Loop);
		enemy.MoveToward(data.StartPosition, CrimsonQueenParameter.FUNNEL_LASER_MOVE_TO_POINT_SPEED);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		MyData data = GetData<MyData>(enemy);
		
		// 走到指定点
		if (data.InnerState2 == 0 && Vector3.SqrMagnitude(enemy.GetPosition() - data.StartPosition) < 1f)
		{
			data.InnerState2++;
			enemy.PlayAnimation("bee01", WrapMode.ClampForever);
			enemy.StopNavMesh();
			enemy.LookAtTargetHorizontal();
		}
		
		// 打开Bee
		if (data.InnerState2 == 1)
		{
			if (enemy.IsAnimationTriggered(CrimsonQueenParameter.BEE_OPEN_SOUND_TIME))
			{
				enemy.PlaySound(AudioName.CRIMSONQUEEN_BEE_OPEN);
			}
			
			if (enemy.IsAnimationFinish())
			{
				enemy.PlayAnimation("bee02", WrapMode.Loop);
				data.InnerState2++;
			}
		}
		// 需要复位
		else if (data.InnerState2 == 2 && data.InnerState == 4 &&
			Time.time - data.BeeFlyBackStartTime > CrimsonQueenParameter.BEE_START_BACK_ANIM_TIME)
		{
			// Closing waits until the drones are retracting (InnerState 4) and a further
			// BEE_START_BACK_ANIM_TIME has passed since they arrived back.
			enemy.PlayAnimation("bee03", WrapMode.ClampForever);
			enemy.PlaySound(AudioName.CRIMSONQUEEN_BEE_CLOSE);
			data.InnerState2 = 3;
		}

		// 发射Bee
		if (data.InnerState == 0)
		{
			// 动画播放到指定帧，发射Bee
			if (data.InnerState2 == 1 && enemy.IsAnimationPlayed(CrimsonQueenParameter.FUNNEL_LASER_BEE_SPAWN_TIME))
			{
				// 生成Bee，设置为激光模式
				CrimsonQueen cq = enemy as CrimsonQueen;
				// The drone count is indexed by mind state. EndPositions gets one zero placeholder
				// per drone so its indexes line up with Funnels before real targets are set.
				int funnelCount = CrimsonQueenParameter.FUNNEL_LASER_NUM[cq.GetMindStateInt()];
				data.Funnels = cq.GetFunnels(funnelCount);
				data.EndPositions.Clear();
				for (int i = 0; i < funnelCount; i++)
				{
					data.EndPositions.Add(Vector3.zero);
				}

				// 每个Bee依次发射
				float angle = 360f / funnelCount;
				// Headings are spread evenly: each drone faces the previous heading turned by
				// 360/count degrees, starting from the boss's forward. With 4 drones they face
				// forward turned by 90, 180, 270 and 360 degrees.
				Vector3 schedule = enemy.GetTransform().forward;
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SetActive(true);
					// Drones start 4 units above the boss.
					funnel.SetPosition(enemy.GetPosition() + new Vector3(0f, 4f, 0f));
					schedule = Quaternion.Euler(0f, angle, 0f) * schedule;
					funnel.GetTransform().LookAt(funnel.GetPosition() + schedule);

					funnel.PlaySpawnAnimation();
				}

				data.InnerState++;
			}
		}
		// 等Bee前进到指定的飞行方向
		else if (data.InnerState == 1)
		{
			bool ready = true;
			foreach (Funnel funnel in data.Funnels)
			{
				// The wait lasts until every drone's CurrentAnimTime reaches 1.
				if (funnel.CurrentAnimTime < 1f)
				{
					ready = false;
					break;
				}
			}
			// 动画播放完毕
			if (ready && enemy.IsMasterPlayer)
			{
				// Only the master moves on here; other clients stay in step 1 until DoResponse
				// puts them into step 2. The launch pose is saved as the target of the later
				// return flight.
				data.InnerState++;
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SpawnFinishPosition = funnel.GetPosition();
					funnel.SpawnFinishRotation = funnel.GetTransform().eulerAngles;
					funnel.ShowLaser();
				}
				enemy.PlaySoundLoop(AudioName.CRIMSONQUEEN_LASER_BEE);

				CalculateDirection(enemy, data, CrimsonQueenParameter.FUNNEL_LASER_RADIUS);
			}
		}
		// 激光模式飞往目的地
		else if (data.InnerState == 2)
		{
			// The speed grows each frame and is shared by all drones, so each moves the same
			// distance per frame toward its own target.
			data.MoveSpeed += CrimsonQueenParameter.FUNNEL_LASER_MOVE_ACC * Time.deltaTime;
			float moveDistance = data.MoveSpeed * Time.deltaTime;
			
			bool complete = true;
			for (int i = 0; i < data.Funnels.Count; i++)
			{
				Funnel funnel = data.Funnels[i];
				Vector3 endPos = data.EndPositions[i];
				
				funnel.GetTransform().position = Vector3.MoveTowards(funnel.GetPosition(), endPos, moveDistance);
				// A squared distance of 0.5 is about 0.71 units; a wave is complete only when
				// every drone is that close.
				if (complete && Vector3.SqrMagnitude(funnel.GetPosition() - endPos) > 0.5f)
				{
					complete = false;
				}
			}

			// 已飞到下一个指定点
			if (complete)
			{
				CrimsonQueen cq = enemy as CrimsonQueen;
				// 激光飞完指定的波数
				if (data.AttackNum >= CrimsonQueenParameter.FUNNEL_LASER_ATTACK_NUM[cq.GetMindStateInt()] + 1)
				{
					// The attack ends once AttackNum reaches FUNNEL_LASER_ATTACK_NUM plus one for
					// the current mind state; otherwise the master picks the next targets.
					data.InnerState++;
				}
				// 准备下一波
				else if (enemy.IsMasterPlayer)
				{
					CalculateDirection(enemy, data, CrimsonQueenParameter.FUNNEL_LASER_RADIUS);
				}
			}
		}
		// 飞回原位
		else if (data.InnerState == 3)
		{
			bool ready = true;
			foreach (Funnel funnel in data.Funnels)
			{
				// There is no break, so every drone keeps stepping toward its launch pose each
				// frame even after one reports it is not done.
				if (!funnel.MoveToSpawnPosition())
				{
					ready = false;
				}
			}
			
			
			// Bee已经飞到初始位置
			if (ready)
			{
				data.InnerState++;
				
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.PlayBackAnimation();
					funnel.HideLaser();
				}
				
				enemy.StopSound(AudioName.CRIMSONQUEEN_LASER_BEE);

				// This time starts the delay that gates the boss's close animation.
				data.BeeFlyBackStartTime = Time.time;
			}
		}
		// 清理
		else if (data.InnerState == 4)
		{
			bool ready = true;
			foreach (Funnel funnel in data.Funnels)
			{
				if (funnel.CurrentAnimTime < 1f)
				{
					ready = false;
					break;
				}
			}
			// 回退动画播放完毕
			if (ready)
			{
				data.InnerState++;
				
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SetActive(false);
				}
			}
		}
	}

	public override void End(Enemy enemy)
	{
		MyData data = GetData<MyData>(enemy);
		
		// Funnels is null if the state ended before launch. Drones are hidden here because
		// IsFinish can end the state before step 4 has turned them off.
		if (data.Funnels != null)
		{
			foreach (Funnel funnel in data.Funnels)
			{
				funnel.SetActive(false);
				funnel.HideLaser();
			}
		}
		
		enemy.StopNavMesh();
		
		enemy.StopSound(AudioName.CRIMSONQUEEN_LASER_BEE);
	}

	public override bool IsFinish(GameUnit gameUnit)
	{
		MyData data = GetData<MyData>(gameUnit);

		// Bee飞回，动画播放完毕，Behavior结束
		return data.InnerState2 == 3 && gameUnit.IsAnimationFinish();
	}

	public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
	{
		MyData data = GetData<MyData>(gameUnit);

		// Message layout: a call byte, the wave number and a target count; for call 2 these are
		// followed by three shorts per target.
		byte call = buffer.ReadByte();
		byte attackNum = buffer.ReadByte();
		byte endPositionCount = buffer.ReadByte();

		CrimsonQueen cq = gameUnit as CrimsonQueen;

		// A client still in step 0 builds the drones with the same headings as the master, but
		// without the launch animation.
		if (data.InnerState == 0) 
		{
			int funnelCount = CrimsonQueenParameter.FUNNEL_LASER_NUM[cq.GetMindStateInt()];
			
			// 生成Bee，设置为激光模式
			data.Funnels = cq.GetFunnels(funnelCount);
			data.EndPositions.Clear();
			
			// 每个Bee依次发射
			float angle = 360f / funnelCount;
			Vector3 schedule = cq.GetTransform().forward;
			foreach (Funnel funnel in data.Funnels)
			{
				funnel.SetActive(true);
				funnel.SetPosition(cq.GetPosition() + new Vector3(0f, 4f, 0f));
				schedule = Quaternion.Euler(0f, angle, 0f) * schedule;
				funnel.GetTransform().LookAt(funnel.GetPosition() + schedule);
			}
		}
		
		if (call == 2)
		{
			data.InnerState = 2;
			data.AttackNum = attackNum;
			data.MoveSpeed = CrimsonQueenParameter.FUNNEL_LASER_MOVE_SPEED;

			// Wave 1 is the first laser flight, so the client shows the lasers and starts the loop
			// sound, as the master did on leaving step 1.
			if (attackNum == 1) 
			{
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SpawnFinishPosition = funnel.GetPosition();
					funnel.SpawnFinishRotation = funnel.GetTransform().eulerAngles;
					funnel.ShowLaser();
				}

				cq.PlaySoundLoop(AudioName.CRIMSONQUEEN_LASER_BEE);
			}
			
			data.EndPositions.Clear();
			for (int i = 0; i < endPositionCount; i++) 
			{
				// Coordinates arrive in tenths of a unit: a short of 123 becomes 12.3.
				float x = buffer.ReadShort() / 10f;
				float y = buffer.ReadShort() / 10f;
				float z = buffer.ReadShort() / 10f;
				
				data.EndPositions.Add(new Vector3(x, y, z));
			}
		}
	}

}
