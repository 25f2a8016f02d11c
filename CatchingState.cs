/*
 * An enemy state that passes its start, each update and its end to the enemy's catching methods.
 */
using UnityEngine;

public class CatchingState : EnemyState
{
	public CatchingState()
	{
	}

	public override void Start(Enemy enemy)
	{
		enemy.StartCatching();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.DoCatching();
	}

	public override void End(Enemy enemy)
	{
		enemy.EndCatching();
	}
}
