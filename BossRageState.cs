/*
 * Loops the rage animation. On entry the boss rage starts, with its optional sound, and on exit it
 * ends. Once the animation finishes (not on the state's first frame), the condition graph gets
 * ERageToIdle, and the enemy goes idle if nothing handled that message.
 */
using UnityEngine;

public class BossRageState : EnemyState
{
	public BossRageState()
	{
	}

	public override void Start(Enemy enemy)
	{
		EnemyBoss boss = enemy as EnemyBoss;
		enemy.PlayAnimation(AnimationString.ENEMY_RAGE, WrapMode.ClampForever);
		if (boss != null)
		{
			if (!string.IsNullOrEmpty(boss.RageSoundName))
			{
				boss.PlaySound(boss.RageSoundName);
			}
			boss.StartBossRage();
		}
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.PlayAnimation(AnimationString.ENEMY_RAGE, WrapMode.ClampForever);
		if (!enemy.IsNewState && enemy.AnimationPlayed(AnimationString.ENEMY_RAGE, 1.0f))
		{
			if (!enemy.HandleMessage(EConditionMessage.ERageToIdle))
			{
				enemy.SetState(Enemy.IDLE_STATE, true);
			}
		}
	}

	public override void End(Enemy enemy)
	{
		EnemyBoss boss = enemy as EnemyBoss;
		if (boss != null)
		{
			boss.EndBossRage();
		}
	}
}
