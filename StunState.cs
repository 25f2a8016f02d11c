/*
 * Stun: on entry it plays the hit animation and the stun effect. From one second on it holds the
 * enemy in place, after ten seconds it returns to idle, and on exit it stops navigation.
 * mStunStartTime lives on the state object, not in per-enemy data.
 */
using UnityEngine;

public class StunState : EnemyState
{
	public float mStunStartTime = 0.0f;
	
	public override void Start ( Enemy enemy )
	{
		enemy.EnemyGotHitAnimation ();
		mStunStartTime = Time.time;
		
		EffectPool.GetInstance ().GetEffectPool ( EffectPoolType.STUN_EFFECT ).CreateObject ( enemy.GetPosition (), Vector3.zero, Quaternion.identity );
	}
	
	public override void Update ( Enemy enemy, float deltaTime )
	{ 
		//sụp xuống 1s sau đó mới bị choáng
		if( Time.time - mStunStartTime >= 1.0f )
			enemy.MoveToward ( enemy.GetPosition (), 0.0f );
		
		if ( Time.time - mStunStartTime >= 10.0f )//choang 10s
			enemy.SetState ( Enemy.IDLE_STATE, true );
	}
	
	public override void End ( Enemy enemy )
	{
		enemy.StopNavMesh ();
	}
}
