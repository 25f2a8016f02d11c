/*
 * Idle state that loops the idle animation while turning toward the target; only the master player
 * runs CheckTargetInEnemyIdle.
 */
using UnityEngine;

public class ConditionIdleState : EnemyState
{
	public ConditionIdleState()
	{
	}

	public override void Start(Enemy enemy)
	{
		enemy.StartEnemyIdle();
		enemy.PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.LookAtTargetHorizontal();
		if (enemy.IsMasterPlayer)
		{
			enemy.CheckTargetInEnemyIdle();
		}
	}

	public override void End(Enemy enemy)
	{
		enemy.EndEnemyIdle();
	}
}
