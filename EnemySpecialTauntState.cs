/*
 * Forwards start, per-frame update and end of the taunt to the enemy when it is an EnemySpecial.
 */
using UnityEngine;

public class EnemySpecialTauntState : EnemyState
{
	public override void Start(Enemy enemy)
	{
		// For any other enemy type the as-cast yields null and all three calls do nothing.
		EnemySpecial enemySpecial = enemy as EnemySpecial;
		if (enemySpecial != null)
		{
			enemySpecial.StartEnemySpecialTaunt();
		}
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		EnemySpecial enemySpecial = enemy as EnemySpecial;
		if (enemySpecial != null)
		{
			enemySpecial.DoEnemySpecialTaunt();
		}
	}

	public override void End (Enemy enemy)
	{
		EnemySpecial enemySpecial = enemy as EnemySpecial;
		if (enemySpecial != null)
		{
			enemySpecial.EndEnemySpecialTaunt();
		}
	}
}
