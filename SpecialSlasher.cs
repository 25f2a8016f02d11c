/*
 * Runs a special enemy through a scripted visit: it dashes in toward a born-end point, leaps,
 * taunts, then keeps choosing among three attacks or a chase until its stay runs out, steps back,
 * and dashes out to a leave point where it reports to MissionManager and destroys itself. Each
 * phase is split into Start, Do and End methods. The Start methods reset shared one-shot flags
 * such as mIsShoot and mIsLeap. The Do methods time hits, leaps and effects from the fraction of
 * the current animation played. The End methods stop navigation or sound. Damage dealt to the
 * player goes through CreateDamageProperty, which resolves a key against the shared
 * SlasherParameter instance.
 */
using UnityEngine;
public class SpecialSlasher: EnemySpecial
{

	/// <summary>
	/// Spawn point and aiming origin for every thorn-rain projectile fired by ShotThornRain.
	/// </summary>
	Transform mMouthTransform;
	/// <summary>
	/// Separate animation on the eye bone; PlayEyeEffect restarts it at the born-end leap and at
	/// the wave attack.
	/// </summary>
	protected Animation mEyeAnimation;
	/// <summary>
	/// Gates thorn-rain shots in DoEnemySpecialAttack3, so within the firing window a new thorn
	/// only fires when the timer reports Ready.
	/// </summary>
	Timer mRainTimer = new Timer();

	/// <summary>
	/// Updated every frame from DoLogic, with the touch radius and knock speed given in Init.
	/// </summary>
	protected EnemyBoss.BossTouch mBossTouch = new EnemyBoss.BossTouch();
	/// <summary>
	/// Static, so one stepback state object is shared by every instance; OnHit compares mState
	/// against it to ignore damage while stepping back.
	/// </summary>
	public static EnemyState SPECIAL_SLASHER_STEPBACK_STATE = new SpecialSlasherStepbackState();

	/// <summary>
	/// Computed per leap in SetNavMeshAgentForStepBack or DoEnemySpecialBornEnd, both scaled by the
	/// leap distance, so db.speed falls from the maximum to mLeapMinSpeed over the configured leap
	/// time.
	/// </summary>
	float mLeapDeceleration;
	float mLeapMinSpeed;

	/// <summary>
	/// Guards the one-time leap setup inside a phase; reset in the Start methods so each phase
	/// leaps once.
	/// </summary>
	bool mIsLeap;

	/// <summary>
	/// Ensures the two wave effects of attack 2 are spawned only once per attack; also stops the
	/// facing updates after the spawn.
	/// </summary>
	bool mIsWaveEffect;
    public override void Init(GameObject gObject)
    {
        base.Init(gObject);
        // The bone lookups below need these children to exist under entityTransform; FindChild
        // returning null would fail at the .gameObject access.
        bipObject = entityTransform.FindChild(BoneName.ENEMY_BIP01).gameObject;
        mMouthTransform = entityTransform.FindChild(BoneName.SLASHER_MOUTH);
		mEyeAnimation = entityTransform.FindChild(BoneName.SLASHER_EYE).gameObject.animation;
		mRainTimer.SetTimer(SlasherParameter.RAIN_INTERVAL,false);

		// mBossParameter is assigned right after; CreateDamageProperty reads it, so no damage can
		// be created before Init finishes.
		mBossTouch.Init(this,mLocalPlayer,SlasherParameter.GetInstance(),0,SlasherParameter.TOUCH_RADIUS,SlasherParameter.TOUCH_KNOCK_SPEED);
		mBossParameter = SlasherParameter.GetInstance();
    }

	protected override void loadParameters()
	{
		// Chase and turning speeds plus the HP fraction per hit are all taken from
		// SlasherParameter rather than per-instance data.
		mTurnSpeed = SlasherParameter.TURN_SPEED;
		mRunSpeed = SlasherParameter.CATCHING_SPEED;
		mHpPercentagePerHit = SlasherParameter.HP_PERCENTAGE_PER_HIT;
	}

	protected override void PlayGotHitSound()
	{
		PlaySound(AudioName.SLASHER_ATTACKED);
	}
	
	protected override void PlayTauntSound()
	{
		PlaySound(AudioName.SLASHER_RAGE);
	}

	public override void OnHit(DamageProperty dp)
	{
		// Damage is ignored outside the playing state and during stepback or either leave phase,
		// so the enemy cannot lose HP while it is exiting.
		if(!InPlayingState())
		{
			return;
		}
        if (mState == SPECIAL_SLASHER_STEPBACK_STATE || mState == ENEMY_SPECIAL_LEAVE_START_STATE || mState == ENEMY_SPECIAL_LEAVE_END_STATE)
        {
            return;
        }

        // HP and the mission damage tally always drop on an accepted hit, even when the stagger
        // below is skipped.
        hp -= dp.damage;
		MissionManager.GetInstance().DamageToSpecialEnemy += dp.damage;
       
        Vector3 effectPosition = Vector3.zero;

		// The blood effect only spawns when GetHitPoint finds a point; otherwise effectPosition
		// stays at zero and is not used.
		if (GetHitPoint(out effectPosition)) {
			GameObject effectSword00 = Resources.Load("SW2_Effect/dragon_blood") as GameObject;
			Instantiate(effectSword00, effectPosition, Quaternion.identity);
		}
		// Stagger is throttled: with an interval of 2 s and a last stagger at 10 s, a hit at 11 s
		// only reduces HP, while a hit at 12.5 s also increments mCurrentHitTime and enters
		// GOTHIT_STATE.
		if (Time.time - mLastGotHitTime > SlasherParameter.SPECIAL_GOTHIT_INTERVAL){
			mCurrentHitTime ++;
			SetState(GOTHIT_STATE,true);
		
			GameObject effectDeath = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
			Instantiate(effectDeath,bipObject.transform.position,Quaternion.identity);
		}
	}

    public override void DoLogic(float deltaTime)
    {
        base.DoLogic(deltaTime);
		// The touch check runs after the base logic on every frame, in every state.
		mBossTouch.Update();
    }


	/// <summary>
	/// Hits the player at most once while mIsShoot is false: inside DASH_CHECK_RADIUS in any
	/// direction, or inside the larger DASH_SECTOR_RADIUS when the horizontal angle to the player
	/// is under DASH_SECTOR_ANGLE. Squared distances are compared against squared radii to avoid a
	/// square root.
	/// </summary>
	private void CheckDashHit()
	{
		if( !mIsShoot )
		{
			float distance = (mLocalPlayer.GetTransform().position - entityTransform.position).sqrMagnitude;
			if (distance < SlasherParameter.DASH_CHECK_RADIUS*SlasherParameter.DASH_CHECK_RADIUS) {
				mIsShoot = true;
			}
			else if (distance < SlasherParameter.DASH_SECTOR_RADIUS*SlasherParameter.DASH_SECTOR_RADIUS
			         && GetLocalPlayerHorizontalAbsAngle() < SlasherParameter.DASH_SECTOR_ANGLE)
			{
				mIsShoot = true;
			}
			if (mIsShoot) 
			{
				// The 5 is a key passed to CreateDamageProperty, which looks up the actual damage
				// and type in mBossParameter.
				mLocalPlayer.OnHit(CreateDamageProperty(5));
				CheckKnocked(SlasherParameter.DASH_KNOCK_SPEED);
			}
		}
	}

	protected override void MakeDecisionInEnemyIdle()
	{
		// Nothing is decided until the idle time passes SPECIAL_MAX_IDLE_TIME, and leaving takes
		// priority over chasing or attacking once SPECIAL_LEAVE_TIME has passed since mStartTime.
		if( GetIdleTimeDuration() > SlasherParameter.SPECIAL_MAX_IDLE_TIME ) // idle状态满足最小停留时间
		{
			if (Time.time - mStartTime > SlasherParameter.SPECIAL_LEAVE_TIME)
			{
				SetState(SPECIAL_SLASHER_STEPBACK_STATE,true);
			} 
			else if( SqrDistanceFromPlayer > SlasherParameter.SPECIAL_ATTACK_RADIUS*SlasherParameter.SPECIAL_ATTACK_RADIUS ) // 在执行攻击范围之外
			{
				SetState(Enemy.CATCHING_STATE,true);
			} 
			else // 在执行攻击范围之内，随机选择攻击方式
			{
				// Random.Range with ints gives 0 to 99. The two probabilities act as cumulative
				// thresholds: with 30 and 70, the blade fires 30% of the time, the wave 40% and
				// the thorn rain 30%.
				int index = Random.Range(0,100);
				if( index < SlasherParameter.SPECIAL_PROBABILITY_BLADE ) // 剑气
				{
					SetState(ENEMY_SPECIAL_ATTACK1_STATE,true); 
				}
				else if( index < SlasherParameter.SPECIAL_PROBABILITY_WAVE ) // 地脉
				{
					SetState(ENEMY_SPECIAL_ATTACK2_STATE,true); 
				}
				else // 天银
				{
					SetState(ENEMY_SPECIAL_ATTACK3_STATE,true); 
				}
			}
		}
	}
	
	protected override void MakeDecisionInCatching()
	{
		// Either a chase timeout or reaching attack range ends the chase, so a timed-out chase can
		// start an attack while the player is still out of range.
		if( GetCatchingTimeDuration() > SlasherParameter.SPECIAL_MAX_CATCHING_TIME // 追击状态超时
		   || SqrDistanceFromPlayer < SlasherParameter.SPECIAL_ATTACK_RADIUS * SlasherParameter.SPECIAL_ATTACK_RADIUS ) // 距离满足攻击范围
		{
			if (Time.time - mStartTime > SlasherParameter.SPECIAL_LEAVE_TIME)
			{
				SetState(SPECIAL_SLASHER_STEPBACK_STATE,true);
			} 
			else
			{
				// Same cumulative threshold roll as in MakeDecisionInEnemyIdle, but with no chase
				// branch.
				int index = Random.Range(0,100);
				if( index < SlasherParameter.SPECIAL_PROBABILITY_BLADE ) // 剑气
				{
					SetState(ENEMY_SPECIAL_ATTACK1_STATE,true); 
				}
				else if( index < SlasherParameter.SPECIAL_PROBABILITY_WAVE ) // 地脉
				{
					SetState(ENEMY_SPECIAL_ATTACK2_STATE,true); 
				}
				else // 天银
				{
					SetState(ENEMY_SPECIAL_ATTACK3_STATE,true); 
				}
			}
		}
	}

	void PlayEyeEffect ()
	{
		// Clamp mode, a rewind to time 0 and a zero-length CrossFade with StopAll make every call
		// replay the eye effect from its first frame.
		mEyeAnimation[AnimationString.SLASHER_EYE_EFFECT].wrapMode = WrapMode.Clamp;
		mEyeAnimation[AnimationString.SLASHER_EYE_EFFECT].time = 0;
		mEyeAnimation.CrossFade(AnimationString.SLASHER_EYE_EFFECT,0,PlayMode.StopAll);
	}

	void SetNavMeshAgentForStepBack()
	{
		Vector3 destination = entityTransform.position - entityTransform.forward * SlasherParameter.BACK_DISTANCE;
		Vector3 direction = -entityTransform.forward;
		float distance = SlasherParameter.BACK_DISTANCE;
		
		// The ray starts 0.5 above the feet so low ground does not block it, and it looks
		// MINIMUM_DISTANCE_BEFORE_WALL further than the leap so the enemy stops short of walls.
		mRay = new Ray(entityTransform.position + new Vector3(0.0f, 0.5f, 0.0f), direction);
		int layermask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
		if (Physics.Raycast(mRay, out mRaycastHit, distance + SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL, layermask))
		{
			// Example: with BACK_DISTANCE 10, a wall 6 away and MINIMUM_DISTANCE_BEFORE_WALL 1,
			// the leap shrinks to 5; a wall closer than the margin gives a negative value that the
			// next line clamps to 0.
			distance = (entityTransform.position + new Vector3(0,0.5f,0) - mRaycastHit.point).magnitude - SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL;
		}
		distance = Mathf.Max(0.0f, distance);
		destination = entityTransform.position + direction* distance;
		
		db.enabled = true;
		db.Resume();
		db.SetDestination(destination);
		// Both speeds scale with distance, so a shortened leap is slower rather than quicker. With
		// distance 5, the speed starts at 5 × BACK_MAXIMUM_SPEED and loses (MAX − MIN) / BACK_TIME
		// × 5 per second until it reaches 5 × BACK_MINIMUM_SPEED.
		db.speed = SlasherParameter.BACK_MAXIMUM_SPEED * distance;
		
		mLeapMinSpeed = SlasherParameter.BACK_MINIMUM_SPEED * distance;
		mLeapDeceleration = (SlasherParameter.BACK_MAXIMUM_SPEED-SlasherParameter.BACK_MINIMUM_SPEED) / SlasherParameter.BACK_TIME
		* distance;
	}
	
	public void StartSpecialSlasherStepback()
	{
		LookAtTargetHorizontal();
		// Clearing both flags lets the stepback trigger one leap and at most one hit.
		mIsShoot = false;
		mIsLeap = false;
		PlaySound(AudioName.SLASHER_STEPBACK);
	}
	
	public void DoSpecialSlasherStepback()
	{
		LookAtTargetHorizontal();
		PlayAnimation(AnimationString.BOSS_STEP_BACK,WrapMode.Clamp);
		float percent = animation[AnimationString.BOSS_STEP_BACK].time / animation[AnimationString.BOSS_STEP_BACK].clip.length;
	
		// Movement and the hit check start only after 37% of the stepback animation, so the first
		// part plays in place.
		if (percent > 0.37f)
		{
			if (null != db)
			{
				if (!mIsLeap)
				{
					mIsLeap = true;
					SetNavMeshAgentForStepBack();
				}
				else
				{
					if(db.speed > mLeapMinSpeed)
					{
						// The speed decays linearly each frame and is clamped so it never drops
						// below mLeapMinSpeed.
						db.speed = Mathf.Max(mLeapMinSpeed, db.speed-mLeapDeceleration*Time.deltaTime);
					}
				}
			}
			
			if (!mIsShoot)
			{
				float distance = (mLocalPlayer.GetTransform().position - entityTransform.position).sqrMagnitude;
				if (distance < SlasherParameter.BACK_CHECK_RADIUS*SlasherParameter.BACK_CHECK_RADIUS)
				{
					mIsShoot = true;
					// Key 14 for CreateDamageProperty; one hit per stepback because mIsShoot is
					// now set.
					mLocalPlayer.OnHit(CreateDamageProperty(14));
					CheckKnocked(SlasherParameter.BACK_KNOCK_SPEED);
				}
			}
		}
		// Once the clip has fully played, the enemy moves on to the leave phase.
		if (percent > 1.0f)
		{
			SetState (ENEMY_SPECIAL_LEAVE_START_STATE, true);
		}
	}
	
	public void EndSpecialSlasherStepback()
	{
		// Stopping navigation and sound here also covers the case where the state is left before
		// the animation ends.
		StopNavMesh ();
		StopSound (AudioName.SLASHER_STEPBACK);
	}
	
	public override void StartEnemySpecialBornStart()
	{
		LookAtPointHorizontalAtOnce (PositionScript.BornEnd.position);
		
		PlayAnimation (AnimationString.BOSS_DASH02,WrapMode.Loop);
		// The rush direction is fixed once at the start, so the dash in is a straight line even if
		// the born-end point moves.
		mRushDirection = (PositionScript.BornEnd.position - entityTransform.position).normalized;
		
		mIsShoot = false;
	}
	
	public override void DoEnemySpecialBornStart ()
	{
		PlayAnimation (AnimationString.BOSS_DASH02,WrapMode.Loop);
		
		cc.Move (mRushDirection * SlasherParameter.SPECIAL_APPEAR_SPEED * Time.deltaTime);
		CheckDashHit ();

		SelfDestructionObject fence = GetFence ();
		if (null != fence) {
			Vector3 v = entityTransform.position - fence.gameObject.transform.position;
			// The fence is destroyed once the enemy comes within about 4.47 units of it (squared
			// distance 20); GetFence rescans the tagged objects on every frame.
			if (v.sqrMagnitude < 20) {
				fence.SelfDestroy();
			}	
		}
		
		// The dash hands over to the born-end phase once the enemy is within 5 units of BornEnd
		// (squared distance 25), not exactly on it.
		if ((entityTransform.position - PositionScript.BornEnd.position).sqrMagnitude < 25) {
			SetState (ENEMY_SPECIAL_BORN_END_STATE, true);
		}
	}
	public override void EndEnemySpecialBornStart()
	{
	}
	
	public override void StartEnemySpecialBornEnd ()
	{
		// This phase and the later ones check db for null before using it.
		CreateNavMeshAgent ();
		
		mIsShoot = false;
		mIsLeap = false;
		PlayEyeEffect ();
		PlaySound (AudioName.SLASHER_RANGE02);
	}
	
	public override void DoEnemySpecialBornEnd ()
	{
		PlayAnimation (AnimationString.SLASHER_RANGE02,WrapMode.Clamp);
		float percent = animation [AnimationString.SLASHER_RANGE02].time / animation [AnimationString.SLASHER_RANGE02].clip.length;
		// The first 10% of the clip does nothing. Up to 30%, the enemy turns toward BornEnd; after
		// that it leaps and checks for a hit.
		if (percent > 0.1f) {

			if (percent < 0.3f) {
				LookAtPointHorizontal (PositionScript.BornEnd.position);
			} else {

				if (null != db) {
					if (!mIsLeap) {
						mIsLeap = true;
						
						Vector3 destination = PositionScript.BornEnd.position;
						Vector3 direction = destination-entityTransform.position;
						// Flattening y keeps the leap and the wall ray horizontal.
						direction.y = 0;
						Vector3 normalizedDirection = direction.normalized;
						float distance = direction.magnitude;
						
						mRay = new Ray (entityTransform.position + new Vector3 (0.0f, 0.5f, 0.0f), normalizedDirection);
						int layermask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
						// Without a wall, the leap overshoots BornEnd by LEAP_OVER_DISTANCE. With
						// a wall within that reach, it stops MINIMUM_DISTANCE_BEFORE_WALL short of
						// the hit point, clamped at 0.
						if (Physics.Raycast (mRay, out mRaycastHit, distance + SlasherParameter.LEAP_OVER_DISTANCE + SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL, layermask)) {
							Vector3 delta = entityTransform.position + new Vector3 (0, 0.5f, 0) - mRaycastHit.point;
							distance = Mathf.Max(0, delta.magnitude - SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL);
						} else {
							distance = distance + SlasherParameter.LEAP_OVER_DISTANCE;
						}
						
						destination = entityTransform.position + normalizedDirection * distance;
						
						db.enabled = true;
						db.Resume ();
						db.SetDestination (destination);
						db.speed = SlasherParameter.LEAP_MAXIMUM_SPEED * distance;
						// Turning is switched off here so the leap keeps its heading.
						SetCanTurn(false);
						
						mLeapMinSpeed = SlasherParameter.LEAP_MINIMUM_SPEED * distance;
						mLeapDeceleration = (SlasherParameter.LEAP_MAXIMUM_SPEED - SlasherParameter.LEAP_MINIMUM_SPEED) / SlasherParameter.LEAP_TIME
							* distance;
					} else {
						if (db.speed > mLeapMinSpeed) {
							db.speed = Mathf.Max (mLeapMinSpeed, db.speed - mLeapDeceleration * Time.deltaTime);
						}
					}
				}
				
				if (!mIsShoot) {
					float distance = (mLocalPlayer.GetTransform ().position - entityTransform.position).sqrMagnitude;
					if (distance < SlasherParameter.LEAP_CHECK_RADIUS * SlasherParameter.LEAP_CHECK_RADIUS) {
						mIsShoot = true;
					} else if (distance < SlasherParameter.LEAP_SECTOR_RADIUS * SlasherParameter.LEAP_SECTOR_RADIUS
			         && GetLocalPlayerHorizontalAbsAngle () < SlasherParameter.LEAP_SECTOR_ANGLE) {
						mIsShoot = true;
					}
					if (mIsShoot) {
						// Key 8 for CreateDamageProperty; uses the same circle-or-sector test as
						// CheckDashHit, with the leap radii and angle.
						mLocalPlayer.OnHit (CreateDamageProperty (8));
						CheckKnocked (SlasherParameter.LEAP_KNOCK_SPEED);
					}
				}
			}
		}
		if (percent > 1.0f) {
			SetState (ENEMY_SPECIAL_TAUNT_STATE, true);
		}
	}
	
	public override void EndEnemySpecialBornEnd ()
	{
		StopNavMesh ();
		StopSound(AudioName.SLASHER_RANGE02);
	}

	public override void StartEnemySpecialLeaveStart ()
	{
		// Unlike the leaps, the leave speed is a fixed SPECIAL_LEAVE_SPEED that does not depend on
		// distance.
		if (null != db) 
		{
			db.enabled = true;
			db.Resume ();
			db.SetDestination (PositionScript.LeaveStart.position);
			db.speed = SlasherParameter.SPECIAL_LEAVE_SPEED;
			SetCanTurn(false);
		}

		// Resetting mIsShoot allows one more dash hit on the way to LeaveStart.
		mIsShoot = false;
	}
	
	public override void DoEnemySpecialLeaveStart ()
	{
		PlayAnimation(AnimationString.BOSS_DASH02,WrapMode.Loop);
	
		
		CheckDashHit();

		// The phase switches once the enemy is within 1 unit of LeaveStart.
		if ((entityTransform.position - PositionScript.LeaveStart.position).sqrMagnitude < 1) {
			SetState (ENEMY_SPECIAL_LEAVE_END_STATE, true);
		}
	}
	public override void EndEnemySpecialLeaveStart()
	{
		StopNavMesh();
	}
	
	public override void StartEnemySpecialLeaveEnd ()
	{
		LookAtPointHorizontalAtOnce(PositionScript.LeaveEnd.position);
		
		PlayAnimation (AnimationString.BOSS_DASH02,WrapMode.Loop);
		mRushDirection = (PositionScript.LeaveEnd.position - entityTransform.position).normalized;
		
		// The enemy's layer is set to DEFAULT for the final dash.
		entityObject.layer = PhysicsLayer.DEFAULT;
	}
	
	public override void DoEnemySpecialLeaveEnd ()
	{

		PlayAnimation(AnimationString.BOSS_DASH02,WrapMode.Loop);
		// Moves along the direction fixed in StartEnemySpecialLeaveEnd, at SPECIAL_LEAVE_SPEED
		// units per second.
		cc.Move(mRushDirection * SlasherParameter.SPECIAL_LEAVE_SPEED * Time.deltaTime);

		SelfDestructionObject rock = GetRock ();
		if (null != rock) {
			Vector3 v = entityTransform.position - rock.gameObject.transform.position;
			// The rock is destroyed within about 8.94 units (squared distance 80).
			if (v.sqrMagnitude < 80) {
				rock.SelfDestroy();
			}	
		}
		
		if ((entityTransform.position - PositionScript.LeaveEnd.position).sqrMagnitude < 1)
		{
			//设置mission数据
			MissionManager.GetInstance().OnSpecialBossLeave();
			// Reaching within 1 unit of LeaveEnd reports the leave to MissionManager before the
			// enemy destroys itself.
			Destroy();
		}
	}
	
	public override void EndEnemySpecialLeaveEnd ()
	{}

	void ShotBlade()
	{
		GameObject bulletObject = Resources.Load(EffectName.SLASHER_SWORD_WIND) as GameObject;
		// The blade spawns 3 units ahead and 0.5 up. It aims at mTargetPosition at its own height,
		// so it flies level.
		GameObject bullet = Instantiate(bulletObject, entityTransform.position + entityTransform.forward * 3 + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
		bullet.transform.LookAt(new Vector3(mTargetPosition.x, bullet.transform.position.y, mTargetPosition.z));

		SlasherBladeScript bulletScript = bullet.GetComponent<SlasherBladeScript>();
		bulletScript.SpeedValue = SlasherParameter.WEAPON_BLADE_SPEED;
		bulletScript.Speed = bullet.transform.forward * (float)SlasherParameter.WEAPON_BLADE_SPEED;
		// The damage comes from the WEAPON_BLADE entry of SlasherParameter, not from a
		// CreateDamageProperty key.
		bulletScript.SetDamageInfo(SlasherParameter.GetInstance(),(int)SlasherParameter.EDamageType.WEAPON_BLADE);
		bulletScript.Attacker = this;
	}

	public override void StartEnemySpecialAttack1()
	{
		LookAtTargetHorizontal();
		mIsShoot = false;
		PlaySound (AudioName.SLASHER_ATTACK01);
	}
	
	public override void DoEnemySpecialAttack1()
	{
		PlayAnimation(AnimationString.BOSS_ATTACK02,WrapMode.Clamp);
		float percent = animation[AnimationString.BOSS_ATTACK02].time / animation[AnimationString.BOSS_ATTACK02].clip.length;
		
		if (!mIsShoot)
		{
			// Facing tracks the target only until the blade is fired at 50% of the clip.
			LookAtTargetHorizontal();
		}
		if(!mIsShoot&&percent>0.5f)
		{
			mIsShoot = true;
			ShotBlade();
		}
		if (percent > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}
	
	public override void EndEnemySpecialAttack1()
	{
		StopSound(AudioName.SLASHER_ATTACK01);
	}
	
	public override void StartEnemySpecialAttack2()
	{
		LookAtTargetHorizontal();
		mIsShoot = false;
		mIsWaveEffect = false;
		
		PlayEyeEffect();
		PlaySound (AudioName.SLASHER_ATTACK03);
	}
	
	public override void DoEnemySpecialAttack2()
	{
		PlayAnimation(AnimationString.BOSS_ATTACK03,WrapMode.Clamp);
		float percent = animation[AnimationString.BOSS_ATTACK03].time / animation[AnimationString.BOSS_ATTACK03].clip.length;

		if (!mIsWaveEffect)
		{
			LookAtTargetHorizontal();
		}
		// At 36% of the clip, both wave effects spawn WAVE_OFFSET ahead, and the facing is frozen
		// from then on. Only the directional wave gets damage settings, with key 10.
		if(!mIsWaveEffect&&percent>0.36f)
		{
			mIsWaveEffect = true;
			//roundWave
			GameObject roundWaveRoot = Resources.Load(EffectName.SLASHER_WAVE_ROUND) as GameObject;
			Instantiate(roundWaveRoot,entityTransform.position + entityTransform.forward*SlasherParameter.WAVE_OFFSET,Quaternion.identity);
			
			GameObject directWaveObject = Resources.Load(EffectName.SLASHER_WAVE_DIRECT) as GameObject;
			GameObject directWave = Instantiate(directWaveObject, entityTransform.position+entityTransform.forward*SlasherParameter.WAVE_OFFSET, Quaternion.LookRotation(entityTransform.forward)) as GameObject;
			SlasherWaveRootScript waveScript = directWave.GetComponent<SlasherWaveRootScript>();
			if (null != waveScript) {
				waveScript.SetDamageInfo (SlasherParameter.GetInstance(), 10);
				waveScript.KnockSpeed = SlasherParameter.WAVE_LIGHT_KNOCK_SPEED;
				waveScript.Attacker = this;
			}

		}
		// Between 50% and 80% of the clip, a player within WAVE_RADIUS of the wave centre takes a
		// single extra hit with key 9.
		if (!mIsShoot && percent>0.5f && percent<0.8f) {
			
			if ((entityTransform.position + entityTransform.forward*SlasherParameter.WAVE_OFFSET - mLocalPlayer.GetTransform().position).sqrMagnitude < SlasherParameter.WAVE_RADIUS*SlasherParameter.WAVE_RADIUS)
			{
				mIsShoot = true;
				mLocalPlayer.OnHit(CreateDamageProperty(9));
				CheckKnocked(SlasherParameter.WAVE_KNOCK_SPEED);
			}
		}
		if (percent > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}
	
	public override void EndEnemySpecialAttack2()
	{
		StopSound(AudioName.SLASHER_ATTACK03);
	}


	void ShotThornRain(float angleH, float angleV)
	{
		GameObject bulletObject = Resources.Load(EffectName.SLASHER_ARROW) as GameObject;
		GameObject bullet = Instantiate(bulletObject, mMouthTransform.position, Quaternion.identity) as GameObject;

		Vector3 direction = mTargetPosition - mMouthTransform.position;
		direction.y = 0 ;
		Vector3 normalizedDirection = direction.normalized;
		float horizontalDistance = direction.magnitude;			
		
		// flytime is the time to cover the horizontal distance at RAIN_SPEED. v is chosen so that
		// a body launched with this velocity under Physics.gravity falls verticalDistance in that
		// time. Example: a horizontal distance of 20 at speed 10 gives 2 s; with a 3-unit drop and
		// gravity −9.81, v = 1.5 − 9.81 = −8.31, so the shot starts rising at 8.31 before it
		// falls.
		float flytime = horizontalDistance / SlasherParameter.RAIN_SPEED;
		// mFloorHeight is read here; StartEnemySpecialAttack3 calls GetGround before any thorn is
		// fired.
		float verticalDistance = mMouthTransform.position.y - mFloorHeight;
		float v = verticalDistance / flytime + 0.5f * Physics.gravity.y * flytime;
		Vector3 down = v * Vector3.down;
		Vector3 speed = down + SlasherParameter.RAIN_SPEED * normalizedDirection;
		
		bullet.transform.LookAt(mMouthTransform.position + speed * 10);

		// Scatter is applied by rotating around the mouth by angleH horizontally and angleV
		// vertically. Speed keeps the magnitude of the unscattered launch velocity.
		bullet.transform.RotateAround(mMouthTransform.position,bullet.transform.up,angleH);
		bullet.transform.RotateAround(mMouthTransform.position,bullet.transform.right,-angleV);

		SlasherThornScript bulletScript = bullet.GetComponent<SlasherThornScript>();
		bulletScript.Speed = bullet.transform.forward * speed.magnitude;
		bulletScript.SetDamageInfo(SlasherParameter.GetInstance(),(int)SlasherParameter.EDamageType.RAIN_EXPLODE);
		bulletScript.ExplodeRadius = SlasherParameter.RAIN_EXPLODE_RADIUS;
		bulletScript.ExplosionTime = SlasherParameter.RAIN_EXPLODE_TIME;
		bulletScript.SetSlasher(this);
        
	}

	public override void StartEnemySpecialAttack3()
	{
		LookAtTargetHorizontal();
		GetGround();
		PlaySound (AudioName.SLASHER_RANGE01);
	}
	
	public override void DoEnemySpecialAttack3()
	{
		LookAtTargetHorizontal();
		PlayAnimation(AnimationString.SLASHER_RANGE01,WrapMode.Clamp);
		float percent = animation[AnimationString.SLASHER_RANGE01].time / animation[AnimationString.SLASHER_RANGE01].clip.length;
		
		// Thorns can only fire between 45% and 66% of the clip, one each time mRainTimer is ready.
		if (mRainTimer.Ready() && percent > 0.45f && percent < 0.66f)
		{
			mRainTimer.Do();
			// Random.Range(-100,100) gives an integer from −100 to 99, so h lies between
			// −RAIN_HORIZONTAL_RANGE and 0.99 × RAIN_HORIZONTAL_RANGE. For v, a roll of 0 gives
			// −RAIN_VERTICAL_DOWN_RANGE.
			float h = Random.Range(-100,100) *SlasherParameter.RAIN_HORIZONTAL_RANGE/100.0f;
			float v = Random.Range(-100,100) *(SlasherParameter.RAIN_VERTICAL_UP_RANGE + SlasherParameter.RAIN_VERTICAL_DOWN_RANGE)/100.0f - SlasherParameter.RAIN_VERTICAL_DOWN_RANGE;
			ShotThornRain(h,v);
		}
		if (percent > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}
	
	public override void EndEnemySpecialAttack3()
	{
		StopSound(AudioName.SLASHER_RANGE01);
	}

	SelfDestructionObject GetRock()
	{
		// Scans every object tagged SELF_DESTRUCTION and returns the first one whose component is
		// a stone, or null when none is found.
		GameObject[] objects = GameObject.FindGameObjectsWithTag(TagName.SELF_DESTRUCTION);
		SelfDestructionObject obj;
		foreach(GameObject o in objects)
		{
			obj = o.GetComponent<SelfDestructionObject>();
			if (SelfDestructionObjectType.STONE == obj.type)
			{
				return obj;
			}
		}
		return null;
	}

	SelfDestructionObject GetFence()
	{
		// Same scan as GetRock, but it matches fences.
		GameObject[] objects = GameObject.FindGameObjectsWithTag(TagName.SELF_DESTRUCTION);
		SelfDestructionObject obj;
		foreach(GameObject o in objects)
		{
			obj = o.GetComponent<SelfDestructionObject>();
			if (SelfDestructionObjectType.FENCE == obj.type)
			{
				return obj;
			}
		}
		return null;
	}

    /// <summary>
    /// The integer is a key: both the actual damage and its type are looked up in mBossParameter,
    /// which Init must have set.
    /// </summary>
    public override DamageProperty CreateDamageProperty(int damage)
    {
        DamageProperty dp = new DamageProperty(this, mBossParameter.GetDamage(damage), mBossParameter.GetDamageType(damage));
        return dp;
    }

}
