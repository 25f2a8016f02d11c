/*
 * Chase state: StartCatching and EndCatching bracket the chase, and each Update loops the run
 * animation, steers along the nav mesh and checks the target.
 */
using UnityEngine;

public class ConditionCatchState : EnemyState
{
	public ConditionCatchState()
	{
	}

	public override void Start(Enemy enemy)
	{
		enemy.StartCatching();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.PlayAnimation(enemy.RunAnimationName, WrapMode.Loop);
		enemy.UpdateNavMeshInCatching(false);
		if (enemy.IsMasterPlayer)
		{
			// In co-op multiplayer the master, once per update-position interval, resends its
			// condition state instead of checking the target on that frame.
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				if (enemy.GetUpdatePosTimeDuration() > enemy.GetUpdatePosInterval())
				{
					enemy.SetUpdatePosTimeNow();
					enemy.SendStateChangeRequest(enemy.mConditionState);
				}
				else
				{
					enemy.CheckTargetInCatching();
				}
			}
			else
			{
				enemy.CheckTargetInCatching();
			}
		}
		else
		{
			enemy.CheckTargetInCatching();
		}
	}

	public override void End(Enemy enemy)
	{
		enemy.EndCatching();
	}
}
