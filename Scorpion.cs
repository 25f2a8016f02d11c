/*
 * Defines the scorpion-type enemy Tacorlion and its ranged attack state. When idle, the master
 * player's Tacorlion chooses among four states by squared distance to the target and by
 * RangeAttackNum, a counter that condition messages raise or reset. The ranged state plays
 * "attack_sp". Once the animation passes a set time, the master spawns one projectile on a
 * parabolic path and, in multiplayer, sends the same shot to other clients. One static state
 * object serves every Tacorlion, so per-enemy progress is kept in enemy.StateData, keyed by that
 * state.
 */
using UnityEngine;

public class TacorlionRangeAttackState : EnemyState
{
	/// <summary>
	/// Per-enemy data for the shared state object; the state's own fields would be shared by all
	/// Tacorlions.
	/// </summary>
	public class MyData : GameUnitStateData
	{
		/// <summary>
		/// 0 until the shot is spawned, then 1, so each attack fires once.
		/// </summary>
		public int InnerState;
	}
	
	public override void Start ( Enemy enemy )
	{
		// The entry is created once and reused; InnerState is reset below on every entry to the
		// state.
		if ( !enemy.StateData.ContainsKey ( this ) )
			enemy.StateData.Add ( this, new MyData () );
		
		MyData myData = enemy.StateData [ this ] as MyData;
		myData.InnerState = 0;		
		
		enemy.PlayAnimation ( "attack_sp", WrapMode.Once );
		enemy.StartEnemyAttack ();
	}
	
	public override void Update ( Enemy enemy, float deltaTime )
	{	
		Tacorlion scorpion = enemy as Tacorlion;
		MyData myData = enemy.StateData [ this ] as MyData;
		// Fires when CurrentAnimTime reaches 14/41, about 0.341; the InnerState test stops later
		// frames from firing again.
		if ( myData.InnerState == 0 && scorpion.CurrentAnimTime >= 14 / 41.0f )
		{
			myData.InnerState++;
			
			// Only the master spawns the shot; other clients get it through the request sent
			// below.
			if ( enemy.IsMasterPlayer )
			{
				float groundHeight = scorpion.GetGroundHeight ();
				Vector3 startPosition = scorpion.GetPosition ();
				// The shot spawns 2 units above startPosition (-minHeightValue), and yVelocity is
				// solved so gravity over `duration` gives a net vertical change of minHeightValue.
				// Example: distance 24 gives duration 2; with gravity.y of -9.81, yVelocity = (-2
				// + 0.5*9.81*4)/2 ≈ 8.81.
				float minHeightValue = -2.0f;
				Vector3 directionVector = ( scorpion.GetTargetPosition () - startPosition );
				// Aims 1.5 units above the target position.
				directionVector.y += 1.5f;
				float distance = directionVector.magnitude;
				var speed		= 12.0f;
				var duration	= distance / speed;
				var yVelocity	= ( minHeightValue - 0.5f * Physics.gravity.y * duration * duration ) / duration;
				Vector3 velocity = Vector3.up * yVelocity + directionVector.normalized * speed;
				var original = Resources.Load ( EffectName.E3_Stick );
				GameObject effectInstance = Object.Instantiate ( original, startPosition + Vector3.up * -minHeightValue, Quaternion.LookRotation ( -velocity ) ) as GameObject;
				EnemyShotScript script = effectInstance.GetComponent<EnemyShotScript> ();
				script.trType = TrajectoryType.Parabola;
				script.damageType = EnemyDamageType.Normal;
				script.speed = velocity;
				script.attackDamage = scorpion.attackDamage;
				script.enemyType = scorpion.EnemyType;
				script.attacker = enemy;
				script.PlayerDamageType = enemy.GetPlayerDamageType ();
				// The request carries the same spawn point and velocity, so remote copies follow
				// the same arc.
				if ( GameApp.GetInstance ().GetGameMode ().IsMultiPlayer () )
				{
					EnemyShotRequest _request = new EnemyShotRequest ( 2, startPosition + Vector3.up * -minHeightValue, velocity, enemy.EnemyID );
					GameApp.GetInstance ().GetNetworkManager ().SendRequest ( _request );
				}
			}
		}
	}
}
public class Tacorlion : Enemy 
{
	/// <summary>
	/// Static, and Init overwrites it, so it holds the attackDamage of the most recently
	/// initialized Tacorlion.
	/// </summary>
	public static int ShotAttackDamage;
	public static EnemyState TACORLION_RANGE_ATTACK_STATE = new TacorlionRangeAttackState ();

	/// <summary>
	/// Squared so DoEnemyIdle can compare against SqrMagnitude without a square root.
	/// </summary>
	public float mMeleeAttackDistanceSqr;
	public float mRangeAttackDistanceSqr;
	
	public int RangeAttackNum = 0;
	
	public Tacorlion ()
	{
		GameUnitType = EGameUnitType.ENEMY;
        this.EnemyType = EnemyType.SCORPION;
		
		IsNewState = true;
	}
	
	public override void Init ( GameObject gObject )
	{
		base.Init ( gObject );
		
		SetShoutTimer ( "_Old/_Audio/enemy/xeiweichong", 5 );
				
		ConditionStateManager.GetInstance ().InitConditionState ( this );
		
		MeleeAttackSkill = new CreatureMeleeAttackSkill();
		MeleeAttackSkill.CheckTime = new Vector2(0.4f / 1f, 0.5f/ 1f);
		MeleeAttackSkill.Radius = 3f;
		MeleeAttackSkill.Damage = attackDamage;
		MeleeAttackSkill.Angle = 60.0f;
		MeleeAttackSkill.PlayerDamageType = mPlayerDamageType;
		mMeleeAttackDistanceSqr = TacorlionParameter.MeleeAttackDistance * TacorlionParameter.MeleeAttackDistance;
		mRangeAttackDistanceSqr = TacorlionParameter.RangeAttackDistance * TacorlionParameter.RangeAttackDistance;
		attackRange = TacorlionParameter.MeleeAttackDistance;
		
		ShotAttackDamage = attackDamage;
	}
	
	/// <summary>
	/// The base class handles the message first. The counter messages still return false after
	/// updating RangeAttackNum.
	/// </summary>
	public override bool HandleMessage ( EConditionMessage message )
	{	
		if ( base.HandleMessage ( message ) )
			return true;
		
		if ( message == EConditionMessage.EIncreaseNum )
			RangeAttackNum += 1;
		else if ( message == EConditionMessage.EResetNum )
			RangeAttackNum = 0;
		
		return false;
	}
	
	public override void StartDead ()
	{
		base.StartDead ();		
		// The integer Random.Range excludes 100, so the values are 0–99 and each death animation
		// has a 50% chance.
		int idx = Random.Range ( 0, 100 );
		if ( idx < 50 )
		{
			PlayAnimation ( "death1", WrapMode.Once );
		}
		else
		{
			PlayAnimation ( "death2", WrapMode.Once );
		}
	}
	
	public override void DoDead ()
	{
		// A critical hit removes the body at once, without waiting for a death animation.
		if ( criticalAttacked ) 
		{
			Destroy ();
		}		
		else if ( AnimationPlayed ( "death1", SLOW_DOWN_EFFECT ) || AnimationPlayed ( "death2", SLOW_DOWN_EFFECT ) )
		{
			SetState ( Enemy.FADE_OUT_STATE, true );
		}
	}
	
	public override void DoEnemyIdle () 
	{
		PlayAnimation ( AnimationString.ENEMY_IDLE, WrapMode.Loop );
		LookAtTargetHorizontal ();

		// Only the master decides, and only once attackFrequency has passed since the last attack.
		if ( IsMasterPlayer && CheckTargetInEnemyIdle () && GetAttackTimeDuration () > attackFrequency )
		{	
			var sqrDistance = Vector3.SqrMagnitude ( GetPosition () - mTargetPosition );
			// Melee is only possible once RangeAttackNum exceeds MAX_RANGE_TIME; with a limit of 2
			// it takes 3. Even then it is chosen only with MeleeAttackChance probability.
			if ( RangeAttackNum > TacorlionParameter.MAX_RANGE_TIME && Random.value <= TacorlionParameter.MeleeAttackChance )
			{
				// Out-of-range cases switch to the state named by the string instead of attacking
				// at once.
				if ( sqrDistance <= mMeleeAttackDistanceSqr )
					SetState ( Enemy.ATTACK_STATE, true );
				else
					SetState ( "MeleeAttackCatch" );
			}
			else
			{
				if ( sqrDistance <= mRangeAttackDistanceSqr )
					SetState ( TACORLION_RANGE_ATTACK_STATE, true );
				else
					SetState ( "RangeAttackCatch" );
			}
			
			// Broadcasts whichever state was chosen.
			SendStateChangeRequest ( mConditionState );
		}
	}
}
