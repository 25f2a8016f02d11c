/*
 * Shared base for boss enemies: Init resets boss state, the hit handlers turn damage into
 * flinches, rage and death, and DoLogic drives a contact-damage checker each frame. Local hits go
 * through OnHit and networked results through OnHitResponse, and both use the same hit-count
 * threshold to enter the hit state. DoGotHit then picks rage or idle through NeedRage. Coop boss
 * fights add defend (shield) handling, dash states and coop network requests through HandleMessage
 * and the Coop* methods. The nested BossTouch and BossDefend helpers must have Init called before
 * DoLogic or the defend and born-shield paths use them.
 */
using UnityEngine;

public abstract class EnemyBoss : Enemy
{
    /// <summary>
    /// Used to index mMaxCatchingTimeArray through its int value, so the order of the members
    /// matters.
    /// </summary>
    public enum MindState
    {
        NORMAL = 0,
        RAGE1 = 1,
        RAGE2 = 2,
        Count = 3
    }

    public enum ECoopBossMode
    {
        None = 0,
        LongIdle = 1,
        RangeIdle = 2,
        Normal = 3,
    }

    /// <summary>
    /// Maps this boss's type to 0, 1 or 2; any other type logs an error and returns -1.
    /// </summary>
    public int Index
    {
        get
        {
            switch (mEnemyType)
            {
                case EnemyType.SLASHER:
                    return 0;
                case EnemyType.DEAD_EYE:
                    return 1;
                case EnemyType.FROST_STONE:
                    return 2;
            }
            Debug.LogError("no index.");
            return -1;
        }
    }

    protected Collider mBodyCollider;
    protected Collider mFlyBodyCollider;

    protected GameObject[] mTrails;

    protected GameObject mBipObject;

    protected MindState mMindState = MindState.NORMAL;
    public static EnemyState BOSS_INIT_STATE = new BossInitState();
    public static EnemyState BOSS_RAGE_STATE = new BossRageState();
    public static EnemyState BOSS_STEP_BACK_STATE = new BossStepBackState();

    /// <summary>
    /// Indexed by (int)mMindState, so NORMAL reads entry 0 and RAGE1 reads entry 1.
    /// </summary>
    protected float[] mMaxCatchingTimeArray = new float[2];

    /// <summary>
    /// Counts how many hp-loss steps have already triggered the hit state, so each step of
    /// mHpPercentagePerHit flinches the boss only once.
    /// </summary>
    protected int mCurrentHitTime = 0;

    protected string mWalkAudioName = string.Empty;

    /// <summary>
    /// Fraction of MaxHp below which NeedRage switches to RAGE1; with the default 0.4 and 1000 max
    /// hp, rage starts once hp is below 400.
    /// </summary>
    protected float mHpPercetageToRage = 0.4f;

    /// <summary>
    /// Size of each hp-loss step that forces the hit state; 0.15 of 1000 max hp gives a step every
    /// 150 hp lost.
    /// </summary>
    protected float mHpPercentagePerHit = 0.15f;

    protected float mGroupAttackDistance = 0;

    protected int mAttackCount = 0;

    public float MaxCatchingTime
    {
        get
        {
            return mMaxCatchingTimeArray[(int)mMindState];
        }
    }

    public float GroupAttackDistance
    {
        get
        {
            return mGroupAttackDistance;
        }
    }

    public void IncreaseAttackCount()
    {
        mAttackCount++;
    }

    public int GetAttackCount()
    {
        return mAttackCount;
    }

    public void ResetAttackCount()
    {
        mAttackCount = 0;
    }

    protected bool mIsDead = false;
    public override bool IsDead
    {
        get
        {
            return mIsDead;
        }
    }

    public int MeleeAttackHasUsedNum = 0;

    protected int mMeleeAttackHasHitPlayer = 0;

    public sStepBack StepBack = new sStepBack();

    public sDashAttack DashAttackParameter = new sDashAttack();

    protected ENextAction mNextAction = ENextAction.None;

    /// <summary>
    /// While true, each hit shows the shield effect until the defend duration passes
    /// EnemyBossParameter.MAX_DEFEND_TIME.
    /// </summary>
    protected bool mIsInDefent = false;

    protected BossTouch mBossTouch = new BossTouch();
    public BossDefend mBossDefend = new BossDefend();

    public override bool IsBoss()
    {
        return true;
    }

    /// <summary>
    /// Resets the boss to NORMAL with a zero hit count and a live flag, and sets the dead timer
    /// that DoDead waits on. A subclass loadParameters runs before the mind state is reset.
    /// </summary>
    public override void Init(GameObject gObject)
    {
        base.Init(gObject);

        entityObject.layer = PhysicsLayer.BOSS;

        loadParameters();
        mMindState = MindState.NORMAL;

        InitBossLevelTime();
        mDeltaPosition = Vector3.zero;

        mCurrentHitTime = 0;
        mDeadTimer.SetTimer(3f);
        mIsDead = false;

        // States flagged as new are left alone; otherwise the boss starts idle.
        if (!this.IsNewState)
        {
            this.SetState(Enemy.IDLE_STATE);
        }

        if (entityObject.transform.Find("SecondAnimation") != null)
        {
            mSecondAnim = new GameUnit.SecondAnimation();
            GameObject animObj = entityObject.transform.Find("SecondAnimation").gameObject;
            mSecondAnim.Init(this, animObj);
        }

        // In single-player mode with a partner present, max hp is doubled and hp is filled to the
        // new maximum, e.g. 5000 becomes 10000.
        if (GameApp.GetInstance().GetGameMode().IsSingle() && GlobalData.GetInstance().Partner != null)
        {
			hp = maxHp = maxHp * 2;
        }
    }

    public string RageSoundName;
    public virtual void InitBossLevelTime()
    {
        mLastCatchingTime = Time.time;
    }

    /// <summary>
    /// Returns true only on the call that first finds hp under the rage threshold, and it moves the
    /// mind state to RAGE1 at that point. Later calls return false while the state stays RAGE1.
    /// </summary>
    public bool NeedRage()
    {
        if (mMindState == MindState.RAGE1)
        {
            return false;
        }
        if (this.Hp < this.MaxHp * mHpPercetageToRage)
        {
            mMindState = MindState.RAGE1;
            return true;
        }
        return false;
    }

    public bool IsInBossCoop = false;
    private ECoopBossMode mCoopBossMode = ECoopBossMode.None;

    public MindState GetMindState()
    {
        return mMindState;
    }

    public int GetMindStateInt()
    {
        return (int)mMindState;
    }

    public void SetMindState(MindState state)
    {
        mMindState = state;
    }

    protected virtual void loadParameters()
    {

    }

    /// <summary>
    /// Ignores force and picks a random target. In coop mode it sends the change to the network,
    /// which assumes the target is a Player because it is cast to read its channel ID.
    /// </summary>
    protected override void ChooseTargetPlayer(bool force)
    {
        GameUnit target = this.GetRandomTarget();
        if (target != null)
        {
            this.ChangeTarget(target);
            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                EnemyChangeTargetRequest request = new EnemyChangeTargetRequest(this.EnemyID, (target as Player).GetChannelID(), this.entityTransform.position);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
    }

    public override void PlaySound(string name)
    {
        // Positional sound with linear rolloff out to 200 units.
        AudioManager.GetInstance().PlaySoundAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 200);
    }

    public override void PlaySoundSingle(string name)
    {
        AudioManager.GetInstance().PlaySoundSingleAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 200);
    }

    public override void DoShoutAudio()
    {
    }

    /// <summary>
    /// Turns emission on or off on the ParticleEmitter of the first child of every trail object;
    /// mTrails must already be assigned.
    /// </summary>
    public virtual void EnableTrailEffect(bool bEnable)
    {
        if (bEnable)
        {
            foreach (GameObject obj in mTrails)
            {
                obj.transform.GetChild(0).GetComponent<ParticleEmitter>().emit = true;
            }
        }
        else
        {
            foreach (GameObject obj in mTrails)
            {
                obj.transform.GetChild(0).GetComponent<ParticleEmitter>().emit = false;
            }
        }
    }

    protected virtual void StopSoundOnHit()
    {

    }

    /// <summary>
    /// Local damage path: applies dp.damage directly to hp. Damage is still applied while defend is
    /// showing, and the defend flag is cleared once the defend has lasted longer than
    /// MAX_DEFEND_TIME.
    /// </summary>
    public override void OnHit(DamageProperty dp)
    {
        if (!this.InPlayingState())
        {
            return;
        }

        if (NeedShowDefent())
        {
            mBossDefend.ShowDefend();
            if (mBossDefend.GetDefendDuration() > EnemyBossParameter.MAX_DEFEND_TIME)
            {
                mIsInDefent = false;
            }
        }

        // Only local weapon hits are reported to the local player.
        if (dp.wType != WeaponType.NONE && dp.isLocal)
        {
            mLocalPlayer.HitEnemy();
        }
        mLastDamageProperty = dp;
        this.hp -= dp.damage;

        Vector3 point = Vector3.zero;
        if (this.GetHitPoint(out point))
        {
            GameObject blood = Resources.Load("SW2_Effect/dragon_blood") as GameObject;
            Object.Instantiate(blood, point, Quaternion.identity);
        }

        // Triggers a flinch each time the total hp lost passes the next step. With maxHp 1000, a
        // step of 0.15 and mCurrentHitTime 0, losing more than 150 hp sets the counter to 1 and
        // the next flinch needs more than 300. A single large hit still moves the counter up by
        // only one step.
        if (maxHp - hp > (mCurrentHitTime + 1) * maxHp * mHpPercentagePerHit && hp > 0)
        {
            mCurrentHitTime++;
            ChangeToHitState();
            GameObject blood = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
            Object.Instantiate(blood, bipObject.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Networked damage result: hp is taken from newHp rather than computed here. Positive hp plays
    /// blood and may flinch, and exactly zero runs the kill path. A negative newHp reaches neither
    /// branch.
    /// </summary>
    public override void OnHitResponse(int newHp, int killerID, bool criticalAttack, WeaponType weaponType)
    {
        if (!this.InPlayingState())
        {
            return;
        }

        this.Hp = newHp;

        if (NeedShowDefent())
        {
            mBossDefend.ShowDefend();
            if (mBossDefend.GetDefendDuration() > EnemyBossParameter.MAX_DEFEND_TIME)
            {
                mIsInDefent = false;
            }
        }

        if (Hp > 0)
        {
            Vector3 point = Vector3.zero;
            // The local killer's own hit uses the ray hit point for blood; hits by others place
            // blood at the bip object.
            if (killerID == Lobby.GetInstance().GetChannelID())
            {
                if (GetHitPoint(out point))
                {
                    GameObject blood = Resources.Load("SW2_Effect/dragon_blood") as GameObject;
                    Object.Instantiate(blood, point, Quaternion.identity);
                }
            }
            else
            {
                GameObject blood = Resources.Load("SW2_Effect/dragon_blood") as GameObject;
                Object.Instantiate(blood, bipObject.transform.position, Quaternion.identity);
            }

            if (maxHp - hp > (mCurrentHitTime + 1) * maxHp * mHpPercentagePerHit)
            {
                mCurrentHitTime++;
                ChangeToHitState();
                GameObject blood = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
                Object.Instantiate(blood, bipObject.transform.position, Quaternion.identity);
            }
        }
        else if (Hp == 0)
        {
            if (killerID == Lobby.GetInstance().GetChannelID())
            {
                Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
                localPlayer.RecoveryWhenMakeKills();
            }

            // Rewards, the world kill counter and the dead state are applied only in the Hp == 0
            // branch.
            this.AddCashAndExpToPlayer();
            GameApp.GetInstance().GetGameWorld().TotalEnemyKilled += 1;
            ChangeToDeadState();
        }
    }

    /// <summary>
    /// Secondary animation updates before the base logic, and contact damage is checked after it.
    /// </summary>
    public override void DoLogic(float deltaTime)
    {
        if (mSecondAnim != null)
        {
            mSecondAnim.Update();
        }

        base.DoLogic(deltaTime);

        mBossTouch.Update();
    }

    /// <summary>
    /// A lost target drops the boss back to idle.
    /// </summary>
    public override bool CheckTargetInCatching()
    {
        if (mTarget == null)
        {
            this.SetState(Enemy.IDLE_STATE);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The master plays the run animation and updates the nav mesh path. In coop multiplayer, a
    /// frame that sends the periodic position sync skips the decision, and decisions run on the
    /// frames in between. Non-master clients only check the target, which can drop them to idle.
    /// </summary>
    public override void DoCatching()
    {
        PlayAnimation(RunAnimationName, WrapMode.Loop);

        UpdateNavMeshInCatching(false);

        if (IsMasterPlayer)
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                if (this.GetUpdatePosTimeDuration() > mUpdatePosInterval)
                {
                    SetUpdatePosTimeNow();
                    EnemyStateRequest request = new EnemyStateRequest(EnemyID, GetID(EEnemyStateID.CATCHING), GetTransform().position, mTargetUserId);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
                else
                    if (CheckTargetInCatching())
                    {
                        this.MakeDecisionInCatching();
                    }
            }
            else
            {
                if (CheckTargetInCatching())
                {
                    this.MakeDecisionInCatching();
                }
            }
        }
        else
        {
            this.CheckTargetInCatching();
        }
    }

    /// <summary>
    /// mIsDead becomes true once the dead timer set in Init is ready, and it stays true after that.
    /// </summary>
    public override void DoDead()
    {
        if (!mIsDead && mDeadTimer.Ready())
        {
            mIsDead = true;
        }
    }

    public override void StartEnemyIdle()
    {
        SetIdleTimeNow();
    }

    /// <summary>
    /// Only the master makes idle decisions, and only when the state is not flagged new.
    /// </summary>
    public override void DoEnemyIdle()
    {
        PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
        if (IsMasterPlayer && !IsNewState)
        {
            MakeDecisionInEnemyIdle();
        }
    }

    /// <summary>
    /// After the hit animation finishes once, the boss rages if NeedRage reports the threshold just
    /// crossed, and goes idle otherwise.
    /// </summary>
    public override void DoGotHit()
    {
        PlayAnimation(AnimationString.ENEMY_GOTHIT, WrapMode.ClampForever);
        if (AnimationPlayed(AnimationString.ENEMY_GOTHIT, 1.0f))
        {
            if (NeedRage())
            {
                this.SetState(BOSS_RAGE_STATE);
            }
            else
            {
                this.SetState(Enemy.IDLE_STATE);
            }
        }
    }

    public virtual void StartBossInit()
    {
    }

    public virtual void DoBossInit()
    {
    }

    public virtual void EndBossInit()
    {
    }

    public virtual void StartBossRage()
    {
    }

    public virtual void EndBossRage()
    {
    }

    /// <summary>
    /// The base handler gets the message first. Target-position, look-at and update-flag messages
    /// are handled but still return false. The CoopDead next action turns a skill-idle decision
    /// into defend mode and notifies the network.
    /// </summary>
    public override bool HandleMessage(EConditionMessage message)
    {
        if (base.HandleMessage(message))
        {
            return true;
        }

        if (message == EConditionMessage.EMakeDecisionInIdle)
        {
            MakeDecisionInEnemyIdle();
            return true;
        }

        if (message == EConditionMessage.EChangeTargetPositionInCoop)
        {
            this.mTargetPosition = this.mGameWorld.GetBossCoop().GetAttackPosition(this);
        }
        else if (message == EConditionMessage.ELookAtTargetPostion)
        {
            LookAtTargetHorizontal();
        }
        else if (message == EConditionMessage.ENeedUpdateTargetPosition)
        {
            NeedUpdateTargetPosition = true;
        }
        else if (message == EConditionMessage.EMakeDecisionInSkillIdle && mNextAction == ENextAction.CoopDead)
        {
            SetInDefend();
            SendStateChangeRequest(mConditionState);
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                // The request carries this boss's EnemyID as its data.
                BossCoopRequest req = new BossCoopRequest(6, 4);
                req.Data.AddInt(this.EnemyID);
                GameApp.GetInstance().GetNetworkManager().SendRequest(req);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// If the boss is in one of the coop dash or skill-idle states, the coop controller is told
    /// about the hit before the normal hit-state change.
    /// </summary>
    public override void ChangeToHitState()
    {
        if (IsStateMatch("CoopDash") || IsStateMatch("CoopDash2") || IsStateMatch("CoopSkillIdle"))
        {
            this.mGameWorld.GetBossCoop().OnGotHitInDash(this);
        }
        base.ChangeToHitState();
    }

    public override bool NeedShowDefent()
    {
        return mIsInDefent;
    }

    /// <summary>
    /// Clears the pending action, enters the rage state, and starts the defend timer used by the
    /// hit handlers.
    /// </summary>
    public void SetInDefend()
    {
        mNextAction = ENextAction.None;
        this.SetState(BOSS_RAGE_STATE);
        mIsInDefent = true;
        mBossDefend.SetDefendTimeNow();
    }

    /// <summary>
    /// Same as SetInDefend but keeps the current state, restarting only the defend flag and timer.
    /// </summary>
    public void SetInDefendRepetition()
    {
        mNextAction = ENextAction.None;
        mIsInDefent = true;
        mBossDefend.SetDefendTimeNow();
    }

    public void SetNextAction(ENextAction action)
    {
        mNextAction = action;
    }

    public override float GetHitColliderRadius()
    {
        return cc.radius;
    }

    /// <summary>
    /// Contact damage: while the boss is alive, a local player inside the touch radius takes damage
    /// and the boss checks knockback. Update dereferences mBoss and mLocalPlayer, so Init must run
    /// first.
    /// </summary>
    public class BossTouch
    {
        public Enemy mBoss;
        private Player mLocalPlayer;
        public int mTouchDamage;
        /// <summary>
        /// Stored squared so Update can compare against sqrMagnitude; a radius of 3 is stored as 9.
        /// </summary>
        public float mTouchRadiusSqr;
        public float mTouchKnockSpeed;
        private PlayerDamageType mPlayerDamageType;
        public Timer mTouchTimer = new Timer();

        public void Init(Enemy boss, Player player, BossParameter param, int damageIndex, float radius, float knockSpeed)
        {
            mTouchTimer.SetTimer(2f);
            mBoss = boss;
            mLocalPlayer = player;
            // damageIndex picks both the damage amount and the damage type from the boss
            // parameters.
            mTouchDamage = param.GetDamage(damageIndex);
            mTouchRadiusSqr = radius * radius;
            mTouchKnockSpeed = knockSpeed;
            mPlayerDamageType = param.GetDamageType(damageIndex);
        }

        public void Update()
        {
            if (mBoss.IsDead)
                return;

            // The timer restarts only when damage lands, so a player who is out of range does not
            // use up the wait.
            if (mTouchTimer.Ready())
            {
                if ((mLocalPlayer.GetTransform().position - mBoss.GetPosition()).sqrMagnitude < mTouchRadiusSqr)
                {
                    mTouchTimer.Do();
                    DamageProperty dp = new DamageProperty(mBoss, mTouchDamage, mPlayerDamageType);
                    mLocalPlayer.OnHit(dp);
                    mBoss.CheckKnocked(mTouchKnockSpeed);
                }
            }
        }
    }

    /// <summary>
    /// Owns the shield effect shown on hits during defend mode and the separate born-shield effect
    /// used by CoopBorn.
    /// </summary>
    public class BossDefend
    {

        private Enemy mBoss;
        public Timer showDefendTimer = new Timer(0.2f);
        public GameObject defendObj;
        private float mLastDefendTime = 0;
        public GameObject bornDefentObj;

        public void Init(Enemy boss)
        {
            mBoss = boss;
            GameObject obj = Resources.Load(EffectName.Boss_Shield) as GameObject;
            // The shield is spawned 2 units below the bip object and parented to it so it follows
            // the boss; it starts hidden.
            defendObj = GameObject.Instantiate(obj, mBoss.bipObject.transform.position + Vector3.down * 2, Quaternion.identity) as GameObject;
            defendObj.transform.parent = mBoss.bipObject.transform;
            defendObj.SetActive(false);


            GameObject bornDefentObject = Resources.Load(EffectName.Boss_Born_Shield) as GameObject;
            // The born shield is not parented to the boss and starts hidden.
            bornDefentObj = GameObject.Instantiate(bornDefentObject) as GameObject;
            bornDefentObj.SetActive(false);

            showDefendTimer.SetTimer(0.2f);
        }

        /// <summary>
        /// Deactivating and reactivating restarts the effect, and the 0.2 timer throttles repeated
        /// hits so the effect does not restart every frame.
        /// </summary>
        public void ShowDefend()
        {
            if (showDefendTimer.Ready())
            {
                defendObj.SetActive(false);
                defendObj.SetActive(true);
                showDefendTimer.Do();
            }
        }

        public void SetDefendTimeNow()
        {
            mLastDefendTime = Time.time;
        }

        public float GetDefendDuration()
        {
            return Time.time - mLastDefendTime;
        }
    }

    /// <summary>
    /// Starts the coop entrance: enters the CoopBorn state in LongIdle mode, becomes invincible and
    /// shows the born shield. mBossDefend.Init must have run first.
    /// </summary>
    public virtual void CoopBorn()
    {
        SetState("CoopBorn");

        mCoopBossMode = ECoopBossMode.LongIdle;

        SetInvincible(true);

        mBossDefend.bornDefentObj.SetActive(true);
    }

    public virtual void StartCoopRange()
    {
        SetState("CoopRangeIdle");
    }

    public virtual void StartCoopRage()
    {
        SetState(EnemyBoss.BOSS_RAGE_STATE);
    }

    public virtual void JoinBattle()
    {

    }

    /// <summary>
    /// Sets the dash destination and stops further target-position updates before entering
    /// CoopDash.
    /// </summary>
    public virtual void CoopMoveToPosition(Vector3 position)
    {
        mTargetPosition = position;
        NeedUpdateTargetPosition = false;
        SetState("CoopDash");
    }

    public virtual void CoopCastSkill()
    {

    }

    /// <summary>
    /// Gives an index for four boss types by subtracting 9 from the enum value, and returns -1 for
    /// any other type.
    /// </summary>
    public static int GetBossIndex(EnemyType type)
    {
        switch (type)
        {
            case EnemyType.SLASHER:
            case EnemyType.DEAD_EYE:
            case EnemyType.FROST_STONE:
            case EnemyType.CERBERLISK:
                {
                    return ((int)type - 9);
                }
            default:
                break;
        }
        return -1;
    }

    public override void StartDead()
    {
        SwVoidDataManager.GetInstance().DropBossMaterial(GetPosition());
    }

    /// <summary>
    /// The boss shadow starts hidden unless the quality setting is low.
    /// </summary>
    protected override void CreateShadow(float size)
    {
        base.CreateShadow(size);

        if (!GameApp.GetInstance().GetUserState().IsLowQuality())
        {
            this.Shadow.SetActive(false);
        }
    }

    /// <summary>
    /// Has an effect only at low quality, matching CreateShadow.
    /// </summary>
    public void SetShadow(bool enable)
    {
        if (GameApp.GetInstance().GetUserState().IsLowQuality())
        {
            this.Shadow.SetActive(enable);
        }
    }

    /// <summary>
    /// The argument is used as an index into the boss parameters for both damage and damage type,
    /// not as a raw damage amount.
    /// </summary>
    public override DamageProperty CreateDamageProperty(int damage)
    {
        DamageProperty dp = new DamageProperty(this, mBossParameter.GetDamage(damage), mBossParameter.GetDamageType(damage));
        return dp;
    }

    /// <summary>
    /// Casts toward a point 1.8 units above the boss's position against wall, floor and boss
    /// layers. It returns true only when the nearest hit within distance is on the boss layer, so a
    /// wall or floor in between blocks the hit.
    /// </summary>
    public override bool UnitCanBeHitByRay(Vector3 position, float distance)
    {
        Vector3 centerPosition = GetPosition() + GetTransform().up * 1.8f;

        Ray r = new Ray(position, centerPosition - position);

        int layerMask = (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.FLOOR) | (1 << PhysicsLayer.BOSS);

        RaycastHit hit;
        bool bHasHit = Physics.Raycast(r, out hit, distance, layerMask);
        if (bHasHit && hit.collider.gameObject.layer == PhysicsLayer.BOSS)
        {
            return true;
        }
        return false;
    }

    public override Vector3 GetColliderCenterPosition()
    {
        return GetPosition() + GetTransform().up * 2;
    }
}
