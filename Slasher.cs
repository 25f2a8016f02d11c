/*
 * Runs a boss enemy through two movesets, one unarmed and one holding a stick taken from the
 * level, as a state machine whose states call the Start, Do and End method groups here. The idle
 * and run decisions choose the next attack from the distance to players, the mind state's
 * probability tables and a melee counter. They call SetState and, in coop, send the chosen state
 * and target over the network. Attack states test hits against the local player inside windows of
 * normalized clip time, with mIsShoot limiting each swing to one hit, and return to the matching
 * idle once the clip ends. When HP is below the rage fraction and the weapon has been off long
 * enough, a well-aligned stick is fetched through a dash chain. After a set time armed, the stick
 * is thrown and the unarmed dash follows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The public Start, Do and End methods are paired by name with the static state objects below. Do
/// methods read animation time and Time.deltaTime, so they are driven repeatedly while their state
/// is active. Each Do decides its own exit by calling SetState.
/// </summary>
public class Slasher : EnemyBoss
{
	/// <summary>
	/// Only type tags are set here; everything that needs the scene object happens in Init.
	/// </summary>
	public Slasher()
	{
		GameUnitType = EGameUnitType.ENEMY;
		EnemyType = EnemyType.SLASHER;
		
		IsNewState = true;
	}
	
	#region * Variable
	
	/// <summary>
	/// These fields are static, so each state object is created once and shared by every Slasher
	/// instance. ChangeToHitState compares mState against these same references to recognise the
	/// weapon-fetch chain.
	/// </summary>
	public static EnemyState SLASHER_ATTACK01_STATE = new SlasherAttack01State();
	public static EnemyState SLASHER_ATTACK02_STATE = new SlasherAttack02State();
	public static EnemyState SLASHER_ATTACK03_STATE = new SlasherAttack03State();
	public static EnemyState SLASHER_DASH01_STATE = new SlasherDash01State();
	public static EnemyState SLASHER_DASH02_STATE = new SlasherDash02State();
	public static EnemyState SLASHER_DASH03_STATE = new SlasherDash03State();
	public static EnemyState SLASHER_RANGE01_STATE = new SlasherRange01State();
	public static EnemyState SLASHER_RANGE02_STATE = new SlasherRange02State();
	public static EnemyState SLASHER_WEAPON_GET_DASH01_STATE = new SlasherWeaponGetDash01State();
	public static EnemyState SLASHER_WEAPON_GET_DASH02_STATE = new SlasherWeaponGetDash02State();
	public static EnemyState SLASHER_WEAPON_GET_DASH03_STATE = new SlasherWeaponGetDash03State();
	public static EnemyState SLASHER_WEAPON_GET_STATE = new SlasherWeaponGetState();
	public static EnemyState SLASHER_WEAPON_IDLE_STATE = new SlasherWeaponIdleState();
	public static EnemyState SLASHER_WEAPON_RUN_STATE = new SlasherWeaponRunState();
	public static EnemyState SLASHER_WEAPON_ATTACK01_STATE = new SlasherWeaponAttack01State();
	public static EnemyState SLASHER_WEAPON_ATTACK02_STATE = new SlasherWeaponAttack02State();
	public static EnemyState SLASHER_WEAPON_DASH01_STATE = new SlasherWeaponDash01State();
	public static EnemyState SLASHER_WEAPON_DASH02_STATE = new SlasherWeaponDash02State();
	public static EnemyState SLASHER_WEAPON_DASH03_STATE = new SlasherWeaponDash03State();
	public static EnemyState SLASHER_WEAPON_RANGE01_STATE = new SlasherWeaponRange01State();
	public static EnemyState SLASHER_WEAPON_ATTACKED_STATE = new SlasherWeaponAttackedState();
	public static EnemyState SLASHER_WEAPON_DROP_STATE = new SlasherWeaponDropState();
	public static EnemyState SLASHER_WEAPON_WAVE_STATE = new SlasherWeaponWaveState();
	public static EnemyState SLASHER_WEAPON_BLADE_STATE = new SlasherWeaponBladeState();
	public static EnemyState SLASHER_STEPBACK_STATE = new SlasherStepbackState();
	public static EnemyState SLASHER_WEAPON_STEPBACK_STATE = new SlasherWeaponStepbackState();
    /// <summary>
    /// A generic play-animation state configured inline with the dash start clip; it sits beside
    /// the class-specific dash move state.
    /// </summary>
    public static EnemyState SLASHER_DASH_MOVE_STATE1 = new EnemyPlayAnimState { AnimName = AnimationString.BOSS_DASH01 };
    public static EnemyState SLASHER_DASH_MOVE_STATE2 = new SlasherDashMoveState();
    
	private Transform mWeaponTransform;				// 무기의 Transform
	private Transform mMouthTransform;				// 입의 Transform
	protected Collider mLeftArmCollider;					// 왼팔의 Collider
	protected Collider mRightArmCollider;					// 오른팔의 Collider
	protected Collider mWeaponCollider;					// 무기의 Collider
	protected Animation mEyeAnimation;					// 눈의 Animation
	
	/// <summary>
	/// Becomes true only at the grab point in DoSlasherWeaponGet and false only at the throw point
	/// in DoSlasherWeaponDrop. DoGotHit and the ERageToIdle message read it to choose between the
	/// armed and unarmed hit clip and idle.
	/// </summary>
	private bool mHasWeapon;							// 무기를 가지고 있는지의 여부 
	private Vector3 mDashTarget;						// dash 시 목표 지점
	private SlasherStickScript mTargetStick;			// 무기를 가지러 갈 대상 기둥
	/// <summary>
	/// Compared against MAX_WEAPON_ON_TIME in MakeDecisionInWeaponIdle. Init stamps it and the grab
	/// restamps it.
	/// </summary>
	private float mStartWeaponOnTime;					// 무기를 체우기 시작한 시간
	/// <summary>
	/// Compared against MAX_WEAPON_OFF_TIME before a weapon search. Init, the throw point and the
	/// ERageToIdle message all restamp it, and each restamp restarts that wait.
	/// </summary>
	private float mStartWeaponOffTime;					// 무기를 잃어버린 시간
	/// <summary>
	/// Gates thorn shots in both rain states. Init sets it to RAIN_INTERVAL.
	/// </summary>
	private Timer mRainTimer = new Timer();						// 나무 발사 타이머
	/// <summary>
	/// Shared by the leap in DoSlasherRange02 and by both stepbacks. Each value is multiplied by
	/// the travel distance when the move is issued, so a longer move starts faster and brakes
	/// harder.
	/// </summary>
	private float mLeapDeceleration;					// dash 의 가속도
	private float mLeapMinSpeed;						// dash 의 최소 속도
	/// <summary>
	/// False while a dash still steers toward the player. Once true, mDashTarget is fixed and the
	/// dash only waits to arrive there.
	/// </summary>
	private bool mIsTargetLock;							// dash 의 타겟 락
	/// <summary>
	/// Set on the first frame past a leap or stepback trigger point, when the path and speeds are
	/// computed. Later frames only decelerate.
	/// </summary>
	private bool mIsLeap;								// dasdh 중
	private bool mIsWaveEffect;							// Slasher 음파 이펙트 여부
	private bool mIsTraceEffect;						// Slasher 잔상 이펙트 여부
	/// <summary>
	/// Each unarmed Attack01/02 and each armed attack adds one and rerolls mMaxMeleeAttackCount.
	/// When the count reaches the max, the next idle decision picks a stepback. Stepbacks, the
	/// weapon drop and the first weapon-fetch dash reset it to zero; Attack03, the dashes and the
	/// rain attacks do not count.
	/// </summary>
	private int mMeleeAttackCount;						// 근접 공격 횟수
	private int mMaxMeleeAttackCount;					// 최대 근접 공격 횟수
	/// <summary>
	/// Chosen in StartEnemyIdle and looped by DoEnemyIdle.
	/// </summary>
	private string mIdleAnimationName;					// idle 시 애니메이션 이름
	private Skill mSkill = new Skill();					// 스킬
	
	
	#endregion
	
	#region * Skill
	
	/// <summary>
	/// Holds the armed melee and dash hit descriptions that ResetAttack and CheckHit2 receive.
	/// Slasher.Init passes isEnemy as true, so for this class the stick-prop branch of Init is
	/// skipped and only the three attack skills and the move sound are set.
	/// </summary>
	public class Skill : BossSkill
	{
		public CreatureMeleeAttackSkill WeaponMeleeAttackSkill1;
		public CreatureMeleeAttackSkill WeaponMeleeAttackSkill2;
		public CreatureMeleeAttackSkill WeaponDashSkill;
		
		public GameObject Stick;
		
		public Animation mEyeAnimation;	
		
		// === constructor
		public Skill()
		{		
		}
		
		/// <summary>
		/// With isEnemy false, a stick prop is loaded and parented to the weapon bone at zero local
		/// offset and identity rotation, and the eye animation is fetched from the given object.
		/// With isEnemy true that branch is skipped and mEyeAnimation is not assigned by this
		/// method.
		/// </summary>
		public void Init(GameObject go, bool isEnemy)
		{			
			// create Stick object 
			if (isEnemy == false)
			{
				GameObject original = Resources.Load("Level/SlasherStick") as GameObject;
				Stick = Object.Instantiate( original ) as GameObject;
				SlasherStickScript stick = Stick.GetComponent<SlasherStickScript>();
				
				Transform handTransform = go.transform.FindChild(BoneName.SLASHER_WEAPON);
				Stick.gameObject.transform.parent = handTransform;
				Stick.gameObject.transform.localPosition = Vector3.zero;
				Stick.gameObject.transform.localRotation = Quaternion.identity;
				Stick.gameObject.tag = string.Empty;
				Stick.gameObject.layer = PhysicsLayer.DEFAULT;
				
				mEyeAnimation = go.transform.FindChild(BoneName.SLASHER_EYE).gameObject.animation;
				
				Collider WeaponCollider;
				WeaponCollider = Stick.collider;
			}
			
			WeaponMeleeAttackSkill1 = new CreatureMeleeAttackSkill();
			// CheckTime gives the start and end of the hit window that CheckHit2 uses. The second
			// swing opens earlier (0.24) than the first (0.46), and both close at 0.7.
			WeaponMeleeAttackSkill1.CheckTime = new Vector2(0.46f, 0.7f);
			WeaponMeleeAttackSkill1.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WEAPON_ATTACK01);
			WeaponMeleeAttackSkill1.Radius = SlasherParameter.WEAPON_ATTACK01_RADIUS;
			WeaponMeleeAttackSkill1.Angle = SlasherParameter.WEAPON_ATTACK01_ANGLE;
			WeaponMeleeAttackSkill1.KnockDownSpeed = SlasherParameter.MELEE_ATTACK01_KNOCK_SPEED;
			
			WeaponMeleeAttackSkill2 = new CreatureMeleeAttackSkill();
			WeaponMeleeAttackSkill2.CheckTime = new Vector2(0.24f, 0.7f);
			WeaponMeleeAttackSkill2.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WEAPON_ATTACK02);
			WeaponMeleeAttackSkill2.Radius = SlasherParameter.WEAPON_ATTACK02_RADIUS;
			WeaponMeleeAttackSkill2.Angle = SlasherParameter.WEAPON_ATTACK02_ANGLE;
			WeaponMeleeAttackSkill2.KnockDownSpeed = SlasherParameter.WEAPON_ATTACK02_KNOCK_SPEED;
			
			// The dash skill gets a HitRadius as well as a sector radius and angle, the same
			// constants that CheckWeaponDashHit reads directly. No CheckTime is set for it here.
			WeaponDashSkill = new CreatureMeleeAttackSkill();
			WeaponDashSkill.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WEAPON_DASH);
			WeaponDashSkill.HitRadius = SlasherParameter.WEAPON_DASH_CHECK_RADIUS;
			WeaponDashSkill.Radius = SlasherParameter.WEAPON_DASH_SECTOR_RADIUS;
			WeaponDashSkill.Angle = SlasherParameter.WEAPON_DASH_SECTOR_ANGLE;
			WeaponDashSkill.KnockDownSpeed = SlasherParameter.WEAPON_DASH_KNOCK_SPEED;
		
			MoveAudioName = AudioName.SLASHER_RUN;
		}
		
		/// <summary>
		/// Uses the Skill's own mEyeAnimation, which only the isEnemy false branch of Init assigns.
		/// Setting WrapMode.Once and time 0, then CrossFade with zero fade and StopAll, restarts
		/// the flash from its first frame even while it is already playing.
		/// </summary>
		public void PlayEyeEffect()
		{
			mEyeAnimation[AnimationString.SLASHER_EYE_EFFECT].wrapMode = WrapMode.Once;
			mEyeAnimation[AnimationString.SLASHER_EYE_EFFECT].time = 0.0f;
			mEyeAnimation.CrossFade(AnimationString.SLASHER_EYE_EFFECT, 0.0f, PlayMode.StopAll);
		}
	}
	
	/// <summary>
	/// ShotBlade reads this when the blade clip reaches its fire point, so it must hold the
	/// projectile count before SLASHER_WEAPON_BLADE_STATE fires. ChooseMiddleWeaponAttack sets it
	/// and casts it to byte for the coop request, so a count above 255 would be truncated, for
	/// example 260 would become 4.
	/// </summary>
	public int BladeWindNumber { get; set; }
	
	#endregion
		
	#region * EnemyBoss

	/// <summary>
	/// base.Init runs first. entityTransform, mLocalPlayer, mBossTouch and mBossDefend are used
	/// here but assigned outside this method. The bone lookups by name must all succeed, because
	/// each result is dereferenced at once.
	/// </summary>
	public override void Init(GameObject gObject)
	{
		base.Init(gObject);
		
		RageSoundName = AudioName.SLASHER_RAGE;		
		
		mMeleeAttackCount = 0;
		// The int overload of Random.Range excludes its upper bound, hence the + 1. With MIN 2 and
		// MAX 4 the limit is 2, 3 or 4.
		mMaxMeleeAttackCount = Random.Range(SlasherParameter.MELEE_ATTACK_MIN_COUNT, SlasherParameter.MELLE_ATTACK_MAX_COUNT + 1);
		mHasWeapon = false;
		bipObject = entityTransform.FindChild(BoneName.ENEMY_BIP01).gameObject;
		mWeaponTransform = entityTransform.FindChild(BoneName.SLASHER_WEAPON);
		mMouthTransform = entityTransform.FindChild(BoneName.SLASHER_MOUTH);
		mLeftArmCollider = entityTransform.FindChild(BoneName.SLASHER_LEFT_ARM).gameObject.collider;
		mRightArmCollider = entityTransform.FindChild(BoneName.SLASHER_RIGHT_ARM).gameObject.collider;
		mEyeAnimation = entityTransform.FindChild(BoneName.SLASHER_EYE).gameObject.animation;
		
		// Stamping the off time now means the first weapon search in MakeDecisionInEnemyIdle waits
		// MAX_WEAPON_OFF_TIME seconds from spawn.
		mStartWeaponOnTime = Time.time;
		mStartWeaponOffTime = Time.time;
		mRainTimer.SetTimer(SlasherParameter.RAIN_INTERVAL, false);
		
		ConditionStateManager.GetInstance().InitConditionState(this);
		
		mBossTouch.Init(this, mLocalPlayer, SlasherParameter.GetInstance(), 0, 
		                SlasherParameter.TOUCH_RADIUS, SlasherParameter.TOUCH_KNOCK_SPEED);
		mBossDefend.Init(this);
		
		// Passing true skips the stick-prop branch, which is meant for the non-enemy case.
		mSkill.Init(entityObject, true);
		mBossParameter = SlasherParameter.GetInstance();
	}
	
	/// <summary>
	/// Fills the base class's turn speed, chase speed and HP threshold fields from
	/// SlasherParameter. mHpPercetageToRage is later used as a fraction of MaxHp.
	/// </summary>
	protected override void loadParameters()
	{
		mTurnSpeed = SlasherParameter.TURN_SPEED;
		mRunSpeed = SlasherParameter.CATCHING_SPEED;
		
		mHpPercentagePerHit = SlasherParameter.HP_PERCENTAGE_PER_HIT;
		mHpPercetageToRage = SlasherParameter.HP_PERCENTAGE_TO_RAGE;
	}
	
	#endregion
	
	#region * Make Decision In State


	/// <summary>
	/// Each Choose method both enters the chosen state through SetState and returns its id; callers
	/// use the id only for the coop state request. Inside GROUP_ATTACK_DISTANCE the two-arm
	/// Attack02 is forced. Otherwise a roll of 0 to 99 picks Attack01 when it is below the mind
	/// state's PROBABILITY_SINGLE_ATTACK, so a table value of 40 gives a 40 percent single-arm
	/// attack.
	/// </summary>
	private EEnemyStateID ChooseNearAttack()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		float nearestDist = GetNearestDistanceToTargetPlayer();
		
		
		// 그룹 공격 거리 안이면 무조건 집결 하여 공격.
		if ( nearestDist < SlasherParameter.GROUP_ATTACK_DISTANCE)
		{
			SetState(SLASHER_ATTACK02_STATE, true); // only 02 ver
			stateId = EEnemyStateID.SLASHER_ATTACK02;
			return stateId;
		}
		
		int randIndex = Random.Range(0, 100);
		if(randIndex < SlasherParameter.PROBABILITY_SINGLE_ATTACK[(int)mMindState])
		{
			SetState(SLASHER_ATTACK01_STATE, true);
			stateId = EEnemyStateID.SLASHER_ATTACK01;
		}
		else
		{
			SetState(SLASHER_ATTACK02_STATE, true);
			stateId = EEnemyStateID.SLASHER_ATTACK02;
		}

		return stateId;
	}
	
	/// <summary>
	/// The probability arrays work as rising cumulative thresholds against a single roll of 0 to
	/// 99, tested in order. With CATCHING 30, RAIN 60 and LEAP 80, rolls 0–29 chase, 30–59 fire the
	/// thorn rain, 60–79 leap and 80–99 roar with Attack03. A threshold not above the one before it
	/// leaves its branch unreachable.
	/// </summary>
	private EEnemyStateID ChooseMiddleAttack()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		
		int randIndex = Random.Range(0, 100);
		
		if(randIndex < SlasherParameter.PROBABILITY_CATCHING[(int)mMindState])
		{
			SetState(Enemy.CATCHING_STATE, true);
			stateId = EEnemyStateID.CATCHING;
		}
		else if(randIndex < SlasherParameter.PROBABILITY_RAIN[(int)mMindState])
		{
			SetState(SLASHER_RANGE01_STATE, true);
			stateId = EEnemyStateID.SLASHER_RANGE01;
		}
		else if(randIndex < SlasherParameter.PROBABILITY_LEAP[(int)mMindState])
		{
			SetState(SLASHER_RANGE02_STATE, true);
			stateId = EEnemyStateID.SLASHER_RANGE02;
		}
		else
		{
			SetState(SLASHER_ATTACK03_STATE, true);
			stateId = EEnemyStateID.SLASHER_ATTACK03;
		}
		
		return stateId;
	}
	
	/// <summary>
	/// Far range has a single answer: the unarmed dash, whose Dash01 wind-up leads to Dash02 and
	/// then Dash03.
	/// </summary>
	private EEnemyStateID ChooseFarAttack()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;

		SetState(SLASHER_DASH01_STATE, true);
		stateId = EEnemyStateID.SLASHER_DASH01;
		
		return stateId;
	}
	
	/// <summary>
	/// Armed counterpart of ChooseNearAttack. It uses WEAPON_GROUP_ATTACK_DISTANCE and
	/// WEAPON_PROBABILITY_SINGLE_ATTACK, with the two armed swings in place of the arm attacks.
	/// </summary>
	private EEnemyStateID ChooseNearWeaponAttack()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		
		float nearestDist = GetNearestDistanceToTargetPlayer();
		
		// 그룹 공격 거리 안이면 무조건 집결 하여 공격.
		if ( nearestDist < SlasherParameter.WEAPON_GROUP_ATTACK_DISTANCE)
		{
			SetState(SLASHER_WEAPON_ATTACK02_STATE, true); // only 02 ver
			stateId = EEnemyStateID.SLASHER_WEAPON_ATTACK02;
			return stateId;
		}
		
		int randIndex = Random.Range(0, 100);
		if(randIndex < SlasherParameter.WEAPON_PROBABILITY_SINGLE_ATTACK[(int)mMindState])
		{
			SetState(SLASHER_WEAPON_ATTACK01_STATE, true);
			stateId = EEnemyStateID.SLASHER_WEAPON_ATTACK01;
		}
		else
		{
			SetState(SLASHER_WEAPON_ATTACK02_STATE, true);
			stateId = EEnemyStateID.SLASHER_WEAPON_ATTACK02;
		}
		
		return stateId;
	}
	
	/// <summary>
	/// Uses the same cumulative threshold scheme as ChooseMiddleAttack. The order is the armed run,
	/// the armed thorn rain, the wave, and the blade fan as the remainder.
	/// </summary>
	private EEnemyStateID ChooseMiddleWeaponAttack()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		
		int randIndex = Random.Range(0, 100);
		
		if(randIndex < SlasherParameter.WEAPON_PROBABILITY_CATCHING[(int)mMindState])
		{
			SetState(SLASHER_WEAPON_RUN_STATE, true);
			stateId = EEnemyStateID.SLASHER_WEAPON_RUN;
		}
		else if(randIndex < SlasherParameter.WEAPON_PROBABILITY_RAIN[(int)mMindState])
		{
			SetState(SLASHER_WEAPON_RANGE01_STATE, true);
			stateId = EEnemyStateID.SLASHER_WEAPON_RANGE01;
		}
		else if(randIndex < SlasherParameter.WEAPON_PROBABILITY_WAVE[(int)mMindState])
		{
			SetState(SLASHER_WEAPON_WAVE_STATE, true);
			stateId = EEnemyStateID.SLASHER_WEAPON_WAVE;
		}
		else
		{
			// Rolls of 50 to 99 (half of the 100 outcomes) pick WEAPON_BLADE_WIND_NUMBER2, and the
			// rest pick NUMBER1. In coop the count is sent with the enemy id before the state is
			// set.
			BladeWindNumber = (Random.Range(0, 100) >= 50)? SlasherParameter.WEAPON_BLADE_WIND_NUMBER2 : SlasherParameter.WEAPON_BLADE_WIND_NUMBER1;
			if (GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				SlasherBladeWindRequest request = new SlasherBladeWindRequest(EnemyID, (byte)BladeWindNumber);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);			
			}
			
			SetState(SLASHER_WEAPON_BLADE_STATE, true);
			stateId = EEnemyStateID.SLASHER_WEAPON_BLADE;
		}
		
		return stateId;
	}
	
	/// <summary>
	/// Far range while armed always starts the armed dash chain.
	/// </summary>
	private EEnemyStateID ChooseFarWeaponAttack()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		
		SetState(SLASHER_WEAPON_DASH01_STATE, true);
		stateId = EEnemyStateID.SLASHER_WEAPON_DASH01;
		
		return stateId;
	}
	
	#endregion
	
	#region * attack, dash, range
	
	private void CheckWeaponOn()
	{
	}
	
	private void CheckWeaponOff()
	{
	}

	/// <summary>
	/// Performs the same restart as Skill.PlayEyeEffect, but on the eye animation this class
	/// fetches in Init. It is called by the intro, Attack03, the leap, the armed dash and the wave.
	/// </summary>
	private void PlayEyeEffect()
	{
		mEyeAnimation[AnimationString.SLASHER_EYE_EFFECT].wrapMode = WrapMode.Once;
		mEyeAnimation[AnimationString.SLASHER_EYE_EFFECT].time = 0.0f;
		mEyeAnimation.CrossFade(AnimationString.SLASHER_EYE_EFFECT, 0.0f, PlayMode.StopAll);
	}

	#endregion
	
	#region * Override
	
	/// <summary>
	/// The intro reuses the Attack03 roar. mIsShoot and mIsWaveEffect are cleared so that
	/// DoSlasherAttack03, called from DoBossInit, hits at most once and spawns its waves once. The
	/// sound started here is stopped in EndBossInit.
	/// </summary>
	public override void StartBossInit()
	{
		CreateNavMeshAgent();
		mIsShoot = false;
		mIsWaveEffect = false;
		PlayEyeEffect();
		PlaySound(AudioName.SLASHER_ATTACK03);
	}

	/// <summary>
	/// Delegates to DoSlasherAttack03, including its hit window and its switch to IDLE_STATE once
	/// the clip passes its end. SetCanTurn(false) is reapplied on every call.
	/// </summary>
	public override void DoBossInit()
	{
		DoSlasherAttack03();
		SetCanTurn(false);
	}
	
	public override void EndBossInit()
	{
		base.EndBossInit();
		StopSound(AudioName.SLASHER_ATTACK03);
	}
	
	/// <summary>
	/// Moves the body to the default physics layer and spawns the blood effect at the bip bone,
	/// which Init looks up. Cash and experience are granted only in single-player mode.
	/// </summary>
	public override void StartDead()
	{
		base.StartDead();
		mDeadTimer.Do();
		entityObject.layer = PhysicsLayer.DEFAULT;

		GameObject deathBlood = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
		Object.Instantiate(deathBlood, bipObject.transform.position, Quaternion.identity);
		PlayAnimation(AnimationString.ENEMY_DEAD, WrapMode.Once);
		
		if (GameApp.GetInstance().GetGameMode().IsSingle())
		{
			AddCashAndExpToPlayer();
		}
		
		PlaySound(AudioName.SLASHER_DEAD);
	}
	
	// coop 용 sword 찾기
	public void FindWeaponByID(byte weaponID)
	{
		// Scans the tagged sticks for the given ID and stops at the first match. If none matches,
		// mTargetStick keeps its previous value.
		GameObject[] sticks = GameObject.FindGameObjectsWithTag(TagName.SLASHER_STICK);
		foreach (GameObject stick in sticks)
		{
			SlasherStickScript stickSc = stick.GetComponent<SlasherStickScript>();
			if (stickSc != null && stickSc.ID == weaponID)
			{
				mTargetStick = stickSc;
				break;
			}	
		}
	}
	
	// 가장 가까운 무기(기둥) 고르기.
	private SlasherStickScript FindWeapon()
	{
		// Picks the stick whose approach direction matches best. For each stick, it takes the
		// angle between the flattened vector from the boss to SlasherStart and
		// SlasherStart.forward, and the smallest angle wins. Distance is not compared. With no
		// tagged sticks the result is null.
		SlasherStickScript minStick = null;
		float minAngle = 0.0f;
		
		GameObject[] sticks = GameObject.FindGameObjectsWithTag(TagName.SLASHER_STICK);
		
		if (sticks.Length > 0)
		{
			minStick = sticks[0].GetComponent<SlasherStickScript>();
			Vector3 toward = minStick.SlasherStart.position - entityTransform.position;
			toward.y = 0.0f;
			minAngle = Vector3.Angle(toward, minStick.SlasherStart.forward);
			
			for (int i = 1; i < sticks.Length; i++)
			{
				SlasherStickScript stick = sticks[i].GetComponent<SlasherStickScript>();
				toward = stick.SlasherStart.position - entityTransform.position;
				toward.y = 0.0f;
				float angle = Vector3.Angle(toward, stick.SlasherStart.forward);
				if (angle < minAngle)
				{
					minStick = stick;
					minAngle = angle;
				}
			}
		}	
		
		// A best angle over 60 degrees rejects every stick. With angles 20 and 75 the first stick
		// is returned; with 70 and 75 the result is null and the boss stays unarmed.
		if (minStick != null && minAngle > 60.0f)
		{
			minStick = null;
		}
		return minStick;
	}	
	
	/// <summary>
	/// Only acts once the idle time exceeds mMaxIdleTime. The branches are tried in a fixed
	/// priority: coop taunt, weapon fetch, stepback after enough melee swings, then an attack
	/// chosen by the average horizontal distance to players.
	/// </summary>
	protected override void MakeDecisionInEnemyIdle()
	{
		// 기본 패턴 적용
		if(mTarget == null)
		{
			ChooseTargetPlayer(true);
		}
		
		// alive player가 없다면 결정하지 않는다.
		if (mTarget == null)
		{
			return;
		}
		
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		GameUnit target = GetCurrentTarget();
		
		// Idle Time을 전부 소모하였으면
		if(GetIdleTimeDuration() > mMaxIdleTime)
		{
			// Cleared on every decision so a stick from an earlier search never carries over. It
			// is refilled only when all three conditions below hold.
			mTargetStick = null;
			
			// With MaxHp 1000 and mHpPercetageToRage 0.5, the search needs Hp below 500. It also
			// needs the boss to be outside boss coop and more than MAX_WEAPON_OFF_TIME seconds
			// since mStartWeaponOffTime was last stamped.
			if(!IsInBossCoop && Hp < MaxHp * mHpPercetageToRage && Time.time - mStartWeaponOffTime > SlasherParameter.MAX_WEAPON_OFF_TIME)
			{
				mTargetStick = FindWeapon();
			}
			
			// coop 보스 도발 행위가 있을 시
			if(mNextAction == ENextAction.CoopDead)
			{
				// 무료 도발
				SetInDefend();
				// The taunt takes priority over a found stick. mTargetStick may still be set, but
				// this decision does not use it, and the next decision clears it.
				stateId = EEnemyStateID.BOSS_RAGE;
				
				if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
				{
					// Challenge 인지 서버에 통신.
					BossCoopRequest request = new BossCoopRequest(6, 4);
					request.Data.AddInt(EnemyID);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
			}
			else if (mTargetStick != null )
			{
				// 무기가 있다면 무기를 잡으러 간다.
				if (GameApp.GetInstance().GetGameMode().IsCoopMode())
				{
					// The stick ID is sent before the state change. FindWeaponByID is the lookup
					// that turns such an ID back into a stick.
					SlasherStickRequest request = new SlasherStickRequest(EnemyID, mTargetStick.ID);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);			
				}
				
				// Every step of the chain from this dash to the grab reads mTargetStick, so it
				// must stay non-null until DoSlasherWeaponGet finishes. ChangeToHitState keeps
				// hits from interrupting this chain.
				SetState(SLASHER_WEAPON_GET_DASH01_STATE, true);
				stateId = EEnemyStateID.SLASHER_WEAPON_GET_DASH01;
			}
			else if(mMeleeAttackCount >= mMaxMeleeAttackCount)
			{
				// A stepback aims at a random player and resets the melee count in
				// StartSlasherStepback.
				target = GetRandomTarget();
				
				SetState(SLASHER_STEPBACK_STATE, true);
				stateId = EEnemyStateID.SLASHER_STEPBACK;
			}
			else
			{
				// The averaged horizontal distance sorts the attack into near, middle or far. Near
				// picks the closest player, middle a random one and far the farthest.
				float averageDist = GetAveragehorizontalDistance();

				if (averageDist < SlasherParameter.MELEE_ATTACK_DISTANCE)
				{
					target = GetNearestTarget();
					// ChangeTarget runs before ChooseNearAttack, so the attack state it enters
					// already has the nearest player as target. The middle and far branches enter
					// their state first and change target in the common block below.
					ChangeTarget(target);
					stateId = ChooseNearAttack();
				}
				else if (averageDist < SlasherParameter.DASH_ATTACK_DISTANCE)
				{			
					target = GetRandomTarget();
					stateId = ChooseMiddleAttack();
				}
				else
				{
					target = GetFarthestTarget();
					stateId = ChooseFarAttack();
				}
			}
		}
		
		// 변경된 상태가 있으면
		if (stateId != EEnemyStateID.NO_STATE)
		{
			// Applies the target chosen by the branch above; in the near branch this repeats the
			// earlier call.
			ChangeTarget(target);
			
			// 코옵 상황이면 상태를 주기적으로 Poll 해야 한다.
			if (GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				if (target != null)
				{
					// The target is cast to Player for its channel ID. The target request is sent
					// before the state request.
					EnemyChangeTargetRequest request = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				EnemyStateRequest request2 = new EnemyStateRequest(EnemyID, GetID(stateId), entityTransform.position);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request2);			
			}
		}
	}
	
	/// <summary>
	/// Rolls a new idle limit between the mind state's MIN and MAX idle times. Random.Range(0, 100)
	/// &lt; 50 is true for 50 of its 100 results, an even split between the two idle clips.
	/// </summary>
	public override void StartEnemyIdle()
	{
		base.StartEnemyIdle();
		mMaxIdleTime = Random.Range(SlasherParameter.MIN_IDLE_TIME[(int)mMindState], SlasherParameter.MAX_IDLE_TIME[(int)mMindState]);
		if ( Random.Range(0, 100) < 50 )
		{
			mIdleAnimationName = AnimationString.ENEMY_IDLE;
		}
		else
		{
			mIdleAnimationName = AnimationString.SLASHER_IDLE02;
		}
	}
	
	/// <summary>
	/// Loops the clip chosen in StartEnemyIdle.
	/// </summary>
	public override void DoEnemyIdle()
	{
		PlayAnimation(mIdleAnimationName, WrapMode.Loop);
	}
	
	/// <summary>
	/// The chase ends as soon as the player is inside MELEE_ATTACK_DISTANCE. Otherwise, only after
	/// MAX_CATCHING_TIME does it pick a middle or far attack by the current distance. Distances are
	/// compared squared, so a melee distance of 3 means SqrDistanceFromPlayer below 9. Unlike the
	/// idle decision, this keeps the current target.
	/// </summary>
	protected override void MakeDecisionInCatching()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		
		GameUnit target = GetCurrentTarget();

		// 근접 공격 거리 이하까지 접근시.
		if(SqrDistanceFromPlayer < SlasherParameter.MELEE_ATTACK_DISTANCE * SlasherParameter.MELEE_ATTACK_DISTANCE)
		{
			stateId = ChooseNearAttack();
		}
		else if(GetCatchingTimeDuration() > SlasherParameter.MAX_CATCHING_TIME)
		{
			if(SqrDistanceFromPlayer < SlasherParameter.DASH_ATTACK_DISTANCE * SlasherParameter.DASH_ATTACK_DISTANCE)
			{
				stateId = ChooseMiddleAttack();
			}
			else
			{
				stateId = ChooseFarAttack();			
			}		
		}		
		
		// 변경된 상태가 있으면
		if(stateId != EEnemyStateID.NO_STATE && GameApp.GetInstance().GetGameMode().IsCoopMode())
		{
			EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(stateId), entityTransform.position );
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);			
		}
	}
	
	/// <summary>
	/// The looped run sound started here is stopped in EndCatching.
	/// </summary>
	public override void StartCatching()
	{
		base.StartCatching();
		PlaySoundLoop(AudioName.SLASHER_RUN);
	}
	
	public override void EndCatching()
	{
		base.EndCatching();
		StopSound(AudioName.SLASHER_RUN);
	}
	
	public override void StartGotHit()
	{
		base.StartGotHit();
		PlaySound(AudioName.SLASHER_ATTACKED);	
	}
	
	/// <summary>
	/// The armed and unarmed hit clips differ. When the clip has played, a pending rage takes
	/// priority; otherwise the boss returns to the idle that matches whether it holds the weapon.
	/// </summary>
	public override void DoGotHit()
	{
		string ani = AnimationString.ENEMY_GOTHIT;
		if (mHasWeapon) ani = AnimationString.SLASHER_WEAPON_ATTACKED;
		
		PlayAnimation(ani, WrapMode.Once);
		
		if (AnimationPlayed(ani))
		{
			if (NeedRage())
			{
				// 죽기 전에 발동.
				SetState(EnemyBoss.BOSS_RAGE_STATE, true);
				return;
			}
			
			if (mHasWeapon) SetState(SLASHER_WEAPON_IDLE_STATE, true);
			else SetState(Enemy.IDLE_STATE, true);
		}
	}
	
	public override void EndGotHit()
	{
		base.EndGotHit();
		StopSound(AudioName.SLASHER_ATTACKED);
	}
	
	#endregion
	
	#region * SlasherAttack01

	/// <summary>
	/// Counts this swing toward the stepback limit and rerolls the limit. mIsShoot and
	/// mIsTraceEffect are reset so the swing can hit once and spawn its trail once.
	/// </summary>
	public void StartSlasherAttack01()
	{
		CheckWeaponOff();
		
		mIsShoot = false;
		mIsTraceEffect = false;
		LookAtTargetHorizontal();
		mMeleeAttackCount++;
		mMaxMeleeAttackCount = Random.Range(SlasherParameter.MELEE_ATTACK_MIN_COUNT, SlasherParameter.MELLE_ATTACK_MAX_COUNT + 1);
		
		PlaySound(AudioName.SLASHER_ATTACK01);
	}
	
	public void DoSlasherAttack01()
	{
		PlayAnimation(AnimationString.BOSS_ATTACK01, WrapMode.Once);
		// Normalized clip time is elapsed time divided by clip length, so 0.5 is the middle of the
		// swing. The hit window and the trail trigger below are fractions of the clip.
		float currentTime = animation[AnimationString.BOSS_ATTACK01].time / animation[AnimationString.BOSS_ATTACK01].clip.length;
		
		// The trail is spawned once, past 35 percent, and parented to the boss at zero local
		// offset so it moves with him.
		if (!mIsTraceEffect && currentTime > 0.35f)
		{
			mIsTraceEffect = true;
			GameObject original = Resources.Load(EffectName.SLASHER_TRACE) as GameObject;
			GameObject effect = Object.Instantiate(original) as GameObject;
			effect.transform.parent = entityTransform;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localRotation = Quaternion.identity;				
		}
		
		// Between 35 and 55 percent, the right arm collider's world bounds are tested against the
		// local player's collider bounds. The first overlap applies damage and knockback and sets
		// mIsShoot, so later frames skip the test. Only mLocalPlayer is tested.
		if (!mIsShoot && currentTime > 0.35f && currentTime < 0.55f)
		{
			if (mRightArmCollider.bounds.Intersects(mLocalPlayer.GetCollider().bounds)) 
			{
				mLocalPlayer.OnHit(CreateDamageProperty(1));
				mIsShoot = true;
				CheckKnocked(SlasherParameter.MELEE_ATTACK01_KNOCK_SPEED);
			}	
		}
		// Leaves for IDLE_STATE once normalized time passes 1.
		if (currentTime > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherAttack01()
	{
		StopSound(AudioName.SLASHER_ATTACK01);
	}
	
	#endregion
	
	#region * SlasherAttack02

	public void StartSlasherAttack02()
	{
		CheckWeaponOff();
		
		mIsShoot = false;
		LookAtTargetHorizontal();
		mMeleeAttackCount++;
		mMaxMeleeAttackCount = Random.Range(SlasherParameter.MELEE_ATTACK_MIN_COUNT, SlasherParameter.MELLE_ATTACK_MAX_COUNT + 1);
		
		PlaySound(AudioName.SLASHER_ATTACK01);
	}
	
	/// <summary>
	/// In this two-arm swing, an overlap by either arm during 48 to 60 percent counts. It ends
	/// through AnimationPlayed rather than the normalized time test.
	/// </summary>
	public void DoSlasherAttack02()
	{
		PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.Once);
		float currentTime = animation[AnimationString.BOSS_ATTACK02].time / animation[AnimationString.BOSS_ATTACK02].clip.length;
		
		if (!mIsShoot && currentTime > 0.48f && currentTime < 0.6f)
		{
			Bounds colliderBound = mLeftArmCollider.bounds;
			
			if (colliderBound.Intersects(mLocalPlayer.GetCollider().bounds) == true || mRightArmCollider.bounds.Intersects(mLocalPlayer.GetCollider().bounds) == true)
			{
				mLocalPlayer.OnHit(CreateDamageProperty(2));
				mIsShoot = true;
				CheckKnocked(SlasherParameter.MELEE_ATTACK02_KNOCK_SPEED);
			}			
		}
		if(AnimationPlayed(AnimationString.BOSS_ATTACK02))
		{
			SetState(Enemy.IDLE_STATE, true);
		}
		
	}
	
	public void EndSlasherAttack02()
	{
		StopSound(AudioName.SLASHER_ATTACK01);
	}
	
	#endregion
	
	#region * SlasherAttack03

	/// <summary>
	/// The roar attack does not add to the melee count, so it never brings on a stepback.
	/// </summary>
	public void StartSlasherAttack03()
	{
		CheckWeaponOff();
		LookAtTargetHorizontal();
		
		mIsShoot = false;
		mIsWaveEffect = false;
		PlayEyeEffect();
		PlaySound(AudioName.SLASHER_ATTACK03);	
		
	}
	
	public void DoSlasherAttack03()
	{
		PlayAnimation(AnimationString.BOSS_ATTACK03, WrapMode.Once);
		float currentTime = animation[AnimationString.BOSS_ATTACK03].time / animation[AnimationString.BOSS_ATTACK03].clip.length;
		
		// Keeps facing the target until the waves spawn, then holds that heading for the rest of
		// the clip.
		if(!mIsWaveEffect)
		{
			LookAtTargetHorizontal();
		}
		
		// At 36 percent, a round effect with no rotation and a direct wave facing forward are
		// spawned WAVE_OFFSET ahead. The direct wave carries its own damage info, knock speed and
		// attacker.
		if (!mIsWaveEffect && currentTime > 0.36f)
		{
			mIsWaveEffect = true;
			GameObject original = Resources.Load(EffectName.SLASHER_WAVE_ROUND) as GameObject;
			Object.Instantiate(original, entityTransform.position + entityTransform.forward * SlasherParameter.WAVE_OFFSET, Quaternion.identity);
			
			original = Resources.Load(EffectName.SLASHER_WAVE_DIRECT) as GameObject;
			GameObject waveObject = Object.Instantiate(original, entityTransform.position + entityTransform.forward * SlasherParameter.WAVE_OFFSET, 
				                                      Quaternion.LookRotation(entityTransform.forward)) as GameObject;
			SlasherWaveRootScript waveRoot = waveObject.GetComponent<SlasherWaveRootScript>();
			if (waveRoot != null)
			{
				waveRoot.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WAVE_DIRECT);
				waveRoot.KnockSpeed = SlasherParameter.WAVE_LIGHT_KNOCK_SPEED;
				waveRoot.Attacker = this;
			}
		}	
		// Separately from the spawned waves, the local player takes wave damage once if within
		// WAVE_RADIUS of the point WAVE_OFFSET ahead during 50 to 80 percent. The distance is full
		// 3D, so height difference counts.
		if (!mIsShoot && currentTime > 0.5f && currentTime < 0.8f)
		{
			if ((entityTransform.position + entityTransform.forward * SlasherParameter.WAVE_OFFSET - mLocalPlayer.GetTransform().position).sqrMagnitude < SlasherParameter.WAVE_RADIUS * SlasherParameter.WAVE_RADIUS) 
			{
				mIsShoot = true;
				mLocalPlayer.OnHit(CreateDamageProperty(9));
				CheckKnocked(SlasherParameter.WAVE_KNOCK_SPEED);
			}
		}
		if (currentTime > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}
		
	public void EndSlasherAttack03()
	{
		StopSound(AudioName.SLASHER_ATTACK03);
	}
	
	#endregion
	
	#region * SlasherDash01
	
	/// <summary>
	/// Faces the target once for the wind-up; Dash02 follows when the Dash01 clip has played.
	/// </summary>
	public void StartSlasherDash01()
	{
		CheckWeaponOff();
		LookAtTargetHorizontal();
	}
	
	public void DoSlasherDash01()
	{
		PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.Once);
		
		if (AnimationPlayed(AnimationString.BOSS_DASH01))
		{
			SetState(SLASHER_DASH02_STATE, true);
		}		
	}
	
	public void EndSlasherDash01()
	{
	}
	
	#endregion
		
	#region * SlasherDash02, SlasherDash03

	/// <summary>
	/// Turns the dash into a straight run that overshoots the locked target. The direction is the
	/// flattened vector to mTargetPosition. A ray from half a unit up looks for a
	/// WALL_AGAINST_PALYER collider out to the distance plus DASH_OVER_DISTANCE plus
	/// MINIMUM_DISTANCE_BEFORE_WALL.
	/// </summary>
	private void SetNavMeshAgentForDash(float speed)
	{
		// 타겟 설정
		mDashTarget = mTargetPosition;
		Vector3 dashPosition = mTargetPosition - entityTransform.position;
		dashPosition.y = 0.0f;
		Vector3 normalDir = dashPosition.normalized;
		float dashDist = dashPosition.magnitude;
		
		mRay = new Ray(entityTransform.position + new Vector3(0, 0.5f, 0), normalDir);
		
		int layerMask = (1 << PhysicsLayer.WALL_AGAINST_PALYER);
		
		// 벽이 있는지 Ray Casting
		// 오버 되는 거리로 Ray Casting
		if (Physics.Raycast(mRay, out mRaycastHit, dashDist + SlasherParameter.DASH_OVER_DISTANCE + SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL, layerMask))
		{
			// With the target 10 away, OVER 3 and MIN 1, the ray reaches 14. A wall at 8 gives a
			// run of 7, stopping 1 short of it. Mathf.Max keeps a wall closer than 1 from giving a
			// negative run.
			dashDist = Mathf.Max(0, (entityTransform.position + new Vector3(0, 0.5f, 0) - mRaycastHit.point).magnitude - SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL);
		}
		else
		{
			// With no wall the run in that example is 13, which is 3 past the target.
			dashDist += SlasherParameter.DASH_OVER_DISTANCE;
		}
		
		// normalDir has no height, so mDashTarget keeps the boss's current height. This replaces
		// the assignment from mTargetPosition made at the top.
		mDashTarget = entityTransform.position + normalDir * dashDist;
		
		// Skipped when db is null. mDashTarget is still set, and Dash02 and Dash03 compare
		// positions against it.
		if (null != db)
		{
			db.enabled = true;
			db.Resume();
			db.SetDestination(mDashTarget);
			db.speed = speed;
			SetCanTurn(false);
		}
	}
	
	/// <summary>
	/// Allows one hit per dash. Inside DASH_CHECK_RADIUS any direction counts; further out, up to
	/// DASH_SECTOR_RADIUS, the hit needs GetLocalPlayerHorizontalAbsAngle under DASH_SECTOR_ANGLE.
	/// mIsShoot is reset only in StartSlasherDash02, so a hit during Dash02 also blocks one in
	/// Dash03.
	/// </summary>
	public void CheckDashHit()
	{
		if (!mIsShoot)
		{
			float sqrDist = (mLocalPlayer.GetTransform().position - entityTransform.position).sqrMagnitude;
			if (sqrDist < SlasherParameter.DASH_CHECK_RADIUS * SlasherParameter.DASH_CHECK_RADIUS) 
			{
				mIsShoot = true;
			}
			else if (sqrDist < SlasherParameter.DASH_SECTOR_RADIUS * SlasherParameter.DASH_SECTOR_RADIUS && GetLocalPlayerHorizontalAbsAngle() < SlasherParameter.DASH_SECTOR_ANGLE)
			{
				mIsShoot = true;
			}
			
			if (mIsShoot)
			{
				mLocalPlayer.OnHit(CreateDamageProperty(5));
				CheckKnocked(SlasherParameter.DASH_KNOCK_SPEED);
			}
		}
	}
	
	public void StartSlasherDash02()
	{
		// The speed comes from the mind-state table. The lock flag starts false, so the dash first
		// steers toward the player.
		UpdateNavMeshInDash(true, SlasherParameter.DASH_SPEED[(int)mMindState]);
		mIsShoot = false;
		mIsTargetLock = false;
		PlaySoundLoop(AudioName.SLASHER_DASH02);
	}
	
	public void DoSlasherDash02()
	{
		PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
		CheckDashHit();
		
		// Until locked, steering follows the player. When the local player comes within
		// DASH_LOCK_DISTANCE, the path is fixed once through SetNavMeshAgentForDash, and after
		// that only arrival within DASH_STOP_DISTANCE of mDashTarget moves on to Dash03.
		if(!mIsTargetLock)
		{
			Vector3 targetPosition = mLocalPlayer.GetTransform().position - entityTransform.position;
			
			// dash 거한거 타겟정지, threshold 더 공격
			if(targetPosition.sqrMagnitude < SlasherParameter.DASH_LOCK_DISTANCE * SlasherParameter.DASH_LOCK_DISTANCE)
			{
				mIsTargetLock = true;
				SetNavMeshAgentForDash(SlasherParameter.DASH_SPEED[(int)mMindState]);
			}
			else
			{
				UpdateNavMeshInDash(false, SlasherParameter.DASH_SPEED[(int)mMindState]);
			}
		}
		else if ((entityTransform.position - mDashTarget).sqrMagnitude < SlasherParameter.DASH_STOP_DISTANCE * SlasherParameter.DASH_STOP_DISTANCE)
		{
			SetState(SLASHER_DASH03_STATE, true);
		}		
	}	
	
	public void EndSlasherDash02()
	{
		StopNavMesh();			
		StopSound(AudioName.SLASHER_DASH02);
	}

	public void StartSlasherDash03()
	{
		// Reissues the same mDashTarget and speed, since EndSlasherDash02 called StopNavMesh. The
		// braking clip plays while the boss is still moving to that point.
		if (null != db)
		{
			db.enabled = true;
			db.Resume();
			db.SetDestination(mDashTarget);
			db.speed = SlasherParameter.DASH_SPEED[(int)mMindState];
			SetCanTurn(false);
		}
	}
	
	public void DoSlasherDash03()
	{
		PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.Once);
		CheckDashHit();
		
		if (AnimationPlayed(AnimationString.BOSS_DASH03))
		{
			SetState(Enemy.IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherDash03()
	{
		StopNavMesh();
	}
	
	#endregion
	
	#region * SlasherRange01, SlasherRange02, SlasherWeaponRange
	
	/// <summary>
	/// Spawns one thorn at the mouth and aims it at mTargetPosition on a ballistic arc, then turns
	/// the aim by angleH around its up axis and by angleV around its right axis. mFloorHeight feeds
	/// the drop height; both rain Start methods call GetGround before the shots.
	/// </summary>
	private void ShotThornRain(float angleH, float angleV)
	{	
		GameObject original = Resources.Load(EffectName.SLASHER_ARROW) as GameObject;
		GameObject throne = Object.Instantiate(original, mMouthTransform.position, Quaternion.identity) as GameObject;
		
		/////////////////////////////////////
		// 목표지점
		Vector3 targetPosition = mTargetPosition - mMouthTransform.position;
		targetPosition.y = 0.0f;
		Vector3 normalDir = targetPosition.normalized;
		float distance = targetPosition.magnitude;

		// 비행 시간
		float flightTime = distance / SlasherParameter.RAIN_SPEED;
		// height y = y0 + v0 * t + 1/2 * g * t^2
		float height = mMouthTransform.position.y - mFloorHeight;
		// v0 = { y - 1/2 * g * t^2 } / t
		float upVelocity = height / flightTime + 0.5f * Physics.gravity.y * flightTime;
		
		// vector
		Vector3 verticalSpeed = upVelocity * Vector3.down;
		// Worked case with gravity -9.81: a horizontal distance of 10 at RAIN_SPEED 10 gives
		// flightTime 1. A mouth 3 above the floor gives upVelocity 3 - 4.905 = -1.905. Multiplying
		// by Vector3.down makes the vertical speed +1.905, and 3 + 1.905 - 4.905 = 0 brings the
		// arc to the floor after 1 second. speed then adds the horizontal part at RAIN_SPEED.
		Vector3 speed = verticalSpeed + SlasherParameter.RAIN_SPEED * normalDir;
		
		/////////////////////////////////////
		
		throne.transform.LookAt(mMouthTransform.position + speed * 10.0f);
		
		// AngleH
		throne.transform.RotateAround(mMouthTransform.position, throne.transform.up, angleH);
		
		// AngleV
		throne.transform.RotateAround(mMouthTransform.position, throne.transform.right, -angleV);
		
		SlasherThornScript thornSc = throne.GetComponent<SlasherThornScript>();
		// The two rotations change only the direction. Speed keeps the magnitude of the computed
		// arc velocity, now along the thorn's rotated forward.
		thornSc.Speed = throne.transform.forward * speed.magnitude;
		thornSc.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.RAIN_EXPLODE);
		thornSc.ExplodeRadius = SlasherParameter.RAIN_EXPLODE_RADIUS;
		thornSc.ExplosionTime = SlasherParameter.RAIN_EXPLODE_TIME;
		thornSc.SetSlasher(this);
	}
	
	public void StartSlasherRange01()
	{
		CheckWeaponOff();
		LookAtTargetHorizontal();	
		GetGround();
		PlaySound(AudioName.SLASHER_RANGE01);
	}
	
	public void DoSlasherRange01()
	{
		// Turns toward the target every frame, so thorns follow a moving player through the clip.
		LookAtTargetHorizontal();
		
		PlayAnimation(AnimationString.SLASHER_RANGE01, WrapMode.Once);
		float currentTime = animation[AnimationString.SLASHER_RANGE01].time / animation[AnimationString.SLASHER_RANGE01].clip.length;
		
		// Thorns fire only between 45 and 66 percent of the clip, and only on frames when
		// mRainTimer is ready. Do is called after each shot, so the interval set in Init spaces
		// the shots within that window.
		if(mRainTimer.Ready() && currentTime > 0.45f && currentTime < 0.66f)
		{
			mRainTimer.Do();
			
			float angleH = (Random.Range(-100, 100) * SlasherParameter.RAIN_HORIZONTAL_RANGE) / 100.0f;
			// Random.Range(-100, 100) yields -100 to 99. With RAIN_VERTICAL_UP_RANGE 10 and DOWN
			// 5, angleV runs from -15 - 5 = -20 up to 14.85 - 5 = 9.85, centred on -5. angleH runs
			// from -RANGE to 0.99 RANGE.
			float angleV = (Random.Range(-100, 100) * (SlasherParameter.RAIN_VERTICAL_UP_RANGE + SlasherParameter.RAIN_VERTICAL_DOWN_RANGE)) / 100.0f - SlasherParameter.RAIN_VERTICAL_DOWN_RANGE;
			ShotThornRain(angleH, angleV);
		}
		
		if (currentTime > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}
	
	public void EndSlasherRange01()
	{
		StopSound(AudioName.SLASHER_RANGE01);
	}
	
	public void StartSlasherRange02()
	{
		CheckWeaponOff();	
		// Resets the hit latch and the leap flag so the leap is computed once and can hit once.
		mIsShoot = false;
		mIsLeap = false;
		PlayEyeEffect();
		PlaySound(AudioName.SLASHER_RANGE02);
	}
	
	public void DoSlasherRange02()
	{
		PlayAnimation(AnimationString.SLASHER_RANGE02, WrapMode.Once);
		float currentTime = animation[AnimationString.SLASHER_RANGE02].time / animation[AnimationString.SLASHER_RANGE02].clip.length;
		
		// The leap has three phases. Before 10 percent nothing happens; from 10 to 30 percent the
		// boss keeps facing the target; from 30 percent on, the leap moves and can hit.
		if (currentTime > 0.1f)
		{
			if(currentTime < 0.3f)
			{
				LookAtTargetHorizontal();
			}
			else
			{
				if (null != db)
				{
					if(!mIsLeap)
					{
						mIsLeap = true;
						Vector3 leapTargetPosition = mTargetPosition;
						// The leap is aimed the same way as SetNavMeshAgentForDash, with
						// LEAP_OVER_DISTANCE as the overshoot and the same wall margin and clamp
						// at zero.
						Vector3 leapPosition = mTargetPosition - entityTransform.position;
						leapPosition.y = 0.0f;
						Vector3 normalDir = leapPosition.normalized;
						float leapDist = leapPosition.magnitude;
						
						mRay = new Ray(entityTransform.position + new Vector3(0, 0.5f, 0), normalDir);
						int layerMask = (1 << PhysicsLayer.WALL_AGAINST_PALYER);
						
						// 벽과의 거리 체크
						if (Physics.Raycast(mRay, out mRaycastHit, leapDist + SlasherParameter.LEAP_OVER_DISTANCE + SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL, layerMask))
						{
							Vector3 rayVec = (entityTransform.position + new Vector3(0, 0.5f, 0) - mRaycastHit.point);
							leapDist = Mathf.Max(0, rayVec.magnitude - SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL);
						}
						else
						{
							leapDist += SlasherParameter.LEAP_OVER_DISTANCE;
						}
						
						leapTargetPosition = entityTransform.position + normalDir * leapDist;
						
						db.enabled = true;
						db.Resume();
						db.SetDestination(leapTargetPosition);
						// Speeds scale with the leap distance. With distance 10,
						// LEAP_MAXIMUM_SPEED 2, LEAP_MINIMUM_SPEED 0.5 and LEAP_TIME 1, the leap
						// starts at 20, brakes at 15 per second and reaches its floor of 5 after 1
						// second, whatever the distance.
						db.speed = SlasherParameter.LEAP_MAXIMUM_SPEED * leapDist;
						SetCanTurn(false);
						
						mLeapMinSpeed = SlasherParameter.LEAP_MINIMUM_SPEED * leapDist;
						mLeapDeceleration = (SlasherParameter.LEAP_MAXIMUM_SPEED - SlasherParameter.LEAP_MINIMUM_SPEED) / SlasherParameter.LEAP_TIME * leapDist;
					}
					else
					{
						// Later frames brake toward mLeapMinSpeed and never go below it.
						if (db.speed > mLeapMinSpeed)
						{
							db.speed = Mathf.Max(mLeapMinSpeed, db.speed - mLeapDeceleration * Time.deltaTime);
						}
					}
				}
				
				// Uses the same one-hit radius-or-sector test as CheckDashHit, with the LEAP
				// constants. It runs even when db is null.
				if (!mIsShoot)
				{
					float sqrDist = (mLocalPlayer.GetTransform().position - entityTransform.position).sqrMagnitude;
					if (sqrDist < SlasherParameter.LEAP_CHECK_RADIUS * SlasherParameter.LEAP_CHECK_RADIUS) 
					{
						mIsShoot = true;
					}
					else if (sqrDist < SlasherParameter.LEAP_SECTOR_RADIUS * SlasherParameter.LEAP_SECTOR_RADIUS && GetLocalPlayerHorizontalAbsAngle() < SlasherParameter.LEAP_SECTOR_ANGLE)
					{
						mIsShoot = true;
					}
					
					if (mIsShoot)
					{
						mLocalPlayer.OnHit(CreateDamageProperty(8));
						CheckKnocked(SlasherParameter.LEAP_KNOCK_SPEED);
					}
				}
			}
		}
		
		if (currentTime > 1.0f)
		{
			SetState(Enemy.IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherRange02()
	{
		StopNavMesh();			
		StopSound(AudioName.SLASHER_RANGE02);
	}
	
	#endregion

	#region * SlasherWeaponGetDash
	
	public void StartSlasherWeaponGetDash01()
	{
		// mTargetStick must be set before this state starts. The melee count is reset here, so the
		// armed phase starts with a fresh count.
		CheckWeaponOff();
		LookAtPointHorizontal(mTargetStick.SlasherStart.position);
		mMeleeAttackCount = 0;
	}
	
	public void DoSlasherWeaponGetDash01()
	{
		PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.Once);
		
		if (AnimationPlayed(AnimationString.BOSS_DASH01))
		{
			SetState(SLASHER_WEAPON_GET_DASH02_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponGetDash01()
	{
	}
	
	public void StartSlasherWeaponGetDash02()
	{
		// Runs at GET_WEAPON_DASH_SPEED to the stick's SlasherStart, with turning disabled.
		if (null != db)
		{
			db.enabled = true;
			db.Resume();
			db.SetDestination(mTargetStick.SlasherStart.position);
			db.speed = SlasherParameter.GET_WEAPON_DASH_SPEED;
			SetCanTurn(false);
		}
		
		mIsShoot = false;
		PlaySoundLoop(AudioName.SLASHER_DASH02);
	}
	
	public void DoSlasherWeaponGetDash02()
	{
		PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
		
		// Unlike CheckDashHit, this fetch run hits only inside DASH_CHECK_RADIUS, with no sector
		// test.
		if (!mIsShoot)
		{
			Vector3 distance = mLocalPlayer.GetTransform().position - entityTransform.position;
			
			if (distance.sqrMagnitude < SlasherParameter.DASH_CHECK_RADIUS * SlasherParameter.DASH_CHECK_RADIUS) 
			{
				mIsShoot = true;
				mLocalPlayer.OnHit(CreateDamageProperty(5));
				CheckKnocked(SlasherParameter.DASH_KNOCK_SPEED);
			}
		}
		
		// Arrival is a squared distance below 1, that is within 1 unit of SlasherStart in 3D.
		if ((entityTransform.position - mTargetStick.SlasherStart.position).sqrMagnitude < 1.0f)
		{
			SetState(SLASHER_WEAPON_GET_DASH03_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponGetDash02()
	{
		StopNavMesh();			
		StopSound(AudioName.SLASHER_DASH02);
	}
	
	public void StartSlasherWeaponGetDash03()
	{
		// The second leg runs from SlasherStart to SlasherEnd with the same speed and hit rule.
		if (null != db)
		{
			db.enabled = true;
			db.Resume();
			db.SetDestination(mTargetStick.SlasherEnd.position);
			db.speed = SlasherParameter.GET_WEAPON_DASH_SPEED;
			SetCanTurn(false);
		}
		
		mIsShoot = false;
		PlaySoundLoop(AudioName.SLASHER_DASH02);
	}
	
	public void DoSlasherWeaponGetDash03()
	{
		PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
		
		if (!mIsShoot)
		{
			Vector3 distance = mLocalPlayer.GetTransform().position - entityTransform.position;
			
			if (distance.sqrMagnitude < SlasherParameter.DASH_CHECK_RADIUS * SlasherParameter.DASH_CHECK_RADIUS) 
			{
				mIsShoot = true;
				mLocalPlayer.OnHit(CreateDamageProperty(5));
				CheckKnocked(SlasherParameter.DASH_KNOCK_SPEED);
			}
		}
		
		if ((entityTransform.position - mTargetStick.SlasherEnd.position).sqrMagnitude < 1.0f)
		{
			SetState(SLASHER_WEAPON_GET_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponGetDash03()
	{
		StopNavMesh();			
		StopSound(AudioName.SLASHER_DASH02);
	}

	#endregion

	#region * SlasherWeaponGet
	
	public void StartSlasherWeaponGet()
	{
		// Snaps to SlasherEnd and faces along its forward at once, closing whatever gap the 1-unit
		// arrival test left.
		entityTransform.position = mTargetStick.SlasherEnd.position;
		LookAtPointHorizontalAtOnce(entityTransform.position + mTargetStick.SlasherEnd.forward);
		
		mIsShoot = false;
		PlaySound(AudioName.SLASHER_WEAPON_GET);
	}
	
	public void DoSlasherWeaponGet()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_GET, WrapMode.Once);

		// At the 0.13 point of the clip the stick is parented to the weapon bone at zero offset
		// and identity rotation. The weapon flags and the armed time stamp change only here.
		if (!mIsShoot && AnimationPlayed(AnimationString.SLASHER_WEAPON_GET, 0.13f))
		{
			mIsShoot = true;
			mTargetStick.gameObject.transform.parent = mWeaponTransform;
			mTargetStick.gameObject.transform.localPosition = Vector3.zero;
			mTargetStick.gameObject.transform.localRotation = Quaternion.identity;
			mTargetStick.gameObject.tag = string.Empty;
			mTargetStick.gameObject.layer = PhysicsLayer.DEFAULT;
			mWeaponCollider =mTargetStick.gameObject.collider;
			mHasWeapon = true;
			mStartWeaponOnTime = Time.time;
		}
		
		if (AnimationPlayed(AnimationString.SLASHER_WEAPON_GET))
		{
			// The armed moveset takes over once the pickup clip has played.
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponGet()
	{
		StopSound(AudioName.SLASHER_WEAPON_GET);
	}
	
	#endregion

	#region * SlasherWeaponIdle
	
	/// <summary>
	/// Armed counterpart of MakeDecisionInEnemyIdle. It has no taunt or fetch branches; a weapon
	/// held too long comes first, then the stepback, then the distance-based attack.
	/// </summary>
	private void MakeDecisionInWeaponIdle()
	{
		// 기본 패턴 적용
		if(mTarget == null)
		{
			ChooseTargetPlayer(true);
		}
		
		// alive player가 없다면 결정하지 않는다.
		if (mTarget == null)
		{
			return;
		}
		
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		GameUnit target = GetCurrentTarget();
		
		// Idle Time을 전부 소모하였으면
		if(GetIdleTimeDuration() > mMaxIdleTime)
		{
			// Armed time is measured from the grab. Past MAX_WEAPON_ON_TIME the stick is thrown,
			// aimed at the farthest player.
			if(Time.time - mStartWeaponOnTime > SlasherParameter.MAX_WEAPON_ON_TIME)
			{
				target = GetFarthestTarget();

				SetState(SLASHER_WEAPON_DROP_STATE, true);
				stateId = EEnemyStateID.SLASHER_WEAPON_DROP;
			}
			else if(mMeleeAttackCount >= mMaxMeleeAttackCount)
			{
				target = GetRandomTarget();

				SetState(SLASHER_WEAPON_STEPBACK_STATE, true);
				stateId = EEnemyStateID.SLASHER_WEAPON_STEPBACK;
			}
			else
			{
				float averageDist = GetAveragehorizontalDistance();

				// The near threshold is WEAPON_MELEE_ATTACK_DISTANCE, but the middle threshold is
				// the same DASH_ATTACK_DISTANCE used when unarmed.
				if (averageDist < SlasherParameter.WEAPON_MELEE_ATTACK_DISTANCE)
				{
					target = GetNearestTarget();
					ChangeTarget(target);
					stateId = ChooseNearWeaponAttack();
				}
				else if (averageDist < SlasherParameter.DASH_ATTACK_DISTANCE)
				{
					target = GetRandomTarget();
					stateId = ChooseMiddleWeaponAttack();
				}
				else
				{
					target = GetFarthestTarget();
					stateId = ChooseFarWeaponAttack();
				}
			}
		}
		
		// 변경된 상태가 있으면
		if (stateId != EEnemyStateID.NO_STATE)
		{
			ChangeTarget(target);
			
			// 코옵 상황이면 상태를 주기적으로 Poll 해야 한다.
			if (GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				if (target != null)
				{
					EnemyChangeTargetRequest request = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				EnemyStateRequest request2 = new EnemyStateRequest(EnemyID, GetID(stateId), entityTransform.position);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request2);			
			}
		}
	}
	
	public void StartSlasherWeaponIdle()
	{
		// Unlike StartEnemyIdle, this does not call a base start method. It stamps the idle start
		// itself and rolls the limit from the weapon idle tables.
		SetIdleTimeNow();
		mMaxIdleTime = Random.Range(SlasherParameter.MIN_WEAPON_IDLE_TIME[(int)mMindState], SlasherParameter.MAX_WEAPON_IDLE_TIME[(int)mMindState]);
	}
	
	public void DoSlasherWeaponIdle()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_IDLE, WrapMode.Loop);
		
		// 타겟 플레이어를 찾는다.
		if(IsMasterPlayer)
		{
			MakeDecisionInWeaponIdle();
		}
	}
	
	public void EndSlasherWeaponIdle()
	{
	}
	
	#endregion
	
	#region * SlasherWeaponRun

	/// <summary>
	/// Armed counterpart of MakeDecisionInCatching. It uses the weapon melee distance for the near
	/// test and the shared MAX_CATCHING_TIME and DASH_ATTACK_DISTANCE limits otherwise.
	/// </summary>
	private void MakeDecisionInWeaponRun()
	{
		EEnemyStateID stateId = EEnemyStateID.NO_STATE;
		GameUnit target = GetCurrentTarget();
		
		// 무기 근접 공격 거리 이하까지 접근시.
		if(SqrDistanceFromPlayer < SlasherParameter.WEAPON_MELEE_ATTACK_DISTANCE * SlasherParameter.WEAPON_MELEE_ATTACK_DISTANCE)
		{
			stateId = ChooseNearWeaponAttack();
		}
		
		// 너무 오랜시간 Catching 상태라면
		else if(GetCatchingTimeDuration() > SlasherParameter.MAX_CATCHING_TIME)
		{
			if(SqrDistanceFromPlayer < SlasherParameter.DASH_ATTACK_DISTANCE * SlasherParameter.DASH_ATTACK_DISTANCE)
			{
				stateId = ChooseMiddleWeaponAttack();
			}
			else
			{
				stateId = ChooseFarWeaponAttack();
			}		
		}
		
		// 변경된 상태가 있으면
		if(stateId != EEnemyStateID.NO_STATE)
		{
			// 코옵 상황이면 상태를 주기적으로 Poll 해야 한다.
			if (GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(stateId), entityTransform.position );
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);			
			}
		}	
	}
	
	private bool CheckTargetInWeaponRun()
	{
		// (Premium Release, Major, #ID 30060) [Slasher] Null point exception 처리
		if (mTarget == null) 
		{
			// Falls back to the armed idle and returns false, so callers skip the decision when no
			// target is left.
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
			return false;
		}
		
		return true;
	}
	
	public void StartSlasherWeaponRun()
	{
		CheckWeaponOn();
		// Resets the chase and position-update clocks before the first path update, which is
		// flagged with true.
		SetCatchingTimeNow();
		SetUpdatePosTimeNow();
		UpdateNavMeshInCatching(true);
		
		PlaySoundLoop(AudioName.SLASHER_RUN);
	}
	
	public void DoSlasherWeaponRun()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_RUN, WrapMode.Loop);
		UpdateNavMeshInCatching(false);
		
		if (IsMasterPlayer)
		{
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				// 'Network Poll List'에 등록하기 위함이고
				if (GetUpdatePosTimeDuration() > mUpdatePosInterval)
				{
					// 상태정보가 아닌 위치정보를 주로 동기화한다.
					SetUpdatePosTimeNow();
					// The update reports the generic CATCHING id with the target user id, not a
					// weapon-run id.
					EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.CATCHING), GetTransform().position, mTargetUserId);
		 			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				else
				{
					if (CheckTargetInWeaponRun() == true) MakeDecisionInWeaponRun();
					
				}
			}
			else
			{
				if (CheckTargetInWeaponRun() == true) MakeDecisionInWeaponRun();
				
			}
		}
		else
		{
			// Non-master clients only run the null-target fallback and never choose an attack
			// here.
			CheckTargetInWeaponRun();
		}
	}
	
	public void EndSlasherWeaponRun()
	{
		StopNavMesh();			
		StopSound(AudioName.SLASHER_RUN);
	}
	
	#endregion

	#region * SlasherWeaponAttack
	
	public void StartSlasherWeaponAttack01()
	{
		CheckWeaponOn();
		
		mIsShoot = false;
		LookAtTargetHorizontal();
		mMaxMeleeAttackCount = Random.Range(SlasherParameter.MELEE_ATTACK_MIN_COUNT, SlasherParameter.MELLE_ATTACK_MAX_COUNT + 1);
		mMeleeAttackCount++;
		PlaySound(AudioName.SLASHER_WEAPON_ATTACK01);
		
		// The same skill object goes to ResetAttack here and to CheckHit2 each frame, so its
		// CheckTime window and radii govern the hit.
		ResetAttack( mSkill.WeaponMeleeAttackSkill1  );
	}
	
	public void DoSlasherWeaponAttack01()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK01, WrapMode.Once);
		CheckHit2( mSkill.WeaponMeleeAttackSkill1 );
		
		// Leaves for the armed idle once CurrentAnimTime passes 1.
		if ( CurrentAnimTime > 1.0f)
		{
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponAttack01()
	{
		StopSound(AudioName.SLASHER_WEAPON_ATTACK01);
	}
	
	public void StartSlasherWeaponAttack02()
	{
		CheckWeaponOn();
		
		mIsShoot = false;
		LookAtTargetHorizontal();
		mMaxMeleeAttackCount = Random.Range(SlasherParameter.MELEE_ATTACK_MIN_COUNT, SlasherParameter.MELLE_ATTACK_MAX_COUNT + 1);
		mMeleeAttackCount++;
		PlaySound(AudioName.SLASHER_WEAPON_ATTACK02);
		
		ResetAttack(mSkill.WeaponMeleeAttackSkill2);
	}
	
	public void DoSlasherWeaponAttack02()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK02, WrapMode.Once);
		CheckHit2( mSkill.WeaponMeleeAttackSkill2 );	
		
		if (CurrentAnimTime > 1.0f )
		{
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponAttack02()
	{
		StopSound(AudioName.SLASHER_WEAPON_ATTACK02);
	}
	
	#endregion

	#region * SlasherWeaponDash
	
	public void StartSlasherWeaponDash01()
	{
		CheckWeaponOn();
		LookAtTargetHorizontal();
		// An initial value only; SetNavMeshAgentForDash replaces it when the armed dash locks.
		mDashTarget = mTargetPosition;
		
		PlayEyeEffect();
	}
	
	public void DoSlasherWeaponDash01()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_DASH01, WrapMode.Once);
		
		if (AnimationPlayed(AnimationString.SLASHER_WEAPON_DASH01))
		{
			SetState(SLASHER_WEAPON_DASH02_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponDash01()
	{
		
	}
	
	/// <summary>
	/// Armed counterpart of CheckDashHit, with one hit per dash using the WEAPON_DASH radius and
	/// sector constants read directly from SlasherParameter.
	/// </summary>
	private void CheckWeaponDashHit()
	{
		if (!mIsShoot)
		{
			float sqrDist = (mLocalPlayer.GetTransform().position - entityTransform.position).sqrMagnitude;
			if (sqrDist < SlasherParameter.WEAPON_DASH_CHECK_RADIUS * SlasherParameter.WEAPON_DASH_CHECK_RADIUS) 
			{
				mIsShoot = true;
			}
			else if (sqrDist < SlasherParameter.WEAPON_DASH_SECTOR_RADIUS * SlasherParameter.WEAPON_DASH_SECTOR_RADIUS && GetLocalPlayerHorizontalAbsAngle() < SlasherParameter.WEAPON_DASH_SECTOR_ANGLE)
			{
				mIsShoot = true;
			}
			
			if (mIsShoot)
			{
				mLocalPlayer.OnHit(CreateDamageProperty(6));
				CheckKnocked(SlasherParameter.WEAPON_DASH_KNOCK_SPEED);
			}
		}
	}
	
	public void StartSlasherWeaponDash02()
	{
		// The armed dash uses a single WEAPON_DASH_SPEED, not the per-mind-state table of the
		// unarmed dash.
		UpdateNavMeshInDash(true, SlasherParameter.WEAPON_DASH_SPEED);
		mIsShoot = false;
		mIsTargetLock = false;
		PlaySoundLoop(AudioName.SLASHER_WEAPON_DASH02);
	}
	
	public void DoSlasherWeaponDash02()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_DASH02, WrapMode.Loop);
		CheckWeaponDashHit();
		
		// Uses the same lock-then-arrive flow as DoSlasherDash02, with the shared
		// DASH_LOCK_DISTANCE and DASH_STOP_DISTANCE.
		if(!mIsTargetLock)
		{
			Vector3 targetPosition = mLocalPlayer.GetTransform().position - entityTransform.position;
			
			// dash 거한거 타겟정지, threshold 더 공격
			if(targetPosition.sqrMagnitude < SlasherParameter.DASH_LOCK_DISTANCE * SlasherParameter.DASH_LOCK_DISTANCE)
			{
				mIsTargetLock = true;
				SetNavMeshAgentForDash(SlasherParameter.WEAPON_DASH_SPEED);
			}
			else
			{
				UpdateNavMeshInDash(false, SlasherParameter.WEAPON_DASH_SPEED);
			}
		}
		else if ((entityTransform.position - mDashTarget).sqrMagnitude < SlasherParameter.DASH_STOP_DISTANCE * SlasherParameter.DASH_STOP_DISTANCE)
		{
			SetState(SLASHER_WEAPON_DASH03_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponDash02()
	{
		StopNavMesh();			
		StopSound(AudioName.SLASHER_WEAPON_DASH02);
	}

	public void StartSlasherWeaponDash03()
	{
		if (null != db)
		{
			// Reissues the locked target after EndSlasherWeaponDash02 stopped movement, so the end
			// clip plays while the boss still travels.
			db.enabled = true;
			db.Resume();
			db.SetDestination(mDashTarget);
			db.speed = SlasherParameter.WEAPON_DASH_SPEED;
			SetCanTurn(false);
		}
	}
	
	public void DoSlasherWeaponDash03()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_DASH03, WrapMode.Once);
		CheckWeaponDashHit();
		
		if (AnimationPlayed(AnimationString.SLASHER_WEAPON_DASH03))
		{
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponDash03()
	{
		StopNavMesh();
	}
	
	#endregion

	#region * SlasherWeaponRange
		
	public void StartSlasherWeaponRange01()
	{
		CheckWeaponOn();
		LookAtTargetHorizontal();	
		GetGround();
		PlaySound(AudioName.SLASHER_RANGE01);
	}
	
	public void DoSlasherWeaponRange01()
	{
		LookAtTargetHorizontal();
		
		PlayAnimation(AnimationString.SLASHER_WEAPON_RANGE01, WrapMode.Once);
		float currentTime = animation[AnimationString.SLASHER_WEAPON_RANGE01].time / animation[AnimationString.SLASHER_WEAPON_RANGE01].clip.length;
		
		if(mRainTimer.Ready() && currentTime > 0.45f && currentTime < 0.66f)
		{
			mRainTimer.Do();
			
			float angleH = (Random.Range(-100, 100) * SlasherParameter.RAIN_HORIZONTAL_RANGE) / 100.0f;
			// Unlike the unarmed rain, the vertical spread is symmetric: with UP 10, angleV runs
			// from -10 to 9.9, centred on 0.
			float angleV = (Random.Range(-100, 100) * SlasherParameter.RAIN_VERTICAL_UP_RANGE) / 100.0f;
			ShotThornRain(angleH, angleV);
		}
		
		if (currentTime > 1.0f)
		{
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}
	}
	
	public void EndSlasherWeaponRange01()
	{
		StopSound(AudioName.SLASHER_RANGE01);
	}
	
	#endregion
	
	#region * SlasherWeaponAttacked
	
	public void StartSlasherWeaponAttacked()
	{
	}
	
	public void DoSlasherWeaponAttacked()
	{
	}
	
	public void EndSlasherWeaponAttacked()
	{
	}
	
	#endregion

	#region * SlasherWeaponDrop

	public void StartSlasherWeaponDrop()
	{
		CheckWeaponOn();
		LookAtTargetHorizontal();
		
		mIsShoot = false;
		// The melee count is reset so the unarmed phase that follows starts fresh.
		mMeleeAttackCount = 0;
		PlaySound(AudioName.SLASHER_WEAPON_DROP);		
	}
	
	public void DoSlasherWeaponDrop()
	{
		LookAtTargetHorizontal();
		
		PlayAnimation(AnimationString.SLASHER_WEAPON_DROP, WrapMode.Once);
		// At 51 percent the thrown stick is spawned 2.3 units back along the held stick's up axis,
		// with the same rotation.
		if (!mIsShoot && AnimationPlayed(AnimationString.SLASHER_WEAPON_DROP, 0.51f))
		{
			mIsShoot = true;
			GameObject original = Resources.Load(EffectName.SLASHER_STICK_DROP) as GameObject;
			GameObject stick = Object.Instantiate(original, mTargetStick.gameObject.transform.position - 2.3f * mTargetStick.gameObject.transform.up, mTargetStick.gameObject.transform.rotation) as GameObject;
			
			SlasherStickDropScript stickSc = stick.GetComponent<SlasherStickDropScript>();
			if (stickSc != null)
			{
				// Aims at a point 1 unit above mTargetPosition. The normalized direction times
				// WEAPON_DROP_MOVE_SPEED becomes MoveSpeed.
				Vector3 target = (mTargetPosition + Vector3.up - stick.transform.position).normalized;
				
				stickSc.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WEAPON_DROP);
				stickSc.Attacker = this;
				stickSc.KnockSpeed = SlasherParameter.WEAPON_DROP_KNOCK_SPEED;
				stickSc.MoveSpeed = target * SlasherParameter.WEAPON_DROP_MOVE_SPEED;
				stickSc.RotateSpeed = SlasherParameter.WEAPON_DROP_ROTATE_SPEED;
				stickSc.Obstacle = mTargetStick.Obstacle;
			}
			
			// The held stick is parented under the thrown object and moves with it; mTargetStick
			// still refers to it until the next idle decision clears it.
			mTargetStick.gameObject.transform.parent = stick.transform;
			
			// 회전 사운드
			AudioManager.GetInstance().PlaySoundLoop(AudioName.SLASHER_WEAPON_SPIN, stick, stick.transform);
			
			// Clearing the weapon and stamping the off time restarts the MAX_WEAPON_OFF_TIME wait
			// before the next weapon search.
			mWeaponCollider = null;
			mHasWeapon = false;
			mStartWeaponOffTime = Time.time;
		}
		
		if (AnimationPlayed(AnimationString.SLASHER_WEAPON_DROP))
		{
			// The throw chains directly into the unarmed dash.
			SetState(SLASHER_DASH01_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponDrop()
	{
		StopSound(AudioName.SLASHER_WEAPON_DROP);
	}
	#endregion
	
	#region * SlasherWeaponWave
	
	public void StartSlasherWeaponWave()
	{
		CheckWeaponOn();
		LookAtTargetHorizontal();
		mIsWaveEffect = false;
		PlayEyeEffect();
		PlaySound(AudioName.SLASHER_ATTACK03);		
	}
	
	public void DoSlasherWeaponWave() 
	{
		// Plays the armed Attack01 clip with its own timing; the wave spawns at 42 percent.
		PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK01, WrapMode.Once);
		float currentTime = animation[AnimationString.SLASHER_WEAPON_ATTACK01].time / animation[AnimationString.SLASHER_WEAPON_ATTACK01].clip.length;
		
		if(!mIsWaveEffect)
		{
			LookAtTargetHorizontal();
		}
		
		// Only the direct wave is spawned, and it carries all the damage. This method runs no hit
		// test of its own.
		if (!mIsWaveEffect && currentTime > 0.42f)
		{
			mIsWaveEffect = true;
			GameObject original = Resources.Load(EffectName.SLASHER_WAVE_DIRECT) as GameObject;
			GameObject waveObject = Object.Instantiate(original, entityTransform.position + entityTransform.forward * SlasherParameter.WAVE_OFFSET, 
				                                      Quaternion.LookRotation(entityTransform.forward)) as GameObject;
			SlasherWaveRootScript waveRoot = waveObject.GetComponent<SlasherWaveRootScript>();
			if (waveRoot != null)
			{
				waveRoot.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WAVE_DIRECT);
				waveRoot.KnockSpeed = SlasherParameter.WAVE_LIGHT_KNOCK_SPEED;
				waveRoot.Attacker = this;
			}
		}	
		if (currentTime > 1.0f)
		{
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}
	}
	
	public void EndSlasherWeaponWave()
	{
		StopSound(AudioName.SLASHER_ATTACK03);
	}
	
	#endregion
	
	#region * SlasherWeaponBlade
	
	/// <summary>
	/// Spawns BladeWindNumber blades at one point 3 units ahead and 0.5 up, each yawed to form a
	/// fan centred on the target direction.
	/// </summary>
	private void ShotBlade()
	{
		GameObject original = Resources.Load(EffectName.SLASHER_SWORD_WIND) as GameObject;
		GameObject[] throne = new GameObject[BladeWindNumber];
		
		for (int i = 0; i < BladeWindNumber; ++i)
		{
			throne[i] = Object.Instantiate(original, entityTransform.position + entityTransform.forward * 3.0f + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
			
			// Looks at the target at the blade's own height, so each blade flies level.
			throne[i].transform.LookAt(new Vector3(mTargetPosition.x, throne[i].transform.position.y, mTargetPosition.z));
			// Offset (N/2 - 0.5 - i) times WEAPON_BLADE_ANGLE spreads the fan evenly. With N = 3
			// the offsets are +1, 0 and -1 angle steps; with N = 4 they are +1.5, +0.5, -0.5 and
			// -1.5.
			throne[i].transform.RotateAround(throne[i].transform.position, Vector3.up, (BladeWindNumber / 2.0f - 0.5f - i) * SlasherParameter.WEAPON_BLADE_ANGLE);
			
			SlasherBladeScript bladeSc = throne[i].GetComponent<SlasherBladeScript>();
			bladeSc.SpeedValue = SlasherParameter.WEAPON_BLADE_SPEED;
			bladeSc.Speed = throne[i].transform.forward * (float)SlasherParameter.WEAPON_BLADE_SPEED;
			
			bladeSc.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WEAPON_BLADE);
			bladeSc.Attacker = this;
		}
	}
	
	public void StartSlasherWeaponBlade()
	{
		CheckWeaponOn();
		LookAtTargetHorizontal();
		mIsShoot = false;
		PlaySound(AudioName.SLASHER_WEAPON_ATTACK02);
	}
	
	public void DoSlasherWeaponBlade()
	{
		PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK02, WrapMode.Once);
		float currentTime = animation[AnimationString.SLASHER_WEAPON_ATTACK02].time / animation[AnimationString.SLASHER_WEAPON_ATTACK02].clip.length;
		if(!mIsShoot)
		{
			LookAtTargetHorizontal();
		}
		
		// The fan fires once at 50 percent. Facing follows the target only until then.
		if (!mIsShoot && currentTime > 0.5f)
		{
			mIsShoot = true;
			ShotBlade();
		}
		
		if (currentTime > 1.0f)
		{
			SetState(SLASHER_WEAPON_IDLE_STATE, true);
		}		
	}
	
	public void EndSlasherWeaponBlade()
	{
		StopSound(AudioName.SLASHER_WEAPON_ATTACK02);
	}
	
	#endregion
	
	#region* SlasherStepback

	/// <summary>
	/// Moves the boss straight back along -forward by BACK_DISTANCE, shortened to stop
	/// MINIMUM_DISTANCE_BEFORE_WALL before a wall and clamped at zero. db is used without a null
	/// check; both callers check it first.
	/// </summary>
	private void SetNavMeshAgentForStepBack()
	{
		// 타겟 설정
		Vector3 stepbackPosition = entityTransform.position - entityTransform.forward * SlasherParameter.BACK_DISTANCE;
		Vector3 stepbackDir = -entityTransform.forward;
		
		float stepbackDist = SlasherParameter.BACK_DISTANCE;
		
		mRay = new Ray(entityTransform.position + new Vector3(0, 0.5f, 0), stepbackDir);
		
		int layerMask = (1 << PhysicsLayer.WALL_AGAINST_PALYER);	
		
		if (Physics.Raycast(mRay, out mRaycastHit, stepbackDist + SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL, layerMask))
		{
			Vector3 rayVec = (entityTransform.position + new Vector3(0, 0.5f, 0) - mRaycastHit.point);
			// With BACK_DISTANCE 5 and MIN 1, the ray reaches 6. A wall at 4 gives a step of 3; a
			// wall at 0.5 gives -0.5, which the clamp turns into 0.
			stepbackDist = rayVec.magnitude - SlasherParameter.MINIMUM_DISTANCE_BEFORE_WALL;
		}
		
		stepbackDist = Mathf.Max(0, stepbackDist);
		stepbackPosition = entityTransform.position + stepbackDir * stepbackDist;
		                
		db.enabled = true;
		db.Resume();
		db.SetDestination(stepbackPosition);
		// Speeds scale with the step length, as in the leap: the move starts at BACK_MAXIMUM_SPEED
		// times the distance and slows to BACK_MINIMUM_SPEED times it over BACK_TIME.
		db.speed = SlasherParameter.BACK_MAXIMUM_SPEED * stepbackDist;
		
		mLeapMinSpeed = SlasherParameter.BACK_MINIMUM_SPEED * stepbackDist;
		mLeapDeceleration = (SlasherParameter.BACK_MAXIMUM_SPEED - SlasherParameter.BACK_MINIMUM_SPEED) / SlasherParameter.BACK_TIME * stepbackDist;
	}
	
	public void StartSlasherStepback()
	{	
		LookAtTargetHorizontal();
		
		CheckWeaponOff();
		
		mIsShoot = false;
		mIsLeap = false;
		
		// Zeroing the melee count here closes the loop that triggered this stepback.
		mMeleeAttackCount = 0;
		
		PlaySound(AudioName.SLASHER_STEPBACK);
	}
	
	public void DoSlasherStepback()
	{
		LookAtTargetHorizontal();
		
		PlayAnimation(AnimationString.BOSS_STEP_BACK, WrapMode.Once);
		float currentTime = animation[AnimationString.BOSS_STEP_BACK].time / animation[AnimationString.BOSS_STEP_BACK].clip.length;
		
		// Movement and the hit test begin at 37 percent of the clip. The first frame past that
		// point issues the move, and later frames decelerate.
		if (currentTime > 0.37f)
		{
			// NavMesh
			if (null != db)
			{
				if(!mIsLeap)
				{
					mIsLeap = true;
					SetNavMeshAgentForStepBack();
				}
				else
				{
					if (db.speed > mLeapMinSpeed)
					{
						db.speed = Mathf.Max(mLeapMinSpeed, db.speed - mLeapDeceleration * Time.deltaTime);
					}
				}
			}
			
			// Hit
			if (!mIsShoot)
			{
				float sqrDist = (mLocalPlayer.GetTransform().position - entityTransform.position).sqrMagnitude;
				// The stepback hit uses a plain radius, with no sector test, one hit per stepback.
				if (sqrDist < SlasherParameter.BACK_CHECK_RADIUS * SlasherParameter.BACK_CHECK_RADIUS) 
				{
					mIsShoot = true;
					mLocalPlayer.OnHit(CreateDamageProperty(14));
					CheckKnocked(SlasherParameter.BACK_KNOCK_SPEED);
				}
				
			}
		}
		
		if (currentTime > 1.0f)
		{
			// The unarmed stepback always chains into the Attack03 roar.
			SetState(SLASHER_ATTACK03_STATE, true);
		}
	}
	
	public void EndSlasherStepback()
	{
		StopNavMesh();
		StopSound(AudioName.SLASHER_STEPBACK);
	}
	
	#endregion
	
	#region* SlasherWeaponStepback

	public void StartSlasherWeaponStepback()
	{	
		LookAtTargetHorizontal();
		
		CheckWeaponOff();
		
		mIsShoot = false;
		mIsLeap = false;
		
		mMeleeAttackCount = 0;
		
		PlaySound(AudioName.SLASHER_STEPBACK);
	}
	
	public void DoSlasherWeaponStepback()
	{
		LookAtTargetHorizontal();
		
		PlayAnimation(AnimationString.SLASHER_WEAPON_STEPBACK, WrapMode.Once);
		float currentTime = animation[AnimationString.SLASHER_WEAPON_STEPBACK].time / animation[AnimationString.SLASHER_WEAPON_STEPBACK].clip.length;
		
		if (currentTime > 0.37f)
		{
			// NavMesh
			if (null != db)
			{
				if(!mIsLeap)
				{
					mIsLeap = true;
					SetNavMeshAgentForStepBack();
				}
				else
				{
					if (db.speed > mLeapMinSpeed)
					{
						db.speed = Mathf.Max(mLeapMinSpeed, db.speed - mLeapDeceleration * Time.deltaTime);
					}
				}
			}
			
			// Hit
			if (!mIsShoot)
			{
				Vector3 playerPosition = mLocalPlayer.GetTransform().position - entityTransform.position;
				
				// The armed stepback uses its own radius and knock speed with the same one-hit
				// latch.
				if (playerPosition.sqrMagnitude < SlasherParameter.WEAPON_BACK_CHECK_RADIUS * SlasherParameter.WEAPON_BACK_CHECK_RADIUS) 
				{
					mIsShoot = true;
					mLocalPlayer.OnHit(CreateDamageProperty(15));
					CheckKnocked(SlasherParameter.WEAPON_BACK_KNOCK_SPEED);
				}
				
			}
		}
		
		if (currentTime > 1.0f)
		{
			// The armed stepback always chains into the wave.
			SetState(SLASHER_WEAPON_WAVE_STATE, true);
		}
	}
	
	public void EndSlasherWeaponStepback()
	{
		StopNavMesh();
		StopSound(AudioName.SLASHER_STEPBACK);
	}
	
	#endregion
	
	#region * handle message
	
	public override bool HandleMessage(EConditionMessage message)
	{
		// The base class gets the message first; only messages it does not consume reach the
		// checks below.
		if (base.HandleMessage(message)) return true;
		
		if (message == EConditionMessage.ERageToIdle)
		{
			if(mHasWeapon) 
			{
				SetState(SLASHER_WEAPON_IDLE_STATE, true);
			}
			else 
			{
				// Returning to the unarmed idle restamps the off time, so the weapon search waits
				// MAX_WEAPON_OFF_TIME again after a rage.
				mStartWeaponOffTime = Time.time;
				SetState(Enemy.IDLE_STATE, true);
			}
			return true;
		}
		else if (message == EConditionMessage.EMakeDecisionInCoopLongIdle)
		// 장기 Idle 상태인 구군과 'idle' 상태의 슬라셔는 같아서 넘어간다.
		{
		}
		else if (message == EConditionMessage.ETryCoopRangeAttack)
		{
		}
		
		// The two coop messages above fall through to here and report the message as unhandled.
		return false;
	}
	
	// AnimationEvent 에서 전투 패턴을 임의화 하기 위해 강제로 상태 전이
	// MakeDecision 을 거치지 않으면 패턴이 굳어짐.
	public override void CoopCastSkill()
	{
		// Random.Range(1, 3) returns 1 or 2, selecting the state named CoopSkill1 or CoopSkill2.
		int skillIndex = Random.Range(1, 3);
		
		SetState("CoopSkill" + skillIndex);
	}
	
	public override void ChangeToHitState()
	{
		// While in any step of the weapon-fetch chain, a hit does not switch state, so the dash
		// and grab that depend on mTargetStick run to completion.
		if (mState == SLASHER_WEAPON_GET_STATE || mState == SLASHER_WEAPON_GET_DASH01_STATE
			|| mState == SLASHER_WEAPON_GET_DASH02_STATE || mState == SLASHER_WEAPON_GET_DASH03_STATE)
		{
		}
		else
		{
			base.ChangeToHitState();
		}
	}
	
	#endregion
}
