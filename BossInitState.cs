/// <summary>
/// Forwards the enemy state machine's Start, Update and End calls to the boss's StartBossInit,
/// DoBossInit and EndBossInit; each call first casts to EnemyBoss and does nothing for any other
/// enemy.
/// </summary>
public class BossInitState : EnemyState
{
    public BossInitState()
    {
        
    }

    public override void Start(Enemy enemy)
    {
        EnemyBoss boss = enemy as EnemyBoss;
        if (boss != null)
        {
            boss.StartBossInit();
        }
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        EnemyBoss boss = enemy as EnemyBoss;
        if (boss != null)
        {
            boss.DoBossInit();
        }
    }

    public override void End(Enemy enemy)
    {
        EnemyBoss boss = enemy as EnemyBoss;
        if (boss != null)
        {
            boss.EndBossInit();
        }
    }
}
