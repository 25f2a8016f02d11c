/*
 * Forwards the dead state's start, per-frame and end calls to the enemy's own dead-handling
 * methods.
 */
using UnityEngine;

public class DeadState : EnemyState
{
    public override void Start(Enemy enemy)
    {
        enemy.StartDead();
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        enemy.DoDead();
    }

    public override void End(Enemy enemy)
    {
        enemy.EndDead();
    }
}
