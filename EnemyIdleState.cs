/*
 * Forwards the idle state's start, per-frame and end calls to the enemy's own idle methods.
 */
using UnityEngine;

public class EnemyIdleState : EnemyState
{
	public override void Start(Enemy enemy)
	{
		enemy.StartEnemyIdle();
	}

	public override void Update (Enemy enemy, float deltaTime)
	{
		enemy.DoEnemyIdle();
	}

	public override void End (Enemy enemy)
	{
		enemy.EndEnemyIdle();
	}
}
