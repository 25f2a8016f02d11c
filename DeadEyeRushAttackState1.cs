/*
 * Starts the first dash phase: plays the clamped dash animation, faces the target and spawns a
 * smoke effect at the enemy using Resources.Load and Instantiate.
 */
using UnityEngine;

public class DeadEyeRushAttackState1 : EnemyState
{

	public DeadEyeRushAttackState1()
    {
    }

	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.ClampForever);

		enemy.LookAtTargetHorizontal();
		
		GameObject obj = (GameObject)UnityEngine.Resources.Load("SW2_Effect/B2_Dash01_smoke");
		UnityEngine.Object.Instantiate(obj, enemy.GetPosition(), UnityEngine.Quaternion.identity);
	}
}
