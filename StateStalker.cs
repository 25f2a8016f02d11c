/*
 * Two Stalker states. The jump attack plays its animation, resets the jump skill and steers toward
 * a point short of the target. It re-steers at most every 0.1 s until the animation reaches a
 * stop-tracking time, and checks hits every tick. The jump catch picks random ground points around
 * the midpoint between Stalker and target, moves toward the first one and finishes when its
 * animation ends. Both keep per-enemy data in StateData, keyed by the shared state object.
 */
using UnityEngine;

public class StalkerJumpAttackState : EnemyState 
{
	public class MyData : GameUnitStateData
	{
		public float StartTime;
		/// <summary>
		/// Throttles re-steering in Update to once per 0.1 s.
		/// </summary>
		public Timer Timer = new Timer ( 0.1f );
	}
	
	public override void Start ( Enemy enemy )
	{
		if ( !enemy.StateData.ContainsKey ( this ) )
			enemy.StateData.Add ( this, new MyData () );
		
		MyData myData = enemy.StateData [ this ] as MyData;
		myData.Timer.Do ();
		// Move uses this to work out how much of the jump time is left.
		myData.StartTime = Time.time;
		
		enemy.PlayAnimation ( AnimationString.STALKER_JUMP_ATTACK, WrapMode.Once );
		enemy.ResetAttack (( enemy as Stalker ).JumpAttackSkill );

		Move ( enemy );
	}
	
	public override void Update ( Enemy enemy, float deltaTime )
	{
		MyData myData = enemy.StateData [ this ] as MyData;
		if ( enemy.EnemyType == EnemyType.STALKER )
		{
			// The hit check runs every tick of the jump, even after steering stops.
			enemy.CheckHit2 (( enemy as Stalker ).JumpAttackSkill );
			if ( myData.Timer.Ready2 () && !enemy.IsAnimationPlayed ( StalkerParameter.JUMP_ATTACK_STOP_AUTO_TARGET_TIME ) )
				Move ( enemy );
		}
	}

	private void Move ( Enemy enemy )
	{
		MyData myData = enemy.StateData [ this ] as MyData;
		Vector3 targetEnemyPosition = enemy.GetTargetPosition ();
		Vector3 direction = enemy.GetPosition () - enemy.GetTargetPosition ();
		// Pulls the destination back toward the Stalker by JUMP_ATTACK_OFFSET, so it lands short
		// of the target.
		targetEnemyPosition += direction.normalized * StalkerParameter.JUMP_ATTACK_OFFSET;
		
		var passTime = Time.time - myData.StartTime;
		var duration = StalkerParameter.JUMP_ATTACK_DURATION * StalkerParameter.JUMP_ATTACK_STOP_MOVE_TIME - passTime;
		// Remaining distance over remaining time, plus 10%. Example: distance 10, offset 2,
		// DURATION*STOP_MOVE_TIME 0.5 and passTime 0.1 give (10-2)/0.4*1.1 = 22.
		var speed = ( direction.magnitude - StalkerParameter.JUMP_ATTACK_OFFSET ) / duration * 1.1f;
		enemy.MoveToward ( targetEnemyPosition, speed );
	}
}
public class StalkerJumpCatchState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public int InternalState;
		public Vector3 [] Positions = new Vector3[2];
	}
	
	public override void Start ( Enemy enemy )
	{
        enemy.SetCatchingTimeNow();
        enemy.SetUpdatePosTimeNow();

		if ( !enemy.StateData.ContainsKey ( this ) )
			enemy.StateData.Add ( this, new MyData () );

		MyData myData = enemy.StateData [ this ] as MyData;
        myData.InternalState = 0;
		// The midpoint and half the distance define the area where the random points are picked.
		Vector3 centerPosition = ( enemy.GetPosition () + enemy.GetTargetPosition () ) / 2;
		var radius = Vector3.Magnitude ( enemy.GetPosition () - enemy.GetTargetPosition () ) / 2;
		// The x and z offsets are each in [-1,1] times radius, so the points lie in a horizontal
		// square of side 2*radius around the midpoint.
		myData.Positions [ 0 ] = centerPosition + new Vector3 ( 
			UnityEngine.Random.Range ( -1.0f, 1.0f ), 0, UnityEngine.Random.Range ( -1.0f, 1.0f ) ) * radius;
		myData.Positions [ 1 ] = centerPosition + new Vector3 ( 
			UnityEngine.Random.Range ( -1.0f, 1.0f ), 0, UnityEngine.Random.Range ( -1.0f, 1.0f ) ) * radius;
		
		enemy.MoveToward ( myData.Positions [ 0 ], -1.0f );
		
		enemy.PlayAnimation ( AnimationString.STALKER_JUMP_CATCH, WrapMode.Once );
		enemy.LookAtTargetHorizontal ();
	}
	
	public override void Update ( Enemy enemy, float deltaTime )
	{
		MyData myData = enemy.StateData [ this ] as MyData;
		enemy.LookAtTargetHorizontal ();
		
		if ( myData.InternalState == 0 && enemy.IsAnimationFinish () )
			myData.InternalState++;
	}

	/// <summary>
	/// Done once Update has seen the animation finish.
	/// </summary>
	public override bool IsFinish ( GameUnit gameUnit )
	{
		MyData myData = gameUnit.StateData [ this ] as MyData;
		return myData.InternalState >= 1;
	}
}
