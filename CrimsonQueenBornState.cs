/*
 * Plays the Crimson Queen's opening bee sequence with two counters in the shared MyData.
 * InnerState2 steps the queen's own bee01, bee02 and bee03 animations. InnerState takes the
 * funnels through spawn, laser sweep, return and fly-back. Only the master moves past the spawn
 * wait, and CalculateDirectionSimple sets each funnel's end point. The state finishes once
 * InnerState2 is 3 and the closing animation ends; End hides funnels and lasers and stops the
 * laser loop.
 */
using UnityEngine;

public class CrimsonQueenBornState : CrimsonQueenBaseFunnelLaserState
{
	public CrimsonQueenBornState()
	{
	}

	public override void Start(Enemy enemy)
	{
		CrimsonQueenBaseFunnelLaserState.MyData data = base.GetData<CrimsonQueenBaseFunnelLaserState.MyData>(enemy);
		data.InnerState = 0;
		data.InnerState2 = 0;
		enemy.PlayAnimation("bee01", WrapMode.ClampForever);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		CrimsonQueenBaseFunnelLaserState.MyData data = base.GetData<CrimsonQueenBaseFunnelLaserState.MyData>(enemy);
		if (data.InnerState2 == 0)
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
		else if (data.InnerState2 == 1 && data.InnerState == 4 && Time.time - data.BeeFlyBackStartTime > CrimsonQueenParameter.BEE_START_BACK_ANIM_TIME)
		{
			// Closing waits until the funnels fly back (InnerState 4) plus
			// BEE_START_BACK_ANIM_TIME; InnerState2 then jumps from 1 to 3, the value IsFinish
			// checks.
			enemy.PlayAnimation("bee03", WrapMode.ClampForever);
			enemy.PlaySound(AudioName.CRIMSONQUEEN_BEE_CLOSE);
			data.InnerState2 = 3;
		}
		if (data.InnerState == 0)
		{
			if (enemy.IsAnimationPlayed(CrimsonQueenParameter.FUNNEL_LASER_BEE_SPAWN_TIME))
			{
				CrimsonQueen crimsonQueen = enemy as CrimsonQueen;
				// The funnel count depends on the mind state, and EndPositions gets one slot per
				// funnel so the direction methods can assign by index.
				int funnelCount = CrimsonQueenParameter.FUNNEL_LASER_NUM[crimsonQueen.GetMindStateInt()];
				data.Funnels = crimsonQueen.GetFunnels(funnelCount);
				data.EndPositions.Clear();
				for (int i = 0; i < funnelCount; i++)
				{
					data.EndPositions.Add(Vector3.zero);
				}
				float angleStep = 360f / (float)funnelCount;
				Vector3 forward = enemy.GetTransform().forward;
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SetActive(true);
					funnel.SetPosition(enemy.GetPosition() + new Vector3(0f, 4f, 0f));
					// Each funnel is turned one more step, so 3 funnels face 120, 240 and 360
					// degrees from the queen's forward, all starting 4 units above her.
					forward = Quaternion.Euler(0f, angleStep, 0f) * forward;
					funnel.GetTransform().LookAt(funnel.GetPosition() + forward);
					funnel.PlaySpawnAnimation();
				}
				data.InnerState++;
			}
		}
		else if (data.InnerState == 1)
		{
			bool allSpawned = true;
			foreach (Funnel funnel in data.Funnels)
			{
				if (funnel.CurrentAnimTime < 1f)
				{
					allSpawned = false;
					break;
				}
			}
			// Only the master moves on here, recording spawn positions, showing lasers and
			// computing end points.
			if (allSpawned && enemy.IsMasterPlayer)
			{
				data.InnerState++;
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SpawnFinishPosition = funnel.GetPosition();
					funnel.SpawnFinishRotation = funnel.GetTransform().eulerAngles;
					funnel.ShowLaser();
				}
				this.CalculateDirectionSimple(enemy, data, CrimsonQueenParameter.BORN_FUNNEL_LASER_RADIUS);
				enemy.PlaySoundLoop(AudioName.CRIMSONQUEEN_LASER_BEE);
			}
		}
		else if (data.InnerState == 2)
		{
			// MoveSpeed keeps growing by FUNNEL_LASER_MOVE_ACC per second; a funnel counts as
			// arrived within sqrt(0.5), about 0.71 units, of its end point.
			data.MoveSpeed += CrimsonQueenParameter.FUNNEL_LASER_MOVE_ACC * Time.deltaTime;
			float maxDistanceDelta = data.MoveSpeed * Time.deltaTime;
			bool allArrived = true;
			for (int j = 0; j < data.Funnels.Count; j++)
			{
				Funnel funnel = data.Funnels[j];
				Vector3 end = data.EndPositions[j];
				funnel.GetTransform().position = Vector3.MoveTowards(funnel.GetPosition(), end, maxDistanceDelta);
				if (allArrived && Vector3.SqrMagnitude(funnel.GetPosition() - end) > 0.5f)
				{
					allArrived = false;
				}
			}
			if (allArrived)
			{
				data.InnerState++;
			}
		}
		else if (data.InnerState == 3)
		{
			bool allReturned = true;
			foreach (Funnel funnel in data.Funnels)
			{
				// Every funnel is moved each frame with no break, and the step ends only when all
				// report true.
				if (!funnel.MoveToSpawnPosition())
				{
					allReturned = false;
				}
			}
			if (allReturned)
			{
				data.InnerState++;
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.PlayBackAnimation();
					funnel.HideLaser();
				}
				enemy.StopSound(AudioName.CRIMSONQUEEN_LASER_BEE);
				// This time stamp starts the delay that the bee03 check above waits on.
				data.BeeFlyBackStartTime = Time.time;
			}
		}
		else if (data.InnerState == 4)
		{
			bool allFlownBack = true;
			foreach (Funnel funnel in data.Funnels)
			{
				if (funnel.CurrentAnimTime < 1f)
				{
					allFlownBack = false;
					break;
				}
			}
			if (allFlownBack)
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
		CrimsonQueenBaseFunnelLaserState.MyData data = base.GetData<CrimsonQueenBaseFunnelLaserState.MyData>(enemy);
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
		CrimsonQueenBaseFunnelLaserState.MyData data = base.GetData<CrimsonQueenBaseFunnelLaserState.MyData>(gameUnit);
		return data.InnerState2 == 3 && gameUnit.IsAnimationFinish();
	}
}
