/// <summary>
/// Wind-up before the Cerberlisk's three-hit attack: plays "3hitpre", faces the target and plays
/// the wind-up sound at animation points 0.38 and 0.63.
/// </summary>
public class CerberliskThreeAttackPre : EnemyState
{
	public CerberliskThreeAttackPre()
	{
	}

	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation("3hitpre");
		enemy.LookAtTargetHorizontal();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		if (enemy.IsAnimationTriggered(0.38f) || enemy.IsAnimationTriggered(0.63f))
		{
			enemy.PlaySound(AudioName.CERBERLISK_3HIT_PRE);
		}
	}

	public override void End(Enemy enemy)
	{
	}
}
