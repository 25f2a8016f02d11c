/*
 * An enemy caught in a black hole: it stands still where it is held, and goes back to idle when
 * the hold time runs out.
 */
using UnityEngine;

public class BlackHoleState : EnemyState
{
	public const float HOLD_TIME = 5.0f;

	public override void Start ( Enemy enemy )
	{
		enemy.EnemyGotHitAnimation ();
	}

	public override void Update ( Enemy enemy, float deltaTime )
	{
		enemy.MoveToward ( enemy.GetPosition (), 0.0f );

		if ( Time.time - enemy.StateStartTime >= HOLD_TIME )
			enemy.SetState ( Enemy.IDLE_STATE, true );
	}

	public override void End ( Enemy enemy )
	{
		enemy.StopNavMesh ();
	}
}
