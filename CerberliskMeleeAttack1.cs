/*
 * Runs the Cerberlisk's first melee attack: Start turns it horizontally to the target and plays
 * the clamped attack animation, and every Update checks collider hits for MeleeAttackSkill1.
 */
using UnityEngine;

public class CerberliskMeleeAttack1 : EnemyState
{
	public CerberliskMeleeAttack1()
	{
	}

	public override void Start(Enemy enemy)
	{
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		cerberlisk.PlayAnimation(AnimationString.BOSS_ATTACK01, WrapMode.ClampForever);
		cerberlisk.ResetAttack(cerberlisk.mSkill.MeleeAttackSkill1);
		cerberlisk.LookAtTargetHorizontal();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		cerberlisk.CheckColliderHit(cerberlisk.mSkill.MeleeAttackSkill1);
		// The swing sound is tied to the 0.2 point of the animation rather than played in Start as
		// the second melee attack does.
		if (cerberlisk.IsAnimationTriggered(0.2f))
		{
			cerberlisk.PlaySound(AudioName.CERBERLISK_ATTACK01);
		}
	}

	public override void End(Enemy enemy)
	{
	}
}
