/*
 * Base logic for every enemy unit. Init binds it to the game world and local player, then
 * LoadConfig reads per-type stats from the enemy table and scales them by elite status, difficulty
 * level and co-op player count. Shared static EnemyState objects drive behaviour by calling the
 * Start, Do and End hooks here, and DoLogic is the per-frame driver. On the master player the
 * enemy picks targets and transitions and sends requests; other clients follow through
 * UpdatePosition and OnHitResponse. Damage enters through HitEnemy, which applies it locally in
 * single-player or sends it to the server in multiplayer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class Enemy : GameUnit
{
    /// <summary>
    /// Order matters: LoadConfig casts each member to int and uses it as the column index in the
    /// ENEMY_OVERALL sheet, so ID is column 0, HP column 1 and so on; inserting a member shifts
    /// every later column.
    /// </summary>
    public enum EParamName
    {
        ID,
        HP,
        SPEED,
        CAN_ACCELERATE,
        EXP,
        MONEY,
        PICKUPRATE,
        PICKUPLOWER,
        PICUPUPPER,
        ATTACK1,
        ATTACK2,
        ATTACK3,
        ATTACK_FREQUENCY,
        ELITE_HP_SCALE,
        ELITE_SPEED_ADD,
        ELITE_ATTACK_SCALE,
        ELITE_MONEY_SCALE,

        Icon,
        Name,
        DamageType,
    }

    public Enemy()
        :base()
    {
        GameUnitType = EGameUnitType.ENEMY;
    }

    /// <summary>
    /// Paces run-speed and clip-speed increases in DoLogic; Init gives it a 10-second interval, and
    /// the grave and door idle starts call Do on it when the enemy emerges.
    /// </summary>
    protected Timer mAccelerateTimer = new Timer();

    protected EnemyType mEnemyType;
    protected GameWorld mGameWorld;
    protected Vector3 dir;
    /// <summary>
    /// Read by CouldMakeNextAttack and AttackAnimationEnds; starting at -100 lets the first
    /// attack-frequency check pass at once. It is a separate field from mLastAttackTime, which
    /// SetAttackTimeNow and GetAttackTimeDuration use.
    /// </summary>
    protected float lastAttackTime = -100f;
    protected Timer deadRemoveBodyTimer;
    protected Player targetPlayer;

    protected int hp;
    protected int maxHp;
    protected float mRunSpeed;
    protected bool mCanAccelerate;
    protected float mAcceleration;
    protected float mMaxSpeed;
    protected float mMaxAnimationSpeed;
    protected EnemyState mState;
    protected DamageProperty mLastDamageProperty;

    protected float attackRange;
    public float attackFrequency;
    public int attackDamage;
    protected int rushDamage;
    protected int shotDamage;
    protected int touchDamage;
    protected float bombRange;
    protected int score;
    protected int lootCash;
    protected float lootCashScale = 1.0f;
    protected float pickupRate;
    protected int pickupLower;
    protected int pickupUpper;
    protected int exp;

    /// <summary>
    /// Per-slot attack damage after difficulty and co-op scaling, filled by LoadConfig for non-boss
    /// enemies only; slot 0 is copied to attackDamage.
    /// </summary>
    protected int[] mAttackDamages = new int[3];

    protected float idleStartTime;

    protected string runAnimationName = AnimationString.ENEMY_RUN;

    protected GameObject targetObj;

    protected bool criticalAttacked = false;
    protected bool attacked = false;
    protected float onhitRate = 100;
    protected int lastTargetCode = -1;
    protected Timer catchPlayerTargetChangeTimer = new Timer();

    protected Quaternion deadRotation;
    protected Vector3 deadPosition;

    protected Vector3[] path;

    protected BloodColor bloodColor;

    protected Vector3 smoothPos = Vector3.zero;
    protected float lastReachPointTime;

    /// <summary>
    /// Last floor height found by GetGround or GetGroundHeight, falling back to Global.FLOORHEIGHT
    /// when the downward ray misses; grave rising, corpse decals and loot placement read it, so
    /// GetGround must run before them.
    /// </summary>
    protected float mFloorHeight = Global.FLOORHEIGHT;

    //______________________________________
    // For Boss Skills

    protected PlayerDamageType mPlayerDamageType;

    public Ray mRay;
    public RaycastHit mRaycastHit;

    protected Timer recordTimer = new Timer();

    public float lastStateTime;

    /// <summary>
    /// State objects are static and shared by every enemy instance; each call receives the enemy,
    /// so SetState and the checks here compare and swap these references rather than creating
    /// states.
    /// </summary>
    public static EnemyState GRAVEBORN_STATE = new GraveBornState();
    public static EnemyState IDLE_STATE = new EnemyIdleState();
    public static EnemyState CATCHING_STATE = new CatchingState();
    public static EnemyState GOTHIT_STATE = new GotHitState();
    public static EnemyState ATTACK_STATE = new EnemyAttackState();
    public static EnemyState DEAD_STATE = new DeadState();
    public static EnemyState FADE_OUT_STATE = new EnemyFadeOut();
    public static EnemyState BLACK_HOLE_STATE = new BlackHoleState();
    public static EnemyState STUN_STATE = new StunState();
    public static EnemyState ROUTE_STATE = new RouteState();
    public static EnemyState CONDITON_CATCH_STATE = new ConditionCatchState();
    public static EnemyState CONDITON_IDLE_STATE = new ConditionIdleState();

    /// <summary>
    /// Switches between the two state systems: when true, SetState also moves the condition state
    /// through mStateSwitchDic and DoLogic updates mConditionState instead of mState.
    /// </summary>
    public bool IsNewState = false;

    public ConditionState mConditionState = null;
    public ConditionState mLastConditionState = null;
    /// <summary>
    /// Maps each EnemyState object to its condition state; SetState and GetID index it directly
    /// under the new system, so every state an enemy enters needs an entry, or the dictionary
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public Dictionary<GameUnitState, ConditionState> mStateSwitchDic = new Dictionary<GameUnitState, ConditionState>();
    /// <summary>
    /// Condition states keyed by tag, read by SetState(string) and IsStateMatch.
    /// </summary>
    public Dictionary<string, ConditionState> mStateTag = new Dictionary<string, ConditionState>();
    public List<ConditionState> mAllConditionState = new List<ConditionState>();

    public CreatureMeleeAttackSkill MeleeAttackSkill = null;

    protected Timer mShoutAudioTimer;
    /// <summary>
    /// Shout cooldown timers shared per EnemyType across all instances, so enemies of one type
    /// share one cooldown; SetShoutTimer creates the entry on first use.
    /// </summary>
    protected static Dictionary<EnemyType, Timer> sShoutAudioTimer = new Dictionary<EnemyType, Timer>();
    protected string shoutAudioName;
    protected MonsterConfig monsterConfig;
    protected bool seePlayer = false;

    protected Quaternion enemyRotation = Quaternion.identity;

    /* Idle */
    protected float lastMoveTime;
    protected Vector3 lastPos;
    protected float wayPointSqrDistance;

    public GameObject bipObject;

    protected bool mIsSlowDown;
    protected Timer mSlowDownTimer = new Timer();

    public MissionEnemyRouteScript currentRouteScript;
    protected BossParameter mBossParameter;
    /// <summary>
    /// Set from PlayerKillAmountOfEnemy when a kill is credited to this client's player; OnLoot
    /// reads it to widen the scatter radius of dropped money.
    /// </summary>
    protected bool isPresentLooted;
    /// <summary>
    /// Pooled particle objects attached to feet and hands by BindFootParticles, shown while
    /// catching and returned to the pool by Destroy.
    /// </summary>
    private List<GameObject> mFootParticles = new List<GameObject>();

    /// <summary>
    /// Network identifier carried by every state, target-change and hit request this enemy sends.
    /// </summary>
    public short EnemyID { get; set; }
    /// <summary>
    /// Co-op player count LoadConfig uses to scale non-boss damage, health and money; bosses use
    /// the game world's PlayerCountForBoss instead.
    /// </summary>
    public int PlayerCount { get; set; }
    public int DifficultLevel { get; set; }
    public bool IsElite { get; set; }
    public override int Hp
    {
        get { return hp; }
        set { hp = value; }
    }
    public override int MaxHp
    {
        get { return maxHp; }
        set { maxHp = value; }
    }

    /// <summary>
    /// True only outside the grave-born, dead and fade-out states and while the object exists and
    /// is active; damage, shouts and network position updates all check it.
    /// </summary>
    public override bool InPlayingState()
    {
        bool active = true;
        return (mState != GRAVEBORN_STATE &&
            mState != DEAD_STATE &&
            mState != FADE_OUT_STATE &&
            entityObject != null &&
            entityObject.activeSelf == active);
    }

    protected Timer lastBloodEffectTimer = new Timer();

    public Timer GetLastBloodEffectTimer()
    {
        return lastBloodEffectTimer;
    }

    protected Timer mLastBloodEffectTimer = new Timer();
    public Timer mDeadTimer = new Timer();
    protected Timer mDeadRemoveBodyTimer = new Timer();
    protected Timer mOnHitTimer = new Timer();
    protected Timer mLookAtTimer = new Timer();

    protected Timer mRunAudioTimer = new Timer();
    protected Timer mWalkAudioTimer = new Timer();

    protected float mLastIdleTime;
    protected float mLastUpdatePosTime;
    protected float mLastAttackTime;
    protected float mLastCatchingTime;
    protected float mLastGotHitTime;

    protected Player mLocalPlayer;
    protected int mTargetUserId;
    protected Timer mFindTargetTimer = new Timer();
    protected Timer mHitTargetTimer = new Timer();

    protected Vector3 mTargetToLookAt;

    protected float mUpdatePosInterval;
    /// <summary>
    /// Per-frame turn step in radians, set by LookAtPoint and consumed by the RotateTowards call in
    /// DoLogic.
    /// </summary>
    protected float mMaxTurnRadian;
    protected float mTurnSpeed;

    protected bool mHasMission = false;

    public string RunAnimationName
    {
        get
        {
            return runAnimationName;
        }
    }

    protected Material mMaterial;

    public float AttackRange
    {
        get
        {
            return attackRange;
        }
    }

    public float AttackRangeSqr
    {
        get
        {
            return attackRange * attackRange;
        }
    }

    protected float mMaxIdleTime;
    protected float mMaxCatchingTime;

    protected float alpha = 1f;
    protected bool mIsShoot;

    public EnemyType EnemyType
    {
        get
        {
            return mEnemyType;
        }
        set
        {
            mEnemyType = value;
        }
    }

    /// <summary>
    /// Network smoothing on non-master clients: UpdatePosition stores the offset to the reported
    /// position and resets the counter, and DoLogic moves one thirtieth of it per frame until the
    /// counter reaches mMaxDeltaCount.
    /// </summary>
    protected Vector3 mDeltaPosition;
    protected int mCurrentDeltaCount;
    protected int mMaxDeltaCount = 30;
    /// <summary>
    /// When false, DoLogic stops applying the smoothing offset; see SetRemoteEnemyMove.
    /// </summary>
    private bool mRemoteEnemyMove = true;
    /// <summary>
    /// Set through SetInvincible; while true HitEnemy returns at once, so no damage, blood or
    /// attacker skill hooks run.
    /// </summary>
    private bool mIsInvincible = false;

    public float WayPointSqrDistance
    {
        get
        {
            return wayPointSqrDistance;
        }
    }

    public virtual bool IsDead
    {
        get
        {
            return mState == DEAD_STATE;
        }
    }

    /// <summary>
    /// The Get...Duration and Set...Now pairs time the states: Set stores Time.time and Get returns
    /// seconds since that stamp; the idle and catching deciders compare these against thresholds
    /// such as attackFrequency and mUpdatePosInterval.
    /// </summary>
    public float GetIdleTimeDuration()
    {
        return Time.time - mLastIdleTime;
    }

    public void SetIdleTimeNow()
    {
        mLastIdleTime = Time.time;
    }

    public float GetCatchingTimeDuration()
    {
        return Time.time - mLastCatchingTime;
    }

    public void SetCatchingTimeNow()
    {
        mLastCatchingTime = Time.time;
    }

    public float GetUpdatePosTimeDuration()
    {
        return Time.time - mLastUpdatePosTime;
    }

    public void SetUpdatePosTimeNow()
    {
        mLastUpdatePosTime = Time.time;
    }

    public float GetAttackTimeDuration()
    {
        return Time.time - mLastAttackTime;
    }

    public void SetAttackTimeNow()
    {
        mLastAttackTime = Time.time;
    }

    /// <summary>
    /// Uses lastAttackTime, not mLastAttackTime; true once attackFrequency seconds have passed,
    /// e.g. frequency 1.5 with the last attack at 10.0 allows one from 11.5.
    /// </summary>
    public bool CouldMakeNextAttack()
    {
        if (Time.time - lastAttackTime >= attackFrequency)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares squared values to avoid a square root; SqrDistanceFromPlayer already subtracts the
    /// target's collider radius, so range 2.5 means 2.5 units from the target's surface.
    /// </summary>
    public virtual bool CouldEnterAttackState()
    {
        if (SqrDistanceFromPlayer < AttackRange * AttackRange)
        {
            return true;
        }
        return false;
    }

    public virtual void PlayAnimation(string name)
    {
        animation.CrossFade(name, 0.1f);
        CurrentAnimationName = name;
    }

    /// <summary>
    /// With ClampForever the method returns early if the clip is already playing, so state Do
    /// methods can call it every frame without restarting it; other wrap modes cross-fade again on
    /// each call.
    /// </summary>
    public virtual void PlayAnimation(string name, WrapMode mode)
    {
        if (animation.IsPlaying(name) && mode == WrapMode.ClampForever)
        {
            return;
        }
        animation[name].wrapMode = mode;
        animation.CrossFade(name, 0.1f);
        CurrentAnimationName = name;
    }

    public virtual void PlayAnimation(string name, WrapMode mode, float speed)
    {
        if (animation.IsPlaying(name) && mode == WrapMode.ClampForever)
        {
            return;
        }
        animation[name].wrapMode = mode;
        animation[name].speed = speed;
        animation.CrossFade(name, 0.1f);
        CurrentAnimationName = name;
    }

    public void StopAnimation()
    {
        animation.Stop();
    }

    /* For Online Game */
    public virtual bool IsBoss()
    {
        return false;
    }

    public PlayerDamageType GetPlayerDamageType()
    {
        return mPlayerDamageType;
    }

    public int GetLootCash()
    {
        return lootCash;
    }

    /// <summary>
    /// Non-master clients only: records the offset from the current to the reported position for
    /// DoLogic to spread over mMaxDeltaCount frames; the master owns enemy movement and ignores
    /// these.
    /// </summary>
    public virtual void UpdatePosition(Vector3 position)
    {
        if (Lobby.GetInstance().IsMasterPlayer)
            return;

        if (InPlayingState() == false)
            return;

        if (entityTransform == null)
            return;

        mDeltaPosition = position - entityTransform.position;
        mCurrentDeltaCount = 0;
    }

    /* General API */
    public virtual void LoadConfig()
    {
        // Every stat is read from ENEMY_OVERALL with the EnemyType value as row and an EParamName
        // as column into a fresh MonsterConfig.
        GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.ENEMY_OVERALL);
        monsterConfig = new MonsterConfig();
        monsterConfig.hp = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.HP);
        monsterConfig.walkSpeed = gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.SPEED);
        monsterConfig.canAccelerate = gameDataTable.GetBoolean((int)(EnemyType), (int)EParamName.CAN_ACCELERATE);
        monsterConfig.exp = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.EXP);
        monsterConfig.lootCash = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.MONEY);
        monsterConfig.pickupRate = gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.PICKUPRATE);
        monsterConfig.pickupLower = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.PICKUPLOWER);
        monsterConfig.pickupUpper = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.PICUPUPPER);
        monsterConfig.AttackDamages[0] = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.ATTACK1);
        monsterConfig.AttackDamages[1] = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.ATTACK2);
        monsterConfig.AttackDamages[2] = gameDataTable.GetInt((int)(EnemyType), (int)EParamName.ATTACK3);
        monsterConfig.AttackFrequency = gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.ATTACK_FREQUENCY);

        // Elite scaling comes before difficulty: HP, money and each attack slot are multiplied by
        // their sheet scales and walk speed gains a flat bonus. The run clip speeds up by bonus
        // divided by base walk speed, e.g. bonus 1 on walk speed 4 adds 0.25.
        if (IsElite)
        {
            animation[AnimationString.ENEMY_RUN].speed += gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.ELITE_SPEED_ADD) / monsterConfig.walkSpeed;
            monsterConfig.hp = (int)(monsterConfig.hp * gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.ELITE_HP_SCALE));
            monsterConfig.walkSpeed += gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.ELITE_SPEED_ADD);
            monsterConfig.lootCash = (int)(monsterConfig.lootCash * gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.ELITE_MONEY_SCALE));
            for (int i = 0; i < monsterConfig.AttackDamages.Length; i++)
            {
                monsterConfig.AttackDamages[i] = (int)(monsterConfig.AttackDamages[i] * gameDataTable.GetFloat((int)(EnemyType), (int)EParamName.ELITE_ATTACK_SCALE));
            }
            // Kept so GetLoot and OnLoot apply the same elite money scale to dropped cash.
            lootCashScale = gameDataTable.GetFloat((int)EnemyType, (int)EParamName.ELITE_MONEY_SCALE);
        }

        float rate = 1.0f;
        float difficultyScale = 1.0f;
        // Non-boss damage difficulty: below level 22 the scale multiplies one rate per level, 1.10
        // plus 0.01 per level capped at 1.25; level 3 gives 1.10 × 1.11 × 1.12 ≈ 1.368, level 0
        // keeps 1. From level 22 it becomes a flat DifficultLevel × 2, e.g. 44 at level 22.
        if (!IsBoss())
        {
            difficultyScale = 1.0f;
            rate = 1.0f;
            if (DifficultLevel >= 22)
            {
                difficultyScale = DifficultLevel * 2;
            }
            else
            {
                for (int level = 0; level < DifficultLevel; level++)
                {
                    rate = 1.10f + 0.01f * level;
                    if (rate > 1.25f)
                    {
                        rate = 1.25f;
                    }
                    difficultyScale *= rate;
                }
            }

            // Each slot is config damage × difficulty scale, then ×1.2 with two co-op players or
            // ×1.5 with three, truncated to int; e.g. 50 at scale 1.368 with two players gives
            // 82.08, stored as 82.
            for (int i = 0; i < mAttackDamages.Length; i++)
            {
                float enemyAttackScale = monsterConfig.AttackDamages[i] * difficultyScale;
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                {
                    if (PlayerCount == 2)
                    {
                        enemyAttackScale *= 1.2f;
                    }
                    else if (PlayerCount == 3)
                    {
                        enemyAttackScale *= 1.5f;
                    }
                }
                mAttackDamages[i] = (int)enemyAttackScale;
            }

            attackDamage = mAttackDamages[0];
            // Acceleration comes from the spawn script when one exists; otherwise mAcceleration
            // keeps its previous value.
            if (EnemySpawnScript.Instance != null)
            {
                mAcceleration = EnemySpawnScript.Instance.SpawnParameters.EnemyAcceleration;
            }

            // The sheet's damage type text must name a PlayerDamageType member, since Enum.Parse
            // throws ArgumentException otherwise; SPECIAL_SLASHER skips the lookup.
            if (EnemyType != EnemyType.SPECIAL_SLASHER)
            {
                string damageType = gameDataTable.GetString((int)(EnemyType), (int)EParamName.DamageType);
                mPlayerDamageType = (PlayerDamageType)Enum.Parse(typeof(PlayerDamageType), damageType);
            }
        }
        else
        {
            // Bosses skip the block above, so their mAttackDamages, attackDamage, mAcceleration
            // and mPlayerDamageType are not set here. Heroic mode multiplies boss HP by
            // BOSS_HARD_MODE_HP_SCALE.
            if (GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.HEROIC)
            {
                monsterConfig.hp = (int)(monsterConfig.hp * BossParameter.BOSS_HARD_MODE_HP_SCALE);
            }
            // cash info : key: monster type, heroic mode(0 or 1)
            int mode = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.HEROIC ? 1 : 0;
            // Boss cash comes from the first ONLINE_BOSS_BONUS row whose column 1 equals EnemyType
            // minus 9, column 2 is -1 and column 3 is the heroic flag; column 9 holds the cash. An
            // EnemyType of value 10 matches index 1. Without a match the ENEMY_OVERALL money
            // stays.
            int monsterIndex = (int)mEnemyType - 9;
            GameDataTable sheetTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.ONLINE_BOSS_BONUS);
            for (int row = 0; row < sheetTable.Count; row++)
            {
                if (sheetTable.GetInt(row, 1) == monsterIndex && sheetTable.GetInt(row, 2) == -1 && sheetTable.GetInt(row, 3) == mode)
                {
                    monsterConfig.lootCash = sheetTable.GetInt(row, 9);
                    break;
                }
            }
        }

        // Copies the finished config into the live fields; hp, lootCash and exp are scaled again
        // below.
        hp = monsterConfig.hp;
        lootCash = monsterConfig.lootCash;
        pickupRate = monsterConfig.pickupRate;
        pickupLower = monsterConfig.pickupLower;
        pickupUpper = monsterConfig.pickupUpper;
        exp = monsterConfig.exp;

        mRunSpeed = monsterConfig.walkSpeed;
        mCanAccelerate = monsterConfig.canAccelerate;
        attackFrequency = monsterConfig.AttackFrequency;

        float enemyHp = hp;
        float moneyTemp = lootCash;
        float expTemp = exp;

        rate = 1.0f;
        // Health difficulty mirrors damage with a falling rate: 1.25 minus 0.01 per level, floored
        // at 1.10; level 3 gives 1.25 × 1.24 × 1.23 ≈ 1.907. From level 22 the scale is
        // DifficultLevel itself. Bosses keep 1.
        float healthScale = 1.0f;
        if (!IsBoss())
        {
            if (DifficultLevel >= 22)
            {
                healthScale = DifficultLevel;
            }
            else
            {
                for (int level = 0; level < DifficultLevel; level++)
                {
                    rate = 1.25f - level * 0.01f;
                    if (rate < 1.10f)
                    {
                        rate = 1.10f;
                    }
                    healthScale *= rate;
                }
            }
        }
        enemyHp *= healthScale;
        // Money grows by 1.07 per difficulty level and is capped at five times the configured
        // cash, e.g. 100 cash at level 10 becomes about 196.7, while level 24 (1.07^24 ≈ 5.07)
        // hits the 500 cap.
        moneyTemp *= Mathf.Pow(1.07f, DifficultLevel);
        moneyTemp = Mathf.Min(moneyTemp, lootCash * 5f);
        // Co-op scaling: bosses multiply HP by the world's boss player count (×2 or ×3); other
        // enemies use PlayerCount, ×1.6 HP and ×1.25 money for two players, ×2 HP and ×1.5 money
        // for three. Any other count leaves the values unchanged.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            if (IsBoss())
            {
                int playerCount = mGameWorld.PlayerCountForBoss;
                if (playerCount == 2)
                {
                    enemyHp *= 2;
                }
                else if (playerCount == 3)
                {
                    enemyHp *= 3;
                }
            }
            else
            {
                if (PlayerCount == 2)
                {
                    enemyHp *= 1.6f;
                    moneyTemp *= 1.25f;
                }
                else if (PlayerCount == 3)
                {
                    enemyHp *= 2f;
                    moneyTemp *= 1.5f;
                }
            }
        }
        // Truncation to int happens only here, after all multipliers; maxHp then records this
        // starting HP.
        hp = (int)enemyHp;
        lootCash = (int)moneyTemp;
        exp = (int)expTemp;

        maxHp = hp;
    }

    protected virtual void loadParameters()
    {
    }

    protected Timer gotHitAnimationCDTimer = new Timer();
    protected Vector3 localScale = Vector3.zero;

    /// <summary>
    /// Must run before any other logic: it caches the game world and local player, binds the
    /// GameObject, makes the rigidbody kinematic and frozen, sets default range and turn speed,
    /// reads mMaxSpeed, and only then calls LoadConfig, so IsElite, DifficultLevel, PlayerCount and
    /// EnemyType must already be set.
    /// </summary>
    public virtual void Init(GameObject gObject)
    {
        mGameWorld = GameApp.GetInstance().GetGameWorld();
        mLocalPlayer = mGameWorld.GetLocalPlayer();

        SetObject(gObject);
        entityObject.tag = TagName.ENEMY_ROOT;

        Name = entityObject.name;
        rigidbody = entityObject.rigidbody;
        if (null != rigidbody)
        {
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        // Defaults: a position sync once per second while catching in co-op, a 2.5 attack range,
        // and a turn step of one tenth of the angle to the look-at point.
        mUpdatePosInterval = 1.0f;
        attackRange = 2.5f;
        mTurnSpeed = 0.1f;

        if (EnemySpawnScript.Instance != null)
        {
            mMaxSpeed = EnemySpawnScript.Instance.SpawnParameters.MaxEnemySpeed;
        }
        mMaxAnimationSpeed = 2f;

        LoadConfig();

        criticalAttacked = false;

        if (entityObject.animation != null)
        {
            animation.wrapMode = WrapMode.Loop;
            animation.Play(AnimationString.ENEMY_IDLE);
        }
        idleStartTime = -2f;
        catchPlayerTargetChangeTimer.SetTimer(0.5f, false);

        shoutAudioName = AudioName.ENEMY_AMBIENT1_DIGGER;

        lastReachPointTime = Time.time;

        recordTimer.SetTimer(3, false);

        lastMoveTime = Time.time;
        lastPos = entityTransform.position;

        gotHitAnimationCDTimer = new Timer();
        gotHitAnimationCDTimer.SetTimer(0.2f, true);


        // Repeating checks are paced here: slow-down lasts 3 s, look-at refresh every 0.3 s,
        // target search every 5 s, hit-line raycast every 0.5 s and acceleration every 10 s.
        mSlowDownTimer.SetTimer(3f, false);
        mLookAtTimer.SetTimer(0.3f, true);
        mFindTargetTimer.SetTimer(5f, true);
        mHitTargetTimer.SetTimer(0.5f, true);
        mAccelerateTimer.SetTimer(10f, false);
        wayPointSqrDistance = 0.1f;

        lastBloodEffectTimer.SetTimer(0.3f, false);

        mCanTurn = false;

        mHasMission = false;
        // In protection missions 60% of enemies (a roll of 0–59 out of 0–99) get a mission;
        // AssignMission later aims them at a protected item, and ChooseTargetPlayer then leaves
        // their target alone.
        if (MissionManager.GetInstance().IsProtection == true)
        {
            int random = UnityEngine.Random.Range(0, 100);
            if (random < 60)
            {
                mHasMission = true;
            }
        }

        // Temp: try to find something to flash
        for (int i = 0; i < entityObject.transform.childCount; i++)
        {
            // Only direct children are scanned and the last one with a renderer wins; reading
            // renderer.material gives this enemy its own material instance, which the fade-out
            // methods change.
            Transform child = entityObject.transform.GetChild(i);
            if (child.renderer != null)
            {
                mMaterial = child.renderer.material;
            }
        }

        // Non-boss renderers move to the ENEMY layer so the ENEMY-layer raycasts in GetHitPoint
        // and UnitCanBeHitByRay can find them.
        if (!IsBoss())
        {
            Renderer[] renders = gObject.GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in renders)
            {
                renderer.gameObject.layer = PhysicsLayer.ENEMY;
            }
        }


        
        // Foot particles are skipped in low-quality mode, leaving mFootParticles empty so the
        // show, hide and release loops do nothing.
        if (!GameApp.GetInstance().GetUserState().IsLowQuality())
        {
            BindFootParticles();
        }
    }

    /// <summary>
    /// Attaches one pooled ground particle named NV_Ground under each foot and hand bone that
    /// exists; a bone that already has one reuses it, so repeated calls do not stack objects. Every
    /// collected particle is reset to its bone's origin at unit scale and hidden until
    /// DisplayFootParticles runs.
    /// </summary>
    protected void BindFootParticles()
    {
        string[] bones = new string[] { BoneName.LeftFoot, BoneName.RightFoot, BoneName.LeftHand, BoneName.RightHand };
        mFootParticles.Clear();

        foreach (string bone in bones)
        {
            Transform boneTransform = entityObject.transform.FindChild(bone);
            if (boneTransform != null)
            {
                string particleName = "NV_Ground";
                if (boneTransform.FindChild(particleName) != null)
                {
                    Debug.LogError("Already binded!");
                    mFootParticles.Add(boneTransform.FindChild(particleName).gameObject);
                    continue;
                }

                GameObject particleObj = Pool.sGetInstance().Allocate(EffectName.MONSTER_FOOT_PARTICLE);
                if (particleObj != null)
                {
                    particleObj.transform.position = Vector3.zero;
                    particleObj.transform.parent = boneTransform;
                    particleObj.name = particleName;
                    mFootParticles.Add(particleObj);
                }
            }
        }
        foreach (GameObject particle in mFootParticles)
        {
            particle.transform.localPosition = Vector3.zero;
            particle.transform.localRotation = Quaternion.identity;
            particle.transform.localScale = Vector3.one;
            particle.SetActive(false);
        }
    }

    protected void DisplayFootParticles()
    {
        foreach (GameObject obj in mFootParticles)
        {
            obj.SetActive(true);
        }
    }

    protected void HideFootParticles()
    {
        foreach (GameObject obj in mFootParticles)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the enemy from the world's table by Name, deactivates it and parks it 1000 units up,
    /// then returns the foot particles to the pool; BindFootParticles clears the list before any
    /// rebinding.
    /// </summary>
    protected virtual void Destroy()
    {
        mGameWorld.GetEnemies().Remove(Name);
        entityObject.SetActive(false);
        entityObject.transform.position = new Vector3(0, 1000, 0);

        foreach (GameObject obj in mFootParticles)
        {
            Pool.sGetInstance().Deallocate(obj);
        }
    }

    /// <summary>
    /// Order: End runs on the old state, the new one is stored and the rotation flag reset, the
    /// condition state is switched, Start runs, the start time is stamped, and only then are
    /// condition messages dispatched, so handlers see the new state already started.
    /// </summary>
    public virtual void SetState(EnemyState newState, bool changeConditionState = true)
    {
        if (mState != null)
        {
            mState.End(this);
        }

        mState = newState;
        IsStateRotateFinish = false;
        if (IsNewState)
        {
            if (changeConditionState)
            {
                ChangeToConditionState(mStateSwitchDic[newState]);
            }
        }

        if (mState != null)
        {
            mState.Start(this);
        }

        StateStartTime = Time.time;

        if (IsNewState)
        {
            if (changeConditionState)
            {
                SetNextConditionState(mStateSwitchDic[newState]);
            }
        }
    }

    // New state system
    public void SetState(string stateTag)
    {
        // Tag-based entry for the new system: switches the condition state itself, passes false so
        // the EnemyState overload does not look it up again through mStateSwitchDic, then
        // dispatches messages. An unknown tag only logs an error and changes nothing.
        if (mStateTag.ContainsKey(stateTag))
        {
            ChangeToConditionState(mStateTag[stateTag]);
            SetState(mStateTag[stateTag].mState as EnemyState, false);
            SetNextConditionState(mStateTag[stateTag]);
        }
        else
        {
            Debug.LogError("No StateTag: " + stateTag);
        }
    }

    public void ChangeToConditionState(ConditionState state)
    {
        mLastConditionState = mConditionState;
        mConditionState = state;
    }

    /// <summary>
    /// Handles the current condition state's start messages before the previous state's end
    /// messages.
    /// </summary>
    public void SetNextConditionState(ConditionState state)
    {
        if (mConditionState != null)
        {
            for (int i = 0; i < mConditionState.mStartMessageList.Count; i++)
            {
                HandleMessage(mConditionState.mStartMessageList[i]);
            }
        }

        if (mLastConditionState != null)
        {
            for (int i = 0; i < mLastConditionState.mEndMessageList.Count; i++)
            {
                HandleMessage(mLastConditionState.mEndMessageList[i]);
            }
        }
    }

    /// <summary>
    /// True only if the tag exists and maps to the very condition state now active.
    /// </summary>
    public bool IsStateMatch(string tag)
    {
        return mStateTag.ContainsKey(tag) && mStateTag[tag] == mConditionState;
    }


    public EnemyState GetState()
    {
        return mState;
    }

    // General Check Hit
    public virtual void CheckHit()
    {
        // Melee checks go through CheckHit2 with the assigned skill; without a skill no check runs
        // and an error is logged on every call.
        if (MeleeAttackSkill != null)
        {
            CheckHit2(MeleeAttackSkill);
        }
        else
        {
            Debug.LogError("NO MeleeAttackSkill");
        }
    }

    /// <summary>
    /// Measures from lastAttackTime against the attack clip's length, e.g. a 1.2 s clip started at
    /// 5.0 ends after 6.2.
    /// </summary>
    public virtual bool AttackAnimationEnds()
    {
        if (Time.time - lastAttackTime > entityObject.animation[AnimationString.ENEMY_ATTACK].length)
        {
            return true;
        }
        return false;
    }

    public virtual bool AttackAnimationEnds(string name)
    {
        if (Time.time - lastAttackTime > entityObject.animation[name].length)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Squared distance to the target's surface: the collider radius is removed along the line,
    /// e.g. 5 to the centre with radius 1 gives 4² = 16. Closer than the radius the vector flips
    /// and stays positive, e.g. 0.5 with radius 1 gives 0.25. No target returns 99999.
    /// </summary>
    public float SqrDistanceFromPlayer
    {
        get
        {
            if (mTarget == null)
            {
                return 99999f;
            }
            Vector3 delta = (mTargetPosition - entityTransform.position);
            delta -= delta.normalized * mTarget.GetHitColliderRadius();

            return delta.sqrMagnitude;
        }
    }

    public virtual void ChangeToHitState()
    {
        SetState(GOTHIT_STATE);
    }

    public virtual void ChangeToDeadState()
    {
        SetState(DEAD_STATE);
    }

    /// <summary>
    /// Applies damage to a living, playing enemy; dead or inactive ones ignore it. A killing blow
    /// records statistics and the kill for the local player, and the enemy enters GOTHIT unless it
    /// is routed, held in a black hole or stunned.
    /// </summary>
    public override void OnHit(DamageProperty dp)
    {
        if (!InPlayingState() || Hp <= 0)
        {
            return;
        }
        hp -= dp.damage;

        // Handle Achievement
        if (dp.wType != WeaponType.NONE)
        {
            mLocalPlayer.GetUserState().Achievement.CheckMaxDamage(dp.damage);
        }

        mLastDamageProperty = dp;

        if (dp.wType != WeaponType.NONE && dp.isLocal)
        {
            mLocalPlayer.HitEnemy();
        }

        if (hp <= 0)
        {
            mLocalPlayer.PVEStatistics.Add(mEnemyType, IsElite);

            ++mLocalPlayer.Kills;
            isPresentLooted = mLocalPlayer.GetSkills().PlayerKillAmountOfEnemy(this);

            if (dp.wType == WeaponType.UltraSniper)
            {
                UpdateHitBySniper(mLocalPlayer);
            }
        }

        // Elites never count as critically hit, so StartDead never gives them the critical death.
        if (IsElite)
        {
            criticalAttacked = false;
        }
        else
        {
            criticalAttacked = dp.criticalAttack;
        }

        if (mState != ROUTE_STATE && mState != BLACK_HOLE_STATE && mState != STUN_STATE)
        {
            ChangeToHitState();   
        }
    }

    /// <summary>
    /// Applies the server's HP. A positive value shows blood at most once per blood-timer interval
    /// and enters GOTHIT; exactly 0 is a kill, crediting the killer and entering DEAD. A negative
    /// newHp sets Hp but takes neither branch, and once Hp is at or below 0 later responses are
    /// ignored.
    /// </summary>
    public virtual void OnHitResponse(int newHp, int killerID, bool criticalAttack, WeaponType weaponType)
    {
        if (Hp <= 0)
        {
            return;
        }

        Hp = newHp;
        if (Hp > 0)
        {
            if (!InPlayingState())
            {
                return;
            }
            if (lastBloodEffectTimer.Ready())
            {
                mGameWorld.GetHitBloodPool().CreateObject(GetPosition(), Vector3.zero, Quaternion.identity);
                lastBloodEffectTimer.Do();
            }

            if (mState != ROUTE_STATE && mState != BLACK_HOLE_STATE && mState != STUN_STATE)
            {
                ChangeToHitState();
            }
        }
        else if (Hp == 0)
        {
            // Only the killing client runs recovery, kill count and skill kill hooks for its own
            // player; for a remote killer only the sniper update runs.
            if (killerID == Lobby.GetInstance().GetChannelID())
            {
                Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
                player.RecoveryWhenMakeKills();

                ++player.Kills;
                isPresentLooted = player.GetSkills().PlayerKillAmountOfEnemy(this);

                if (weaponType == WeaponType.UltraSniper)
                {
                    UpdateHitBySniper(player);
                }
            }
            else
            {
                RemotePlayer remotePlayer = mGameWorld.GetRemotePlayerByUserID(killerID);
                if (null != remotePlayer)
                {
                    if (weaponType == WeaponType.UltraSniper)
                    {
                        UpdateHitBySniper(remotePlayer);
                    }
                }
            }

            // Cash and statistics go to the local player only when it made the kill, except for
            // bosses, which pay every client.
            if (killerID == Lobby.GetInstance().GetChannelID() || IsBoss())
            {
                AddCashAndExpToPlayer();
                mLocalPlayer.PVEStatistics.Add(mEnemyType, IsElite);
            }
            
            GameApp.GetInstance().GetGameWorld().TotalEnemyKilled += 1;
            
            // The critical flag decides the death style in StartDead, so it is set before entering
            // DEAD.
            SetCriticalAttack(criticalAttack);
            ChangeToDeadState();
        }
    }

    public virtual void SetCriticalAttack(bool criticalAttack)
    {
        if (IsElite)
        {
            criticalAttacked = false;
        }
        else
        {
            criticalAttacked = criticalAttack;
        }
    }

    public virtual void OnIdle()
    {
        SetState(CATCHING_STATE);
    }

    public virtual void OnAttack()
    {
    }

    public Player GetTargetPlayer()
    {
        return targetPlayer;
    }

    /// <summary>
    /// A target ID of 0 is ignored; otherwise the local player is matched by channel ID and anyone
    /// else is looked up among remote players, which may leave mTarget null.
    /// </summary>
    public void ChangeTargetPlayer(int targetID)
    {
        if (targetID != 0)
        {
            if (Lobby.GetInstance().GetChannelID() == targetID)
            {
                mTarget = mLocalPlayer;
            }
            else
            {
                mTarget = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(targetID);
            }

            if (mTarget != null)
            {
                mTargetPosition = mTarget.GetTransform().position;
            }
        }
    }

    public virtual void FindNewTarget() { }

    /// <summary>
    /// Aims the enemy at a random protected item; with none it clears the mission flag first, since
    /// ChooseTargetPlayer returns early while mHasMission is set, then forces a player search.
    /// </summary>
    public void AssignMission()
    {
        mTarget = mGameWorld.GetRandomProtectedItem();
        if (mTarget == null)
        {
            mHasMission = false;
            ChooseTargetPlayer(false);
        }
    }

    /// <summary>
    /// Master-side search, run when forced or when the 5-second find timer is ready. It picks the
    /// closest playing unit among the local player, remote players and robots; a non-playing local
    /// player starts at 99999 so anyone playing beats it. In co-op the choice is sent in an
    /// EnemyChangeTargetRequest.
    /// </summary>
    protected virtual void ChooseTargetPlayer(bool force)
    {
        if (mHasMission)
        {
            return;
        }

        if (force || mFindTargetTimer.Ready())
        {
            mFindTargetTimer.Do();
            Player nearestPlayer = mLocalPlayer;
            float minDistance = Vector3.Distance(mLocalPlayer.GetTransform().position, entityTransform.position);
            if(mLocalPlayer.InPlayingState() == false)
            {
                minDistance = 99999;
            }
            foreach (RemotePlayer target in mGameWorld.GetRemotePlayers())
            {
                if (!target.InPlayingState())
                {
                    continue;
                }
                float distance = Vector3.Distance(target.GetTransform().position, entityTransform.position);
                if (distance < minDistance)
                {
                    nearestPlayer = target;
                    minDistance = distance;
                }
            }

            List<Robot> robotList = mGameWorld.GetRobotList();
            foreach (Robot target in robotList)
            {
                if (target == null || !target.InPlayingState())
                {
                    continue;
                }
                float distance = Vector3.Distance(target.GetPosition(), entityTransform.position);
                if (distance < minDistance)
                {
                    nearestPlayer = target;
                    minDistance = distance;
                }
            }

            // nearestPlayer starts as the local player, so this check also clears the target when
            // nobody is playing.
            if (nearestPlayer != null && nearestPlayer.InPlayingState())
            {
                mTarget = nearestPlayer;
                mTargetPosition = nearestPlayer.GetTransform().position;

                if (GameApp.GetInstance().GetGameMode().IsCoopMode())
                {
                    EnemyChangeTargetRequest request = new EnemyChangeTargetRequest(EnemyID, nearestPlayer.GetChannelID(), entityTransform.position);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
            else
            {
                mTarget = null;
            }
        }
    }

    /// <summary>
    /// Returns a random playing player's channel ID, or the local channel ID when nobody is
    /// playing.
    /// </summary>
    public int GetRandomPlayer()
    {
        List<int> playerList = new List<int>();

        if (mLocalPlayer.InPlayingState())
        {
            playerList.Add(Lobby.GetInstance().GetChannelID());
        }
        List<RemotePlayer> remotePlayerList = mGameWorld.GetRemotePlayers();
        foreach (RemotePlayer game in remotePlayerList)
        {
            if (game.InPlayingState())
            {
                playerList.Add(game.GetChannelID());
            }
        }

        if (playerList.Count == 0)
        {
            return Lobby.GetInstance().GetChannelID();
        }

        int index = UnityEngine.Random.Range(0, playerList.Count);
        return playerList[index];
    }

    /// <summary>
    /// Channel ID of the closest playing player, defaulting to the local one; robots are not
    /// considered, unlike in ChooseTargetPlayer.
    /// </summary>
    public int GetNearestPlayer()
    {
        int nearestPlayerID = Lobby.GetInstance().GetChannelID();
        float minDistance = Vector3.Distance(mLocalPlayer.GetTransform().position, entityTransform.position);
        if(mLocalPlayer.InPlayingState() == false)
        {
            minDistance = 99999;
        }
        foreach (RemotePlayer target in mGameWorld.GetRemotePlayers())
        {
            if(!target.InPlayingState())
            {
                continue;
            }
            float distance = Vector3.Distance(target.GetTransform().position, entityTransform.position);
            if (distance < minDistance)
            {
                nearestPlayerID = target.GetChannelID();
                minDistance = distance;
            }
        }

        return nearestPlayerID;
    }

    /// <summary>
    /// A non-playing local player starts at distance 0 so any playing remote player replaces it;
    /// with nobody playing the local ID is returned.
    /// </summary>
    public int GetFarthestPlayer()
    {
        int nearestPlayerID = Lobby.GetInstance().GetChannelID();
        float currentDistance = Vector3.Distance(mLocalPlayer.GetTransform().position, entityTransform.position);
        if(mLocalPlayer.InPlayingState() == false)
        {
            currentDistance = 0;
        }
        foreach (RemotePlayer target in mGameWorld.GetRemotePlayers())
        {
            if (!target.InPlayingState())
            {
                continue;
            }
            float distance = Vector3.Distance(target.GetTransform().position, entityTransform.position);
            if (distance > currentDistance)
            {
                nearestPlayerID = target.GetChannelID();
                currentDistance = distance;
            }
        }

        return nearestPlayerID;
    }

    public GameUnit GetCurrentTarget()
    {
        return mTarget;
    }

    public virtual void LookAtPointHorizontal(Vector3 targetPoint)
    {
        Vector3 changedTargetPoint = targetPoint;
        changedTargetPoint.y = entityTransform.position.y;
        LookAtPoint(changedTargetPoint);
    }

    /// <summary>
    /// Starts a gradual turn at most every 0.3 s: the step is a tenth of the current angle in
    /// radians, e.g. 90° gives 1.571 × 0.1 ≈ 0.157 rad per frame, applied in DoLogic while CanTurn
    /// is true. Calls between timer ticks are ignored.
    /// </summary>
    public virtual void LookAtPoint(Vector3 targetPoint)
    {
        if (mLookAtTimer.Ready())
        {
            mLookAtTimer.Do();
            mTargetToLookAt = targetPoint;
            Vector3 deltaVec = mTargetToLookAt - entityTransform.position;
            float angle = Vector3.Angle(deltaVec, entityTransform.forward);
            float absAngle = Mathf.Abs(angle) * (Mathf.PI / 180f);
            mMaxTurnRadian = absAngle * mTurnSpeed;
            SetCanTurn(true);
        }
    }

    public virtual void LookAtPointHorizontalAtOnce(Vector3 targetPoint)
    {
        Vector3 changedTargetPoint = targetPoint;
        changedTargetPoint.y = entityTransform.position.y;
        LookAtPointAtOnce(changedTargetPoint);
    }

    /// <summary>
    /// Snaps at once, bypassing the look-at timer and the turn step.
    /// </summary>
    public virtual void LookAtPointAtOnce(Vector3 targetPoint)
    {
        entityTransform.LookAt(targetPoint);
    }

    /// <summary>
    /// Sets the target even if null or not playing, but refreshes mTargetPosition only for a
    /// playing target with a transform; otherwise the old position stays.
    /// </summary>
    public void ChangeTarget(GameUnit target)
    {
        mTarget = target;
        if (mTarget != null && mTarget.InPlayingState() && mTarget.GetTransform() != null)
        {
            mTargetPosition = mTarget.GetTransform().position;
        }
    }

    public virtual void LookAtTargetHorizontal()
    {
        LookAtPointHorizontal(mTargetPosition);
    }

    public virtual void LookAtTarget()
    {
        LookAtPoint(mTargetPosition);
    }

    /// <summary>
    /// The playing local player plus, in multiplayer, the playing remote players; robots and
    /// protected items are not included.
    /// </summary>
    protected List<Player> GetPotentialPlayerList()
    {
        List<Player> potentialPlayerList = new List<Player>();

        if (mLocalPlayer.InPlayingState())
        {
            potentialPlayerList.Add(mLocalPlayer);
        }

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            List<RemotePlayer> socialPlayerList = mGameWorld.GetRemotePlayers();
            foreach (Player player in socialPlayerList)
            {
                if (player.InPlayingState())
                {
                    potentialPlayerList.Add(player);
                }
            }
        }

        return potentialPlayerList;
    }

    private List<GameUnit> GetPotentialTargetList()
    {
        List<GameUnit> potentialTargetList = new List<GameUnit>();

        if (mLocalPlayer.InPlayingState())
        {
            potentialTargetList.Add(mLocalPlayer);
        }

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            List<RemotePlayer> socialPlayerList = mGameWorld.GetRemotePlayers();
            foreach (Player player in socialPlayerList)
            {
                if (player.InPlayingState())
                {
                    potentialTargetList.Add(player);
                }
            }
        }
        return potentialTargetList;
    }

    /// <summary>
    /// Uniform pick among the playing players, or null when none is playing.
    /// </summary>
    public GameUnit GetRandomTarget()
    {
        List<GameUnit> potentialTargetList = GetPotentialTargetList();
        if (potentialTargetList.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, potentialTargetList.Count);
            return potentialTargetList[index];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Starts from 99999, so a player farther than that is never chosen; null when nobody is
    /// playing.
    /// </summary>
    public GameUnit GetNearestTarget()
    {
        GameUnit nearestPlayer = null;
        float minDistance = 99999;

        List<GameUnit> potentialTargetList = GetPotentialTargetList();
        foreach (GameUnit player in potentialTargetList)
        {
            float distance = Vector3.Distance(player.GetTransform().position, entityTransform.position);
            if (distance < minDistance)
            {
                nearestPlayer = player;
                minDistance = distance;
            }
        }
        return nearestPlayer;
    }

    /// <summary>
    /// Starts at 0, so it returns null when nobody is playing or every playing player stands
    /// exactly on the enemy.
    /// </summary>
    public GameUnit GetFarthestTarget()
    {
        GameUnit farthestPlayer = null;
        float maxDistance = 0;

        List<GameUnit> potentialTargetList = GetPotentialTargetList();
        foreach (GameUnit player in potentialTargetList)
        {
            float distance = Vector3.Distance(player.GetTransform().position, entityTransform.position);
            if (distance > maxDistance)
            {
                farthestPlayer = player;
                maxDistance = distance;
            }
        }
        return farthestPlayer;
    }

    /// <summary>
    /// Centre of the playing players dropped onto the floor; single-player returns the local
    /// player's position. The average is raycast down from 3 units above over 10 units and lifted
    /// 0.1; e.g. players at (0,0,0) and (4,0,2) give (2,0,1), cast from (2,3,1). A miss uses
    /// mTargetPosition.
    /// </summary>
    public virtual Vector3 GetAveragePosition()
    {
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            return mLocalPlayer.GetTransform().position;
        }
        int playerCount = 0;
        Vector3 sumPosition = Vector3.zero;

        List<Player> potentialPlayerList = GetPotentialPlayerList();
        foreach (Player player in potentialPlayerList)
        {
            if (player.InPlayingState())
            {
                ++playerCount;
                sumPosition += player.GetTransform().position;
            }
        }

        if (playerCount > 0)
        {
            sumPosition /= playerCount;
            mRay = new Ray(sumPosition + 3f * Vector3.up, Vector3.down);
            int layerMask = 1 << PhysicsLayer.FLOOR;
            if (Physics.Raycast(mRay, out mRaycastHit, 10f, layerMask))
            {
                sumPosition = mRaycastHit.point + new Vector3(0, 0.1f, 0);
            }
            else
            {
                sumPosition = mTargetPosition;
            }
        }
        return playerCount == 0 ? mLocalPlayer.GetTransform().position : sumPosition;
    }

    /// <summary>
    /// Mean distance ignoring height to all playing players; 0 when none is playing, the local
    /// player's full distance in single-player.
    /// </summary>
    public virtual float GetAveragehorizontalDistance()
    {
        if(GameApp.GetInstance().GetGameMode().IsSingle())
        {
            return GetDistanceFromLocalPlayer();
        }
        int playerCount = 0;
        float sumDistance = 0f;

        List<Player> potentialPlayerList = GetPotentialPlayerList();
        foreach (Player player in potentialPlayerList)
        {
            if (player.InPlayingState())
            {
                sumDistance += Vector3.Distance(new Vector3(player.GetTransform().position.x, 0, player.GetTransform().position.z), new Vector3(entityTransform.position.x, 0, entityTransform.position.z));
                ++playerCount;
            }
        }
        return playerCount == 0 ? 0 : sumDistance / playerCount;
    }

    /// <summary>
    /// Smallest distance from any other playing player to the target's position; single-player or
    /// no other player gives 99999.
    /// </summary>
    public virtual float GetNearestDistanceToTargetPlayer()
    {
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            return 99999;
        }
        float minDistance = 99999;

        List<Player> potentialPlayerList = GetPotentialPlayerList();
        foreach (Player player in potentialPlayerList)
        {
            if (player.InPlayingState() && player != mTarget)
            {
                float distance = Vector3.Distance(player.GetTransform().position, mTargetPosition);
                if (distance < minDistance)
                {
                    minDistance = distance;
                }
            }
        }

        return minDistance;
    }

    /// <summary>
    /// Ray from half a unit above the enemy toward half a unit above the target, up to 100 units;
    /// the hit may be a wall, floor or player, so callers must check the layer.
    /// </summary>
    protected virtual bool RaycastTargetPlayer(out RaycastHit rayhit)
    {

        mRay = new Ray(
            entityTransform.position + new Vector3(0f, 0.5f, 0f),
            mTargetPosition + new Vector3(0f, 0.5f, 0f) - (entityTransform.position + new Vector3(0f, 0.5f, 0f)));

        bool result = Physics.Raycast(mRay, out rayhit, 100f, 
            1 << PhysicsLayer.WALL_AGAINST_BULLET | 
            1 << PhysicsLayer.FLOOR |
            1 << PhysicsLayer.TRANSPARENT_WALL |
            1 << PhysicsLayer.PLAYER | 
            1 << PhysicsLayer.REMOTE_PLAYER);
        return result;
    }

    /// <summary>
    /// Checks at most every 0.5 s and returns false between checks. A target within this enemy's
    /// collider radius plus 1 is hittable without using the timer; otherwise a ray limited to the
    /// target distance must first hit a player, remote player, protected item or robot rather than
    /// a wall or floor.
    /// </summary>
    protected bool canHitTarget()
    {
        if (mHitTargetTimer.Ready())
        {
            if (SqrDistanceFromPlayer < (GetHitColliderRadius() + 1f) * (GetHitColliderRadius() + 1f))
            {
                return true;
            }
            mHitTargetTimer.Do();
            Vector3 delta = (mTargetPosition - entityTransform.position);
            mRay = new Ray(
                entityTransform.position + new Vector3(0, 0.5f, 0),
                delta
                );
            int layerMask = 1 << PhysicsLayer.WALL_AGAINST_BULLET | 1 << PhysicsLayer.FLOOR | 1 << PhysicsLayer.TRANSPARENT_WALL | 1 << PhysicsLayer.PLAYER | 1 << PhysicsLayer.REMOTE_PLAYER | 1 << PhysicsLayer.PROTECTED_ITEM | 1 << PhysicsLayer.ROBOT;
            if (Physics.Raycast(mRay, out mRaycastHit, GetDistanceFromTarget(), layerMask))
            {
                if (mRaycastHit.collider.gameObject.layer == PhysicsLayer.PLAYER ||
                    mRaycastHit.collider.gameObject.layer == PhysicsLayer.REMOTE_PLAYER ||
                    mRaycastHit.collider.gameObject.layer == PhysicsLayer.PROTECTED_ITEM ||
                    mRaycastHit.collider.gameObject.layer == PhysicsLayer.ROBOT)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds where the local player's aim meets an enemy: a camera ray through the reticle, its y
    /// flipped against Screen.height, on the ENEMY layer up to 100 units. On a miss a ray from the
    /// player's chest toward this enemy's bip bone, jittered up to one unit per axis, is tried. The
    /// hit may be any enemy.
    /// </summary>
    protected virtual bool GetHitPoint(out Vector3 hitPoint)
    {
        hitPoint = Vector3.zero;

        Camera cam = Camera.main;
        Transform tm = cam.transform;

        ThirdPersonStandardCameraScript cameraScript = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();

        // Note: The out var from this ScreenToWorldPoint is too unstable, so we have to
        //       calculate it by ourselves
        Vector3 aimPoint = cam.ScreenToWorldPoint(new Vector3(cameraScript.ReticlePosition.x, Screen.height - cameraScript.ReticlePosition.y, 0.1f));
        Ray testRay = new Ray(tm.position, aimPoint - tm.position);
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(testRay, out hit, 100, 1 << PhysicsLayer.ENEMY))
        {
            hitPoint = hit.point;
            return true;
        }
        else
        {
            testRay = new Ray(
                mLocalPlayer.GetTransform().position + Vector3.up * 0.5f,
                bipObject.transform.position + Vector3.up * UnityEngine.Random.Range(-1f, 1f) +
                Vector3.right * UnityEngine.Random.Range(-1f, 1f) +
                Vector3.forward * UnityEngine.Random.Range(-1f, 1f) -
                mLocalPlayer.GetTransform().position - Vector3.up * 0.5f
                );

            hit = new RaycastHit();
            if (Physics.Raycast(testRay, out hit, 100, 1 << PhysicsLayer.ENEMY))
            {
                hitPoint = hit.point;
                return true;
            }
        }

        return false;
    }

    protected bool GetHitResponsePoint(out Vector3 hitPoint)
    {
        hitPoint = Vector3.zero;

        if(!mLocalPlayer.InPlayingState())
        {
            return false;
        }

        bool localPlayerShoot = true;
        // Remote player attacks valid only when local player is ducking or no items selected
        if (mGameWorld.GetPlayingPlayerCount() > 1 && mLocalPlayer.State != Player.ATTACK_STATE)
        {
            localPlayerShoot = false;
        }

        // With more than one playing player and the local player not attacking, the first
        // attacking remote player is used with the same jittered ray; if none is attacking there
        // is no hit point.
        if (localPlayerShoot)
        {
            return GetHitPoint(out hitPoint);
        }
        else
        {
            RemotePlayer attackRemotePlayer = null;
            foreach (RemotePlayer player in mGameWorld.GetRemotePlayers())
            {
                if (player.InPlayingState() && player.State == Player.ATTACK_STATE)
                {
                    attackRemotePlayer = player;
                    break;
                }
            }

            if (attackRemotePlayer != null)
            {
                Ray testRay = new Ray(
                    attackRemotePlayer.GetTransform().position + Vector3.up * 0.5f,
                    bipObject.transform.position + Vector3.up * UnityEngine.Random.Range(-1f, 1f) +
                    Vector3.right * UnityEngine.Random.Range(-1f, 1f) +
                    Vector3.forward * UnityEngine.Random.Range(-1f, 1f) -
                    attackRemotePlayer.GetTransform().position - Vector3.up * 0.5f
                    );

                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(testRay, out hit, 100, 1 << PhysicsLayer.ENEMY))
                {
                    hitPoint = hit.point;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Random cash from pickupLower inclusive to pickupUpper exclusive (Unity's int Random.Range),
    /// times the elite scale and 1.07 per level capped at 5; e.g. 15 at level 10 gives 15 × 1.967 ≈
    /// 29.
    /// </summary>
    public int GetLoot()
    {
        float cash = UnityEngine.Random.Range(pickupLower, pickupUpper);
        cash *= lootCashScale;
        float moneyScale = Mathf.Pow(1.07f, DifficultLevel);
        moneyScale = Mathf.Min(moneyScale, 5f);
        return (int)(cash * moneyScale);
    }

    /// <summary>
    /// Credits a kill to the local player: combo, area kills, single-player mission and kill-heal
    /// checks, then cash. The bonus follows the combo after MakeCombo: 3+ gives 10%, 5+ 20%, 8+
    /// 40%, 10+ 60%; e.g. 50 cash at combo 6 adds 10. Bosses pay boss cash only in single-player
    /// and no bonus.
    /// </summary>
    public void AddCashAndExpToPlayer()
    {
        mLocalPlayer.MakeCombo();

        if (mLocalPlayer.StayInEnemiesArea)
        {
            mLocalPlayer.KillsInArea += 1;
        }

        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            MissionManager.GetInstance().CheckWeaponKillEnemy(mLastDamageProperty);
            MissionManager.GetInstance().CheckSpecialEnemy(mEnemyType, IsElite);
            if (mLocalPlayer.GetSkills().GetSkill(SkillsType.HP_RECOVERY_WHEN_KILL_BUGS) > 0.0f)
            {
                mLocalPlayer.RecoverHP(mLocalPlayer.GetSkills().GetSkill(SkillsType.HP_RECOVERY_WHEN_KILL_BUGS));
            }
        }

        float radio = 0.0f;
        if (mLocalPlayer.GetCombo() >= 10)
        {
            radio = 0.6f;
        }
        else if (mLocalPlayer.GetCombo() >= 8)
        {
            radio = 0.4f;
        }
        else if (mLocalPlayer.GetCombo() >= 5)
        {
            radio = 0.2f;
        }
        else if (mLocalPlayer.GetCombo() >= 3)
        {
            radio = 0.1f;
        }

        if (IsBoss())
        {
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                mLocalPlayer.AddBossCash(lootCash);
            }
        }
        else
        {
            mLocalPlayer.AddMonsterCash(lootCash);
            mLocalPlayer.AddBounsCash((int)(lootCash * radio));
        }
        GameApp.GetInstance().GetUserState().Achievement.AddEnemyKills(this);
    }

    public virtual bool OnSpecialState(float deltaTime)
    {
        return false;
    }

    /// <summary>
    /// Moves along dir at mRunSpeed in world space, then tilts the stored heading enemyRotation
    /// onto the floor normal from GetGround so the enemy follows slopes.
    /// </summary>
    public virtual void DoMove(float deltaTime)
    {
        entityTransform.Translate(dir * mRunSpeed * deltaTime, Space.World);
        Vector3 surfaceNormal = GetGround();
        Quaternion quat = Quaternion.FromToRotation(Vector3.up, surfaceNormal);
        entityTransform.rotation = quat * enemyRotation;
    }

    // 0 ~ 180, 0: in front of the player
    public float GetPlayerHorizontalAbsAngle()
    {
        Vector3 horizontalForward = entityTransform.forward;
        Vector3 newForward = new Vector3(horizontalForward.x, 0, entityTransform.forward.z);
        Vector3 newTarget = mLocalPlayer.GetTransform().position - entityTransform.position;
        newTarget.y = 0f;
        float angleRad = Vector3.Angle(newTarget, newForward);
        return Mathf.Abs(angleRad);
    }

    // -180 ~ 180, 0: in front of the player
    public float GetPlayerHorizontalAngle()
    {
        // The sign comes from the cross product's y: facing +z with a target at +x gives y = +1,
        // so targets to the right are positive and to the left negative.
        Vector3 horizontalForward = entityTransform.forward;
        Vector3 newForward = new Vector3(horizontalForward.x, 0, entityTransform.forward.z);
        Vector3 newTarget = mLocalPlayer.GetTransform().position - entityTransform.position;
        newTarget.y = 0f;
        float angle = Vector3.Angle(newTarget, newForward);
        Vector3 cross = Vector3.Cross(newForward, newTarget);
        if (cross.y < 0)
        {
            angle = -angle;
        }
        return angle;
    }

    // -180 ~ 180, 0: in front of the player
    public float GetTargetHorizontalAngle()
    {
        Vector3 horizontalForward = entityTransform.forward;
        Vector3 newForward = new Vector3(horizontalForward.x, 0, entityTransform.forward.z);
        Vector3 newTarget = mTargetPosition - entityTransform.position;
        newTarget.y = 0;
        float angle = Vector3.Angle(newTarget, newForward);
        Vector3 cross = Vector3.Cross(newForward, newTarget);
        if (cross.y < 0)
        {
            angle = -angle;
        }
        return angle;
    }

    public float GetDistanceFromGameUnit(GameUnit gameUnit)
    {
        if (gameUnit == null || gameUnit.GetTransform() == null || entityTransform == null)
        {
            return 99999f;
        }
        return (entityTransform.position - gameUnit.GetTransform().position).magnitude;
    }

    public float GetDistanceFromLocalPlayer()
    {
        return GetDistanceFromGameUnit(mLocalPlayer);
    }

    public float GetDistanceFromTarget()
    {
        return (entityTransform.position - mTargetPosition).magnitude;
    }

    public float GetHorizontalDistanceFromTarget()
    {
        Vector3 delta = mTargetPosition - entityTransform.position;
        delta.y = 0f;

        return delta.magnitude;
    }

    public float GetHorizontalDistanceFromLocalPlayer()
    {
        return GetHorizontalDistanceFromGameUnit(mLocalPlayer);
    }

    public float GetHorizontalDistanceFromGameUnit(GameUnit gameUnit)
    {
        if (gameUnit == null || gameUnit.GetTransform() == null || entityTransform == null)
        {
            return 99999f;
        }
        Vector3 delta = gameUnit.GetTransform().position - entityTransform.position;
        delta.y = 0f;

        return delta.magnitude;
    }

    public float GetSqrDistanceFromGameUnit(GameUnit gameUnit)
    {
        if (gameUnit == null || gameUnit.GetTransform() == null || entityTransform == null)
        {
            return 99999f;
        }
        return (entityTransform.position - gameUnit.GetTransform().position).sqrMagnitude;
    }

    public float GetSqrDistanceFromLocalPlayer()
    {
        return GetSqrDistanceFromGameUnit(mLocalPlayer);
    }

    public float GetSqrDistanceFromTarget()
    {
        return (entityTransform.position - mTargetPosition).sqrMagnitude;
    }

    public float GetHorizontalSqrDistanceFromGameUnit(GameUnit gameUnit)
    {
        if (gameUnit == null || gameUnit.GetTransform() == null || entityTransform == null)
        {
            return 99999f;
        }
        Vector3 delta = gameUnit.GetTransform().position - entityTransform.position;
        delta.y = 0f;

        return delta.sqrMagnitude;
    }

    public float GetHorizontalSqrDistanceFromLocalPlayer()
    {
        return GetHorizontalSqrDistanceFromGameUnit(mLocalPlayer);
    }

    public float GetHorizontalSqrDistanceFromTarget()
    {
        Vector3 delta = mTargetPosition - entityTransform.position;
        delta.y = 0f;

        return delta.sqrMagnitude;
    }

    // -180 ~ 180, 0: in front of the player
    public float GetGameUnitHorizontalAngle(GameUnit gameUnit)
    {
        if (gameUnit == null || gameUnit.GetTransform() == null || entityTransform == null)
        {
            return 0;
        }
        Vector3 horizontalForward = entityTransform.forward;
        Vector3 newForward = new Vector3(horizontalForward.x, 0, entityTransform.forward.z);
        Vector3 newTarget = gameUnit.GetTransform().position - entityTransform.position;
        newTarget.y = 0f;
        float angle = Vector3.Angle(newTarget, newForward);
        Vector3 cross = Vector3.Cross(newForward, newTarget);
        if (cross.y < 0)
        {
            angle = -angle;
        }
        return angle;
    }

    public float GetLocalPlayerHorizontalAngle()
    {
        return GetGameUnitHorizontalAngle(mLocalPlayer);
    }

    // 0 ~ 180, 0: in front of the player
    public float GetGameUnitHorizontalAbsAngle(GameUnit gameUnit)
    {
        if (gameUnit == null || gameUnit.GetTransform() == null || entityTransform == null)
        {
            return 0;
        }
        Vector3 horizontalForward = entityTransform.forward;
        Vector3 newForward = new Vector3(horizontalForward.x, 0, entityTransform.forward.z);
        Vector3 newTarget = gameUnit.GetTransform().position - entityTransform.position;
        newTarget.y = 0f;
        float angle = Vector3.Angle(newTarget, newForward);
        return angle;
    }

    public float GetLocalPlayerHorizontalAbsAngle()
    {
        return GetGameUnitHorizontalAbsAngle(mLocalPlayer);
    }

    // 0 ~ 180, 0: in front of the target
    public float GetTargetHorizontalAbsAngle()
    {
        Vector3 horizontalForward = entityTransform.forward;
        Vector3 newForward = new Vector3(horizontalForward.x, 0, entityTransform.forward.z);
        Vector3 newTarget = mTargetPosition - entityTransform.position;
        newTarget.y = 0f;
        float angle = Vector3.Angle(newTarget, newForward);
        return angle;
    }

    /// <summary>
    /// pos is used as a direction, not a point, and compared with the forward vector minus its x
    /// part, so the angle is measured in the world y–z plane.
    /// </summary>
    public float GetTargetVerticalAbsAngle(Vector3 pos)
    {
        Vector3 verticalForward = new Vector3(0, entityTransform.forward.y, entityTransform.forward.z);
        Vector3 newTarget = pos;
        float angle = Vector3.Angle(newTarget, verticalForward);
        return angle;
    }

    /// <summary>
    /// Only the first call for an EnemyType creates the shared timer, so later interval arguments
    /// for that type are ignored; the audio name stays per instance.
    /// </summary>
    protected void SetShoutTimer(string audio, float interval)
    {
        shoutAudioName = audio;
        if (!sShoutAudioTimer.ContainsKey(EnemyType))
        {
            sShoutAudioTimer[EnemyType] = new Timer(interval);
        }
        mShoutAudioTimer = sShoutAudioTimer[EnemyType];
    }

    /// <summary>
    /// Plays when the shared per-type timer is ready and then calls Do on it, so one enemy of a
    /// type shouting holds back the others.
    /// </summary>
    public virtual void DoShoutAudio()
    {
        if (mShoutAudioTimer != null && mShoutAudioTimer.Ready() && InPlayingState())
        {
            PlaySound(shoutAudioName);
            mShoutAudioTimer.Do();
        }
    }

    /// <summary>
    /// Same smoothing as the one-argument overload, but it checks IsMasterPlayer on the unit
    /// instead of asking Lobby.
    /// </summary>
    public virtual void UpdatePosition(Vector3 position, EnemyStateConst nextState)
    {
        if (IsMasterPlayer)
            return;

        if (InPlayingState() == false)
            return;

        if (entityTransform == null)
            return;

        mDeltaPosition = position - entityTransform.position;
        mCurrentDeltaCount = 0;
    }

    /// <summary>
    /// Damage from this enemy tagged with its PlayerDamageType, which LoadConfig sets for non-boss
    /// enemies only.
    /// </summary>
    public virtual DamageProperty CreateDamageProperty(int damage)
    {
        DamageProperty dp = new DamageProperty(this, damage, mPlayerDamageType);
        return dp;
    }

    /// <summary>
    /// Returns the condition state's ID only when the given state is the one now active; otherwise
    /// it logs an error and returns 0.
    /// </summary>
    public byte GetConditionStateId(EnemyState state)
    {
        if (mConditionState.mState == state)
        {
            return mConditionState.ID;
        }
        Debug.LogError("不是当前state");
        return 0;
    }

    /// <summary>
    /// Per-frame driver, in order: samples animation time, refreshes or drops the target, applies
    /// network smoothing on non-masters, turns, accelerates, forces DEAD when hp has run out,
    /// updates the active state, plays shouts and ends an expired slow-down.
    /// </summary>
    public virtual void DoLogic(float deltaTime)
    {
        // Looping clips keep counting normalized time past 1, so it is wrapped to 0–1 before
        // comparison with LastAnimTime.
        if (CurrentAnimationName != null)
        {
            LastAnimTime = CurrentAnimTime;
            CurrentAnimTime = animation[CurrentAnimationName].normalizedTime;
            if (animation[CurrentAnimationName].wrapMode == WrapMode.Loop)
            {
                CurrentAnimTime %= 1f;
            }
        }

        // A target that stops playing or loses its transform is dropped, so the idle and catching
        // checks search again.
        if(mTarget != null)
        {
            if(mTarget.InPlayingState() && mTarget.GetTransform() != null)
            {
                // Enemy sometimes track player really close and attack it and then do ease-out, this makes it
                // jerky back and forth. So we turn off tracking when the animation does ease out.
                if(NeedUpdateTargetPosition)  
                {
                    mTargetPosition = mTarget.GetTransform().position;
                }
            }
            else
            {
                mTarget = null;
            }
        }

        // Each frame moves 1/30 of the stored offset until 30 steps are done, e.g. a 3-unit offset
        // is covered in 0.1-unit steps.
        if (!IsMasterPlayer && mCurrentDeltaCount < mMaxDeltaCount)
        {
            if (mRemoteEnemyMove)
            {
                entityTransform.position += mDeltaPosition / mMaxDeltaCount;
                ++mCurrentDeltaCount;
            }
        }

        // Rotates at most mMaxTurnRadian toward the look-at point per frame and levels the result,
        // so the enemy never pitches.
        if (CanTurn())
        {
            Vector3 deltaVec = mTargetToLookAt - entityTransform.position;
            Vector3 newDeltaVec = Vector3.RotateTowards(entityTransform.forward, deltaVec, mMaxTurnRadian, 100);
            newDeltaVec.y = 0;
            entityTransform.LookAt(entityTransform.position + newDeltaVec);
        }

        // Each acceleration tick adds mAcceleration to run speed and to db.speed while below
        // mMaxSpeed, and speeds up the run and attack clips by 0.2 while under 2; a clip at 1.0
        // reaches 2.0 after five ticks.
        if (mCanAccelerate)
        {
            if (mAccelerateTimer.Ready())
            {
                mAccelerateTimer.Do();
                if (mRunSpeed < mMaxSpeed)
                {
                    mRunSpeed += mAcceleration;
                    if (null != db)
                    {
                        db.speed += mAcceleration;
                    }
                }
                if (animation != null)
                {
                    if (animation[AnimationString.ENEMY_RUN] != null && animation[AnimationString.ENEMY_RUN].speed < mMaxAnimationSpeed)
                    {
                        animation[AnimationString.ENEMY_RUN].speed += 0.2f;
                    }
                    if (animation[AnimationString.ENEMY_ATTACK] && animation[AnimationString.ENEMY_ATTACK].speed < mMaxAnimationSpeed)
                    {
                        animation[AnimationString.ENEMY_ATTACK].speed += 0.2f;
                    }
                }
            }
        }

        // A playing unit whose hp is at or below zero is pushed into DEAD here, covering HP set
        // outside OnHit.
        if (hp <= 0 && InPlayingState())
        {
            ChangeToDeadState();
        }

        if (IsNewState)
        {
            mConditionState.Update(this);
        }
        else if (mState != null)
        {
            mState.Update(this, deltaTime);
        }

        DoShoutAudio();

        // The slow-down ends once its 3-second timer is ready; dividing by 0.7 undoes the cut made
        // in SlowDownEffect, e.g. 5 → 3.5 → 5.
        if (mIsSlowDown && mSlowDownTimer.Ready())
        {
            mIsSlowDown = false;
            mRunSpeed /= SLOW_DOWN_EFFECT;
        }
    }

    /* Common Func */
    public bool AnimationPlayed(string name, float percent)
    {
        // True when the clip is playing and its time has reached the fraction of its length; with
        // ClampForever the time keeps running, so a fraction of 1 is reached at the clip's end.
        if (animation[name].time >= animation[name].clip.length * percent && animation.IsPlaying(name))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when neither the local player nor any remote player is playing.
    /// </summary>
    public bool isAllPlayerDead()
    {
        bool active = true;
        if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InPlayingState())
        {
            active = false;
        }
        if (active)
        {
            List<RemotePlayer> list = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
            foreach (RemotePlayer player in list)
            {
                if (player.InPlayingState())
                {
                    active = false;
                    break;
                }
            }
        }
        return active;
    }

    /// <summary>
    /// Removes the corpse once deadRemoveBodyTimer is ready and returns true either way; StartDead
    /// must have created the timer first.
    /// </summary>
    public virtual bool RemoveDeadBodyTimer()
    {
        if (deadRemoveBodyTimer.Ready())
        {
            mGameWorld.GetEnemies().Remove(Name);
            entityObject.SetActive(false);
            entityObject.transform.position = new Vector3(0f, 1000f, 0f);
        }
        return true;
    }

    /// <summary>
    /// Casts down from 5 units above over 100 units on the FLOOR layer, storing the hit height in
    /// mFloorHeight and returning the surface normal, flipped if it points down. A miss leaves
    /// Global.FLOORHEIGHT and Vector3.up.
    /// </summary>
    public virtual Vector3 GetGround()
    {
        mFloorHeight = Global.FLOORHEIGHT;
        Vector3 surfaceNormal = Vector3.up;
        mRay = new Ray(entityTransform.position + new Vector3(0, 5f, 0), Vector3.down);
        if (Physics.Raycast(mRay, out mRaycastHit, 100f, 1 << PhysicsLayer.FLOOR))
        {
            mFloorHeight = mRaycastHit.point.y;
            surfaceNormal = mRaycastHit.normal;
        }
        if (surfaceNormal.y < 0)
        {
            surfaceNormal = -surfaceNormal;
        }
        return surfaceNormal;
    }

    /// <summary>
    /// Height-only form of GetGround; it also updates mFloorHeight.
    /// </summary>
    public float GetGroundHeight()
    {
        mFloorHeight = Global.FLOORHEIGHT;
        Vector3 surfaceNormal = Vector3.up;
        mRay = new Ray(entityTransform.position + new Vector3(0, 5f, 0), Vector3.down);
        if (Physics.Raycast(mRay, out mRaycastHit, 100f, 1 << PhysicsLayer.FLOOR))
        {
            mFloorHeight = mRaycastHit.point.y;
        }
        return mFloorHeight;
    }

    public virtual bool NeedShowDefent()
    {
        return false;
    }

    public float GetFloorHeight()
    {
        return mFloorHeight;
    }

    /* Common Logic functions */
    public override void CheckKnocked(float speed)
    {
        // Knocks the local player back by speed; when the enemy lies within 90° of the player's
        // horizontal facing, that is in front, the speed is negated. In multiplayer the result is
        // also sent with the player's channel ID.
        Vector3 forward = new Vector3(mLocalPlayer.GetTransform().forward.x, 0, mLocalPlayer.GetTransform().forward.z);
        Vector3 knockedDir = entityTransform.position - mLocalPlayer.GetTransform().position;
        knockedDir.y = 0;
        float angle = Vector3.Angle(forward, knockedDir);
        if (Mathf.Abs(angle) < 90)
        {
            speed = -speed;
        }

        mLocalPlayer.OnKnocked(speed);

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            PlayerOnKnockedRequest request = new PlayerOnKnockedRequest(speed, mLocalPlayer.GetChannelID());
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public override void CheckKnocked(float speed, GameUnit target)
    {
        // Only local-player targets are knocked; any other unit type is ignored.
        if (target.GameUnitType == EGameUnitType.LOCAL_PLAYER)
        {
            Player player = target as Player;
            Vector3 forward = new Vector3(target.GetTransform().forward.x, 0, target.GetTransform().forward.z);
            Vector3 knockedDir = entityTransform.position - target.GetTransform().position;
            knockedDir.y = 0;
            float angle = Vector3.Angle(forward, knockedDir);
            if (Mathf.Abs(angle) < 90)
            {
                speed = -speed;
            }

            player.OnKnocked(speed);

            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                PlayerOnKnockedRequest request = new PlayerOnKnockedRequest(speed, ((Player)target).GetChannelID());
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
    }

    /// <summary>
    /// Walks up from the collider's object until one tagged as enemy or player root, or the top of
    /// the hierarchy, is reached.
    /// </summary>
    public static GameObject GetRootObjectByCollider(Collider c)
    {
        GameObject obj = c.gameObject;
        while (obj.transform.parent != null)
        {
            if (obj.tag == TagName.ENEMY_ROOT || obj.tag == TagName.PLAYER_ROOT)
            {
                break;
            }
            obj = obj.transform.parent.gameObject;
        }

        return obj;
    }

    protected const float SLOW_DOWN_EFFECT = 0.7f;

    /// <summary>
    /// Each call runs Do on the slow-down timer, but run speed is cut to 70% only on the first
    /// call, so repeated calls do not stack the cut.
    /// </summary>
    public void SlowDownEffect()
    {
        mSlowDownTimer.Do();
        if (!mIsSlowDown)
        {
            mIsSlowDown = true;
            mRunSpeed *= SLOW_DOWN_EFFECT;
        }
    }

    /// <summary>
    /// Damage becomes damage × (1 + buff) / (1 + debuff) × final boost, with hunter and state
    /// bonuses added to buff and the boost clamped at 0 or above; e.g. 100 with buff 0.3, debuff
    /// 0.2 and FINAL_DAMAGE 0.1 gives 100 × 1.3 / 1.2 × 1.1 ≈ 119.
    /// </summary>
    public void HitEnemy(Player attacker, DamageProperty dp)
    {
        if (mIsInvincible)
            return;
        
        if(IsBoss())
        {
            dp.buff += attacker.GetSkills().GetSkill(SkillsType.BOSS_HUNTER);
        }
        else
        {
            dp.buff += attacker.GetSkills().GetSkill(SkillsType.MONSTER_HUNTER);
        }

        dp.buff += attacker.GetSkills().GetDamageBoothDependsOnState(this);
        float finalDamageBoost = Mathf.Max(0, 1 + attacker.GetSkills().GetSkill(SkillsType.FINAL_DAMAGE));
        dp.damage = (int)(dp.damage * (1 + dp.buff) / (1 + dp.debuff) * finalDamageBoost);

        // In multiplayer only this client's hits on enemies not rising from a grave are sent, and
        // HP waits for OnHitResponse. Defending enemies send a tenth, ice-armoured frost stones a
        // reduced share; the boss damage total adds at most the remaining HP.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            if (dp.isLocal && GetState() != GRAVEBORN_STATE)
            {
                int responseDamage = dp.damage;
                if (NeedShowDefent())
                {
                    responseDamage = responseDamage / 10;
                }
                else if(EnemyType == EnemyType.FROST_STONE && ((FrostStone)this).HasIceArmor)
                {
                    responseDamage = (int)(responseDamage * FrostStoneParameter.ICE_ARMOR_DECREASE_DAMAGE);
                }
                else if(EnemyType == EnemyType.DEMSTER && NeedShowDefent())
                {
                    responseDamage = (int)(responseDamage * 0.2f);
                }

                if (IsBoss())
                {
                    int finalDamage = Mathf.Min(Hp, responseDamage);
                    mGameWorld.BossTotalDamage += finalDamage;
                }

                if (dp.wType != WeaponType.NONE)
                {
                    mLocalPlayer.HitEnemy();
                }
                EnemyOnHitRequest request = new EnemyOnHitRequest(EnemyID, responseDamage, (byte)dp.wType, dp.criticalAttack, dp.weaponid);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
        else
        {
            // Single-player applies everything locally; health steal is based on the damage before
            // the defence reduction below.
            if (attacker.GetSkills().HasSkill(SkillsType.HEALTH_STEAL))
            {
                attacker.RecoverHP(attacker.GetSkills().GetSkill(SkillsType.HEALTH_STEAL) * dp.damage);
            }

            if (NeedShowDefent())
            {
                dp.damage = dp.damage / 10;
            }
            else if(EnemyType == EnemyType.FROST_STONE && ((FrostStone)this).HasIceArmor)
            {
                dp.damage = (int)(dp.damage * FrostStoneParameter.ICE_ARMOR_DECREASE_DAMAGE);
            }
            else if(EnemyType == EnemyType.DEMSTER && NeedShowDefent())
            {
                dp.damage = (int)(dp.damage * 0.2f);
            }

            OnHit(dp);
        }

        // Blood at the hit point for non-bosses, limited by the blood timer shared with
        // OnHitResponse.
        if (!IsBoss() && GetLastBloodEffectTimer().Ready())
        {
            mGameWorld.GetHitBloodPool().CreateObject(dp.hitpoint, Vector3.zero, Quaternion.identity);
            GetLastBloodEffectTimer().Do();
        }

        // Damage-type skills and the weapon's self-triggered skill run for a playing attacker; a
        // selfSkill of 0 is skipped.
        if (attacker != null && attacker.InPlayingState())
        {
            attacker.GetSkills().PlayerHitTheTargetByDamageType(dp);

            if (dp.wType != WeaponType.NONE)
            {
                int selfSkill = attacker.GetWeapon().GetHitTriggeredSkillToSelf();
                if (selfSkill != 0)
                {
                    attacker.TriggerSkillFromOtherPlayer(selfSkill);
                }
            }
        }
    }

    public override void OnHitTarget(GameUnit target, CreatureSkill skill, int Count)
    {
        DamageProperty dp = new DamageProperty(this, skill.Damage, skill.PlayerDamageType);
        target.OnHit(dp);
    }

    public virtual Vector3 GetColliderCenterPosition()
    {
        // +0.8f to get the rotationg Node position instead of the feet
        return entityTransform.position + Vector3.up * 0.8f;
    }

    /// <summary>
    /// False while dead even if turning was enabled, so a corpse stops rotating toward its last
    /// look-at point.
    /// </summary>
    public virtual bool CanTurn()
    {
        return mCanTurn && mState != DEAD_STATE;
    }

    /// <summary>
    /// After the base setup, db.speed starts at the current run speed.
    /// </summary>
    public override void CreateNavMeshAgent()
    {
        base.CreateNavMeshAgent();
        db.speed = mRunSpeed;
    }

    /* Catching State*/
    protected static List<GameUnit> mTargetList = new List<GameUnit>();
    /// <summary>
    /// Refills one static list shared by all enemies, so the result holds only until the next call
    /// by any enemy. The local player is always added; playing robots and protected items only on
    /// the master.
    /// </summary>
    protected List<GameUnit> GetTargetList()
    {
        mTargetList.Clear();
        mTargetList.Add(mLocalPlayer);
        if (IsMasterPlayer)
        {
            foreach (Robot robot in mGameWorld.GetRobotList())
            {
                if (robot.InPlayingState())
                {
                    mTargetList.Add(robot);
                }
            }
            foreach (ProtectedItem item in mGameWorld.GetProtectedItemList())
            {
                if (item.InPlayingState())
                {
                    mTargetList.Add(item);
                }
            }
        }
        return mTargetList;
    }



    /// <summary>
    /// Stamps catching and sync times, forces an immediate path update and shows foot particles;
    /// EndCatching stops the path and hides them.
    /// </summary>
    public virtual void StartCatching()
    {
        SetCatchingTimeNow();
        SetUpdatePosTimeNow();
        UpdateNavMeshInCatching(true);

        DisplayFootParticles();
    }

    /// <summary>
    /// Repaths toward mTargetPosition when forced or every 3 / mRunSpeed seconds, e.g. every 0.5 s
    /// at speed 6. Forced updates use 720°/s angular speed, others 120°/s, and manual turning is
    /// switched off so DoLogic does not rotate against the path.
    /// </summary>
    public override void UpdateNavMeshInCatching(bool force)
    {
        if (force || Time.time - mLastUpdateNavMeshTime > 3f / mRunSpeed)
        {
            mLastUpdateNavMeshTime = Time.time;

            if (mTarget != null)
            {
                Vector3 desPos = mTargetPosition;
                if (null != db)
                {
                    db.enabled = true;
                    db.Resume();
                    db.SetDestination(desPos);
                    db.speed = mRunSpeed;
                    if (force)
                    {
                        db.angularSpeed = 720f;
                    }
                    else
                    {
                        db.angularSpeed = 120f;
                    }
                    SetCanTurn(false);
                }
            }
        }
    }

    /// <summary>
    /// Non-masters only play the run clip and repath. In co-op the master spends a frame sending
    /// its position whenever mUpdatePosInterval has passed and decides on the other frames; other
    /// modes decide every frame.
    /// </summary>
    public virtual void DoCatching()
    {
        PlayAnimation(RunAnimationName, WrapMode.Loop);
        UpdateNavMeshInCatching(false);

        if (IsMasterPlayer)
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                if (GetUpdatePosTimeDuration() > mUpdatePosInterval)
                {
                    SetUpdatePosTimeNow();
                    EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.CATCHING), GetTransform().position);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
                else
                {
                    if (CheckTargetInCatching())
                    {
                        MakeDecisionInCatching();
                    }
                }
            }
            else
            {
                if (CheckTargetInCatching())
                {
                    MakeDecisionInCatching();
                }
            }
        }
    }

    /// <summary>
    /// Forces a search when there is no target; if still none, the enemy goes IDLE, tells co-op
    /// peers, and returns false so no decision is made this frame.
    /// </summary>
    public virtual bool CheckTargetInCatching()
    {
        if (mTarget == null)
        {
            ChooseTargetPlayer(true);
        }
        if (mTarget == null)
        {
            SetState(IDLE_STATE);
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.IDLE), entityTransform.position);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Acts only inside attack range: attack if the line is clear and the cooldown has passed, idle
    /// if clear but cooling down. Out of range, or without a clear line, the enemy keeps catching.
    /// </summary>
    protected virtual void MakeDecisionInCatching()
    {
        if (SqrDistanceFromPlayer < AttackRange * AttackRange)
        {
            if (canHitTarget())
            {
                if (GetAttackTimeDuration() > attackFrequency)
                {
                    SetState(ATTACK_STATE);
                    if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                    {
                        EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.ATTACK), entityTransform.position);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                    }
                }
                else
                {
                    SetState(IDLE_STATE);
                    if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                    {
                        EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.IDLE), entityTransform.position);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                    }
                }
            }
        }
    }

    public virtual void EndCatching()
    {
        StopNavMesh();

        HideFootParticles();
    }

    /// <summary>
    /// A negative speed, the default, uses mRunSpeed; the repath stamp is reset so
    /// UpdateNavMeshInCatching waits a full interval after this move.
    /// </summary>
    public void MoveToward(Vector3 position, float speed = -1)
    {
        mLastUpdateNavMeshTime = Time.time;
        
        if (null != db)
        {
            db.enabled = true;
            db.Resume();
            db.SetDestination(position);
            if (speed < 0)
            {
                db.speed = mRunSpeed;
            }
            else
            {
                db.speed = speed;
            }
            SetCanTurn(false);
        }
    }

    public void PlayRunAnimation()
    {
        PlayAnimation(RunAnimationName, WrapMode.Loop);
    }

    public void ChangeNavigationSpeed(float speed)
    {
         db.speed = speed;
    }

    /* Attacked State */
    override public void ResetAttack(CreatureSkill skill)
    {
        SetAttackTimeNow();
        LookAtTargetHorizontal();
        attacked = false;

        ResetCheckHitList(skill.Interval);
    }

    /// <summary>
    /// Rebuilds mCheckHitList with the local player and each playing robot and protected item, each
    /// with a fresh CountTimer of the given interval; remote players are not added.
    /// </summary>
    private void ResetCheckHitList(float interval)
    {
        mCheckHitList.Clear();
        mCheckHitList.Add(mLocalPlayer, new CountTimer(interval));
        foreach (Robot robot in mGameWorld.GetRobotList())
        {
            if (robot.InPlayingState())
            {
                mCheckHitList.Add(robot, new CountTimer(interval));
            }
        }
        foreach (ProtectedItem item in mGameWorld.GetProtectedItemList())
        {
            if (item.InPlayingState())
            {
                mCheckHitList.Add(item, new CountTimer(interval));
            }
        }
    }

    /// <summary>
    /// Like UpdateNavMeshInCatching but with a caller-given speed for both the interval and the
    /// agent, and always 720°/s turning.
    /// </summary>
    public void UpdateNavMeshInDash(bool force, float speed)
    {
        if (force || Time.time - mLastUpdateNavMeshTime > 3f / speed)
        {
            mLastUpdateNavMeshTime = Time.time;

            if (mTarget != null)
            {
                Vector3 desPos = mTargetPosition;
                if (null != db)
                {
                    db.enabled = true;
                    db.Resume();
                    db.SetDestination(desPos);
                    db.speed = speed;
                    db.angularSpeed = 720f;
                    SetCanTurn(false);
                }
            }
        }
    }

    public float GetUpdatePosInterval()
    {
        return mUpdatePosInterval;
    }

    /// <summary>
    /// True when facing within about 18° of the look-at point, since cos 18.2° ≈ 0.95.
    /// </summary>
    public bool IsReachLookAtAngle()
    {
        Vector3 deltaVec = mTargetToLookAt - entityTransform.position;
        float dot = Vector3.Dot(deltaVec.normalized, entityTransform.forward);
        return dot >= 0.95f;
    }

    /// <summary>
    /// Network state ID: under the new system the condition state's ID for the matching EnemyState,
    /// otherwise the enum value itself.
    /// </summary>
    public byte GetID(EEnemyStateID enemyStateId)
    {
        if (IsNewState)
        {
            EnemyState tempState = GameApp.GetInstance().GetGameWorld().GetEnemyState(enemyStateId);
            return mStateSwitchDic[tempState].ID;
        }
        return (byte)enemyStateId;
    }

    /// <summary>
    /// Type-based boss check, separate from the virtual instance IsBoss().
    /// </summary>
    public static bool IsBoss(EnemyType enemyType)
    {
        if (enemyType == EnemyType.SLASHER ||
            enemyType == EnemyType.DEAD_EYE ||
            enemyType == EnemyType.FROST_STONE ||
            enemyType == EnemyType.CERBERLISK ||
            enemyType == EnemyType.SPECIAL_SLASHER ||
            enemyType == EnemyType.CRIMSON_QUEEN)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Enabling sets the counter to 99, past mMaxDeltaCount, so any pending smoothing offset is
    /// dropped rather than resumed.
    /// </summary>
    public void SetRemoteEnemyMove(bool enable)
    {
        mRemoteEnemyMove = enable;
        if (enable)
        {
            mCurrentDeltaCount = 99;
        }
    }

    /* Dead State */
    protected virtual void PlayDeadSound()
    {
        int random = UnityEngine.Random.Range(0, 100);
        if (random < 50)
        {
            PlaySound("RPG_Audio/Enemy/enemy_dead1");
        }
        else
        {
            PlaySound("RPG_Audio/Enemy/enemy_dead2");
        }
    }

    /// <summary>
    /// Runs once when entering DEAD: the master drops money for non-bosses, material drops are
    /// checked, the object leaves the ENEMY layer and the corpse style is chosen. Banelings always
    /// get the critical death, MYTH370 and TANK never.
    /// </summary>
    public virtual void StartDead()
    {
        if (IsMasterPlayer && !IsBoss())
        {
            OnLoot();
        }

        if (IsBoss())
        {
            SwVoidDataManager.GetInstance().DropBossMaterial(GetPosition());
        }
        else
        {
            SwVoidDataManager.GetInstance().CheckDropMaterial(GetPosition());
        }

        entityObject.layer = PhysicsLayer.DEFAULT;
        deadRemoveBodyTimer = new Timer();

        // Check if Critical Attacked
        if (EnemyType == EnemyType.BANELING)
        {
            criticalAttacked = true;
        }
        else if (EnemyType == EnemyType.MYTH370 || EnemyType == EnemyType.TANK)
        {
            criticalAttacked = false;
        }

        // Both paths use a 3-second body timer; only the second SetTimer argument differs with the
        // critical flag.
        if (criticalAttacked)
        {
            deadRemoveBodyTimer.SetTimer(3f, true);
        }
        else
        {
            deadRemoveBodyTimer.SetTimer(3f, false);
        }

        // Show Blood Effect
        GameObject tBloodObject = null;
        GameObject tGroundObject = null;

        Vector3 tSurfaceNormal = GetGround();

        // One roll picks both the red blood prefab (below 50 the first) and the ground decal index
        // (roll % 3) + 1, from 1 to 3; e.g. roll 47 gives the first prefab and decal 3.
        int random = UnityEngine.Random.Range(0, 100);
        if (bloodColor == BloodColor.Red)
        {
            if (random < 50)
            {
                tBloodObject = Resources.Load(EffectName.DEAD_BLOOD_RED) as GameObject;
            }
            else
            {
                tBloodObject = Resources.Load(EffectName.DEAD_BLOOD_RED2) as GameObject;
            }
            int index = ((random % 3) + 1);
            tGroundObject = Resources.Load("_Old/_Effect/Blood_Ground" + index) as GameObject;
        }
        else if (bloodColor == BloodColor.Green)
        {
            tBloodObject = Resources.Load(EffectName.DEAD_BLOOD_GREEN) as GameObject;
            tGroundObject = Resources.Load("_Old/_Effect/Blood_Ground4") as GameObject;
        }


        // Can't use Pool due to actual GameObject pointer is required
        GameObject.Instantiate(tBloodObject, entityTransform.position + Vector3.up * 1.2f, Quaternion.identity);
        // The decal sits 0.1 above the floor height GetGround just stored, rotated flat and then
        // tilted onto the surface normal.
        GameObject ground = GameObject.Instantiate(tGroundObject, new Vector3(entityTransform.position.x, mFloorHeight + 0.1f, entityTransform.position.z), Quaternion.Euler(270, 0, 0)) as GameObject;
        // Non-critical decals start at 30% size and grow through ScaleScript up to its maximum;
        // critical ones keep full size.
        if (!criticalAttacked)
        {
            ground.transform.localScale *= 0.3f;

            ScaleScript scaleScript = ground.AddComponent<ScaleScript>();
            scaleScript.enabled = true;
            scaleScript.scaleSpeed = 0.1f;
            scaleScript.enableMaxScale = true;
            scaleScript.maxScale = 0.3f;
        }

        Quaternion quat = Quaternion.FromToRotation(Vector3.up, tSurfaceNormal);
        ground.transform.rotation = quat * ground.transform.rotation;

        // Critical deaths spawn a pooled corpse with a random yaw and one of three clips (30%,
        // 35%, 35%); DoDead then destroys the original object at once.
        if (criticalAttacked)
        {
            random = UnityEngine.Random.Range(0, 360);
            GameObject clone = mGameWorld.GetDeadBodyPool(mEnemyType).CreateObject(new Vector3(entityTransform.position.x, mFloorHeight + 0.1f, entityTransform.position.z), Vector3.zero, Quaternion.Euler(0, random, 0));
            clone.transform.rotation = quat * clone.transform.rotation;
            random = UnityEngine.Random.Range(0, 100);
            if (random < 30)
            {
                clone.animation.Play("ani");
            }
            else if (random < 65)
            {
                clone.animation.Play("ani02");
            }
            else
            {
                clone.animation.Play("ani03");
            }
        }

        // Play dead slam sound
        random = UnityEngine.Random.Range(0, 100);
        if (random < 50)
        {
            AudioManager.GetInstance().PlaySound(AudioName.ENEMY_SMASH01, entityObject);
        }
        else
        {
            AudioManager.GetInstance().PlaySound(AudioName.ENEMY_SMASH02, entityObject);
        }

        // Update Cash and Exp
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            // Single-player credits cash and kill recovery here; multiplayer does it in
            // OnHitResponse.
            AddCashAndExpToPlayer();
            mLocalPlayer.RecoveryWhenMakeKills();
        }

        // Add Kills to All Players
        mLocalPlayer.AddKillsByAllPlayers(1);


        DestroyNavMeshAgent();
    }

    public virtual void DoDead()
    {
        if (criticalAttacked)
        {
            Destroy();
            return;
        }

        // Non-critical corpses stay until the body timer is ready, then fade out.
        if (deadRemoveBodyTimer != null && deadRemoveBodyTimer.Ready())
        {
            SetState(FADE_OUT_STATE);
        }
    }

    public virtual void EndDead()
    {
    }

    /* Enemy Attack State */
    public virtual void StartEnemyAttack()
    {
        // Same reset as ResetAttack, but each target gets a CountTimer with a 99-second interval.
        SetAttackTimeNow();
        LookAtTargetHorizontal();
        attacked = false;
        ResetCheckHitList(99f);
    }

    public virtual void DoEnemyAttack()
    {
        // CheckHit runs every frame of the swing; the clip is clamped, so the enemy returns to
        // IDLE once it reaches its full length.
        PlayAnimation(AnimationString.ENEMY_ATTACK, WrapMode.ClampForever);

        CheckHit();

        if (AnimationPlayed(AnimationString.ENEMY_ATTACK, 1f))
        {
            SetState(IDLE_STATE);
        }
    }

    public virtual void EndEnemyAttack()
    {
    }

    /* Enemy Idle State */
    public virtual void StartEnemyIdle()
    {
        // Stamps idle time and, on the master, may pick a new target when the find timer allows.
        SetIdleTimeNow();
        if (IsMasterPlayer)
        {
            ChooseTargetPlayer(false);
        }
    }

    public virtual void StartEnemyIdleFromDoor()
    {
        // Door spawn: back on the ENEMY layer, acceleration timer started, placed 0.2 above the
        // floor with a rock effect, pathing created, and mission enemies take a protected-item
        // target.
        entityObject.layer = PhysicsLayer.ENEMY;

        mAccelerateTimer.Do();
        GetGround();
        entityTransform.position = new Vector3(entityTransform.position.x, mFloorHeight + 0.2f, entityTransform.position.z);

        mGameWorld.CreateEnemyEffect(EEnemyEffectType.GRAVE_ROCK2, entityTransform.position, Quaternion.identity);
        CreateNavMeshAgent();
        if (IsMasterPlayer && mHasMission)
        {
            AssignMission();
        }
    }

    protected virtual void StartEnemyIdleFromGrave()
    {
        entityObject.layer = PhysicsLayer.ENEMY;

        mAccelerateTimer.Do();
        CreateNavMeshAgent();
        if (IsMasterPlayer && mHasMission)
        {
            AssignMission();
        }
    }

    public virtual void DoEnemyIdle()
    {
        // Idle plays its loop and keeps facing the target; decisions happen only on the master.
        PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
        LookAtTargetHorizontal();
        if (IsMasterPlayer)
        {
            if (CheckTargetInEnemyIdle())
            {
                MakeDecisionInEnemyIdle();
            }
        }
    }

    public virtual bool CheckTargetInEnemyIdle()
    {
        if (mTarget == null || !mTarget.InPlayingState())
        {
            ChooseTargetPlayer(true);
        }
        if (mTarget == null)
        {
            return false;
        }
        return true;
    }

    protected virtual void MakeDecisionInEnemyIdle()
    {
        // Waits 0.1 s of idle first. Out of range: chase. In range with the cooldown done: attack
        // if the line is clear, else chase. In range while cooling down: the idle stamp is
        // renewed, so the 0.1 s wait starts again.
        if (GetIdleTimeDuration() > 0.1f)
        {
            if (SqrDistanceFromPlayer < AttackRange * AttackRange)
            {
                if (GetAttackTimeDuration() > attackFrequency)
                {
                    if (canHitTarget())
                    {
                        SetState(ATTACK_STATE);
                        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                        {
                            EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.ATTACK), entityTransform.position);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                        }
                    }
                    else
                    {
                        SetState(CATCHING_STATE);
                        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                        {
                            EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.CATCHING), entityTransform.position);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                        }
                    }
                }
                else
                {
                    SetIdleTimeNow();
                }
            }
            else
            {
                SetState(CATCHING_STATE);
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                {
                    EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.CATCHING), entityTransform.position);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
    }

    public virtual void EndEnemyIdle()
    {
    }

    /* Enemy GotHit State */
    protected virtual void PlayGotHitSound()
    {
    }

    public virtual void StartGotHit()
    {
        // Pathing stops so the hit reaction plays in place, and the hit time is stamped.
        StopNavMesh();
        PlayGotHitSound();
        mLastGotHitTime = Time.time;
    }

    public virtual void DoGotHit()
    {
        PlayAnimation(AnimationString.ENEMY_GOTHIT, WrapMode.ClampForever);
        if (AnimationPlayed(AnimationString.ENEMY_GOTHIT, 1f))
        {
            SetState(IDLE_STATE);
        }
    }

    public virtual void EndGotHit()
    {
    }

    public virtual void StartGraveBorn()
    {
        // Sinks 2 units and leaves the ENEMY layer; GetGround stores the floor height that
        // DoGraveBorn rises to.
        entityTransform.Translate(Vector3.down * 2f);
        entityObject.layer = PhysicsLayer.DEFAULT;
        GetGround();
    }

    public virtual void DoGraveBorn()
    {
        PlayAnimation(AnimationString.ENEMY_RUN, WrapMode.Loop);
        // Rises 2 units per second until 0.2 above the floor; from the floor that is 2.2 units,
        // about 1.1 s. Then IDLE starts and the grave-specific setup runs.
        entityTransform.Translate(Vector3.up * Time.deltaTime * 2f);
        if (entityTransform.position.y >= mFloorHeight + 0.2f)
        {
            SetState(IDLE_STATE);
            StartEnemyIdleFromGrave();
        }
    }

    public virtual void EndGraveBorn()
    {
        Vector3 temp = entityTransform.position;
        // Snaps up to the 0.2 offset if the state ends before rising fully, and restores the ENEMY
        // layer.
        if (temp.y < mFloorHeight + 0.2f)
        {
            entityTransform.position = new Vector3(entityTransform.position.x, mFloorHeight + 0.2f, entityTransform.position.z);
        }
        entityObject.layer = PhysicsLayer.ENEMY;
    }

    public virtual void StartFadeOut()
    {
        // Fading needs a material with _BumpMap, which gets an alpha shader; otherwise the enemy
        // is destroyed at once.
        if (mMaterial != null && mMaterial.HasProperty("_BumpMap"))
        {
            mMaterial.shader = Shader.Find("StarWarfare/Enemy/Alpha_Bumped_Specular");
        }
        else
        {
            Destroy();
        }
    }

    public virtual void DoFadeOut()
    {
        // Alpha drops by 0.5 per second, so fading from 1 takes about 2 s; once below zero the
        // enemy is destroyed and the material's alpha property set back to 1.
        if (alpha < 0)
        {
            Destroy();
            mMaterial.SetFloat("_AlphaAfterDead", 1);
        }
        else
        {
            alpha -= Time.deltaTime / 2;
            mMaterial.SetFloat("_AlphaAfterDead", alpha);
        }


    }

    public virtual void EndFadeOut()
    {

    }

    public virtual string GetMeshPath()
    {
        return BoneName.EnemyMesh;
    }

    public void SendStateChangeRequest()
    {
        // Sends the current condition state's ID and position in multiplayer.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            EnemyStateRequest request = new EnemyStateRequest(EnemyID, mConditionState.ID, entityTransform.position);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public void SendStateChangeRequest(ConditionState state)
    {
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            EnemyStateRequest request = new EnemyStateRequest(EnemyID, state.ID, entityTransform.position);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public void EnemyGotHitAnimation()
    {
        PlayGotHitSound();
        PlayAnimation(AnimationString.ENEMY_GOTHIT, WrapMode.Once);
    }

    public void SetInvincible(bool invincible)
    {
        mIsInvincible = invincible;
    }

    /// <summary>
    /// Drops money with probability pickupRate. GetLoot's total is split into total /
    /// (LOOT_CASH_STACK × money scale) + 1 pickups of equal truncated size, scattered ±sqrt(amount)
    /// on x and z, or ±sqrt(amount − 1) without present loot, 1 above the floor. A single pickup
    /// without present loot lands on the enemy.
    /// </summary>
    public void OnLoot()
    {
        float rv = UnityEngine.Random.value;
        if (rv < pickupRate)
        {
            GetGround();
            float floorY = GetFloorHeight();

            int remainMoney = GetLoot();
            float moneyScale = Mathf.Pow(1.07f, DifficultLevel);
            moneyScale = Mathf.Min(moneyScale, 5f);
            moneyScale *= lootCashScale;
            int amount = (int)(remainMoney / (Global.LOOT_CASH_STACK * moneyScale) + 1);

            for (int i = 0; i < amount; i++)
            {
                float lootAmount = isPresentLooted ? amount : amount - 1;
                float offRange = Mathf.Pow(lootAmount, 0.5f);

                float offSetX = UnityEngine.Random.Range(-offRange, offRange);
                float offSetZ = UnityEngine.Random.Range(-offRange, offRange);

                Vector3 pos = new Vector3(entityTransform.position.x + offSetX, floorY + 1f, entityTransform.position.z + offSetZ);

                GameWorld.TryCreatePickUp(LootType.MONEY, pos, (short)(remainMoney / amount), 0, null);
            }
        }
    }

    /* Hit Logic Judgement*/

    override public bool UnitCanBeHitByRay(Vector3 position, float distance)
    {
        // Aims 1 unit above the enemy; true when the first wall, floor or enemy hit within
        // distance is on the ENEMY layer, which can be another enemy standing in between.
        Vector3 targetPos = GetPosition() + new Vector3(0, 1, 0);
        Ray ray = new Ray(position, targetPos - position);

        RaycastHit hit;
        int layerMask = 1 << PhysicsLayer.WALL_AGAINST_BULLET | 1 << PhysicsLayer.FLOOR | 1 << PhysicsLayer.ENEMY;
        if (Physics.Raycast(ray, out hit, distance, layerMask))
        {
            if (hit.collider.gameObject.layer == PhysicsLayer.ENEMY)
            {
                return true;
            }
        }

        return false;
    }

    public virtual bool inShield()
    {
        return false;
    }
}
