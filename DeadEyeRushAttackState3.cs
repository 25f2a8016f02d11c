/*
 * Final dash phase: plays the clamped end animation and keeps moving to the DashTarget fixed in
 * the previous phase at the mind-state DASH_SPEED1. It checks dash hits every frame, sounds the
 * leap at trigger 0.22 and stops navmesh movement on End.
 */
using UnityEngine;

public class DeadEyeRushAttackState3 : EnemyState
{

	public DeadEyeRushAttackState3()
    {
    }

	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
		
		DeadEye boss = (DeadEye)enemy;
		float speed = boss.DashAttackParameter.DASH_SPEED1[(int)boss.GetMindState()];
		enemy.MoveToward(((DeadEye)enemy).DashTarget, speed);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.CheckHit2(((DeadEye)enemy).mSkill.DashAttackSkill);
		
		if (enemy.IsAnimationTriggered(0.22f))
		{
			enemy.PlaySound(AudioName.DEADEYE_LEAP_ATTACK);
		}
	}

	public override void End(Enemy enemy)
	{
		enemy.StopNavMesh();
	}
}
