/*
 * Forwards start, per-frame update and end of special attack 3 to the enemy when it is an
 * EnemySpecial. The enemy's own methods do the actual attack work.
 */
using UnityEngine;

public class EnemySpecialAttack3State : EnemyState
{
    public override void Start(Enemy enemy)
    {
        // For any other enemy type the as-cast yields null and all three calls do nothing.
        EnemySpecial enemySpecial = enemy as EnemySpecial;
        if (enemySpecial != null)
        {
            enemySpecial.StartEnemySpecialAttack3();
        }
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        EnemySpecial enemySpecial = enemy as EnemySpecial;
        if (enemySpecial != null)
        {
            enemySpecial.DoEnemySpecialAttack3();
        }
    }

    public override void End(Enemy enemy)
    {
        EnemySpecial enemySpecial = enemy as EnemySpecial;
        if (enemySpecial != null)
        {
            enemySpecial.EndEnemySpecialAttack3();
        }
    }
}
