/*
 * Runs a boss enemy that picks its next attack from weighted chance tables chosen by distance band
 * and mind state, then moves into one of its static attack states and reports the change over the
 * network. Init must run before any AI or update call, because it fills the squared radii, chance
 * tables, skill hit data and all Funnel lists. DoLogic updates the Funnel objects every frame
 * while the boss is alive, and only the master player fires assist funnels on a timer, respawns
 * dead ones and broadcasts these actions in multiplayer. Tracking RPGs get IDs from 10 upward and
 * assist funnels from 0, so GetFunnel can tell them apart by ID. On death, StartDead raycasts for
 * a floor point and DoDead slides the body toward it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrimsonQueen : EnemyBoss 
{
	/// <summary>
	/// Holds the hit setup for the three melee-style attacks the boss states use. Init must be
	/// called with the boss GameObject before any of these fields are read, or they stay null.
	/// </summary>
	public class Skill : BossSkill
	{
		public CreatureMeleeAttackSkill MeleeAttackSkill1;
        public CreatureMeleeAttackSkill MeleeAttackSkill2;
        public CreatureMeleeAttackSkill DashAttackSkill;

		public Skill():base()
        {

        }
		/// <summary>
		/// Looks up the tail and both hand bones by name under go's transform and takes their
		/// colliders as hit volumes. If a bone name is not found, FindChild returns null and the
		/// .gameObject access throws.
		/// </summary>
		public void Init(GameObject go)
        {
            Collider tailCollider = go.transform.FindChild(BoneName.CRIMSON_QUEEN_TAIL).gameObject.collider;
            Collider leftHandCollider = go.transform.FindChild(BoneName.CRIMSON_QUEEN_LEFT_HAND).gameObject.collider;
            Collider rightHandCollider = go.transform.FindChild(BoneName.CRIMSON_QUEEN_RIGHT_HAND).gameObject.collider;

            MeleeAttackSkill1 = new CreatureMeleeAttackSkill();
            MeleeAttackSkill1.CheckTime = CrimsonQueenParameter.MELEE_ATTACK_CHECK_TIME1;
            MeleeAttackSkill1.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.MELEE_ATTACK01);
            // The first melee attack checks both hand colliders, while the second (below) checks
            // only the tail.
            MeleeAttackSkill1.Colliders = new Collider[2];
            MeleeAttackSkill1.Colliders[0] = leftHandCollider;
            MeleeAttackSkill1.Colliders[1] = rightHandCollider;
            MeleeAttackSkill1.KnockDownSpeed = CrimsonQueenParameter.MELEE_ATTACK_KNOCK_SPEED1;

            MeleeAttackSkill2 = new CreatureMeleeAttackSkill();
            MeleeAttackSkill2.CheckTime = CrimsonQueenParameter.MELEE_ATTACK_CHECK_TIME2;
            MeleeAttackSkill2.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.MELEE_ATTACK02);
            MeleeAttackSkill2.Colliders = new Collider[1];
            MeleeAttackSkill2.Colliders[0] = tailCollider;
            MeleeAttackSkill2.KnockDownSpeed = CrimsonQueenParameter.MELEE_ATTACK_KNOCK_SPEED2;

            // The dash attack gets no Colliders array and a HitRadius instead. Its check window is
            // the fixed Vector2 (0, 1) rather than a parameter constant.
            DashAttackSkill = new CreatureMeleeAttackSkill();
            DashAttackSkill.CheckTime = new Vector2(0f, 1f);
            DashAttackSkill.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.DASH);
            DashAttackSkill.HitRadius = CrimsonQueenParameter.DASH_ATTACK.DASH_HIT_RADIUS;
            DashAttackSkill.KnockDownSpeed = CrimsonQueenParameter.DASH_ATTACK.DASH_KNOCK_SPEED;
        }
	}
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed CrimsonQueen.
	/// </summary>
	public static CrimsonQueen Instance;

	
	public Skill mSkill = new Skill();

	/// <summary>
	/// Marks the unit as an enemy of this boss type and registers the instance in the static
	/// Instance field.
	/// </summary>
	public CrimsonQueen()
		: base()
	{
		GameUnitType = EGameUnitType.ENEMY;
		EnemyType = global::EnemyType.CRIMSON_QUEEN;
        IsNewState = true;
        Instance = this;
	}	
	
	/// <summary>
	/// Index 0 holds the squared melee radius and index 1 the squared range radius. Both are
	/// compared against SqrDistanceFromPlayer, so no square root is needed.
	/// </summary>
	private float[] mAttackRadiusSqr = new float[2];
	
	/// <summary>
	/// Each table is indexed first by (int)mMindState (three entries) and then by attack option.
	/// The melee and range tables have 2 options and the middle table has 5, matching the branches
	/// in StartMeleeAttack, StartMiddleAttack and StartRangeAttack.
	/// </summary>
	private float[][] mMeleeAttackChances = new float[3][];
	private float[][] mMiddleAttackChances= new float[3][];
	private float[][] mRangeAttackChances= new float[3][];
	
	/// <summary>
	/// These state objects are static, so every CrimsonQueen shares the same instances.
	/// </summary>
	public static EnemyState CRIMSON_QUEEN_BORN_STATE = new CrimsonQueenBornState();
	public static EnemyState CRIMSON_QUEEN_MELEE_ATTACK_STATE01 = new CrimsonQueenMeleeAttackState1();
    public static EnemyState CRIMSON_QUEEN_MELEE_ATTACK_STATE02 = new CrimsonQueenMeleeAttackState2();
    public static EnemyState CRIMSON_QUEEN_TAIL_LASER_STATE = new CrimsonQueenTailLaserState();
	public static EnemyState CRIMSON_QUEEN_FUNNEL_LASER_STATE = new CrimsonQueenFunnelLaserState();
	public static EnemyState CRIMSON_QUEEN_TRACKING_RPG_STATE = new CrimsonQueenTrackingRPGState();
    public static EnemyState CRIMSON_QUEEN_EXPLOSION_SPAWN_STATE = new CrimsonQueenExplosionSpawnState();
    public static EnemyState CRIMSON_QUEEN_DASH_ATTACK_STATE = new CrimsonQueenDashAttackState();

    /// <summary>
    /// Assigned the tail bone in Init.
    /// </summary>
    public Transform LaserPoint;

    /// <summary>
    /// Filled from the CrimsonQueenTrackingRPGPosition component. SpawnRPG indexes it by RPG
    /// number, so rpgCount must not exceed its length or the six entries of mOffsetList.
    /// </summary>
    public Transform[] TrackingRPGPositions;

	// for ai
	public float LastRPGTime;

	/// <summary>
	/// Ten inactive Funnel objects created in Init and handed out by GetFunnels when their Enable
	/// flag is false.
	/// </summary>
	private List<Funnel> mFunnelList = new List<Funnel>();

    // for assist funnel
    private List<Funnel> mAssistFunnelList = new List<Funnel>();
    /// <summary>
    /// One assist funnel is created per entry here, so both lists have the same length.
    /// </summary>
    private Transform[] mFunnelPositions;
    /// <summary>
    /// Tracking RPGs created by SpawnRPG. Their IDs start at 10, and ClearTrackingRPGList empties
    /// the list.
    /// </summary>
    private List<Funnel> mRPGList = new List<Funnel>();
    
    /// <summary>
    /// Interval timer for assist funnel volleys. DoLogic checks it only on the master player.
    /// </summary>
    private Timer mFunnelAttackTimer = new Timer(CrimsonQueenParameter.ASSIST_FUNNEL_ATTACK_INTERVAL);

    /// <summary>
    /// Six offsets, one per RPG index i in SpawnRPG, so each spawned RPG tracks the player from a
    /// different side.
    /// </summary>
    private Vector3[] mOffsetList = new Vector3[] 
    {
        new Vector3(-1, 1, 0),
        new Vector3(1, 1, 0),
        new Vector3(-1, 0, 0),
        new Vector3(1, 0, 0),
        new Vector3(-1, -1, 0),
        new Vector3(1, -1, 0)
    };

    /// <summary>
    /// Floor point computed in StartDead that DoDead moves the body toward.
    /// </summary>
    private Vector3 mDeadPosition;

    public override void Init(GameObject gObject)
    {
        // base.Init must come first, since entityTransform, entityObject, mBossTouch and similar
        // fields used below come from it.
        base.Init(gObject);

        RageSoundName = AudioName.CRIMSONQUEEN_RAGE;
        bipObject = entityTransform.FindChild("Bip01").gameObject;

        attackRange = CrimsonQueenParameter.MELEE_ATTACK_RADIUS;

        // Stored squared so that, for example, a melee radius of 5 becomes 25 and a player at
        // distance 4 (squared 16) counts as in melee range.
        mAttackRadiusSqr[0] = CrimsonQueenParameter.MELEE_ATTACK_RADIUS * CrimsonQueenParameter.MELEE_ATTACK_RADIUS;

        mAttackRadiusSqr[1] = CrimsonQueenParameter.RANGE_ATTACK_RADIUS * CrimsonQueenParameter.RANGE_ATTACK_RADIUS;

        mHpPercetageToRage= CrimsonQueenParameter.HP_PERCENTAGE_TO_RAGE;
        mHpPercentagePerHit = CrimsonQueenParameter.HP_PERCENTAGE_PER_HIT;
        
        mTurnSpeed = CrimsonQueenParameter.TURN_SPEED;
        
        // Uses the first entry of the RUN_SPEED table.
        mRunSpeed = CrimsonQueenParameter.RUN_SPEED[0];
        
        CreateShadow(1);
        ConditionStateManager.GetInstance().InitConditionState(this);

        // The loop bound of 3 matches the size of the outer chance arrays, so each parameter array
        // must have at least three entries.
        for (int i = 0; i < 3; ++i)
        {
			mMeleeAttackChances[i] = new float[2]
            {
                CrimsonQueenParameter.MELEE_ATTACK_CHANCE1[i],
				CrimsonQueenParameter.MELEE_ATTACK_CHANCE2[i],
			};
			
			mMiddleAttackChances[i] = new float[5]
            {
                CrimsonQueenParameter.MIDDLE_ATTACK_CHANCE1[i],                
                CrimsonQueenParameter.MIDDLE_ATTACK_CHANCE2[i],
				CrimsonQueenParameter.MIDDLE_ATTACK_CHANCE3[i],
				CrimsonQueenParameter.MIDDLE_ATTACK_CHANCE4[i],
				CrimsonQueenParameter.MIDDLE_ATTACK_CHANCE5[i],
			};
			
			mRangeAttackChances[i] = new float[2]
            {
                CrimsonQueenParameter.RANGE_ATTACK_CHANCE1[i],
				CrimsonQueenParameter.RANGE_ATTACK_CHANCE2[i],
			};
        }

        mBossTouch.Init(this, mLocalPlayer, CrimsonQueenParameter.GetInstance(),
            0, CrimsonQueenParameter.TOUCH_RADIUS, CrimsonQueenParameter.TOUCH_KNOCK_SPEED);
        
        mBossDefend.Init(this);
        // Skill.Init looks up bones under entityObject, so the model must already be loaded by
        // base.Init.
        mSkill.Init(entityObject);

		CreateNavMeshAgent();
		db.radius = 2;

        StepBack = CrimsonQueenParameter.STEP_BACK;
        DashAttackParameter = CrimsonQueenParameter.DASH_ATTACK;

		LaserPoint = entityTransform.FindChild(BoneName.CRIMSON_QUEEN_TAIL);
		
		// The same prefab is instantiated for both the ten pooled funnels and the assist funnels
		// below. All start inactive.
		Object prefab = Resources.Load("Enemy/L1/Boss/Weapon/bee");
		for (int i = 0; i < 10; ++i)
		{
			GameObject go = Object.Instantiate(prefab) as GameObject;
			go.SetActive(false);
			Funnel f = new Funnel();
			f.SetObject(go);
			mFunnelList.Add(f);
		}

		// Pre-fills the pool with ten tracking RPGs so SpawnRPG can Allocate from it.
		Pool.sGetInstance().PreAllocate("Enemy/L1/Boss/Weapon/TrackingRPG", 10);

        // The entity must carry a CrimsonQueenTrackingRPGPosition component; if it is missing, tmp
        // is null and the next line throws.
        CrimsonQueenTrackingRPGPosition tmp = entityObject.GetComponent<CrimsonQueenTrackingRPGPosition>();

        TrackingRPGPositions = tmp.Positions;
        mFunnelPositions = tmp.FunnelPosition;

        for (int i = 0; i < mFunnelPositions.Length; ++i)
        {
            GameObject go = Object.Instantiate(prefab) as GameObject;
            go.SetActive(false);
            
            Funnel f = new Funnel();
            f.SetObject(go);
            mAssistFunnelList.Add(f);            
        }

        Pool.sGetInstance().PreAllocate("Enemy/L1/Boss/Weapon/CqBomb", 1);
        // The running sound loops on the boss object until StartDead stops it.
        AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.CRIMSONQUEEN_RUN, entityObject, entityTransform);        
	}
    
    public override void StartDead()
    {
        // Per-death setup: move the object to the default layer, spawn a blood effect at the Bip01
        // bone, and give cash and experience only in single-player mode.
        base.StartDead();

        mDeadTimer.Do();
        
        entityObject.layer = PhysicsLayer.DEFAULT;

        Object hitEffect = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood");
        Object.Instantiate(hitEffect, bipObject.transform.position, Quaternion.identity);

        PlayAnimation(AnimationString.ENEMY_DEAD, WrapMode.ClampForever);

        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            AddCashAndExpToPlayer();
        }

        PlaySound(AudioName.CRIMSONQUEEN_DEAD);

        // find the floor below and set the dead position
        Vector3 pos = GetPosition();
        // The ray starts one unit above the boss so a floor right at its feet is still hit. Its
        // length is EXPLOSION_SPAWN_MOVE_UP_HEIGHT + 3, and the mask 1 << PhysicsLayer.FLOOR
        // limits hits to floor geometry.
        Ray r = new Ray(pos + Vector3.up, Vector3.down);
        RaycastHit hit;

        if (Physics.Raycast(r, out hit, CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_HEIGHT + 3, 1 << PhysicsLayer.FLOOR))
        {
            // A lift of 0.1 keeps the body resting just above the floor surface.
            mDeadPosition = hit.point + new Vector3(0, 0.1f, 0);
        }
        else
        {            
            // When no floor is found, the boss keeps its x and z. It uses the target's height if a
            // target with a transform exists, and otherwise drops by the spawn move-up height.
            mDeadPosition = GetPosition();
            if (mTarget != null && mTarget.GetTransform() != null)
            {
                mDeadPosition.y = mTarget.GetPosition().y;
            }
            else
            {
                mDeadPosition.y -= CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_HEIGHT;
            }
        }

        StopSound(AudioName.CRIMSONQUEEN_RUN);
    }

    public override void DoDead()
    {
        base.DoDead();

        // MoveTowards moves at most 10 units per second and never overshoots. At 60 frames per
        // second that is about 0.167 units per frame until mDeadPosition is reached.
        entityObject.transform.position = Vector3.MoveTowards(entityObject.transform.position, mDeadPosition, 10.0f * Time.deltaTime);
    }

	// for ai
	protected override void MakeDecisionInEnemyIdle()
	{
		if(mTarget == null)
		{	
			ChooseTargetPlayer(true);
		}
		
		if (mTarget == null)
		{
			return;
		}
		
		// The boss acts only after idling for the time given for its current mind state. It then
		// switches to a random target before choosing an action.
		if (Time.time - StateStartTime > CrimsonQueenParameter.IDLE_TIME[(int)mMindState])
		{
            GameUnit randomTarget = GetRandomTarget();
			
			ChangeTarget(randomTarget);
			
			// In coop mode the new target is broadcast by its channel ID together with the boss
			// position.
			if (GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				EnemyChangeTargetRequest request = new EnemyChangeTargetRequest(EnemyID, (randomTarget as Player).GetChannelID(), entityTransform.position);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);	
			}

            // The CoopDead action takes priority over attacks. The boss defends and, in
            // multiplayer, sends an AbsorbOrb coop request carrying its EnemyID.
            if (mNextAction == ENextAction.CoopDead)
			{
				SetInDefend();
				SendStateChangeRequest(mConditionState);
				
				if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
				{
					BossCoopRequest request = new BossCoopRequest(BossCoopActionType.AbsorbOrb, BossCoopCheckType.Crimsonqueen);
					request.Data.AddInt(EnemyID);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);	
				}
			}
			else if (SqrDistanceFromPlayer < mAttackRadiusSqr[0])
			{
                StartMeleeAttack();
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
    protected override void MakeDecisionInCatching()
    {
        // Melee starts as soon as the target is in melee range. Otherwise the boss keeps catching
        // until SlasherParameter.MAX_CATCHING_TIME has passed, then falls back to a middle or
        // range attack by distance.
        if (SqrDistanceFromPlayer < mAttackRadiusSqr[0])
        {
            StartMeleeAttack();
        }
        else
        {
            if (Time.time - StateStartTime > SlasherParameter.MAX_CATCHING_TIME)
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
    }

	private void StartMeleeAttack()
	{
        // GetRandomIndex picks an option index from the weights for the current mind state. Index
        // 0 maps to the hand attack and 1 to the tail attack.
        int attackType = GameWorld.GetRandomIndex(mMeleeAttackChances[(int)mMindState]);
        
        if (attackType == 0)
        {
            SetState(CRIMSON_QUEEN_MELEE_ATTACK_STATE01, true);
        }
        else if (attackType == 1)
        {
            SetState(CRIMSON_QUEEN_MELEE_ATTACK_STATE02, true);
        }
        else
        {    
            Debug.LogError("dd");
        }

        // The request is sent even if the index was unexpected and no state was set.
        SendStateChangeRequest(mConditionState);
	}

	private void StartMiddleAttack()
	{
        // Index order: 0 catching, 1 tail laser, 2 funnel laser, 3 tracking RPG, 4 explosion
        // spawn.
        int attackType = GameWorld.GetRandomIndex(mMiddleAttackChances[(int)mMindState]);
		bool sendStateChangeRequest = true;      
        if (attackType == 0) 
		{
            SetState(Enemy.CATCHING_STATE, true);
        }
        else if (attackType == 1)
        {
            SetState(CRIMSON_QUEEN_TAIL_LASER_STATE, true);
        }
        else if (attackType == 2)
        {
            SetState(CRIMSON_QUEEN_FUNNEL_LASER_STATE, true);
        }
        else if (attackType == 3)
        {
            // A roll of 3 while the RPG cooldown since LastRPGTime is still running sets no state,
            // and the flag below also skips the network request.
            if (Time.time - LastRPGTime > CrimsonQueenParameter.TRACKING_RPG_CD)
            {
                SetState(CRIMSON_QUEEN_TRACKING_RPG_STATE, true);
            }
			else
			{
				sendStateChangeRequest = false;
			}	
		}
        else if (attackType == 4)
        {
            SetState(CRIMSON_QUEEN_EXPLOSION_SPAWN_STATE, true);
        }
		else
        {
            Debug.LogError("dddd");
        }
		
		if (sendStateChangeRequest)
		{
			SendStateChangeRequest(mConditionState);
	    }
	}
	
	private void StartRangeAttack()
    {
        // Index 0 maps to the dash attack and 1 to the tail laser.
        int attackType = GameWorld.GetRandomIndex(mRangeAttackChances[(int)mMindState]);
		
		if (attackType == 0)
        {
			SetState(CRIMSON_QUEEN_DASH_ATTACK_STATE, true);
        }
        else if (attackType == 1)
        {
            SetState(CRIMSON_QUEEN_TAIL_LASER_STATE, true);
        }
        else
        {
            Debug.LogError("dddd");
        }
        
		SendStateChangeRequest(mConditionState);
	}

	public override void DoLogic(float deltaTime)
	{
		base.DoLogic(deltaTime);

		// Funnel updates, volleys and respawns stop once hp reaches zero, even though base logic
		// still runs.
		if (hp <= 0)
		{
			return;
		}

		foreach (Funnel f in mFunnelList)
		{ 
			f.Update();
		}

        foreach (Funnel f in mAssistFunnelList)
        {
            f.Update();
        }
        
        // Only the master player drives volleys and assist funnel respawns. Other clients follow
        // through the FunnelRequest messages.
        if (IsMasterPlayer)
        {
            if (mFunnelAttackTimer.Ready2())
            {
                FunnelAttack();
            }

            foreach (Funnel f in mAssistFunnelList)
            {
                if (f.State == Funnel.EState.Dead)
                {
                    // A dead assist funnel comes back after ASSIST_FUNNEL_RESPAWN_TIME seconds
                    // measured from its DeathTime.
                    if (Time.time - f.DeathTime > CrimsonQueenParameter.ASSIST_FUNNEL_RESPAWN_TIME)
                    {
                        f.Respawn();
                        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                        {
                            FunnelRequest request = new FunnelRequest(f.ID, EFunnelActionType.ERespawn);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                        }
                    }
                }
            }
        }
	}
	
	/// <summary>
	/// Returns up to count disabled funnels from the ten-item pool, in list order. It returns fewer
	/// when not enough are free. The funnels are not marked as taken here, so two calls before
	/// either batch is enabled return the same objects.
	/// </summary>
	public List<Funnel> GetFunnels(int count)
	{
		int n = 0;
		List<Funnel> funnels = new List<Funnel>();
		
		foreach (Funnel f in mFunnelList)
		{ 
			if (!f.Enable)
			{
				funnels.Add(f);
				++n;
			}
			
			if (n >= count)
			{
				break;
			}
		}
		
		return funnels;
	}

    public void SpawnRPG(int rpgCount)
    {
		// Spawns nothing and sends nothing when there is no target to track.
		if (mTarget == null)
		{
			return;
		}
		
		// IDs follow on from the current list size plus 10. For example, with an empty list and
		// rpgCount 3, the IDs are 10, 11 and 12, and 10 is sent as the start offset.
		int startOffsetIDA = mRPGList.Count+10;
        for (int i = 0; i < rpgCount; ++i)
        {   
            GameObject tmpGO = Pool.sGetInstance().Allocate("Enemy/L1/Boss/Weapon/TrackingRPG");

            CrimsonQueenTrackingRPG tmp = tmpGO.GetComponent<CrimsonQueenTrackingRPG>();
            tmp.DoNotDestroy = true;
            // Each RPG i starts at TrackingRPGPositions[i] and uses mOffsetList[i]. Both arrays
            // are indexed directly, with no bounds check against rpgCount.
            tmp.SetTransform(TrackingRPGPositions[i]);
            tmp.damageType = EnemyDamageType.Explosion;
            tmp.attackDamage = CrimsonQueenParameter.GetInstance().GetDamage(5);
            tmp.areaDamage = CrimsonQueenParameter.GetInstance().GetDamage(5);
            tmp.explodeRadius = CrimsonQueenParameter.TRACKING_RPG_RADIUS;
            tmp.enemyType = mEnemyType;
            tmp.attacker = this;
            tmp.mTrackingPlayer = mTarget as Player;
            tmp.mSpeed = CrimsonQueenParameter.TRACKING_RPG_MOVE_SPEED;
            tmp.mOffset = mOffsetList[i];
            tmp.CheckFloor = false;

            Funnel f = new Funnel();
            f.SetObject(tmpGO);
			f.ID = (byte)(mRPGList.Count+10);
            f.InitTrackingRPG();
            mRPGList.Add(f);
        }



        // The message carries the count, the start ID and the HP, which is the heroic value only
        // when heroic difficulty is selected. Other clients can rebuild the same IDs from this.
        if (IsMasterPlayer 
			&& GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            FunnelRequest request = new FunnelRequest(0, EFunnelActionType.ESpawnTrackingRPG);
            request.Data.AddByte((byte)rpgCount);
			request.Data.AddByte((byte)startOffsetIDA);
            request.Data.AddInt((GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() != EDifficultMode.HEROIC) ? CrimsonQueenParameter.TRACKING_RPG_HP : CrimsonQueenParameter.TRACKING_RPG_HP_HERO);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }
	
	/// <summary>
	/// Also resets the shared static RPG counter on Funnel, so later IDs start again at 10.
	/// </summary>
	public void ClearTrackingRPGList()
	{
		mRPGList.Clear();	
		Funnel.mTrackingRPGNum = 0;
	}

    public void SpawnAssistFunnel()
    {
        // IDs go 0, 1, 2 and so on in position order, counting only funnels actually assigned. The
        // name uses the ID after increment, so the funnel with ID 0 is named "AssistFunnel_1".
        byte ID = 0;
        foreach (Transform t in mFunnelPositions)
        {
            foreach (Funnel f in mAssistFunnelList)
            {
                if (!f.Enable)
                {
                    f.ID = ID++;
                    f.InitAssistFunnel(t, this);
                    f.GetObject().name = "AssistFunnel_" + ID;
                    // The break limits each position to one funnel, namely the first one whose
                    // Enable flag is false.
                    break;
                }
            }
        }

        if (IsMasterPlayer && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            FunnelRequest request = new FunnelRequest(0, EFunnelActionType.ESpawn);
            request.Data.AddByte((byte)mFunnelPositions.Length);
            request.Data.AddInt((GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() != EDifficultMode.HEROIC) ? CrimsonQueenParameter.ASSIST_FUNNEL_HP : CrimsonQueenParameter.ASSIST_FUNNEL_HP_HERO);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    /// <summary>
    /// Searches assist funnels before RPGs. Assist IDs start at 0 and RPG IDs at 10, so they stay
    /// distinct while there are at most ten funnel positions. If nothing matches, it logs an error
    /// and returns null.
    /// </summary>
    public Funnel GetFunnel(byte id)
    {
        foreach (Funnel f in mAssistFunnelList)
        {
            if (f.ID == id)
            {
                return f;
            }
        }

        foreach (Funnel f in mRPGList)
        {
            if (f.ID == id)
            {
                return f;
            }
        }

        Debug.LogError("Could not find Funnel with ID: " + id);
        return null;
    }

    /// <summary>
    /// Matches on GameObject name, so it can find assist funnels by their "AssistFunnel_" names. It
    /// logs an error and returns null when nothing matches.
    /// </summary>
    public Funnel GetFunnel(string name)
    {
        foreach (Funnel f in mAssistFunnelList)
        {
            if (f.GetObject().name == name)
            {
                return f;
            }
        }

        foreach (Funnel f in mRPGList)
        {
            if (f.GetObject().name == name)
            {
                return f;
            }
        }
        Debug.LogError("Could not find Funnel with name: " + name);
        return null;
    }

    /// <summary>
    /// Returns the live list, so callers see and can change the same RPG entries.
    /// </summary>
    public List<Funnel> GetRpgList()
    {
        return mRPGList;
    }

    public void FunnelAttack()
    {
        // No volley fires during the explosion spawn state.
        if (this.mState != CRIMSON_QUEEN_EXPLOSION_SPAWN_STATE)
        {
            bool isFire = false;
            foreach (Funnel f in mAssistFunnelList)
            {
                if (f.Enable)
                {
                        f.Attack();
                        isFire = true;
                    
                }
            }            
            
            // The laser sound plays once per volley, and only if at least one enabled assist
            // funnel fired.
            if (isFire)
            {
                PlaySound(AudioName.DEADEYE_LASER_SHORT);
            }

            // The fire request goes out from the master in multiplayer whenever the volley runs,
            // even if no funnel was enabled.
            if (IsMasterPlayer && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                FunnelRequest request = new FunnelRequest(0, EFunnelActionType.EFire);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        // Base handling runs first, and if it consumes the message, assist funnels are not
        // spawned.
        bool needConsume = base.HandleMessage(message);

        if (needConsume)
        {
            return true;
        }

        if (message == EConditionMessage.ESpawnAssistFunnel)
        {
            SpawnAssistFunnel();
            // The spawn message is handled here but still reported as not consumed.
            return false;
        }
        return false;
    }

    public override void ChangeToDeadState()
    {
        // Hides the pooled and assist funnels on death. Tracking RPGs in mRPGList are not touched
        // here.
        base.ChangeToDeadState();

        foreach (Funnel f in mFunnelList)
        {
            if (f != null)
            {
                f.SetActive(false);
            }
        }

        foreach (Funnel f in mAssistFunnelList)
        {
            if (f != null)
            {
                f.SetActive(false);
            }
        }
    }
        
    public override void StartGotHit()
    {
        // Plays the hit sound after the base hit handling.
        base.StartGotHit();

        PlaySound(AudioName.CRIMSONQUEEN_ATTACKED);
    }

    public override void StartCatching()
    {
        base.StartCatching();
    }

    public override void EndCatching()
    {
        base.EndCatching();
    }

    public override void StartEnemyIdle()
    {
        base.StartEnemyIdle();
    }

    public override void EndEnemyIdle()
    {
        base.EndEnemyIdle();
    }    

    /// <summary>
    /// The collider center is taken as 6 units above the boss position.
    /// </summary>
    public override Vector3 GetColliderCenterPosition()
    {
        return GetPosition() + Vector3.up * 6;
    }
}
