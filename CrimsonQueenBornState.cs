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
			enemy.PlayAnimation("bee03", WrapMode.ClampForever);
			enemy.PlaySound(AudioName.CRIMSONQUEEN_BEE_CLOSE);
			data.InnerState2 = 3;
		}
		if (data.InnerState == 0)
		{
			if (enemy.IsAnimationPlayed(CrimsonQueenParameter.FUNNEL_LASER_BEE_SPAWN_TIME))
			{
				CrimsonQueen crimsonQueen = enemy as CrimsonQueen;
				int num = CrimsonQueenParameter.FUNNEL_LASER_NUM[crimsonQueen.GetMindStateInt()];
				data.Funnels = crimsonQueen.GetFunnels(num);
				data.EndPositions.Clear();
				for (int i = 0; i < num; i++)
				{
					data.EndPositions.Add(Vector3.zero);
				}
				float num2 = 360f / (float)num;
				Vector3 forward = enemy.GetTransform().forward;
				foreach (Funnel funnel in data.Funnels)
				{
					funnel.SetActive(true);
					funnel.SetPosition(enemy.GetPosition() + new Vector3(0f, 4f, 0f));
					forward = Quaternion.Euler(0f, num2, 0f) * forward;
					funnel.GetTransform().LookAt(funnel.GetPosition() + forward);
					funnel.PlaySpawnAnimation();
				}
				data.InnerState++;
			}
		}
		else if (data.InnerState == 1)
		{
			bool flag = true;
			foreach (Funnel funnel2 in data.Funnels)
			{
				if (funnel2.CurrentAnimTime < 1f)
				{
					flag = false;
					break;
				}
			}
			if (flag && enemy.IsMasterPlayer)
			{
				data.InnerState++;
				foreach (Funnel funnel3 in data.Funnels)
				{
					funnel3.SpawnFinishPosition = funnel3.GetPosition();
					funnel3.SpawnFinishRotation = funnel3.GetTransform().eulerAngles;
					funnel3.ShowLaser();
				}
				this.CalculateDirectionSimple(enemy, data, CrimsonQueenParameter.BORN_FUNNEL_LASER_RADIUS);
				enemy.PlaySoundLoop(AudioName.CRIMSONQUEEN_LASER_BEE);
			}
		}
		else if (data.InnerState == 2)
		{
			data.MoveSpeed += CrimsonQueenParameter.FUNNEL_LASER_MOVE_ACC * Time.deltaTime;
			float maxDistanceDelta = data.MoveSpeed * Time.deltaTime;
			bool flag2 = true;
			for (int j = 0; j < data.Funnels.Count; j++)
			{
				Funnel funnel4 = data.Funnels[j];
				Vector3 end = data.EndPositions[j];
				funnel4.GetTransform().position = Vector3.MoveTowards(funnel4.GetPosition(), end, maxDistanceDelta);
				if (flag2 && Vector3.SqrMagnitude(funnel4.GetPosition() - end) > 0.5f)
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				data.InnerState++;
			}
		}
		else if (data.InnerState == 3)
		{
			bool flag3 = true;
			foreach (Funnel funnel5 in data.Funnels)
			{
				if (!funnel5.MoveToSpawnPosition())
				{
					flag3 = false;
				}
			}
			if (flag3)
			{
				data.InnerState++;
				foreach (Funnel funnel6 in data.Funnels)
				{
					funnel6.PlayBackAnimation();
					funnel6.HideLaser();
				}
				enemy.StopSound(AudioName.CRIMSONQUEEN_LASER_BEE);
				data.BeeFlyBackStartTime = Time.time;
			}
		}
		else if (data.InnerState == 4)
		{
			bool flag4 = true;
			foreach (Funnel funnel7 in data.Funnels)
			{
				if (funnel7.CurrentAnimTime < 1f)
				{
					flag4 = false;
					break;
				}
			}
			if (flag4)
			{
				data.InnerState++;
				foreach (Funnel funnel8 in data.Funnels)
				{
					funnel8.SetActive(false);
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
