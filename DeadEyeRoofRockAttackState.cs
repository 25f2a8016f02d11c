/*
 * Starts the roof rock attack by playing its clamped animation and turning the enemy horizontally
 * toward its target.
 */
using UnityEngine;

public class DeadEyeRoofRockAttackState : EnemyState
{

	public DeadEyeRoofRockAttackState()
    {
    }

	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_ROCK_ATTTACK, WrapMode.ClampForever);
		
		enemy.LookAtTargetHorizontal();
	}
}
