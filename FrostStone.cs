/*
 * Runs a frost boss enemy: it picks attacks, handles its ice armor and breaks nearby destructible
 * objects. A static constructor builds the attack state objects once, and every instance shares
 * them. Init must run before any decision method, because it fills the squared attack radii, the
 * per-mind-state chance tables and the four armor effect objects. The idle and catching decision
 * methods choose the next state from distance and mind state, and send it with
 * SendStateChangeRequest. DoLogic and OnHitTarget update the armor flags and hit counters that the
 * idle decision reads on later passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrostStone : EnemyBoss
{
    /// <summary>
    /// Each attack state is a static, so every FrostStone compares against and switches to the same
    /// objects. ChangeToHitState and DoLogic therefore test membership by reference, for example
    /// against the three jump states.
    /// </summary>
    public static EnemyState FROST_STONE_BORN_STATE;
    public static EnemyState FROST_STONE_MELEE_ATTACK_STATE01;
    public static EnemyState FROST_STONE_MELEE_ATTACK_STATE02;
    public static EnemyState FROST_STONE_JUMP_ATTACK_STATE01;
    public static EnemyState FROST_STONE_JUMP_ATTACK_STATE02;
    public static EnemyState FROST_STONE_JUMP_ATTACK_STATE03;
    public static EnemyState FROST_STONE_DASH_ATTACK_STATE;
    public static EnemyState FROST_STONE_RANDOM_DASH_ATTACK_STATE01;
    public static EnemyState FROST_STONE_RANDOM_DASH_ATTACK_STATE02;
    public static EnemyState FROST_STONE_RANDOM_DASH_ATTACK_STATE03;
    public static EnemyState FROST_STONE_SMALL_SNOW_BALL_ATTACK_STATE;
    public static EnemyState FROST_STONE_BIG_SNOW_BALL_ATTACK_STATE;
    public static EnemyState FROST_STONE_ICE_SPIKE_ATTACK_STATE;
    public static EnemyState FROST_STONE_ARMOR_UP_STATE;
    public static EnemyState FROST_STONE_DASH_MOVE_STATE;

    public FrostStoneWallCheckScript mWallCheck;
    /// <summary>
    /// Set false in DoLogic when the armor breaks. While true, ChangeToHitState ignores hit
    /// reactions, and the idle decision will not pick the armor-up state.
    /// </summary>
    public bool HasIceArmor;
    /// <summary>
    /// Time.time when the armor last broke. The idle decision waits ICE_ARMOR_REFRESH_ARMOR_TIME
    /// after this before it can pick armor-up again.
    /// </summary>
    public float mRemoveArmorTime;
    /// <summary>
    /// HP baseline for armor breaking: DoLogic drops the armor once hp falls far enough below this
    /// value.
    /// </summary>
    public float StartArmorHp;
    /// <summary>
    /// Counts hits from RandomDashAttackSkill on the local player, kept apart from the melee
    /// counter that drives step-back.
    /// </summary>
    public float CurrentRandomDashHitNum;
    // 让BOSS具备破坏能力
    private float mDestructbleDistanceSqr;

    public FrostStone()
    {
        GameUnitType = global::EGameUnitType.ENEMY;
        this.EnemyType = global::EnemyType.FROST_STONE;
        IsNewState = true;
    }

    static FrostStone()
    {
        // The jump start, the random dash start and the third random dash step are plain
        // EnemyPlayAnimState objects configured through initializers. The other attacks use their
        // own state classes.
        FROST_STONE_BORN_STATE = new FrostStoneBornState();
        FROST_STONE_MELEE_ATTACK_STATE01 = new FrostStoneMeleeAttackState1();
        FROST_STONE_MELEE_ATTACK_STATE02 = new FrostStoneMeleeAttackState2();
        FROST_STONE_JUMP_ATTACK_STATE01 = new EnemyPlayAnimState
        {
            AnimName = AnimationString.ENEMY_JUMPSTART,
            IsLookAtTarget = true,
            Sound=AudioName.FROSTSTONE_JUMP01,
        };
        FROST_STONE_JUMP_ATTACK_STATE02 = new FrostStoneJumpAttack2();
        FROST_STONE_JUMP_ATTACK_STATE03 = new FrostStoneJumpAttack3(); 
        FROST_STONE_DASH_ATTACK_STATE = new FrostStoneDashAttackState();
        FROST_STONE_RANDOM_DASH_ATTACK_STATE01 = new EnemyPlayAnimState
        {
            AnimName = "random",
            IsLookAtTarget = true,
            Sound = AudioName.FROSTSTONE_RANDOM,
            SoundTime=0.2f
        };
        FROST_STONE_RANDOM_DASH_ATTACK_STATE02 = new FrostStoneRandomDashState();
        FROST_STONE_RANDOM_DASH_ATTACK_STATE03 = new EnemyPlayAnimState
        {
            AnimName = AnimationString.BOSS_DASH03,
            IsLookAtTarget=true
        };
        FROST_STONE_SMALL_SNOW_BALL_ATTACK_STATE = new FrostStoneSmallSnowBallAttackState();
        FROST_STONE_BIG_SNOW_BALL_ATTACK_STATE = new FrostStoneBigSnowBallAttack();
        FROST_STONE_ICE_SPIKE_ATTACK_STATE = new FrostStoneIceSpikeState();
        FROST_STONE_ARMOR_UP_STATE = new FrostStoneArmorUpState();
        FROST_STONE_DASH_MOVE_STATE = new FrostStoneDashMoveState();
    }
    public class Skill : BossSkill
    {
        public CreatureMeleeAttackSkill MeleeAttackSkill1;
        public CreatureMeleeAttackSkill MeleeAttackSkill2;
        public CreatureMeleeAttackSkill DashAttackSkill;
        public CreatureMeleeAttackSkill RandomDashAttackSkill;
        public CreatureMeleeAttackSkill JumpAttackSkill;
        public Skill()
        {
        }

        /// <summary>
        /// Builds the five attack skills. The two melee skills hit through bone colliders: the head
        /// for skill 1, the right hand and arm for skill 2. The dash, random dash and jump skills
        /// set HitRadius with a CheckTime of (0, 1) and have no colliders assigned.
        /// </summary>
        public void Init(GameObject go)
        {
            // FindChild returns null for a missing bone, so reading .gameObject would throw if the
            // model lacks any of these three bones.
            Collider head = go.transform.FindChild(BoneName.FROSTSTONE_HEAD).gameObject.collider;
            Collider rightHand = go.transform.FindChild(BoneName.FROSTSTONE_RIGHT_HAND).gameObject.collider;
            Collider rightArm = go.transform.FindChild(BoneName.FROSTSTONE_RIGHT_ARM).gameObject.collider;
            MeleeAttackSkill1 = new CreatureMeleeAttackSkill();
            MeleeAttackSkill1.CheckTime = FrostStoneParameter.MELEE_ATTACK_CHECK_TIME1;
            MeleeAttackSkill1.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.MELEE_ATTACK01);
            MeleeAttackSkill1.Colliders = new Collider[1] { head };
            MeleeAttackSkill1.KnockDownSpeed = FrostStoneParameter.MELEE_ATTACK_KNOCK_SPEED1;

            MeleeAttackSkill2 = new CreatureMeleeAttackSkill();
            MeleeAttackSkill2.CheckTime = FrostStoneParameter.MELEE_ATTACK_CHECK_TIME2;
            MeleeAttackSkill2.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.MELEE_ATTACK02);
            MeleeAttackSkill2.Colliders = new Collider[2] { rightHand, rightArm };
            MeleeAttackSkill2.KnockDownSpeed = FrostStoneParameter.MELEE_ATTACK_KNOCK_SPEED2;

            DashAttackSkill = new CreatureMeleeAttackSkill();
            DashAttackSkill.CheckTime = new Vector2(0, 1);
            DashAttackSkill.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.DASH);
            DashAttackSkill.HitRadius = FrostStoneParameter.DASH_ATTACK.DASH_HIT_RADIUS;
            DashAttackSkill.KnockDownSpeed = FrostStoneParameter.DASH_ATTACK.DASH_KNOCK_SPEED;

            // The random dash uses the same damage type, radius and knock speed as the dash. It is
            // still a separate object because OnHitTarget tells the two apart by reference to
            // count their hits separately.
            RandomDashAttackSkill = new CreatureMeleeAttackSkill();
            RandomDashAttackSkill.CheckTime = new Vector2(0, 1);
            RandomDashAttackSkill.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.DASH);
            RandomDashAttackSkill.HitRadius = FrostStoneParameter.DASH_ATTACK.DASH_HIT_RADIUS;
            RandomDashAttackSkill.KnockDownSpeed = FrostStoneParameter.DASH_ATTACK.DASH_KNOCK_SPEED;

            JumpAttackSkill = new CreatureMeleeAttackSkill();
            JumpAttackSkill.CheckTime = new Vector2(0, 1);
            JumpAttackSkill.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.JUMP_ATTACK);
            JumpAttackSkill.HitRadius = FrostStoneParameter.JUMP_ATTACK_HIT_RADIUS;
            JumpAttackSkill.Radius=0;
            JumpAttackSkill.KnockDownSpeed = FrostStoneParameter.JUMP_ATTACK_KNOCK_SPEED;
            MoveAudioName = AudioName.FROSTSTONE_RUN;
        }
    }
    /// <summary>
    /// Squared radii: index 0 is melee and index 1 is range. Comparing them with
    /// SqrDistanceFromPlayer avoids a square root; a melee radius of 5 is stored as 25.
    /// </summary>
    float[] mAttackRadiusSqr = new float[2];

    public override void Init(GameObject gObject)
    {
        // base.Init runs first because the lines after it read entityTransform and entityObject.
        base.Init(gObject);        
        attackRange = FrostStoneParameter.MELEE_ATTACK_RADIUS;
        mAttackRadiusSqr[0] = FrostStoneParameter.MELEE_ATTACK_RADIUS * FrostStoneParameter.MELEE_ATTACK_RADIUS;
        mAttackRadiusSqr[1] = FrostStoneParameter.RANGE_ATTACK_RADIUS * FrostStoneParameter.RANGE_ATTACK_RADIUS;
        RageSoundName = AudioName.FROSTSTONE_RAGE;
        bipObject = entityTransform.FindChild("Bip01").gameObject;
        mHpPercetageToRage = FrostStoneParameter.HP_PERCENTAGE_TO_RAGE;
        mHpPercentagePerHit = FrostStoneParameter.HP_PERCENTAGE_PER_HIT;
        mTurnSpeed = FrostStoneParameter.TURN_SPEED;
        mRunSpeed = FrostStoneParameter.RUN_SPEED[0];
        CreateShadow(1f);
        ConditionStateManager.GetInstance().InitConditionState(this);        
        // Builds three rows, one per mind state index, for each chance table. Each row holds one
        // entry per candidate attack: 2 for melee, 6 for middle and 2 for range. The index that
        // comes out of GetRandomIndex maps to a state by position in these rows.
        for (int i = 0; i < 3; i++)
        {
            mMeleeAttackChances[i] = new float[]
            {
                FrostStoneParameter.MELEE_ATTACK_CHANCE1[i],
                FrostStoneParameter.MELEE_ATTACK_CHANCE2[i],
            };
            mMiddleAttackChances[i] = new float[]{
                FrostStoneParameter.MIDDLE_ATTACK_CHANCE1[i],
                FrostStoneParameter.MIDDLE_ATTACK_CHANCE2[i],
                FrostStoneParameter.MIDDLE_ATTACK_CHANCE3[i],
                FrostStoneParameter.MIDDLE_ATTACK_CHANCE4[i],
                FrostStoneParameter.MIDDLE_ATTACK_CHANCE5[i],
                FrostStoneParameter.MIDDLE_ATTACK_CHANCE6[i],
            };
            mRangeAttackChances[i] = new float[]{
                FrostStoneParameter.RANGE_ATTACK_CHANCE1[i],
                FrostStoneParameter.RANGE_ATTACK_CHANCE2[i],
            };
        }
        mBossTouch.Init(this, mLocalPlayer, FrostStoneParameter.GetInstance(), 0, FrostStoneParameter.TOUCH_RADIUS, FrostStoneParameter.TOUCH_KNOCK_SPEED);
        mBossDefend.Init(this);
        
        mSkill.Init(entityObject);
        CreateNavMeshAgent();
        db.radius = 4f;
        StepBack = FrostStoneParameter.STEP_BACK;
        DashAttackParameter = FrostStoneParameter.DASH_ATTACK;
        mWallCheck = entityObject.GetComponentInChildren<FrostStoneWallCheckScript>();
        // Squared once here, so DoLogic can compare it with Vector3.SqrMagnitude each frame.
        mDestructbleDistanceSqr = FrostStoneParameter.DESTRUCTBLE_DISTANCE * FrostStoneParameter.DESTRUCTBLE_DISTANCE;// 让BOSS具备破坏能力
        
        GameObject armor;
        // The add order fixes the index layout that SetArmor relies on: 0 is spine, 1 is head, 2
        // is left hand and 3 is right hand.
        armor = Pool.sAllocate("SW2_Effect/B3_Armorup_exist01");
        mArmorList.Add(armor);
        armor.transform.parent = entityObject.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1");
        armor = Pool.sAllocate("SW2_Effect/B3_Armorup_exist");
        mArmorList.Add(armor);
        armor.transform.parent = entityObject.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head");
        armor = Pool.sAllocate("SW2_Effect/B3_Armorup_exist_bingjia_L");
        mArmorList.Add(armor);
        armor.transform.parent = entityObject.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand");
        armor = Pool.sAllocate("SW2_Effect/B3_Armorup_exist_bingjia_R");
        mArmorList.Add(armor);
        armor.transform.parent = entityObject.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");

        // After parenting, the local pose is zeroed so each effect sits exactly on its bone. It
        // stays hidden until SetArmor(true).
        foreach (GameObject go in mArmorList)
        {
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.SetActive(false);
        }
    }
    List<GameObject> mArmorList = new List<GameObject>();

    public Skill mSkill = new Skill();
    float[][] mMeleeAttackChances = new float[3][]; 
    float[][] mMiddleAttackChances = new float[3][];    
    float[][] mRangeAttackChances = new float[3][];
    /// <summary>
    /// Runs only after a target exists and the idle time for the current mind state has passed. It
    /// then picks a random target and, in coop, announces it with the player's channel ID. After
    /// that it takes the first matching branch in priority order: coop death, step-back, armor-up,
    /// melee, middle range, and finally range.
    /// </summary>
    protected override void MakeDecisionInEnemyIdle()
    {
        if (mTarget == null)
        {
            // Retried each idle tick, and it returns early while no target can be chosen, so the
            // indexing below never runs without a target.
            ChooseTargetPlayer(true);
        }
        if (mTarget == null)
        {
            return;
        }
        if (Time.time - StateStartTime > FrostStoneParameter.IDLE_TIME[(int)mMindState])
        {
            GameUnit chooseTarget = GetRandomTarget();
            
            ChangeTarget(chooseTarget);
            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                EnemyChangeTargetRequest req = new EnemyChangeTargetRequest(EnemyID, (chooseTarget as Player).GetChannelID(), entityTransform.position);
                GameApp.GetInstance().GetNetworkManager().SendRequest(req);
            }

            if (mNextAction == ENextAction.CoopDead)
            {
                SetInDefend();
                SendStateChangeRequest(mConditionState);

                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    BossCoopRequest req = new BossCoopRequest(6, (int)EnemyCoopCmd.Dead);
                    req.Data.AddInt(EnemyID);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(req);
                }
            }
            else if ((!IsHardMode() && (mMeleeAttackHasHitPlayer >= StepBack.TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM)) || (MeleeAttackHasUsedNum >= StepBack.TRIGGER_STEP_BACK_MELEE_ATTACK_NUM))
            {
                mMeleeAttackHasHitPlayer = 0;
                MeleeAttackHasUsedNum = 0;
                SetState(EnemyBoss.BOSS_STEP_BACK_STATE);
                SendStateChangeRequest(mConditionState);
            }
            else if (mMindState >= BossMindState.AVERAGE && !HasIceArmor && Time.time - mRemoveArmorTime > FrostStoneParameter.ICE_ARMOR_REFRESH_ARMOR_TIME)
            {
                SetState(FROST_STONE_ARMOR_UP_STATE);
                SendStateChangeRequest(mConditionState);
                Debug.Log("装冰甲");
            }
            else if (SqrDistanceFromPlayer < mAttackRadiusSqr[0])
            {
                // The row is chosen by casting mMindState to an int, so it must stay within the
                // three rows built in Init. Index 0 picks the head attack and index 1 the right
                // arm attack.
                int index = GameWorld.GetRandomIndex(mMeleeAttackChances[(int)mMindState]);
                if (index == 0)
                {
                    SetState(FROST_STONE_MELEE_ATTACK_STATE01);
                }
                else if (index == 1)
                {
                    SetState(FROST_STONE_MELEE_ATTACK_STATE02);
                }
                else
                {
                    Debug.LogError("..");
                }
                SendStateChangeRequest(mConditionState);
            }
            else if (SqrDistanceFromPlayer < mAttackRadiusSqr[1])
            {
                StartMiddleAttack();
            }
            else
            {
                StartRangeAttack();
            }
           
        }
    }

    /// <summary>
    /// Counts only hits on the local player. Melee 1, melee 2 and the dash feed the step-back
    /// counter; the random dash has its own counter. Other skills are counted only by the base
    /// class.
    /// </summary>
    public override void OnHitTarget(GameUnit target, CreatureSkill skill, int Count)
    {
        base.OnHitTarget(target, skill, Count);
        if(target.GameUnitType == EGameUnitType.LOCAL_PLAYER)
        {
            if(skill == mSkill.MeleeAttackSkill1 || skill == mSkill.MeleeAttackSkill2 || skill == mSkill.DashAttackSkill)
            {
                mMeleeAttackHasHitPlayer++;
            }
            else if( skill == mSkill.RandomDashAttackSkill)
            {
                CurrentRandomDashHitNum++;
            }
        }
    }

    /// <summary>
    /// Switches the layer to DEFAULT, spawns the blood effect at the Bip01 bone, and clamps the
    /// death animation on its last frame. Cash and experience are granted here only in
    /// single-player mode.
    /// </summary>
    public override void StartDead()
    {
        base.StartDead();
        mDeadTimer.Do();
        entityObject.layer = PhysicsLayer.DEFAULT;
        GameObject deadEffect =  Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
        Object.Instantiate(deadEffect, bipObject.transform.position, Quaternion.identity);
        PlayAnimation(AnimationString.ENEMY_DEAD, WrapMode.ClampForever);
        
        if( GameApp.GetInstance().GetGameMode().IsSingle()){
            AddCashAndExpToPlayer();
        }
        
        //播放死亡声音
        PlaySound(AudioName.FROSTSTONE_DEAD);

        // Armor element 0's active flag shows whether the armor is visible. Hiding it this way
        // also plays the break effects.
        if (mArmorList[0].activeSelf)
        {
            SetArmor(false);
        }
    }
    /// <summary>
    /// In melee range it attacks at once. Past MAX_CATCHING_TIME it switches to a middle or range
    /// attack by distance. Otherwise it sets no state and keeps catching.
    /// </summary>
    protected override void MakeDecisionInCatching()
    {
       
        if (SqrDistanceFromPlayer < mAttackRadiusSqr[0])
        {
            int index = GameWorld.GetRandomIndex(mMeleeAttackChances[(int)mMindState]);
            if (index == 0)
            {
                SetState(FROST_STONE_MELEE_ATTACK_STATE01);
            }
            else if(index == 1)
            {
                SetState(FROST_STONE_MELEE_ATTACK_STATE02);
            }
            else
            {
                Debug.LogError("dd");
            }
            SendStateChangeRequest(mConditionState);
        }
        else if (Time.time - StateStartTime > SlasherParameter.MAX_CATCHING_TIME)
        {
            if (SqrDistanceFromPlayer < mAttackRadiusSqr[1])
            {
                StartMiddleAttack();
            }
            else
            {
                StartRangeAttack();
            }
        }
	}
    /// <summary>
    /// The hit reaction is skipped while armored and during any of the three jump states, so those
    /// states are never cut off by incoming damage.
    /// </summary>
    public override void ChangeToHitState()
    {
        if (!HasIceArmor && (mConditionState.mState != FROST_STONE_JUMP_ATTACK_STATE01) && (mConditionState.mState != FROST_STONE_JUMP_ATTACK_STATE02) && (mConditionState.mState != FROST_STONE_JUMP_ATTACK_STATE03))
        {
            base.ChangeToHitState();
        }
    }

    public override void DoLogic(float deltaTime)
    {
        base.DoLogic(deltaTime);
        // Only the master player decides the armor break; other clients get the
        // FrostStoneRemoveIceArmorRequest instead. Example: with maxHp 1000 and a drop fraction of
        // 0.1, the armor breaks once more than 100 hp has been lost since StartArmorHp, unless a
        // jump state is running.
        if (HasIceArmor && IsMasterPlayer && (StartArmorHp - hp) > FrostStoneParameter.ICE_ARMOR_DROP_HP * maxHp &&  mConditionState.mState != FROST_STONE_JUMP_ATTACK_STATE01 && mConditionState.mState != FROST_STONE_JUMP_ATTACK_STATE02 && mConditionState.mState != FROST_STONE_JUMP_ATTACK_STATE03)
        {
            HasIceArmor = false;
            SetState(Enemy.GOTHIT_STATE);
            SendStateChangeRequest(mConditionState);
            Debug.Log("移除冰甲");
            // Records the break time that starts the re-armor cooldown checked in
            // MakeDecisionInEnemyIdle.
            mRemoveArmorTime = Time.time;
            SetArmor(false);
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                FrostStoneRemoveIceArmorRequest req = new FrostStoneRemoveIceArmorRequest(EnemyID);
                GameApp.GetInstance().GetNetworkManager().SendRequest(req);
            }
        }
        
        // 让BOSS具备破坏能力
        Dictionary<string, DestructibleObjectScript> destructibleDic = GameApp.GetInstance().GetGameWorld().GetDestructibleDic();
        // Null entries are skipped. The loop stops after the first object in range, so at most one
        // destructible is hit per frame.
        foreach (DestructibleObjectScript each in destructibleDic.Values)
        {
            if (each != null)
            {
                if (Vector3.SqrMagnitude(GetPosition() - each.transform.position) < mDestructbleDistanceSqr)
                {
                    each.OnHit(9999999, false);
                    break;
                }
            }
        }
	}


    /// <summary>
    /// Shows or hides all four armor pieces. When hiding, it spawns a matching break effect at each
    /// piece's current position and rotation, indexed 0 to 3 in the order Init added them.
    /// </summary>
    public void SetArmor(bool show)
    {
        foreach (GameObject go in mArmorList)
        {
            go.SetActive(show);
        }
        if (!show)
        {
            GameObject effectExpolor = Pool.sAllocate("SW2_Effect/B3_Armorup_break01", mArmorList[0].transform.position, 5f);
            effectExpolor.transform.rotation = mArmorList[0].transform.rotation;
            effectExpolor = Pool.sAllocate("SW2_Effect/B3_Armorup_break", mArmorList[1].transform.position, 5f);
            effectExpolor.transform.rotation = mArmorList[1].transform.rotation;
            effectExpolor = Pool.sAllocate("SW2_Effect/B3_Armorup_break_L", mArmorList[2].transform.position, 5f);
            effectExpolor.transform.rotation = mArmorList[2].transform.rotation;
            effectExpolor = Pool.sAllocate("SW2_Effect/B3_Armorup_break_R", mArmorList[3].transform.position, 5f);
            effectExpolor.transform.rotation = mArmorList[3].transform.rotation;
        }

    }

    /// <summary>
    /// Index 0 sends the boss back to catching instead of attacking. Indexes 1 to 5 map, in order,
    /// to small snowball, ice spike, jump start, random dash start and big snowball, matching the
    /// six columns of mMiddleAttackChances.
    /// </summary>
    void StartMiddleAttack()
    {
        int nextSkillIndex = GameWorld.GetRandomIndex(mMiddleAttackChances[(int)mMindState]);
        if (nextSkillIndex == 0)
        {
            SetState(EnemyBoss.CATCHING_STATE);
        }
        else if (nextSkillIndex == 1)
        {
            SetState(FROST_STONE_SMALL_SNOW_BALL_ATTACK_STATE);
        }
        else if (nextSkillIndex == 2)
        {
            SetState(FROST_STONE_ICE_SPIKE_ATTACK_STATE);
        }
        else if (nextSkillIndex == 3)
        {
            SetState(FROST_STONE_JUMP_ATTACK_STATE01);
        }
        else if (nextSkillIndex == 4)
        {
            SetState(FROST_STONE_RANDOM_DASH_ATTACK_STATE01);
        }
        else if (nextSkillIndex == 5)
        {
            SetState(FROST_STONE_BIG_SNOW_BALL_ATTACK_STATE);
        }
        else
        {
            Debug.LogError("dddd");
        }
        SendStateChangeRequest(mConditionState);
    }

    /// <summary>
    /// Index 0 is the dash attack and index 1 the big snowball, matching the two columns of
    /// mRangeAttackChances.
    /// </summary>
    void StartRangeAttack()
    {
        int nextSkillIndex = GameWorld.GetRandomIndex(mRangeAttackChances[(int)mMindState]);
        if (nextSkillIndex == 0)
        {
            SetState(FROST_STONE_DASH_ATTACK_STATE);
        }
        else if (nextSkillIndex == 1)
        {
            SetState(FROST_STONE_BIG_SNOW_BALL_ATTACK_STATE);
        }
        else
        {
            Debug.LogError("dddd");
        }
        SendStateChangeRequest(mConditionState);
    }
    /// <summary>
    /// The run sound loops for the whole catch state; EndCatching stops the same clip.
    /// </summary>
    public override void StartCatching()
    {
        base.StartCatching();
        PlaySoundLoop(AudioName.FROSTSTONE_RUN);
    }
    public override void EndCatching()
    {
        base.EndCatching();
        StopSound(AudioName.FROSTSTONE_RUN);
    }
    public override void StartGotHit()
    {
        base.StartGotHit();
        PlaySound(AudioName.FROSTSTONE_ATTACKED);
    }

    public override void CoopCastSkill()
    {
        // The integer Random.Range excludes its upper bound, so no is 1 or 2 and the state name is
        // "CoopSkill1" or "CoopSkill2".
        int no = UnityEngine.Random.Range(1, 3);
        SetState("CoopSkill" + no);
    }
    public override void StartCoopRage()
    {
        SetState("CoopRageState");
    }
}
