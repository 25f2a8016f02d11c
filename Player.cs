/*
 * A GameUnit for a match participant, holding health, item shield, weapons, skills, boss form and
 * per-match statistics. Behaviour runs through two state slots. SetState sends PlayerState objects
 * to mState and anything else to mBossState, ending the old state before starting the new one.
 * State objects are static, so every Player shares the same instances and checks such as
 * InPlayingState compare them by reference. Init must run after construction, and Loop is then
 * ticked each frame. Damage flows from OnHit to UnderAttack to UnderAttackSetHP, which calls
 * OnDead at zero HP; PVE and VS have separate respawn paths.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : GameUnit
{
	/// <summary>
	/// Static instances shared by all players, so per-player data lives on the Player and is passed
	/// in via Start and End.
	/// </summary>
	public static PlayerState IDLE_STATE = new IdleState();
	public static PlayerState ATTACK_STATE = new AttackState();
	public static PlayerState DEAD_STATE = new PlayerDeadState();
	public static PlayerState WAIT_REBIRTH_STATE = new PlayerWaitRebirthState();
	public static PlayerState WAIT_VS_REBIRTH_STATE = new PlayerWaitVSRebirthState();
	public static PlayerState WIN_STATE = new WinState();
	public static PlayerState LOSE_STATE = new PlayerLoseState();
	public static PlayerState FREEZE_STATE = new PlayerFreezeState();
	public static PlayerState VEHICLE_IDLE_STATE = new VehicleIdleState();
	public static PlayerState VEHICLE_ATTACK_STATE = new VehicleAttackState();
	public static PlayerState GET_ON_CARRIER_STATE = new PlayerGetOnCarrierState();
	public static PlayerState GET_OFF_CARRIER_STATE = new PlayerGetOffCarrierState();
	public static PlayerState VS_INIT_LOADOUT_STATE = new PlayerVSInitLoadoutState();
	public static PlayerState HURT_STATE = new GetHurtState();
	public static PlayerState KNOCKED_STATE = new PlayerKnockedState();
	public static PlayerState SWITCH_TO_BOSS_STATE = new SwitchToBossState();
	public static PlayerBossState BOSS_IDLE_STATE = new PlayerBossIdleState();
	public static PlayerBossState BOSS_JUMP_STATE = new PlayerBossJumpState();
	public static PlayerBossState BOSS_CHOOSE_SKILL_STATE = new PlayerBossChooseSkillState();
	public static PlayerBossState BOSS_DEAD_STATE = new PlayerBossDeadState();
	public static PlayerBossState SLASHER_WEAPON_BLADE_STATE = new PlayerSlasherWeaponBladeState();
	public static EPlayerVehicleState VEHICLE_NOT_EXIST = EPlayerVehicleState.NONE;

	/// <summary>
	/// Seconds the PVE rebirth timer runs; OnWaitVSRebirth sets its own length on the same timer.
	/// </summary>
	public const float REBIRTH_WAIT_TIME = 6.0f;
	public const int BASIC_MAX_HP = 1000;
	public const float BASIC_SPEED = 6.0f;
	public const float KNOCK_SPEED = 10.0f;
	public const float KNOCK_DECELERATION = 20.0f;
	/// <summary>
	/// Seconds without MakeCombo before Loop resets the combo. A combo at t=10 is cleared by a Loop
	/// at t=13.5, since 3.5 &gt; 3.
	/// </summary>
	public const int COMBO_INTERVAL = 3;

	public UserState userState;
	public InputController inputController;
	public PlayerSkill playerSkill = new PlayerSkill();
	public Weapon weapon;
	public List<Weapon> weaponList = new List<Weapon>();
	public Vehicle mVehicle;
	/// <summary>
	/// Anything other than NONE makes ChangeToIdleState pick the vehicle idle state.
	/// </summary>
	public EPlayerVehicleState mVehicleState = EPlayerVehicleState.NONE;
	public SwVoid mSwVoid;
	/// <summary>
	/// The second state slot; SetState fills it with any state that is not a PlayerState.
	/// </summary>
	public GameUnitState mBossState;
	public EnemyType mBossType;
	public int channelID;
	public byte seatID;
	public bool mHasLeavedGame;
	public bool mGetFireDamage;
	public bool mGetSlasherWaveHited;
	public bool isPowerful;
	public bool JustMakeAShoot;
	public bool StayInEnemiesArea;
	/// <summary>
	/// Cleared by the first OnHit that passes the filters, even if the shield absorbs all of the
	/// damage.
	/// </summary>
	public bool NeverGotHit = true;
	public bool IsFromDead;
	public bool PortalEndPlayed;
	public float LastHitTargetTime;
	public GameUnit LastHitTarget;
	public float JumpHorizontalSpeed;
	public Vector2 JumpTime;
	public BattleItemManager mBattleItemManager = new BattleItemManager();
	public BattlePickupManager mBattlePickupManager = new BattlePickupManager();
	public BossSkill CurrentBossSkill;
	public Slasher.Skill SlasherSkill;
	public DeadEye.Skill DeadEyeSkill;
	public FrostStone.Skill FrostStoneSkill;
	public Cerberlisk.Skill CerberliskSkill;
	public sDashAttack DashAttackParameter;

	protected PlayerState mState;
	protected GameObject mAnimationObject;
	protected GameObject mHeadObj;
	protected GameObject mBodyObj;
	protected GameObject mHandObj;
	protected GameObject mFootObj;
	protected GameObject mBagObj;
	protected GameObject mPlayerSign;
	protected NavMeshObstacle mNavMeshObstacle;
	protected Timer mRebirthTimer = new Timer(REBIRTH_WAIT_TIME);
	protected PlayerVSStatistics mVSStatistics;
	protected PlayerPVEStatistics mPVEStatistics = new PlayerPVEStatistics();
	protected bool mInvincible;
	protected bool mInBossWinState;
	/// <summary>
	/// Any int; DropAtSpawnPositionVS wraps it onto the respawn points.
	/// </summary>
	protected int mNextRebirthIndex;
	/// <summary>
	/// Absolute Time.time at which the VS rebirth wait ends.
	/// </summary>
	protected float mVSRebirthEndTime;
	protected int mCombo;
	protected int mMaxCombo;
	protected float mLastComboTime;
	protected int mAttackCount;
	protected float mHitEnemyCount;
	protected float mTotalMoveDistance;
	/// <summary>
	/// Previous frame's position, used by Loop to add up distance travelled.
	/// </summary>
	protected Vector3 mLastPosition;
	protected int mPickupCash;
	protected int mBonusCash;
	protected int mMonsterCash;
	protected int mBossCash;
	protected int mBossMithril;
	protected int mKillsByAllPlayers;
	/// <summary>
	/// Running total of damage taken by the item shield until ResetAbsorbDamage.
	/// </summary>
	protected int mAbsorbDamage;
	protected float mKnockSpeed;
	protected Vector3 mKnockDirection;
	protected int mChargeWeaponStoreChargeValue;
	/// <summary>
	/// Pickups per loot type; a type with no entry counts as 0.
	/// </summary>
	protected Dictionary<LootType, int> mPickNum = new Dictionary<LootType, int>();
	protected List<float> mDpsRecords = new List<float>();

	public int Kills { get; set; }
	public int KillsInArea { get; set; }
	public bool IsBoss { get; set; }
	public int BossIndex { get; set; }
	public int BossSkillScore { get; set; }
	public int IceSpikeDestroy { get; set; }
	public TeamName Team { get; set; }
	public float AngleV { get; set; }
	public int TargetAngleV { get; set; }
	public SocialPlayer SocialPlayer { get; set; }

	/// <summary>
	/// IsLocal is virtual, so a subclass override runs here before that subclass's constructor
	/// body. The base version returns false, and Init fills userState later if it is still null.
	/// </summary>
	public Player()
	{
		inputController = new InputController();
		if (IsLocal())
		{
			userState = GameApp.GetInstance().GetUserState();
		}
		mVSStatistics = new PlayerVSStatistics(this);
	}

	public PlayerState State
	{
		get
		{
			return mState;
		}
	}

	public InputController InputController
	{
		get
		{
			return inputController;
		}
	}

	public PlayerVSStatistics VSStatistics
	{
		get
		{
			return mVSStatistics;
		}
	}

	public PlayerPVEStatistics PVEStatistics
	{
		get
		{
			return mPVEStatistics;
		}
	}

	/// <summary>
	/// userState must be set before Name and InitWeapons read it. A missing prefab falls back to an
	/// empty GameObject, and a CharacterController and an Animation are added if absent.
	/// </summary>
	public virtual void Init()
	{
		if (userState == null)
		{
			userState = GameApp.GetInstance().GetUserState();
		}
		GameObject prefab = Resources.Load("Player/Player") as GameObject;
		GameObject obj = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject("Player");
		if (obj.GetComponent<CharacterController>() == null)
		{
			obj.AddComponent<CharacterController>();
		}
		if (obj.GetComponent<Animation>() == null)
		{
			obj.AddComponent<Animation>();
		}
		SetObject(obj);
		mAnimationObject = obj;
		Name = userState.GetOnlineNickname();
		// Max HP starts at 1000 and speed at 6, each recorded as the basic value as well.
		MaxHp = BasicMaxHp = BASIC_MAX_HP;
		Hp = MaxHp;
		Speed = BasicSpeed = BASIC_SPEED;
		InitWeapons();
		// Seeding this means the first Loop adds no jump in distance.
		mLastPosition = entityTransform.position;
		mInvincible = false;
		if (GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			CreatePlayerSign();
		}
		// The state starts last so that Start sees weapons and HP already set.
		SetState(IDLE_STATE);
	}

	/// <summary>
	/// Replaces weaponList with the user's battle weapons, skipping null entries during Init, then
	/// equips the first entry. A null first entry leaves the weapon unchanged, because ChangeWeapon
	/// ignores null.
	/// </summary>
	public void InitWeapons()
	{
		weaponList = userState.GetBattleWeapons();
		foreach (Weapon w in weaponList)
		{
			if (w != null)
			{
				w.Init(this);
			}
		}
		if (weaponList.Count > 0)
		{
			ChangeWeapon(weaponList[0]);
		}
	}

	public void InitSkills()
	{
		// Falls back to the global user state when this player has none.
		UserState state = userState != null ? userState : GameApp.GetInstance().GetUserState();
		playerSkill.init(state.GetCurrentCustomize(), state);
	}

	/// <summary>
	/// Does nothing until the GameObject exists. Each frame adds the straight-line step, so a move
	/// from (0,0,0) to (3,0,4) adds 5.
	/// </summary>
	public virtual void Loop(float deltaTime)
	{
		if (entityTransform == null)
		{
			return;
		}
		mTotalMoveDistance += (entityTransform.position - mLastPosition).magnitude;
		mLastPosition = entityTransform.position;
		LastAnimTime = CurrentAnimTime;
		// LastAnimTime keeps the previous frame's value. If the clip is missing, CurrentAnimTime
		// stays as it was.
		CurrentAnimTime = GetLegacyAnimationTime(CurrentAnimationName);
		if (mCombo > 0 && Time.time - mLastComboTime > COMBO_INTERVAL)
		{
			mCombo = 0;
		}
		if (mVehicle != null)
		{
			mVehicle.Loop();
		}
		if (mSwVoid != null)
		{
			mSwVoid.Loop(deltaTime);
		}
		playerSkill.Loop();
	}

	/// <summary>
	/// Passing null takes the else branch, since null is not a PlayerState, which ends and clears
	/// the boss state. Both slots write the same StateStartTime, so the one-second checks such as
	/// DoWin count from whichever slot changed last.
	/// </summary>
	public void SetState(GameUnitState state)
	{
		if (state is PlayerState)
		{
			if (mState != null)
			{
				mState.End(this);
			}
			mState = state as PlayerState;
			StateStartTime = Time.time;
			mState.Start(this);
		}
		else
		{
			if (mBossState != null)
			{
				mBossState.End(this);
			}
			mBossState = state;
			StateStartTime = Time.time;
			if (mBossState != null)
			{
				mBossState.Start(this);
			}
		}
	}

	public virtual void ChangeToIdleState()
	{
		if (mVehicleState != EPlayerVehicleState.NONE)
		{
			SetState(VEHICLE_IDLE_STATE);
		}
		else
		{
			SetState(IDLE_STATE);
		}
	}

	public bool IsInChooseBossSkillState()
	{
		return mBossState == BOSS_CHOOSE_SKILL_STATE;
	}

	/// <summary>
	/// Hurt, knocked, frozen and vehicle states still count as playing; only the states listed here
	/// and zero HP do not.
	/// </summary>
	public override bool InPlayingState()
	{
		return entityObject != null && Hp > 0 && mState != DEAD_STATE && mState != WAIT_REBIRTH_STATE && mState != WAIT_VS_REBIRTH_STATE
			&& mState != WIN_STATE && mState != LOSE_STATE && mState != VS_INIT_LOADOUT_STATE;
	}

	public virtual bool IsLocal()
	{
		return false;
	}

	public virtual bool IsRobot()
	{
		return false;
	}

	public bool IsInVehicleState()
	{
		return mVehicleState != EPlayerVehicleState.NONE;
	}

	public bool CanSpawnVehicle()
	{
		return mVehicle == null && InPlayingState();
	}

	public int GetChannelID()
	{
		return channelID;
	}

	public byte GetSeatID()
	{
		return seatID;
	}

	public string GetName()
	{
		return Name;
	}

	public UserState GetUserState()
	{
		return userState;
	}

	public PlayerSkill GetSkills()
	{
		return playerSkill;
	}

	public Weapon GetWeapon()
	{
		return weapon;
	}

	/// <summary>
	/// Returns an empty string when no weapon is equipped.
	/// </summary>
	public object GetWeaponAnimationSuffix()
	{
		return weapon != null ? weapon.GetAnimationSuffix() : string.Empty;
	}

	/// <summary>
	/// Null or the weapon already held does nothing. The old weapon goes off before the new one
	/// goes on, and an attacking player drops to idle.
	/// </summary>
	public void ChangeWeapon(Weapon newWeapon)
	{
		if (newWeapon == null || newWeapon == weapon)
		{
			return;
		}
		if (weapon != null)
		{
			weapon.GunOff();
		}
		weapon = newWeapon;
		weapon.GunOn();
		if (mState == ATTACK_STATE)
		{
			ChangeToIdleState();
		}
	}

	public virtual void ChangeWeaponInBag(int bagIndex)
	{
		Weapon newWeapon = userState.GetWeaponInBag(bagIndex);
		if (newWeapon != null)
		{
			ChangeWeapon(newWeapon);
		}
	}

	/// <summary>
	/// Restores each listed weapon's attack frequency to its initial value.
	/// </summary>
	public void ResetAllWeaponAttackFrenquency()
	{
		foreach (Weapon w in weaponList)
		{
			w.attackFrenquency = w.attackFrenquencyInit;
		}
	}

	public void SetChargeWeaponStoreChargeValue(int value)
	{
		mChargeWeaponStoreChargeValue = value;
	}

	/// <summary>
	/// Falls back to the unit's own object when no separate animation object is set.
	/// </summary>
	public GameObject GetAnimationObject()
	{
		return mAnimationObject != null ? mAnimationObject : entityObject;
	}

	public GameObject GetHeadObj()
	{
		return mHeadObj;
	}

	public GameObject GetBodyObj()
	{
		return mBodyObj;
	}

	public GameObject GetHandObj()
	{
		return mHandObj;
	}

	public GameObject GetFootObj()
	{
		return mFootObj;
	}

	public GameObject GetBagObj()
	{
		return mBagObj;
	}

	public void SetBagObj(GameObject bag)
	{
		mBagObj = bag;
	}

	public NavMeshObstacle GetNavMeshObstacle()
	{
		return mNavMeshObstacle;
	}

	public void SetNavMeshObstacle(NavMeshObstacle obstacle)
	{
		mNavMeshObstacle = obstacle;
	}

	/// <summary>
	/// Turns the player into a boss of the given type. BossIndex picks the row in the
	/// PlayerBossParameter tables, so FROST_STONE reads BossJumpTime[2]. Slasher sets no
	/// DashAttackParameter, so the previous value stays. A type outside the switch keeps the
	/// current BossIndex.
	/// </summary>
	public virtual void RefreshAvatar(EnemyType type)
	{
		IsBoss = true;
		mBossType = type;
		switch (type)
		{
		case EnemyType.SLASHER:
			BossIndex = 0;
			SlasherSkill = new Slasher.Skill();
			CurrentBossSkill = SlasherSkill;
			break;
		case EnemyType.DEAD_EYE:
			BossIndex = 1;
			DeadEyeSkill = new DeadEye.Skill();
			CurrentBossSkill = DeadEyeSkill;
			DashAttackParameter = DeadEyeParameter.DASH_ATTACK;
			break;
		case EnemyType.FROST_STONE:
			BossIndex = 2;
			FrostStoneSkill = new FrostStone.Skill();
			CurrentBossSkill = FrostStoneSkill;
			DashAttackParameter = FrostStoneParameter.DASH_ATTACK;
			break;
		case EnemyType.CERBERLISK:
			BossIndex = 3;
			CerberliskSkill = new Cerberlisk.Skill();
			CurrentBossSkill = CerberliskSkill;
			DashAttackParameter = CerberliskParameter.DASH_ATTACK;
			break;
		}
		JumpTime = PlayerBossParameter.BossJumpTime[BossIndex];
		JumpHorizontalSpeed = PlayerBossParameter.BossJumpHorizontalSpeed[BossIndex];
		Speed = PlayerBossParameter.BossMoveSpeed[BossIndex];
		SetState(BOSS_IDLE_STATE);
	}

	public void PlayAnimation(string name, WrapMode mode)
	{
		PlayAnimation(name, mode, 0.1f);
	}

	/// <summary>
	/// The name is recorded even when the clip is missing, so GetLegacyAnimationTime then returns
	/// the stored CurrentAnimTime. Wrap mode is set before the cross-fade so it applies to this
	/// play.
	/// </summary>
	public void PlayAnimation(string name, WrapMode mode, float blendTime)
	{
		Animation anim = GetAnimationObject() != null ? GetAnimationObject().animation : null;
		CurrentAnimationName = name;
		if (anim == null || anim[name] == null)
		{
			return;
		}
		anim[name].wrapMode = mode;
		anim.CrossFade(name, blendTime);
	}

	public void PlayAnimationAllLayers(string name, WrapMode mode)
	{
		PlayAnimation(name, mode, 0.1f);
	}

	public bool IsPlayingAnimation(string name)
	{
		Animation anim = GetAnimationObject() != null ? GetAnimationObject().animation : null;
		return anim != null && anim.IsPlaying(name);
	}

	/// <summary>
	/// Normalized time below 1 means the first pass is unfinished; a looping clip goes past 1 after
	/// one cycle.
	/// </summary>
	public bool IsPlayingAnimationNotFinished(string name)
	{
		return IsPlayingAnimation(name) && GetLegacyAnimationTime(name) < 1.0f;
	}

	/// <summary>
	/// Returns the last stored CurrentAnimTime when there is no animation, name or clip.
	/// </summary>
	public float GetLegacyAnimationTime(string name)
	{
		Animation anim = GetAnimationObject() != null ? GetAnimationObject().animation : null;
		if (anim == null || string.IsNullOrEmpty(name) || anim[name] == null)
		{
			return CurrentAnimTime;
		}
		return anim[name].normalizedTime;
	}

	public void StopAnimation()
	{
		Animation anim = GetAnimationObject() != null ? GetAnimationObject().animation : null;
		if (anim != null)
		{
			anim.Stop();
		}
	}

	public void StopWalkSound()
	{
		StopSound(AudioName.PLAYER_FOOTSTEP);
	}

	/// <summary>
	/// Null is never a teammate and the player itself always is. Outside team modes no other player
	/// is a teammate; in team modes Team values are compared.
	/// </summary>
	public bool IsSameTeam(Player player)
	{
		if (player == null)
		{
			return false;
		}
		if (player == this)
		{
			return true;
		}
		if (!GameApp.GetInstance().GetGameMode().IsTeamMode())
		{
			return false;
		}
		return Team == player.Team;
	}

	/// <summary>
	/// Outside VS every player counts as friendly.
	/// </summary>
	public bool IsFriendForce(Player owner)
	{
		if (!GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			return true;
		}
		return IsSameTeam(owner);
	}

	/// <summary>
	/// True when any started shield owned by this player or a teammate covers the player's
	/// position. Squared distances avoid a square root: radius 5 and distance 4 compare 16 &lt;=
	/// 25.
	/// </summary>
	public bool IsInAnyShields(DamageProperty dp)
	{
		foreach (ShieldScript shield in GameApp.GetInstance().GetGameWorld().GetCurrentShields())
		{
			if (shield != null && shield.shieldStarted && shield.ownedPlayer != null && IsSameTeam(shield.ownedPlayer)
				&& (shield.transform.position - GetPosition()).sqrMagnitude <= shield.shieldRadius * shield.shieldRadius)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsInvincible()
	{
		return mInvincible;
	}

	public void ToggleInvincible()
	{
		mInvincible = !mInvincible;
	}

	public void SetShield(int itemShield, int maxItemShield)
	{
		ItemShield = itemShield;
		MaxItemShield = maxItemShield;
	}

	/// <summary>
	/// A positive max replaces MaxItemShield. The cap is the larger of MaxItemShield and this
	/// grant, so one large grant is kept whole. Example: 10 shield, max 20, grant 50 gives min(60,
	/// 50) = 50.
	/// </summary>
	public void AddShield(int shield, float max)
	{
		if (max > 0)
		{
			MaxItemShield = (int)max;
		}
		ItemShield = Mathf.Min(ItemShield + shield, Mathf.Max(MaxItemShield, shield));
	}

	public int GetAbsorbDamage()
	{
		return mAbsorbDamage;
	}

	public void ResetAbsorbDamage()
	{
		mAbsorbDamage = 0;
	}

	/// <summary>
	/// Hits are ignored when not playing, when invincible, or when the attacker is a teammate,
	/// which includes the player itself.
	/// </summary>
	public override void OnHit(DamageProperty dp)
	{
		if (!InPlayingState() || mInvincible)
		{
			return;
		}
		if (dp.attackerGameUnit is Player && IsSameTeam(dp.attackerGameUnit as Player))
		{
			return;
		}
		NeverGotHit = false;
		UnderAttack(dp.damage);
	}

	/// <summary>
	/// The item shield absorbs first. With 30 shield and 50 damage, the shield drops to 0, 30 is
	/// added to mAbsorbDamage and HP loses 20.
	/// </summary>
	public virtual void UnderAttack(int damage)
	{
		if (!InPlayingState() || mInvincible)
		{
			return;
		}
		if (ItemShield > 0)
		{
			int absorbed = Mathf.Min(ItemShield, damage);
			ItemShield -= absorbed;
			mAbsorbDamage += absorbed;
			damage -= absorbed;
		}
		UnderAttackSetHP(Hp - damage);
	}

	/// <summary>
	/// HP is clamped to the range 0 to MaxHp, and reaching 0 triggers OnDead.
	/// </summary>
	public void UnderAttackSetHP(int hp)
	{
		Hp = Mathf.Clamp(hp, 0, MaxHp);
		if (Hp <= 0)
		{
			OnDead();
		}
	}

	/// <summary>
	/// Counts a VS death, holds the last frame of the death clip and enters DEAD_STATE, which takes
	/// the player out of InPlayingState.
	/// </summary>
	public virtual void OnDead()
	{
		Hp = 0;
		mVSStatistics.Death++;
		StopWalkSound();
		PlayAnimationAllLayers(AnimationString.Dead01, WrapMode.ClampForever);
		SetState(DEAD_STATE);
	}

	/// <summary>
	/// Done after one second in the state or when the animation finishes, whichever comes first.
	/// </summary>
	public bool DeadAnimationCompleted()
	{
		return Time.time - StateStartTime >= 1.0f || IsAnimationFinish();
	}

	/// <summary>
	/// Dead players are not healed. The fraction is truncated, so 12.7 heals 12, and the total is
	/// capped at MaxHp.
	/// </summary>
	public void RecoverHP(float healValue)
	{
		if (Hp <= 0)
		{
			return;
		}
		Hp = Mathf.Min(MaxHp, Hp + (int)healValue);
	}

	/// <summary>
	/// Reductions never take MaxHp below 1, and HP is pulled down to fit. From MaxHp 1000 and Hp
	/// 900, a reduction of 300 gives 700 for both. Adding raises only the cap.
	/// </summary>
	public void RecalculateMaxHp(bool isAdding, float value)
	{
		int delta = (int)value;
		MaxHp = isAdding ? MaxHp + delta : Mathf.Max(1, MaxHp - delta);
		Hp = Mathf.Min(Hp, MaxHp);
	}

	public void RecoveryWhenMakeKills()
	{
		float recover = playerSkill.GetSkill(SkillsType.HP_RECOVERY_WHEN_MAKE_KILL);
		if (recover > 0)
		{
			RecoverHP(recover);
		}
	}

	/// <summary>
	/// Ignored in a vehicle or when not playing. The push direction is opposite to where the player
	/// faces.
	/// </summary>
	public void OnKnocked(float knockSpeed)
	{
		if (InPlayingState() && !IsInVehicleState())
		{
			mKnockSpeed = knockSpeed;
			mKnockDirection = -entityTransform.forward;
			SetState(KNOCKED_STATE);
		}
	}

	/// <summary>
	/// The speed drops by 20 per second, so a knock of 10 ends after about 0.5 s and the player
	/// returns to idle.
	/// </summary>
	public void GetKnocked()
	{
		if (cc != null)
		{
			SimpleMoveWithGravity(mKnockDirection * mKnockSpeed);
		}
		mKnockSpeed -= KNOCK_DECELERATION * Time.deltaTime;
		if (mKnockSpeed <= 0)
		{
			ChangeToIdleState();
		}
	}

	public Timer GetRebirthTimer()
	{
		return mRebirthTimer;
	}

	/// <summary>
	/// In VS mode this returns false without starting the timer; otherwise it starts the 6 second
	/// timer.
	/// </summary>
	public bool StartWaitRebirth()
	{
		if (GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			return false;
		}
		mRebirthTimer.Do();
		return true;
	}

	public void SetNextRebirthIndex(int index)
	{
		mNextRebirthIndex = index;
	}

	public void ReSpawnPVE()
	{
		IsFromDead = true;
		Hp = MaxHp;
		entityObject.SetActive(true);
		ChangeToIdleState();
	}

	/// <summary>
	/// The index is set first so that DropAtSpawnPositionVS uses it.
	/// </summary>
	public void ReSpawnAtPointVS(int index)
	{
		SetNextRebirthIndex(index);
		DropAtSpawnPositionVS();
		Hp = MaxHp;
		entityObject.SetActive(true);
		ChangeToIdleState();
	}

	/// <summary>
	/// The absolute value is taken modulo the point count, so index -7 with 3 points picks point 1.
	/// With no points the position is unchanged.
	/// </summary>
	public void DropAtSpawnPositionVS()
	{
		GameObject[] points = GameObject.FindGameObjectsWithTag(TagName.RESPAWN);
		if (points.Length > 0)
		{
			SetPosition(points[Mathf.Abs(mNextRebirthIndex) % points.Length].transform.position);
		}
	}

	/// <summary>
	/// Rounds up, so 2.1 s left shows 3, and it never goes below 0.
	/// </summary>
	public int GetVSRebirthRemainingTime()
	{
		return Mathf.Max(0, Mathf.CeilToInt(mVSRebirthEndTime - Time.time));
	}

	public void OnWaitVSRebirth(int maxWaitTime)
	{
		mVSRebirthEndTime = Time.time + maxWaitTime;
		mRebirthTimer.SetTimer(maxWaitTime, false);
		mRebirthTimer.Do();
		SetState(WAIT_VS_REBIRTH_STATE);
	}

	public void OnMissionFail()
	{
		OnLose();
	}

	public void OnLose()
	{
		StopWalkSound();
		SetState(LOSE_STATE);
	}

	public void OnWin()
	{
		StopWalkSound();
		SetState(WIN_STATE);
	}

	/// <summary>
	/// True only once the win state has lasted one second.
	/// </summary>
	public bool DoWin()
	{
		return mState == WIN_STATE && Time.time - StateStartTime >= 1.0f;
	}

	public bool DoVSLose()
	{
		return mState == LOSE_STATE && Time.time - StateStartTime >= 1.0f;
	}

	/// <summary>
	/// Checks only time since the last state change, not which state is active.
	/// </summary>
	public bool DoSwitchToBoss()
	{
		return Time.time - StateStartTime >= 1.0f;
	}

	public void OnSwitchToBoss()
	{
		SetState(SWITCH_TO_BOSS_STATE);
	}

	public void SetInBossWinState(bool inWin)
	{
		mInBossWinState = inWin;
	}

	/// <summary>
	/// Counts the attack and sets JustMakeAShoot even when no weapon is equipped.
	/// </summary>
	public void Attack()
	{
		mAttackCount++;
		JustMakeAShoot = true;
		if (weapon != null)
		{
			weapon.Attack(Time.deltaTime);
		}
	}

	public bool isAttacking()
	{
		return mState == ATTACK_STATE;
	}

	public int GetAttackCount()
	{
		return mAttackCount;
	}

	public void HitEnemy()
	{
		mHitEnemyCount++;
		LastHitTargetTime = Time.time;
	}

	public float GetHitEnemyCount()
	{
		return mHitEnemyCount;
	}

	public void HitTargetShowCrossHit(bool critical)
	{
		LastHitTargetTime = Time.time;
	}

	/// <summary>
	/// mMaxCombo keeps the highest combo reached this match, even after Loop resets mCombo.
	/// </summary>
	public void MakeCombo()
	{
		mCombo++;
		mLastComboTime = Time.time;
		mMaxCombo = Mathf.Max(mMaxCombo, mCombo);
	}

	public int GetCombo()
	{
		return mCombo;
	}

	public int GetMaxCombo()
	{
		return mMaxCombo;
	}

	public float GetCurrentDps()
	{
		return weapon != null ? weapon.Dps : 0;
	}

	public float GetTotalMoveDistance()
	{
		return mTotalMoveDistance;
	}

	public int GetPickupCash()
	{
		return mPickupCash;
	}

	public int GetBonusCash()
	{
		return mBonusCash;
	}

	public int GetMonsterCash()
	{
		return mMonsterCash;
	}

	public int GetBossCash()
	{
		return mBossCash;
	}

	public int GetBossMithril()
	{
		return mBossMithril;
	}

	public void AddBossCash(int cash)
	{
		mBossCash += cash;
	}

	public void AddBounsCash(int cash)
	{
		mBonusCash += cash;
	}

	public void AddMonsterCash(int cash)
	{
		mMonsterCash += cash;
	}

	public void AddKillsByAllPlayers(int kills)
	{
		mKillsByAllPlayers += kills;
	}

	public int GetPickNum(LootType type)
	{
		return mPickNum.ContainsKey(type) ? mPickNum[type] : 0;
	}

	/// <summary>
	/// The pickup is counted before the type-specific effect. Money adds param1 truncated to an
	/// int.
	/// </summary>
	public virtual void OnPickUp(LootType lootType, float param1, float param2)
	{
		mPickNum[lootType] = GetPickNum(lootType) + 1;
		mBattlePickupManager.OnPickUp(lootType);
		if (lootType == LootType.MONEY)
		{
			mPickupCash += (int)param1;
		}
		else if (lootType == LootType.PICKUP)
		{
			// Heals a share of max HP, so 1000 * 0.25 heals 250.
			RecoverHP(MaxHp * param2);
		}
	}

	public void OnPickUpBySwVoid(ItemScript targetItem)
	{
		OnPickUp(targetItem.itemType, targetItem.param1, targetItem.param2);
	}

	/// <summary>
	/// A copy (isCopy) skips the count check and does not use up a stock item. An HP restore item
	/// heals MaxHp times its equip count.
	/// </summary>
	public void UseItem(int itemID, bool isCopy)
	{
		Item item = userState.GetItemById((short)itemID);
		if (item == null)
		{
			return;
		}
		if (!isCopy)
		{
			if (item.GetCount() <= 0)
			{
				return;
			}
			item.AddCount(-1);
		}
		mBattleItemManager.OnUseItem(itemID);
		if (item.IsHpRestore())
		{
			RecoverHP(MaxHp * item.GetEquipCount());
		}
	}

	public void ReuseItem(short itemID)
	{
		UseItem(itemID, true);
	}

	public void EnableKillStreak(int killStreakId)
	{
		playerSkill.EnableKillStreak(killStreakId);
	}

	public void TriggerSkillFromOtherPlayer(int skillId)
	{
		playerSkill.TriggerSkillFromOtherPlayer(skillId);
	}

	public void TrySendPlayerSkillCheck(bool isOnCheck, byte triggerType, int skillId)
	{
		playerSkill.TrySendPlayerSkillCheck(isOnCheck, triggerType, skillId);
	}

	public void InitSkillButton(List<StateSkill> skillList, int count)
	{
		playerSkill.InitSkillButton(skillList, count);
	}

	public void CreateDeadBlood()
	{
	}

	/// <summary>
	/// Creates the sign once as a child at the player's origin and keeps it hidden until
	/// ShowPlayerSignObject.
	/// </summary>
	public void CreatePlayerSign()
	{
		if (mPlayerSign == null)
		{
			mPlayerSign = new GameObject("PlayerSign");
			mPlayerSign.transform.parent = entityTransform;
			mPlayerSign.transform.localPosition = Vector3.zero;
		}
		mPlayerSign.SetActive(false);
	}

	public void ShowPlayerSignObject()
	{
		if (mPlayerSign != null)
		{
			mPlayerSign.SetActive(true);
		}
	}

	public void HidePlayerSignObject()
	{
		if (mPlayerSign != null)
		{
			mPlayerSign.SetActive(false);
		}
	}

	public void PlayerInvisible()
	{
		entityObject.SetActive(false);
	}

	public void PlayerAppear()
	{
		entityObject.SetActive(true);
	}

	public void ShowDefent()
	{
	}

	public bool GetIsRegisted()
	{
		return userState != null && userState.GetOnlineRegisted();
	}

	/// <summary>
	/// Returns 0 when there is no user state.
	/// </summary>
	public int GetAccountID()
	{
		return userState != null ? userState.GetOnlineUserId() : 0;
	}

	/// <summary>
	/// Returns NONE when no weapon is equipped.
	/// </summary>
	protected virtual EAimType GetAimType()
	{
		return weapon != null ? weapon.GetIdleAimType() : EAimType.NONE;
	}
}
