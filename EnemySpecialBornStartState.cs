/*
 * Forwards start, per-frame update and end of the born-start phase to the enemy when it is an
 * EnemySpecial.
 */
using UnityEngine;

public class EnemySpecialBornStartState : EnemyState
{
	public override void Start(Enemy enemy)
	{
		// For any other enemy type the as-cast yields null and all three calls do nothing, without
		// error.
		EnemySpecial enemySpecial = enemy as EnemySpecial;
		if (enemySpecial != null)
		{
			enemySpecial.StartEnemySpecialBornStart();
		}
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		EnemySpecial enemySpecial = enemy as EnemySpecial;
		if (enemySpecial != null)
		{
			enemySpecial.DoEnemySpecialBornStart();
		}
	}

	public override void End(Enemy enemy)
	{
		EnemySpecial enemySpecial = enemy as EnemySpecial;
		if (enemySpecial != null)
		{
			enemySpecial.EndEnemySpecialBornStart();
		}
	}
}
