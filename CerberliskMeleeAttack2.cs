/*
 * Runs the Cerberlisk's second melee attack: Start plays the clamped animation, resets
 * MeleeAttackSkill2, faces the target and plays the sound at once, and Update only checks collider
 * hits for that skill.
 */
using UnityEngine;

public class CerberliskMeleeAttack2 : EnemyState
{
	public CerberliskMeleeAttack2()
	{
	}

	public override void Start(Enemy enemy)
	{
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		cerberlisk.PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.ClampForever);
		cerberlisk.ResetAttack(cerberlisk.mSkill.MeleeAttackSkill2);
		cerberlisk.LookAtTargetHorizontal();
		cerberlisk.PlaySound(AudioName.CERBERLISK_ATTACK02);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		cerberlisk.CheckColliderHit(cerberlisk.mSkill.MeleeAttackSkill2);
	}

	public override void End(Enemy enemy)
	{
	}
}
