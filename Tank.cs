/*
 * Defines the Tank enemy, its dash state and its shock attack state. When idle, Tank dashes at a
 * distant target (with a cooldown), chases a mid-range one and picks melee or shock at random when
 * close. The dash tracks the target through the nav mesh until close, then locks the target point.
 * It finishes near that point and deals hits throughout. The shock attack checks hits every tick
 * and spawns one ground effect partway through its animation.
 */
using UnityEngine;

public class TankDashState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public int InnerState;
		public GameObject Vfx;
		public Vector3 TargetPosition;			
	}
	
	public override void Start ( Enemy enemy )
	{
		Tank tank = enemy as Tank;
		if ( !enemy.StateData.ContainsKey ( this ) )
			enemy.StateData.Add ( this, new MyData () );
		
		MyData myData = enemy.StateData [ this ] as MyData;
		// Reset on every entry, because the StateData entry is reused across dashes.
		myData.InnerState = 0;		
		
		enemy.PlayAnimation ( "dash", WrapMode.Loop );
		enemy.MoveToward ( enemy.GetTargetPosition (), TankParameter.DashSpeed);
		
		var original = Resources.Load ( "SW2_Effect/B2_Dash02_smoke" ) as GameObject;
		myData.Vfx = Object.Instantiate ( original, enemy.GetPosition (), Quaternion.identity ) as GameObject;
		// Parented so the smoke follows the Tank; End destroys it.
		myData.Vfx.transform.parent = enemy.GetTransform ();
		tank.ResetAttack ( tank.DashAttackSkill );
	}
	
	public override void Update ( Enemy enemy, float deltaTime )
	{
		MyData myData = this.GetData<MyData> ( enemy );
		Tank tank = enemy as Tank;
		if ( myData.InnerState == 0 )
		{
			// Phase 0 keeps steering toward the moving target.
			enemy.UpdateNavMeshInDash ( false, tank.DashSpeed );
			
			// Within DashStopRotateDistance, the current target position is locked and tracking
			// ends (phase 1).
			if ( enemy.GetSqrDistanceFromTarget () <= TankParameter.DashStopRotateDistance * TankParameter.DashStopRotateDistance )
			{
				myData.TargetPosition = enemy.GetTargetPosition ();
				enemy.MoveToward ( myData.TargetPosition, tank.DashSpeed );
				myData.InnerState++;
			}
		}
		// Hits are checked in both phases.
		enemy.CheckHit2(( enemy as Tank ).DashAttackSkill);
	}
	
	public override void End ( Enemy enemy )
	{
		enemy.StopNavMesh ();
		
		MyData myData = enemy.StateData [ this ] as MyData;
		Object.Destroy ( myData.Vfx );
	}
	
	public override bool IsFinish ( GameUnit gameUnit )
	{
		MyData myData = this.GetData<MyData> ( gameUnit );
		// Finishes only after the lock and once within sqrt(DashStartAttackRadiusSqr) of the
		// locked point.
		return myData.InnerState == 1 && Vector3.SqrMagnitude ( gameUnit.GetPosition () - myData.TargetPosition ) <= TankParameter.DashStartAttackRadiusSqr;
	}
}
public class ShockAttackState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public int InnerState;
	}
	
	public override void Start ( Enemy enemy )
	{
		if ( !enemy.StateData.ContainsKey ( this ) )
			enemy.StateData.Add ( this, new MyData () );
		
		MyData myData = enemy.StateData [ this ] as MyData;
		myData.InnerState = 0;		
		
		enemy.PlayAnimation ( "attack_sp", WrapMode.Once );
		enemy.StartEnemyAttack ();
	}
	
	public override void Update ( Enemy enemy, float deltaTime )
	{
		enemy.CheckHit2(( enemy as Tank ).ShockAttackSkill);
		MyData myData = this.GetData<MyData> ( enemy );
		// The effect spawns once, when the animation passes 0.42; InnerState prevents repeats.
		if ( enemy.AnimationPlayed ( "attack_sp", 0.42f ) && myData.InnerState == 0 )
		{			
			var original = Resources.Load ( EffectName.E7_Earthquake );
			Object.Instantiate ( original, enemy.GetPosition () + Vector3.up * 0.1f, enemy.GetTransform ().rotation );
			myData.InnerState = 1;
		}
	}
	
	public override void End ( Enemy enemy )
	{
	}
}
public class Tank : Enemy
{
	public CreatureMeleeAttackSkill ShockAttackSkill = new CreatureMeleeAttackSkill();
	public CreatureMeleeAttackSkill DashAttackSkill = new CreatureMeleeAttackSkill();
	
	public float DashSpeed;
	
	public static EnemyState TANK_DASH_STATE = new TankDashState ();
	public static EnemyState TANK_SHOCK_ATTACK_STATE = new ShockAttackState ();
	
	protected bool rushCollidesWall = false;
	private float mLastGotHitStateTime = 0.0f;
	
	private float attackRange1Sqr;
	private float mLastDashTime;
	/// <summary>
	/// Weights for GetRandomIndex: index 0 is melee, index 1 is shock.
	/// </summary>
	private float [] mAttackChances = new float [ 2 ];
	
	public Tank ()
	{
		GameUnitType = EGameUnitType.ENEMY;
		this.EnemyType = EnemyType.TANK;
		IsNewState = true;
	}
	
	public override void Init ( GameObject gObject )
	{
		base.Init ( gObject );
		
		attackRange = TankParameter.Distance1;
		// Squared dash threshold; beyond Distance2 a dash is allowed.
		attackRange1Sqr = TankParameter.Distance2 * TankParameter.Distance2;
		DashSpeed = TankParameter.DashSpeed;
		
		SetShoutTimer ( "_Old/_Audio/enemy/daxingjiachong", 5 );
		
		mLastGotHitStateTime = Time.time;
		
		mAttackChances [ 0 ] = TankParameter.MeleeAttackChance;
		mAttackChances [ 1 ] = TankParameter.ShockAttackChance;
		
		MeleeAttackSkill = new CreatureMeleeAttackSkill();
		MeleeAttackSkill.CheckTime = new Vector2(0.4f / 1f, 0.5f/ 1f);
		MeleeAttackSkill.Radius = 6f;
		// mAttackDamages entries 0, 1 and 2 feed the melee, shock and dash skills.
		MeleeAttackSkill.Damage = mAttackDamages [ 0 ];
		MeleeAttackSkill.Angle = 60.0f;
		MeleeAttackSkill.KnockDownSpeed = TankParameter.MeleeAttackKnockDownSpeed;
		MeleeAttackSkill.PlayerDamageType = mPlayerDamageType;
		ShockAttackSkill.CheckTime = new Vector2(0.3f/ 1f, 0.4f/ 1f);
		ShockAttackSkill.HitRadius = TankParameter.ShockAttackRadius;
		ShockAttackSkill.Damage = mAttackDamages [ 1 ];
		ShockAttackSkill.KnockDownSpeed = TankParameter.ShockAttackKnockDownSpeed;
		ShockAttackSkill.PlayerDamageType = mPlayerDamageType;
		DashAttackSkill.CheckTime = new Vector2(0.0f, 1.0f);
		DashAttackSkill.HitRadius = TankParameter.DashAttackRadius;
		DashAttackSkill.Damage = mAttackDamages [ 2 ];
		DashAttackSkill.KnockDownSpeed = TankParameter.DashAttackKnockDownSpeed;
		DashAttackSkill.PlayerDamageType = mPlayerDamageType;
		
		ConditionStateManager.GetInstance ().InitConditionState ( this );
	}
	
	public override void StartDead ()
	{
		base.StartDead ();		
		
		if ( Random.value < 0.5f )
		{
			PlayAnimation ( "death1", WrapMode.Once );
		}
		else
		{
			PlayAnimation ( "death2", WrapMode.Once );
		}
	}
	
	public void RushCollidesWall ()
	{
		rushCollidesWall = true;
	}
	
	public override void ChangeToHitState ()
	{		
		// A dash is never interrupted by a hit, and hit reactions are limited to one per
		// GotHitStateInterval.
		if ( mState != TANK_DASH_STATE && Time.time - mLastGotHitStateTime > TankParameter.GotHitStateInterval )
		{
			mLastGotHitStateTime = Time.time;
			SetState ( Enemy.GOTHIT_STATE, true );
		}
	}
	
	public override void SetCriticalAttack ( bool criticalAttack )
	{
		// The argument is ignored; the base class always receives false.
		base.SetCriticalAttack ( false );
	}
	
	protected override void MakeDecisionInEnemyIdle ()
	{
		if ( GetIdleTimeDuration () > attackFrequency )
		{
			// Order: far away with the dash cooldown over gives a dash; outside attack range gives
			// catching; otherwise a random attack.
			var sqrDistance = ( mTargetPosition - entityTransform.position ).sqrMagnitude;
			if ( sqrDistance > attackRange1Sqr && Time.time - mLastDashTime > TankParameter.DashInterval ) 
			{
				SetState ( TANK_DASH_STATE, true );
				mLastDashTime = Time.time;
			}
			else if ( sqrDistance >= AttackRangeSqr )
			{
				SetState ( Enemy.CATCHING_STATE, true );
			}
			else
			{
				// If idx is neither 0 nor 1, no state is set, but the request below is still sent.
				int idx = GameWorld.GetRandomIndex ( mAttackChances );
				if ( idx == 0 )
				{
					SetState ( Enemy.ATTACK_STATE, true );
				}
				else if ( idx == 1 )
				{
					SetState ( TANK_SHOCK_ATTACK_STATE, true );
				}
			}
			SendStateChangeRequest ( mConditionState );
		}
	}
		
	protected override void MakeDecisionInCatching ()
	{
		if ( SqrDistanceFromPlayer < AttackRange * AttackRange && canHitTarget () )
		{
			if ( GetAttackTimeDuration () > attackFrequency )
			{
				int idx = GameWorld.GetRandomIndex ( mAttackChances );
				
				if ( idx == 0 )
				{
					SetState ( Enemy.ATTACK_STATE, true );
				}
				else if ( idx == 1 )
				{
					SetState ( TANK_SHOCK_ATTACK_STATE, true );
				}
			}
			else
			SetState ( Enemy.IDLE_STATE, true );
			
			SendStateChangeRequest ( mConditionState );
		}
		
		// A chase lasting longer than CatchToDashTime since StateStartTime becomes a dash and
		// restarts the dash cooldown.
		if ( Time.time - StateStartTime > TankParameter.CatchToDashTime )
		{
			SetState ( TANK_DASH_STATE, true );
			mLastDashTime = Time.time;
			SendStateChangeRequest ( mConditionState );
		}
	}
	
	public override void StartEnemyIdleFromDoor ()
	{
		base.StartEnemyIdleFromDoor ();
		
		// Tanks entering through a door or from a grave are moved to the BOSS physics layer.
		entityObject.layer = PhysicsLayer.BOSS;
	}
	
	protected override void StartEnemyIdleFromGrave ()
	{
		base.StartEnemyIdleFromGrave ();
		
		entityObject.layer = PhysicsLayer.BOSS;
	}
	
	public override float GetHitColliderRadius ()
	{
		// Fixed radius of 2, whatever the model's size.
		return 2.0f;
	}
}
