/*
 * Defines two melee attack states that differ only in animation, skill, forward-step constants,
 * effect and sound. Start plays the attack once, resets the skill and faces the target. Update
 * checks collider hits every frame and pushes the boss forward while the animation time is inside
 * the configured window. At one animation trigger point, it also spawns the slash effect and plays
 * its sound.
 */
using UnityEngine;

public class CrimsonQueenMeleeAttackState1 : EnemyState
{

	public override void Start(Enemy enemy)
	{
		CrimsonQueen cq = enemy as CrimsonQueen;
		
		cq.PlayAnimation(AnimationString.BOSS_ATTACK01, WrapMode.ClampForever);
		cq.ResetAttack(cq.mSkill.MeleeAttackSkill1);
		cq.LookAtTargetHorizontal();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		CrimsonQueen cq = enemy as CrimsonQueen;
		
		// Check Damage
		cq.CheckColliderHit(cq.mSkill.MeleeAttackSkill1);
		
		// Check Moving
		if (cq.CurrentAnimTime >= CrimsonQueenParameter.MELEE_ATTACK_MOVE_FORWARD_TIME1.x && 
		cq.CurrentAnimTime <= CrimsonQueenParameter.MELEE_ATTACK_MOVE_FORWARD_TIME1.y)
		{
			// The window's x is its start time and y its end time, both inclusive.
			cq.SimpleMove(cq.GetTransform().forward * CrimsonQueenParameter.MELEE_ATTACK_MOVE_FORWARD_SPEED1);
		}
		
		//伤害播出时播放effect
		if (cq.IsAnimationTriggered (0.37f)) {
			GameObject vfx = Pool.sAllocate("SW2_Effect/B5_attack01", enemy.GetPosition (), enemy.GetTransform ().forward);
			// Parenting the effect keeps it following the boss as it steps forward.
			vfx.transform.parent = enemy.GetTransform ();
			enemy.PlaySound (AudioName.CRIMSONQUEEN_ATTACK01);
		}
	}
}

public class CrimsonQueenMeleeAttackState2 : EnemyState
{

	public override void Start(Enemy enemy)
	{
		CrimsonQueen cq = enemy as CrimsonQueen;
		
		cq.PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.ClampForever);
		cq.ResetAttack(cq.mSkill.MeleeAttackSkill2);
		cq.LookAtTargetHorizontal();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		CrimsonQueen cq = enemy as CrimsonQueen;
		
		// Check Damage
		cq.CheckColliderHit(cq.mSkill.MeleeAttackSkill2);
		
		// Check Moving
		if (cq.CurrentAnimTime >= CrimsonQueenParameter.MELEE_ATTACK_MOVE_FORWARD_TIME2.x && 
		    cq.CurrentAnimTime <= CrimsonQueenParameter.MELEE_ATTACK_MOVE_FORWARD_TIME2.y)
		{
			cq.SimpleMove(cq.GetTransform().forward * CrimsonQueenParameter.MELEE_ATTACK_MOVE_FORWARD_SPEED2);
		}

		//伤害播出时播放effect
		if (cq.IsAnimationTriggered (0.37f)) {
			GameObject vfx = Pool.sAllocate("SW2_Effect/B5_attack02", enemy.GetPosition (), enemy.GetTransform ().forward);
			// As in the first attack, the effect is parented so it moves with the boss's forward
			// step.
			vfx.transform.parent = enemy.GetTransform ();
			enemy.PlaySound (AudioName.CRIMSONQUEEN_ATTACK02);
		}
	}
}
