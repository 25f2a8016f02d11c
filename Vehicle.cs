/*
 * Drives a rideable vehicle from unfolding next to its rider to folding away again, counting the
 * ride down against a deadline. Init binds the scene object and calls LoadConfig, which reads the
 * table row indexed by vehicleType, so that field must hold the right type before Init runs. Open
 * (local rider) or SetRemoteRider places the vehicle and applies the rider's skill bonuses. Loop
 * then runs each frame: it boards the rider once the open animation is far enough along, and after
 * FinishGetOn it fires passive weapons until deadTime passes. GetOff and DeadOff undo the
 * boarding, and incoming damage moves deadTime earlier.
 */
using UnityEngine;
using System.Collections.Generic;

public class Vehicle : GameUnit
{
	public float StartMoveTime;
	public float speedUpdate = 4;
	public float speedDownUpdate = 4;
	/// <summary>
	/// Local position the rider is eased toward during the first two seconds after FinishGetOn.
	/// </summary>
	public Vector3 AttachedLocalPosition;

	/// <summary>
	/// Distance ahead of the rider where Open probes for floor; at zero the probe lands right above
	/// the rider.
	/// </summary>
	protected float mOpenDistance;
	
	protected EVehicleType vehicleType;
	protected Player rider;
	/// <summary>
	/// Ride length in seconds. LoadConfig replaces the 15 with the table value, and the rider's
	/// skill then scales it.
	/// </summary>
	protected float life = 15;
	/// <summary>
	/// Absolute Time.time at which the ride ends. GetOn and ResetDeadTime set it, and damage pulls
	/// it earlier.
	/// </summary>
	protected float deadTime;
	protected float mBaseDamage1;
	protected float mDamageRatio1;
	protected float mDamageRadius1;
	protected float mAttackFrequency1;
	protected PlayerDamageType mDamageType1;
	protected float mBulletSpeed1;
	/// <summary>
	/// Aggressive weapons fire only through Attack. Passive ones fire every frame from Loop. The
	/// base InitWeapons adds nothing, so both lists stay empty unless a subclass fills them.
	/// </summary>
	protected List< VehicleWeapon > mAggressiveWeaponList = new List< VehicleWeapon >();
	
	protected float mBaseDamage2;
	protected float mDamageRatio2;
	protected float mDamageRadius2;
	protected float mAttackFrequency2;
	protected PlayerDamageType mDamageType2;
	protected float mBulletSpeed2;
	protected List< VehicleWeapon > mPassiveWeaponList = new List< VehicleWeapon >();

	protected EInnerState mState;
	protected  Transform mRotationTransform;
	protected List< Transform > mUpDownTransformList;
	/// <summary>
	/// Hit target whose layer and tag are switched to a player layer while ridden and back to
	/// DEFAULT on leaving.
	/// </summary>
	protected GameObject mHitObject;
	protected Transform mLeftHand;
	protected Transform mRightHand;
	
	public EVehicleType VehicleType
	{
		get { return vehicleType; }
	}
	
	public Transform LeftHand
	{
		get { return mLeftHand; }
	}
	
	public Transform RightHand
	{
		get { return mRightHand; }
	}
	protected float mFinishGetOnTime;
	
	/// <summary>
	/// Width in degrees of the cone in front of the rider that absorbs hits; 360 absorbs every hit
	/// and 0 none.
	/// </summary>
	protected int defenseAngle = 0;
	/// <summary>
	/// Percentage dividing the time lost per absorbed hit; see AbsorbDamage.
	/// </summary>
	protected float defenseRate = 0;
	
	public virtual string GetNamePrefex()
	{
		return string.Empty;
	}
	
	public virtual string GetMoveSoundName()
	{
		return string.Empty;
	}
	
	public virtual string GetIdleSoundName()
	{
		return string.Empty;
	}
	
	protected virtual string GetOpenSoundName()
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Ends only the aggressive weapons' looping sounds; overrides can stop more.
	/// </summary>
	public virtual void StopAllSound()
	{
		EndLoopingSound ();
	}
	
	/// <summary>
	/// Order matters: SetObject must run before entityTransform and entityObject are read, and
	/// LoadConfig comes last. Every child renderer goes onto the VEHICLE layer.
	/// </summary>
	public virtual void Init( GameObject gObject )
	{
		SetObject( gObject );
		mRotationTransform = entityTransform;
		Name = entityObject.name;
		rigidbody = entityObject.rigidbody;
		// Needs a child named "root" that carries an Animation component.
		animation = entityObject.transform.FindChild( "root" ).animation;
		mState = EInnerState.Open;
		LoadConfig();
		Renderer[] renderers = entityObject.GetComponentsInChildren<Renderer>();
		foreach( Renderer render in renderers )
		{
			render.gameObject.layer = PhysicsLayer.VEHICLE;
		}
	}
	
	public virtual void Loop()
	{
		if( mState == EInnerState.Open )
		{
			// Boards once 60% of the open clip has played; if the rider is not in a playing state
			// yet, the check repeats next frame.
			if( AnimationPlayed( AnimationString.VEHICLE_OPEN, 0.6f ) )
			{
				if( rider.InPlayingState() )
				{
					GetOn ();
				}
			}
		}
		else if( mState == EInnerState.GetOn )
		{
		}
		else if( mState == EInnerState.FinishGetOn )
		{
			// For two seconds after boarding, the rider turns toward the vehicle's forward at 3
			// radians per second and slides toward AttachedLocalPosition at 5 units per second.
			if( Time.time - mFinishGetOnTime < 2 )
			{
				Vector3 newForward = Vector3.RotateTowards( rider.GetTransform().forward, GetForward(), 3 * Time.deltaTime, 10000 );
				rider.GetTransform().LookAt( rider.GetPosition() + newForward );
				Vector3 localPosition = Vector3.MoveTowards( rider.GetTransform().localPosition, AttachedLocalPosition, 5 * Time.deltaTime );
				rider.GetTransform().localPosition = localPosition;
				if( rider.IsLocal() )
				{
					// Mathf.Lerp clamps its factor, so alpha falls from 1 to 0 over the first
					// second (0.5 at half a second) and stays 0.
					HideHead( Mathf.Lerp( 1, 0, Time.time - mFinishGetOnTime ) );
				}
			}
			
			// Only the local client ends the ride on timeout. For a remote rider this branch just
			// returns each frame, skipping its weapons, until something else changes the state.
			if( Time.time > deadTime )
			{
				if( rider.IsLocal() )
				{
					GetOff();
				}
				return;
			}
			else
			{
				if( rider.IsLocal() )
				{
					foreach( var weapon in mPassiveWeaponList )
					{
						weapon.Attack();
					}
				}
				
				AutoDestroyGunEffect();
			}
		}
		else if( mState == EInnerState.Close )
		{
			// Waits for the reversed open clip started by GetOff to finish, then hides the vehicle
			// and unlinks it from the rider.
			if( IsAnimationFinish() )
			{
				entityObject.SetActive( false );
				rider.mVehicle = null;
 
				if( rider.IsLocal() && HUDBase.instance != null )
				{
					HUDBase.instance.m_Aim.ChangeWeapon( rider.GetWeapon().AimSpriteString );
				}
			}
		}
	}
	
	/// <summary>
	/// Every value comes from the row (int)vehicleType. Damage types are stored as floats and
	/// truncated when cast to PlayerDamageType.
	/// </summary>
	public virtual void LoadConfig()
	{
		GameDataTable data = GameDataManager.GetInstance().GetGameDataTable( DataFileName.EQUIPMENT, DataSheetName.VEHICLE );
		life = data.GetFloat( (int)vehicleType, (int)EDataColumn.TIME );
		Speed = data.GetFloat( (int)vehicleType, (int)EDataColumn.SPEED );
		speedUpdate = data.GetFloat( (int)vehicleType, (int)EDataColumn.SPEED_UPDATE );
		speedDownUpdate = data.GetFloat( (int)vehicleType, (int)EDataColumn.SPEED_DOWN_UPDATE );
		mBaseDamage1 = data.GetFloat( (int)vehicleType, (int)EDataColumn.BASE_DAMAGE_1 );
		mDamageRatio1 = data.GetFloat( (int)vehicleType, (int)EDataColumn.DAMAGE_RATIO_1 );
		mDamageRadius1 = data.GetFloat( (int)vehicleType, (int)EDataColumn.DAMAGE_RADIUS1 );
		mAttackFrequency1 = data.GetFloat( (int)vehicleType, (int)EDataColumn.FREQUENCY_1 );
		mDamageType1 = (PlayerDamageType)data.GetFloat( (int)vehicleType, (int)EDataColumn.DAMAGE_TYPE_1 );
		mBulletSpeed1 = data.GetFloat( (int)vehicleType, (int)EDataColumn.BULLET_SPEED_1 );
		mBaseDamage2 = data.GetFloat( (int)vehicleType, (int)EDataColumn.BASE_DAMAGE_2 );
		mDamageRatio2 = data.GetFloat( (int)vehicleType, (int)EDataColumn.DAMAGE_RATIO_2 );
		mDamageRadius2 = data.GetFloat( (int)vehicleType, (int)EDataColumn.DAMAGE_RADIUS2 );
		mAttackFrequency2 = data.GetFloat( (int)vehicleType, (int)EDataColumn.FREQUENCY_2 );
		mDamageType2 = (PlayerDamageType)data.GetFloat( (int)vehicleType, (int)EDataColumn.DAMAGE_TYPE_2 );
		mBulletSpeed2 = data.GetFloat( (int)vehicleType, (int)EDataColumn.BULLET_SPEED_2 );
		defenseAngle = data.GetInt( (int)vehicleType, (int)EDataColumn.DEFENSE_ANGLE );
        defenseRate = data.GetFloat( (int)vehicleType, (int)EDataColumn.DEFENSE_RATE );
	}
	
	/// <summary>
	/// Remote counterpart of Open: puts the vehicle exactly at the player's pose with no floor
	/// probe, applies the same skill bonuses and silences the player's weapon. It plays no
	/// animation.
	/// </summary>
	public void SetRemoteRider( RemotePlayer player )
	{
		rider = player;
		player.mVehicle = this;
		entityObject.transform.position = player.GetPosition();
		entityObject.transform.eulerAngles = player.GetTransform().eulerAngles;
		// Speed gains the skill additively, life multiplicatively: a VEHICLE_ENERGY of 0.2 turns
		// 15 s into 18 s.
		Speed += player.GetSkills().GetSkill( SkillsType.VEHICLE_SPEED );
		life *= 1 + player.GetSkills().GetSkill( SkillsType.VEHICLE_ENERGY );
		if( player.GetWeapon() != null )
		{
			player.GetWeapon().StopFire();
			player.GetWeapon().StopSound();
		}
	}
	
	public virtual void Open( Player player )
	{
		rider = player;
		player.mVehicle = this;
		
		if( rider != null )
		{
			// 地面にめり込まないように調整
			Vector3 rayOrigin = rider.GetTransform().position + (rider.GetTransform().forward * mOpenDistance) + Vector3.up * 2.0f;
			// With mOpenDistance 3, the floor ray starts 2 units above a point 3 ahead and reaches
			// 3 below ground. The wall ray runs 3.5 units forward from one unit above the rider.
			Ray ray = new Ray( rayOrigin, Vector3.down );
			Ray wallRay = new Ray( rider.GetTransform().position + Vector3.up , rider.GetTransform().forward );
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 5.0f, 1 << PhysicsLayer.FLOOR) &&
				!Physics.Raycast(wallRay, mOpenDistance + 0.5f, 1 << PhysicsLayer.WALL_AGAINST_PALYER | 1 << PhysicsLayer.TRANSPARENT_WALL) )
			{
				// The vehicle is placed only if floor is found and no wall blocks the way; it sits
				// 0.1 above the hit point.
				GetTransform().position = hit.point + new Vector3(0, 0.1f, 0);
			}
			else
			{
				GetTransform().position = rider.GetTransform().position + new Vector3( 0, 0.1f, 0 );
				Debug.Log( "载具下面没有地面,或者中间有墙。" );
			}
			GetTransform().localRotation = rider.GetTransform().localRotation;
			
			Speed += player.GetSkills().GetSkill( SkillsType.VEHICLE_SPEED );
			life *= 1 + player.GetSkills().GetSkill( SkillsType.VEHICLE_ENERGY );
		}
		
		// Plays forward from the start. The rider stays frozen until Loop calls GetOn.
		PlayAnimation( AnimationString.VEHICLE_OPEN, WrapMode.ClampForever, 0.5f, 1 );
		AudioManager.GetInstance().PlaySoundSingleAt( GetOpenSoundName(), GetTransform().position );
		rider.SetState( Player.FREEZE_STATE );
	}
	
	/// <summary>
	/// Restarts the full ride time from now, discarding any time lost to damage.
	/// </summary>
	public void ResetDeadTime()
	{
		deadTime = Time.time + life;
	}
	
	/// <summary>
	/// Starts the countdown at boarding rather than at opening. The character controller stays off
	/// and the nav obstacle widens to 2 until GetOff or DeadOff restore them.
	/// </summary>
	public virtual void GetOn()
	{
		mState = EInnerState.GetOn;
		deadTime = Time.time + life;
		rider.GetObject().layer = PhysicsLayer.DEFAULT;
		rider.SetState( Player.GET_ON_CARRIER_STATE );
		rider.GetWeapon().GunOff();
		rider.StopWalkSound();
		rider.GetCharacterController().enabled = false;
		if( rider.GetNavMeshObstacle() != null )
		{
			rider.GetNavMeshObstacle().radius = 2;
		}
 
		// Runs last, after the rider's own gun is put away.
		InitWeapons();
	}
	
	/// <summary>
	/// Called from outside; Loop does nothing in the GetOn state until then. Local and remote
	/// riders get different hit layers, and only the local client in multiplayer reports the
	/// boarding.
	/// </summary>
	public virtual void FinishGetOn()
	{
		mFinishGetOnTime = Time.time;
		mState = EInnerState.FinishGetOn;
		if( rider.IsLocal() )
		{
			HUDBase.instance.HideShowVehicleGetOff( true );
			mHitObject.layer = PhysicsLayer.PLAYER;
			mHitObject.tag = TagName.VEHICLE_ROOT;
 
			if( GameApp.GetInstance().GetGameMode().IsMultiPlayer() )
			{
				PlayerGetOnVehicleRequest request = new PlayerGetOnVehicleRequest( vehicleType );
				GameApp.GetInstance().GetNetworkManager().SendRequest( request );
			}
		}
		else
		{
			mHitObject.layer = PhysicsLayer.REMOTE_PLAYER;
			mHitObject.tag = TagName.VEHICLE_ROOT;
		}
		
		AttachRider();
 
		if( rider.IsLocal() && HUDBase.instance != null )
		{
			if( rider.mVehicleState == EPlayerVehicleState.CARRIER )
			{
				HUDBase.instance.m_Aim.ChangeWeapon( "front star12" );
			}
			else if( rider.mVehicleState == EPlayerVehicleState.CANNON )
			{
				HUDBase.instance.m_Aim.ChangeWeapon( "front star13" );
			}
		}
	}
	
	/// <summary>
	/// Snaps the vehicle to the rider, then parents the rider to it so the rider follows every
	/// move; Loop then eases the rider's local pose.
	/// </summary>
	public virtual void AttachRider()
	{
		if( rider != null )
		{
			GetTransform().position = rider.GetTransform().position;
			GetTransform().rotation = rider.GetTransform().rotation;
			rider.GetTransform().parent = GetTransform();
		}
	}
	
	protected virtual void InitWeapons()
	{
	}
	
	public virtual void GetOff()
	{
		
		
		// If the ride is cancelled mid-open, the current normalized time is restored after
		// PlayAnimation resets it to 1. A clip stopped at 0.4 then rewinds from 0.4 instead of
		// jumping to the end.
		if( mState == EInnerState.Open )
		{
			float normalizedTime = animation[AnimationString.VEHICLE_OPEN].normalizedTime;
			PlayAnimation( AnimationString.VEHICLE_OPEN, WrapMode.ClampForever, 0.5f, -2 );
			animation[AnimationString.VEHICLE_OPEN].normalizedTime = normalizedTime;
		}
		else
		{
			PlayAnimation( AnimationString.VEHICLE_OPEN, WrapMode.ClampForever, 0.5f, -2 );
		}
		mState = EInnerState.Close;
		rider.mVehicleState = EPlayerVehicleState.NONE;
		StopAllSound();
		StopGunEffect();
 
		rider.SetState( Player.GET_OFF_CARRIER_STATE );
		rider.GetTransform().parent = null;
		rider.GetCharacterController().enabled = true;
		if( rider.GetNavMeshObstacle() != null )
		{
			rider.GetNavMeshObstacle().radius = 1;
		}
		mHitObject.layer = PhysicsLayer.DEFAULT;
		
		if( rider.IsLocal() )
		{
			// Casts from one unit above the rider down to 4 below and drops them 0.1 above any
			// floor hit.
			Ray ray = new Ray( rider.GetPosition() + new Vector3( 0, 1f, 0 ), Vector3.down );
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 5.0f, 1 << PhysicsLayer.FLOOR) )
			{
				rider.GetTransform().position = hit.point + new Vector3(0, 0.1f, 0);
			}
 
			rider.GetObject().layer = PhysicsLayer.PLAYER;
 
			HUDBase.instance.HideShowVehicleGetOff( false );
			
			GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget( rider.GetTransform() );
			if( GameApp.GetInstance().GetGameMode().IsMultiPlayer() )
			{
				// GetOff reports true here, while DeadOff reports false.
				VehicleGetOffRequest request = new VehicleGetOffRequest( true );
				GameApp.GetInstance().GetNetworkManager().SendRequest( request );
			}
 
			if( rider.IsLocal() && HUDBase.instance != null )
			{
				HUDBase.instance.m_Aim.ChangeWeapon( rider.GetWeapon().AimSpriteString );
			}
		}
		else
		{
			// The remote rider's interpolation is resynchronised to where the rider now stands
			// after unparenting.
			rider.GetObject().layer = PhysicsLayer.REMOTE_PLAYER;
			((RemotePlayer)rider).GetInterpolation().SetTransform( rider.GetTransform() );
		}
	}
	
	/// <summary>
	/// Destroyed exit: spawns an explosion and hides the vehicle at once, with no reverse animation
	/// and no GET_OFF_CARRIER_STATE for the rider. Otherwise it matches GetOff's cleanup.
	/// </summary>
	public virtual void DeadOff()
	{
		GameObject playerBoomEffectPrefab = Resources.Load("_Old/_Effect/RPG_EXP_87") as GameObject;
		UnityEngine.Object.Instantiate(playerBoomEffectPrefab, GetPosition(), Quaternion.identity);
		
		mState = EInnerState.Close;
		rider.mVehicleState = EPlayerVehicleState.NONE;
		entityObject.SetActive(false);
		
		StopAllSound();
		StopGunEffect();
		rider.GetTransform().parent = null;
		rider.GetCharacterController().enabled = true;
		if( rider.GetNavMeshObstacle() != null )
		{
			rider.GetNavMeshObstacle().radius = 1;
		}
		mHitObject.layer = PhysicsLayer.DEFAULT;
		
		if( rider.IsLocal() )
		{
			Ray ray = new Ray( rider.GetPosition() + new Vector3( 0, 1f, 0 ), Vector3.down );
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 5.0f, 1 << PhysicsLayer.FLOOR) )
			{
				rider.GetTransform().position = hit.point + new Vector3(0, 0.1f, 0);
			}
 
			rider.GetObject().layer = PhysicsLayer.PLAYER;
 
			HUDBase.instance.HideShowVehicleGetOff( false );
			
			GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget( rider.GetTransform() );
 
			if( rider.IsLocal() && HUDBase.instance != null )
			{
				HUDBase.instance.m_Aim.ChangeWeapon( rider.GetWeapon().AimSpriteString );
			}
			if( GameApp.GetInstance().GetGameMode().IsMultiPlayer() )
			{
				VehicleGetOffRequest request = new VehicleGetOffRequest( false );
				GameApp.GetInstance().GetNetworkManager().SendRequest( request );
			}
		}
		else
		{
			rider.GetObject().layer = PhysicsLayer.REMOTE_PLAYER;
			((RemotePlayer)rider).GetInterpolation().SetTransform( rider.GetTransform() );
		}
	}
	
	/// <summary>
	/// Scales motion by Speed and frame time; does nothing when cc is null.
	/// </summary>
	public virtual void Move( Vector3 motion )
    {
		if( cc != null )
		{
			cc.Move( motion * Speed * Time.deltaTime);
		}
    }
	
	public virtual bool IsPlayingAnimation( string name )
	{
		return animation.IsPlaying( name );
	}
	
	/// <summary>
	/// A negative speed starts at the end so the clip plays backwards; any other speed starts at
	/// the beginning.
	/// </summary>
	public void PlayAnimation( string name, WrapMode mode, float blendTime, float speed )
	{
		PlayAnimation( name, mode, blendTime );
		animation[name].speed = speed;
		if( speed < 0 )
		{
			animation[name].normalizedTime = 1;
		}
		else
		{
			animation[name].normalizedTime = 0;
		}
	}
	/// <summary>
	/// A ClampForever clip already playing is not restarted until it reaches its end, so repeated
	/// calls don't rewind it.
	/// </summary>
	public virtual void PlayAnimation( string name, WrapMode mode, float blendTime )
	{
		// 再生中のアニメーションは再度再生しない
		if( animation.IsPlaying( name ) && mode == WrapMode.ClampForever && !AnimationPlayed( name, 1.0f ) )
		{
			return;
		}
		
		animation[name].wrapMode = mode;
		animation.CrossFade( name, blendTime );
		CurrentAnimationName = name;
	}
	
	public virtual void PlayAnimation( string name, WrapMode mode )
	{
		PlayAnimation( name, mode, 0.2f );
	}
	
	public virtual void PlayAnimationWithoutBlend( string name, WrapMode mode )
	{
		// 再生中のアニメーションは再度再生しない
		if( animation.IsPlaying( name ) && mode == WrapMode.ClampForever && !AnimationPlayed( name, 1.0f ) )
		{
			return;
		}
		
		animation[name].wrapMode = mode;
		animation.Play( name );
		CurrentAnimationName = name;
	}
	
	/// <summary>
	/// Unlike the other overloads, a playing ClampForever clip is never restarted here, even at its
	/// end. Other clips on all layers are stopped.
	/// </summary>
	public virtual void PlayAnimationAllLayers( string name, WrapMode mode )
	{
		if( animation.IsPlaying( name ) && mode == WrapMode.ClampForever )
		{
			return;
		}
		animation[name].wrapMode = mode;
		animation.CrossFade( name, 0.1f, PlayMode.StopAll );
		CurrentAnimationName = name;
	}
	
	public virtual void StopAnimation( string name )
	{
		animation.Stop( name );
	}
	
	/// <summary>
	/// Progress respects direction. For a 2 s clip at percent 0.6, forward play passes at 1.2 s and
	/// reversed play once time drops to 0.8 s. A missing state gives false.
	/// </summary>
	public bool AnimationPlayed( string name, float percent )
	{
		// animation state may be missing
		if (animation[ name ] == null)
		{
			return false;
		}
		else if( animation[ name ].speed >= 0 )
		{
			if( animation[ name ].time >= animation[ name ].clip.length * percent )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if( animation[ name ].time <= animation[ name ].clip.length * (1 - percent) )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Only the first aggressive weapon is consulted; false when the list is empty.
	/// </summary>
	public bool CoolDown()
	{
		return mAggressiveWeaponList.Count > 0 && mAggressiveWeaponList[0].CoolDown();
	}
	
	public bool IsTypeOfLoopShooting()
	{
		return mAggressiveWeaponList.Count > 0 && mAggressiveWeaponList[0].IsTypeOfLoopShooting();
	}
	
	public void Attack()
	{
		foreach( var weapon in mAggressiveWeaponList )
		{
			weapon.Attack();
		}
	}
	
	public void StartLoopingSound()
	{
		foreach( var weapon in mAggressiveWeaponList )
		{
			weapon.StartLoopingSound();
		}
	}
	
	public void EndLoopingSound()
	{
		foreach( var weapon in mAggressiveWeaponList )
		{
			weapon.EndLoopingSound();
		}
	}
	
	public void CreateTrajectory()
	{
		foreach( var weapon in mAggressiveWeaponList )
		{
			weapon.CreateTrajectory();
		}
	}
	
	public void StopGunEffect()
	{
		foreach( var weapon in mAggressiveWeaponList )
		{
			weapon.StopGunEffect();
		}
		foreach( var weapon in mPassiveWeaponList )
		{
			weapon.StopGunEffect();
		}
	}
	
	public void AutoDestroyGunEffect()
	{
		foreach( var weapon in mAggressiveWeaponList )
		{
			weapon.AutoDestroyGunEffect();
		}
		foreach( var weapon in mPassiveWeaponList )
		{
			weapon.AutoDestroyGunEffect();
		}
	}
	
	public Transform GetRotationTransform()
	{
		return mRotationTransform;
	}
	
	public virtual void AdjustAnimationInLateUpdate( float deltaTime )
	{
	}
	
	public virtual Vector3 GetForward()
	{
		return entityTransform.forward;
	}
	
	public virtual void HideHead( float alpha )
	{
	}
	
	/// <summary>
	/// With life 15 and 6 s left, this gives 0.4; it goes negative once deadTime has passed.
	/// </summary>
	public virtual float GetRemainTimePercentage()
	{
		float percentage = (deadTime - Time.time) / life;
		return percentage;
	}
	
	/// <summary>
	/// Hits within defenseAngle/2 of the rider's facing, measured toward the attacker, cost ride
	/// time instead. Damage 50 against MaxHp 100 at defenseRate 25 costs 0.5 / 0.25 = 2 s. A 360
	/// cone absorbs at no cost, and false means not absorbed.
	/// </summary>
	public virtual bool AbsorbDamage( int damage, Vector3 attackerPosition )
	{
		if( defenseAngle == 360 )
		{
			return true;
		}
		
		else if( defenseAngle > 0 && Vector3.Angle( attackerPosition - rider.GetPosition(), rider.GetTransform().forward ) <= defenseAngle / 2 )
		{
			float reduceTime = (float)damage / (float)rider.MaxHp;
			deadTime = deadTime - reduceTime / (defenseRate / 100f);
			return true;
		}
 
		return false;
	}
	
	public virtual void ReduceDuringTime( float reducedTime )
	{
		deadTime -= reducedTime;
		rider.ShowDefent();
	}
	
	public float GetDeadTime()
	{
		return deadTime;
	}
	
	public virtual void ShowHead()
	{
	}
	
	/// <summary>
	/// Base vehicles report no height offset.
	/// </summary>
	public virtual float GetDeltaHeight()
	{
		return 0;
	}

	/// <summary>
	/// Member order is the table's column index, so inserting or reordering shifts the column each
	/// field reads. TYPE and ID are not read here.
	/// </summary>
	public enum EDataColumn
	{
		TYPE,
		TIME,
		SPEED,
		SPEED_UPDATE,
		SPEED_DOWN_UPDATE,
		BASE_DAMAGE_1,
		DAMAGE_RATIO_1,
		DAMAGE_RADIUS1,
		FREQUENCY_1,
		DAMAGE_TYPE_1,
		BULLET_SPEED_1,
		BASE_DAMAGE_2,
		DAMAGE_RATIO_2,
		DAMAGE_RADIUS2,
		FREQUENCY_2,
		DAMAGE_TYPE_2,
		BULLET_SPEED_2,
		ID,
		DEFENSE_ANGLE,
		DEFENSE_RATE
	}
	
	/// <summary>
	/// Open, then GetOn via Loop, FinishGetOn via an outside call, and Close via GetOff or DeadOff.
	/// </summary>
	public enum EInnerState
	{
		Open,
		GetOn,
		FinishGetOn,
		Close
	}
}
