/*
 * Runs a boss enemy that chooses its next attack from weighted chance tables, by its mind state
 * and by how far its target is, and moves between a ground phase and a roof phase. Init must run
 * first: it builds the skills from the arm bones and fills the chance rows and radii that every
 * decision reads. The idle, catching and condition-message handlers each retarget, pick a state
 * and send it with SendStateChangeRequest so other players follow. Hits landed by the melee, leap
 * and dash skills feed a counter that later forces a step back. GroundRoofStartTime times when the
 * roof phase may begin, end or be knocked down.
 */
using UnityEngine;

public class DeadEye : EnemyBoss
{
    /// <summary>
    /// Built once per boss in Init; OnHitTarget compares the skill that hit against these fields by
    /// reference.
    /// </summary>
    public Skill mSkill = new Skill();
	
	/// <summary>
	/// Configures the hit checks of the five attacks; Init needs the spawned boss object, as it
	/// looks up both arm bones beneath it.
	/// </summary>
	public class Skill : BossSkill
	{
		public CreatureMeleeAttackSkill MeleeAttackSkill;
		public CreatureMeleeAttackSkill MeleeAttackSkill1;
		public CreatureMeleeAttackSkill LeapAttackSkill;
		public CreatureMeleeAttackSkill DashAttackSkill;
		public CreatureMeleeAttackSkill DownAttackSkill;
		
		public void Init(GameObject go)
		{
			// FindChild returns null for a missing bone, and reading gameObject then throws, so
			// the model must carry both arm bones.
			Collider leftArm = go.transform.FindChild(BoneName.DEADEYE_LEFT_ARM).gameObject.collider;
			Collider rightArm = go.transform.FindChild(BoneName.DEADEYE_RIGHT_ARM).gameObject.collider;
			//init melee attack skill
			MeleeAttackSkill = new CreatureMeleeAttackSkill();
			MeleeAttackSkill.CheckTime = DeadEyeParameter.MELEE_ATTACK_CHECK_TIME1;
			MeleeAttackSkill.SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.MELEE_ATTACK01);
			// The first swing checks only the left arm; the second checks both arms and also sets
			// an interval and a knock-down check time.
			MeleeAttackSkill.Colliders = new Collider[1];
			MeleeAttackSkill.Colliders[0] = leftArm;
			MeleeAttackSkill.KnockDownSpeed = DeadEyeParameter.MELEE_ATTACK_KNOCK_SPEED1;
			
			MeleeAttackSkill1 = new CreatureMeleeAttackSkill();
			MeleeAttackSkill1.CheckTime = DeadEyeParameter.MELEE_ATTACK_CHECK_TIME2;
			MeleeAttackSkill1.SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.MELEE_ATTACK02);
			MeleeAttackSkill1.Colliders = new Collider[2];
			MeleeAttackSkill1.Colliders[0] = leftArm;
			MeleeAttackSkill1.Colliders[1] = rightArm;
			MeleeAttackSkill1.Interval = DeadEyeParameter.MELEE_ATTACK_2_INTERVAL;
			MeleeAttackSkill1.KnockDownSpeed = DeadEyeParameter.MELEE_ATTACK_KNOCK_SPEED2;
			MeleeAttackSkill1.KnockDownCheckTime = DeadEyeParameter.MELEE_ATTACK_KNOCK_CHECK_TIME2;
			//init leap attack skill
			LeapAttackSkill = new CreatureMeleeAttackSkill();
			LeapAttackSkill.CheckTime = DeadEyeParameter.LEAP_ATTACK_CHECK_TIME;
			LeapAttackSkill.SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.LEAP_ATTACK);
			// The leap, dash and down attacks set no colliders; they set a hit radius and, for
			// leap and dash, a sector radius and angle.
			LeapAttackSkill.HitRadius = DeadEyeParameter.LEAP_CHECK_RADIUS;
			LeapAttackSkill.Radius = DeadEyeParameter.LEAP_SECTOR_RADIUS;
			LeapAttackSkill.Angle = DeadEyeParameter.LEAP_SECTOR_ANGLE;
			LeapAttackSkill.KnockDownSpeed = DeadEyeParameter.LEAP_KNOCK_SPEED;
			
			//DashAttack1Skill
			DashAttackSkill = new CreatureMeleeAttackSkill();
			// The dash and down attacks use a fixed 0 to 1 check window rather than a parameter.
			DashAttackSkill.CheckTime = new Vector2(0f, 1f);
			DashAttackSkill.SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.DASH);
			DashAttackSkill.HitRadius = DeadEyeParameter.DASH_ATTACK.DASH_HIT_RADIUS;
			DashAttackSkill.Radius = DeadEyeParameter.DASH_ATTACK.DASH_SECTOR_RADIUS;
			DashAttackSkill.Angle = DeadEyeParameter.DASH_ATTACK.DASH_SECTOR_ANGLE;
			DashAttackSkill.KnockDownSpeed = DeadEyeParameter.DASH_ATTACK.DASH_KNOCK_SPEED;
			//down attack skill
			DownAttackSkill = new CreatureMeleeAttackSkill();
			DownAttackSkill.CheckTime = new Vector2(0f, 1f);
			DownAttackSkill.SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.DOWN_ATTACK);
			DownAttackSkill.HitRadius = DeadEyeParameter.DEAD_EYE_DOWN_ATTACK_HIT_RADIUS;
			// Radius is zero and no angle is set, so the down attack's only size taken from
			// parameters is its hit radius.
			DownAttackSkill.Radius = 0f;
			DownAttackSkill.KnockDownSpeed = DeadEyeParameter.DEAD_EYE_DOWN_ATTACK_KNOCK_DOWN_SPEED;
			
			MoveAudioName = AudioName.DEADEYE_RUN;
		}
	}

	public Vector3 DashTarget;
	/// <summary>
	/// Time the current ground or roof phase began; idle decisions, TryRoofAttack and
	/// ChangeToHitState measure Time.time against it. This class reads it but never writes it.
	/// </summary>
	public float GroundRoofStartTime;
	/// <summary>
	/// ShadowLocalY and ShadowScale keep the shadow's starting height and x scale, read at the end
	/// of Init after CreateShadow made it.
	/// </summary>
	public float ShadowLocalY;
	public float ShadowScale;
	
	public DeadEye()
	{
		GameUnitType = EGameUnitType.ENEMY;
		this.EnemyType = global::EnemyType.DEAD_EYE;
		IsNewState = true;
	}
	
	/// <summary>
	/// These states are static, so every DeadEye shares the same objects and any per-boss data must
	/// live on the boss. IsOnRoof and the decision code compare mConditionState.mState against them
	/// by reference.
	/// </summary>
	public static EnemyState DEAD_EYE_BORN_STATE = new DeadEyeBornState();
	public static EnemyState DEAD_EYE_MELEE_ATTACK01_STATE = new DeadEyeMeleeAttack1();
	public static EnemyState DEAD_EYE_MELEE_ATTACK02_STATE = new DeadEyeMeleeAttack3State();
	public static EnemyState DEAD_EYE_X_RAY_STATE = new DeadEyeXLaserState();
	public static EnemyState DEAD_EYE_4_RAY_STATE = new DeadEye4LaserState();
	public static EnemyState DEAD_EYE_SHOULDER_RAY_STATE = new DeadEyeShoulderLaserState();
	public static EnemyState DEAD_EYE_LEAP_ATTACK_STATE = new DeadEyeLeapAttackState();
	public static EnemyState DEAD_EYE_DASH01_ATTACK_STATE = new DeadEyeRushAttackState1();
	public static EnemyState DEAD_EYE_DASH02_ATTACK_STATE = new DeadEyeRushAttackState2();
	public static EnemyState DEAD_EYE_DASH03_ATTACK_STATE = new DeadEyeRushAttackState3();
	public static EnemyState DEAD_EYE_ROCK_ATTACK_STATE = new DeadEyeRockAttackState();
	public static EnemyState DEAD_EYE_DASH_UP_STATE = new DeadEyeDashUpState();
	public static EnemyState DEAD_EYE_UP_STATE = new DeadEyeUpState();
	public static EnemyState DEAD_EYE_ROOF_ROCK_ATTACK_STATE = new DeadEyeRoofRockAttackState();
	public static EnemyState DEAD_EYE_ROOF_IDLE_STATE = new DeadEyeRoofIdleState();
	public static EnemyState DEAD_EYE_ROOF_X_RAY_STATE = new DeadEyeRoofXLaserState();
	public static EnemyState DEAD_EYE_ROOF_4_RAY_STATE = new DeadEyeRoof4LaserState();
	public static EnemyState DEAD_EYE_ROOF_CONTINUE_RAY_STATE = new DeadEyeRoofContinueLaserState();
	public static EnemyState DEAD_EYE_ROOF_NET_RAY_STATE = new DeadEyeRoofNetLaserState();
	public static EnemyState DEAD_EYE_ROOF_CATCH_STATE = new DeadEyeRoofCatchState();
	public static EnemyState DEAD_EYE_ROOF_MOVE_BACK_STATE = new DeadEyeRoofMoveBackState();
	public static EnemyState DEAD_EYE_ROOF_DOWN_STATE = new DeadEyeDownState();
	public static EnemyState DEAD_EYE_ROOF_FALL_STATE = new DeadEyeRoofFallState();
	public static EnemyState DEAD_EYE_FALL_RECOVER_STATE = new EnemyPlayAnimState{AnimName = AnimationString.DEAD_EYE_ROOF_FALL_RECOVER};
	public static EnemyState DEAD_EYE_ROOF_DEAD_STATE = new DeadEyeRoofDeadState();
	public static EnemyState DEAD_EYE_DASH_MOVE_STATE = new DeadEyeDashMoveState();
    
    /// <summary>
    /// Must run before any decision method, since those index the chance rows and radii filled
    /// here.
    /// </summary>
    public override void Init(GameObject gObject)
    {
        base.Init(gObject);

        attackRange = DeadEyeParameter.MELEE_ATTACK_RADIUS;
        //att range
        RageSoundName = AudioName.DEADEYE_RAGE;
        bipObject = entityTransform.FindChild("Bone01").gameObject;
        mHpPercetageToRage = DeadEyeParameter.HP_PERCENTAGE_TO_RAGE;
        mHpPercentagePerHit = DeadEyeParameter.HP_PERCENTAGE_PER_HIT;
        mTurnSpeed = DeadEyeParameter.TURN_SPEED;
        // Starts from the first run speed; UpdateNavMeshInCatching sets the agent's speed from
        // RUN_SPEED by mind state, while mRunSpeed still sets its re-path interval.
        mRunSpeed = DeadEyeParameter.RUN_SPEED[0];
        // The shadow must exist by now, as the last two lines of Init read its transform.
        CreateShadow(1f);

        ConditionStateManager.GetInstance().InitConditionState(this);
        // Three rows, one per mind state; the decision code indexes them with (int)mMindState, so
        // the mind state must stay within 0 to 2 and each parameter array needs at least three
        // entries.
        for(int i = 0;i < 3;i++)
        {
            // Each row is a list of weights and GetRandomIndex returns the chosen slot, so the
            // entry order fixes the attack: for melee, slot 0 is the first swing state and slot 1
            // the second.
            mMeleeAttackChances[i] = new float[]{
                DeadEyeParameter.MELEE_ATTACK_CHANCE1[i],
                DeadEyeParameter.MELEE_ATTACK_CHANCE2[i]};
            mMiddleAttackChances[i] = new float[]{
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE1[i],
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE2[i],
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE3[i],
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE4[i],
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE5[i]
            };
            mRangeAttackChances[i] = new float[]{
                DeadEyeParameter.RANGE_ATTACK_CHANCE1[i],
                DeadEyeParameter.RANGE_ATTACK_CHANCE2[i]
            };
            mRoofAttackChances[i] = new float[]{
            	DeadEyeParameter.ROOF_ATTACK_CHANCE1[i],
                DeadEyeParameter.ROOF_ATTACK_CHANCE2[i],
                DeadEyeParameter.ROOF_ATTACK_CHANCE3[i],
                DeadEyeParameter.ROOF_ATTACK_CHANCE4[i],
                DeadEyeParameter.ROOF_ATTACK_CHANCE5[i]
            };
            // The coop row reuses middle chances 2 to 4, so its slots 0, 1 and 2 give the X, four
            // and shoulder lasers, the same attacks as middle slots 1, 2 and 3.
            mCoopRangeAttackChances[i] = new float[]{
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE2[i],
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE3[i],
                DeadEyeParameter.MIDDLE_ATTACK_CHANCE4[i]
            };
        }
        // Slot 0 bounds melee and slot 1 bounds middle attacks; a target beyond slot 1 gets a
        // range attack.
        mAttackRadius[0] = DeadEyeParameter.MELEE_ATTACK_RADIUS;
        mAttackRadius[1] = DeadEyeParameter.RANGE_ATTACK_RADIUS;
        mSkill.Init(entityObject);
        mBossTouch.Init(this, mLocalPlayer, DeadEyeParameter.GetInstance(), 0, DeadEyeParameter.TOUCH_RADIUS, DeadEyeParameter.TOUCH_KNOCK_SPEED);
        mBossDefend.Init(this);

        StepBack = DeadEyeParameter.STEP_BACK;
        DashAttackParameter = DeadEyeParameter.DASH_ATTACK;
        
        ShadowLocalY = Shadow.transform.localPosition.y;
        ShadowScale = Shadow.transform.localScale.x;
    }


    float[][] mMeleeAttackChances = new float[3][];
    float[][] mMiddleAttackChances = new float[3][];
    float[][] mRangeAttackChances = new float[3][];
    float[][] mRoofAttackChances = new float[3][];
    float[][] mCoopRangeAttackChances = new float[3][];
    float[] mAttackRadius = new float[2];
    /// <summary>
    /// Once the mind state's idle time has passed, picks a new target and then takes the first
    /// match in this order: coop death, roof switch, step back, then an attack by distance band.
    /// Before that time it does nothing.
    /// </summary>
    protected override void MakeDecisionInEnemyIdle()
    {
        // Tries to find a target; if there is still none, the boss stays idle this frame.
        if(mTarget == null)
            ChooseTargetPlayer(true);
        if(mTarget == null)
            return;

        if (Time.time - StateStartTime > DeadEyeParameter.IDLE_TIME[(int)mMindState])
        {
            GameUnit target = GetRandomTarget();
            ChangeTarget(target);

            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                // In coop the new target goes out as the player's channel id along with the boss
                // position, so other clients turn to the same player.
                EnemyChangeTargetRequest changeTargetRequest = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
                GameApp.GetInstance().GetNetworkManager().SendRequest(changeTargetRequest);
            }

            // A boss marked for coop death defends instead of attacking and, in multiplayer, also
            // sends a BossCoopRequest carrying its EnemyID.
            if(mNextAction == ENextAction.CoopDead)
            {
                SetInDefend();
                SendStateChangeRequest(mConditionState);

                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    BossCoopRequest coopRequest = new BossCoopRequest(6, 4);
                    coopRequest.Data.AddInt(EnemyID);

                    GameApp.GetInstance().GetNetworkManager().SendRequest(coopRequest);
                }
            	return;
            }
            
            // Goes to the roof only outside boss coop, below the hp fraction and after the
            // interval. Example: with maxHp 1000 and a fraction of 0.5, hp 499 qualifies and hp
            // 500 does not.
            if(!IsInBossCoop && hp < maxHp * DeadEyeParameter.CHANGE_TO_ROOF_HP && Time.time - GroundRoofStartTime > DeadEyeParameter.CHANGE_TO_ROOF_INTERVAL)
            {
            	SetState("DashUp");
            	SendStateChangeRequest(mConditionState);
            	return;
            }
            
            // && binds tighter than ||, so this reads (not hard mode and enough melee hits) or
            // enough melee uses: in hard mode only the use count triggers a step back.
            if(!IsHardMode() && mMeleeAttackHasHitPlayer >= StepBack.TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM || MeleeAttackHasUsedNum >= StepBack.TRIGGER_STEP_BACK_MELEE_ATTACK_NUM)
            {
                // Both counters reset, so the next step back needs a fresh run of melee hits or
                // uses.
                mMeleeAttackHasHitPlayer = 0;
                MeleeAttackHasUsedNum = 0;
                SetState(EnemyBoss.BOSS_STEP_BACK_STATE, true);
                SendStateChangeRequest(mConditionState);
            	return;
            }
            
            // Squared distances are compared with squared radii to skip a square root. Example: a
            // target 4 units away gives 16, below a melee radius of 5 squared (25), so a melee
            // attack is chosen.
            float dist = (mTargetPosition - entityTransform.position).sqrMagnitude;
            if (dist < mAttackRadius[0] * mAttackRadius[0])
            {
                int index = GetAttackIndex(0);
                if(index == 0)
                    SetState(DEAD_EYE_MELEE_ATTACK01_STATE, true);
                else if(index == 1)
                    SetState(DEAD_EYE_MELEE_ATTACK02_STATE, true);
                else
                    Debug.LogError("dd");
                SendStateChangeRequest(mConditionState);
            }
            else if (dist < mAttackRadius[1] * mAttackRadius[1])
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
    /// While chasing, attacks at once in melee range; after the chase time limit, read from
    /// SlasherParameter, picks a middle or range attack by distance; otherwise keeps chasing.
    /// </summary>
    protected override void MakeDecisionInCatching()
    {
    	if(SqrDistanceFromPlayer < mAttackRadius[0] * mAttackRadius[0])
        {
            int index = GetAttackIndex(0);
            if(index == 0)
                SetState(DEAD_EYE_MELEE_ATTACK01_STATE, true);
            else if(index == 1)
                SetState(DEAD_EYE_MELEE_ATTACK02_STATE, true);
            else
                Debug.LogError("dd");
            SendStateChangeRequest(mConditionState);
        }
        else if(Time.time - StateStartTime > SlasherParameter.MAX_CATCHING_TIME)
        {
        	if(SqrDistanceFromPlayer < mAttackRadius[1] * mAttackRadius[1])
	            StartMiddleAttack();
	        else
	            StartRangeAttack();
        }
    }
    
	/// <summary>
	/// The base handler gets each message first, and this boss's cases run only when it declines.
	/// Returns true once this boss has handled the message, false when no state was chosen.
	/// </summary>
	public override bool HandleMessage(EConditionMessage message)
	{
		if(base.HandleMessage(message))
			return true;
		
		// Both roof messages run TryRoofAttack; only this one lets it choose the move-back state.
		if(message == EConditionMessage.ETryAttack2)
		{
			return TryRoofAttack(true);
		}
		else if(message == EConditionMessage.ETryRangeAttack2)
		{
			return TryRoofAttack(false);
		}
		else if(message == EConditionMessage.ETryRangeAttack)//coop
		{
			// Unlike the two coop messages below, this one waits no idle time: it retargets and
			// picks a laser at once.
			if(mTarget == null)
	            ChooseTargetPlayer(true);
	        if(mTarget == null)
	            return false;
	        
            GameUnit target = GetRandomTarget();
            ChangeTarget(target);

            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                EnemyChangeTargetRequest changeTargetRequest = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
                GameApp.GetInstance().GetNetworkManager().SendRequest(changeTargetRequest);
            }
	        
	        
            // Draws from the three-slot coop row, giving the X, four or shoulder laser by slot.
            int index = GameWorld.GetRandomIndex(mCoopRangeAttackChances[(int)mMindState]);
            if(index == 0)
                SetState(DEAD_EYE_X_RAY_STATE, true);
            else if(index == 1)
                SetState(DEAD_EYE_4_RAY_STATE, true);
            else if(index == 2)
                SetState(DEAD_EYE_SHOULDER_RAY_STATE, true);
            else if(index == 3)
            	SetState(DEAD_EYE_ROCK_ATTACK_STATE, true);
            else
                Debug.LogError("dd");
            SendStateChangeRequest(mConditionState);
            return true;
		}
		else if(message == EConditionMessage.EMakeDecisionInCoopLongIdle)
		{
			// Acts only after the idle time and only for a boss marked for coop death; otherwise
			// returns false without a new state.
			if(mTarget == null)
	            ChooseTargetPlayer(true);
	        if(mTarget == null)
	            return false;
	        
	        if (Time.time - StateStartTime > DeadEyeParameter.IDLE_TIME[(int)mMindState])
	        {
	        	if(mNextAction == ENextAction.CoopDead)
	            {
	                GameUnit target = GetRandomTarget();
		            ChangeTarget(target);
		            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
		            {
		                EnemyChangeTargetRequest changeTargetRequest = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
		                GameApp.GetInstance().GetNetworkManager().SendRequest(changeTargetRequest);
		            }
		            
	                SetInDefend();
	                SendStateChangeRequest(mConditionState);
	
	                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
	                {
	                    BossCoopRequest coopRequest = new BossCoopRequest(6, 4);
	                    coopRequest.Data.AddInt(EnemyID);
	
	                    GameApp.GetInstance().GetNetworkManager().SendRequest(coopRequest);
	                }
	                return true;
	            }
	        }
	        return false;
		}
		else if(message == EConditionMessage.ETryCoopRangeAttack)
		{
			if(mTarget == null)
	            ChooseTargetPlayer(true);
	        if(mTarget == null)
	            return false;
		
	        // Before the idle time has passed, control falls through to the end of the method and
	        // returns false.
	        if (Time.time - StateStartTime > DeadEyeParameter.IDLE_TIME[(int)mMindState])
	        {
	            GameUnit target = GetRandomTarget();
	            ChangeTarget(target);
	
	            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
	            {
	                EnemyChangeTargetRequest changeTargetRequest = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
	                GameApp.GetInstance().GetNetworkManager().SendRequest(changeTargetRequest);
	            }
	            
	            if(mNextAction == ENextAction.CoopDead)
	            {
	                SetInDefend();
	                SendStateChangeRequest(mConditionState);
	
	                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
	                {
	                    BossCoopRequest coopRequest = new BossCoopRequest(6, 4);
	                    coopRequest.Data.AddInt(EnemyID);
	
	                    GameApp.GetInstance().GetNetworkManager().SendRequest(coopRequest);
	                }
	            	return true;
	            }
	
	            // Picks one of three coop range states by name, using the same coop row.
	            int index = GameWorld.GetRandomIndex(mCoopRangeAttackChances[(int)mMindState]);
	            
	            if(index == 0)
	                SetState("CoopRange1");
	            else if(index == 1)
	                SetState("CoopRange2");
	            else if(index == 2)
	                SetState("CoopRange3");
	            else
	                Debug.LogError("dd");
	            
	            SendStateChangeRequest(mConditionState);
	            
	            return true;
	        }
		}
		return false;
	}
	
	/// <summary>
	/// After the base handling, counts hits on the local player from the two melee swings, the leap
	/// and the dash toward the step-back trigger; down attack hits do not count, and only calls
	/// with Count 0 add one.
	/// </summary>
	public override void OnHitTarget(GameUnit target, CreatureSkill skill, int Count)
	{
		base.OnHitTarget(target, skill, Count);
		if(target.GameUnitType == EGameUnitType.LOCAL_PLAYER)
		{
			if(skill == mSkill.MeleeAttackSkill
				||skill == mSkill.MeleeAttackSkill1
				||skill == mSkill.LeapAttackSkill
				||skill == mSkill.DashAttackSkill
				)
			{
				if(Count == 0)
					mMeleeAttackHasHitPlayer ++;
			}
		}
	}
	
	/// <summary>
	/// Re-paths at most every 3 / mRunSpeed seconds unless forced: with mRunSpeed 6 that is every
	/// 0.5 s. With no target or no agent, only the timer advances.
	/// </summary>
	public override void UpdateNavMeshInCatching(bool force)
    {
    	if (force || Time.time - mLastUpdateNavMeshTime > 3f / mRunSpeed)
        {
            mLastUpdateNavMeshTime = Time.time;
            if (mTarget != null)
            {
                Vector3 targetPosition = mTargetPosition;
                if (null != db)
                {
                    // The agent is enabled and resumed before each new goal, its speed comes from
                    // the mind state, and SetCanTurn(false) stops the boss's own turning.
                    db.enabled = true;
                    db.Resume();
                    db.SetDestination(targetPosition);
                    db.speed = DeadEyeParameter.RUN_SPEED[(int)mMindState];
                    
                    SetCanTurn(false);
                }
            }
        }
    }
	/// <summary>
	/// True for any of eleven roof states, including the up, down, fall and move-back ones; the
	/// roof dead state is not among them. Hit and death handling branch on this.
	/// </summary>
	public bool IsOnRoof()
	{
		return mConditionState.mState == DEAD_EYE_ROOF_ROCK_ATTACK_STATE
			|| mConditionState.mState == DEAD_EYE_ROOF_IDLE_STATE
			|| mConditionState.mState == DEAD_EYE_ROOF_X_RAY_STATE 
			|| mConditionState.mState == DEAD_EYE_ROOF_4_RAY_STATE 
			|| mConditionState.mState == DEAD_EYE_ROOF_CONTINUE_RAY_STATE 
			|| mConditionState.mState == DEAD_EYE_ROOF_NET_RAY_STATE
			|| mConditionState.mState == DEAD_EYE_ROOF_CATCH_STATE
			|| mConditionState.mState == DEAD_EYE_ROOF_DOWN_STATE
			|| mConditionState.mState == DEAD_EYE_UP_STATE
			|| mConditionState.mState == DEAD_EYE_ROOF_FALL_STATE
			|| mConditionState.mState == DEAD_EYE_ROOF_MOVE_BACK_STATE;
			
	}
	
	/// <summary>
	/// In the down, up or fall states a hit has no effect. Elsewhere on the roof, a hit after
	/// ROOF_MIN_DURATION of the phase starts RoofFall, while an earlier one is ignored; only on the
	/// ground does the base hit state run.
	/// </summary>
	public override void ChangeToHitState()
    {
    	if(mConditionState.mState == DEAD_EYE_ROOF_DOWN_STATE || mConditionState.mState == DEAD_EYE_UP_STATE || mConditionState.mState == DEAD_EYE_ROOF_FALL_STATE)
    		return;
    	
    	if(IsOnRoof())
    	{
    		if(Time.time - GroundRoofStartTime > DeadEyeParameter.ROOF_MIN_DURATION)
	    		SetState("RoofFall");
    		return;
    	}
    	base.ChangeToHitState();
    }
    
	/// <summary>
	/// Dying on the roof goes through RoofDeadFall; on the ground the dead state is set directly,
	/// without calling the base method.
	/// </summary>
	public override void ChangeToDeadState()
	{
		if(IsOnRoof())
    	{
    		SetState("RoofDeadFall");
    		return;
    	}
		SetState(Enemy.DEAD_STATE, true);
	}
	
	/// <summary>
	/// The roof dead and roof fall states also count as not playing.
	/// </summary>
	public override bool InPlayingState()
    {
        return base.InPlayingState() && mConditionState.mState != DEAD_EYE_ROOF_DEAD_STATE && mConditionState.mState != DEAD_EYE_ROOF_FALL_STATE;
    }

    public override void StartDead()
    {
        base.StartDead();
        mDeadTimer.Do();
        entityObject.layer = PhysicsLayer.DEFAULT;

        GameObject prefab = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
        GameObject.Instantiate(prefab, bipObject.transform.position, Quaternion.identity);

        PlayAnimation(AnimationString.ENEMY_DEAD, WrapMode.ClampForever);

        // Cash and experience are awarded here only in single-player mode.
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            AddCashAndExpToPlayer();
        }
        
        PlaySound(AudioName.DEADEYE_DEAD);
    }

    public override void DoLogic(float deltaTime)
    {
        base.DoLogic(deltaTime);
        // Zeroes the x and z rotation each frame, keeping only the yaw, so the boss stays upright.
        entityTransform.eulerAngles = new Vector3(0f, entityTransform.eulerAngles.y, 0f);
    }

    GameObject[] mInitsLasers = new GameObject[2];
	#region actions
    /// <summary>
    /// Type 0 draws a melee slot, 1 a middle slot, 2 a range slot and 3 a roof slot, each from the
    /// row for the current mind state; any other type gives -1, which no caller's branches match.
    /// </summary>
    int GetAttackIndex(int type)
    {
        switch (type)
        {
            case 0:
                return GameWorld.GetRandomIndex(mMeleeAttackChances[(int)mMindState]);
            case 1:
                return GameWorld.GetRandomIndex(mMiddleAttackChances[(int)mMindState]);
            case 2:
                return GameWorld.GetRandomIndex(mRangeAttackChances[(int)mMindState]);
            case 3:
            	return GameWorld.GetRandomIndex(mRoofAttackChances[(int)mMindState]);
            default:
                return -1;
        }
	}
	
	/// <summary>
	/// Retargets, then once CHANGE_TO_GROUND_INTERVAL has passed since the phase began, always goes
	/// to the roof catch state. Otherwise draws a roof slot: slots 0 to 3 set a roof laser, while
	/// slot 4 or no match returns false with no state set.
	/// </summary>
	public bool TryRoofAttack(bool moveBack)
	{
		GameUnit target = GetRandomTarget();
        ChangeTarget(target);

        if (GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            EnemyChangeTargetRequest changeTargetRequest = new EnemyChangeTargetRequest(EnemyID, (target as Player).GetChannelID(), entityTransform.position);
            GameApp.GetInstance().GetNetworkManager().SendRequest(changeTargetRequest);
        }
        
        if(Time.time - GroundRoofStartTime > DeadEyeParameter.CHANGE_TO_GROUND_INTERVAL)
        {
        	SetState(DEAD_EYE_ROOF_CATCH_STATE, true);
            SendStateChangeRequest(mConditionState);
            return true;
        }
        
        int index = GetAttackIndex(3);
        
        // With moveBack, a laser slot may be swapped for the move-back state, but only if the roll
        // passes and the last state was a roof laser.
        if(moveBack)
        {
        	if(index == 0 || index == 1 || index == 2 || index == 3)
            {
                // Random.value lies in 0 to 1, so a chance of 0.3 passes about three times in ten.
                if(Random.value <= DeadEyeParameter.ROOF_RUN_BACK_CHANCE)
                {
                    if(mLastConditionState.mState == DEAD_EYE_ROOF_X_RAY_STATE 
                        || mLastConditionState.mState == DEAD_EYE_ROOF_4_RAY_STATE 
                        || mLastConditionState.mState == DEAD_EYE_ROOF_CONTINUE_RAY_STATE 
                        || mLastConditionState.mState == DEAD_EYE_ROOF_NET_RAY_STATE)
                    {
                        SetState(DEAD_EYE_ROOF_MOVE_BACK_STATE, true);
                        SendStateChangeRequest(mConditionState);
                        return true;
                    }
                }
            }
        }
        
        if(index == 0)
        {
            SetState(DEAD_EYE_ROOF_X_RAY_STATE, true);
            SendStateChangeRequest(mConditionState);
            return true;
        }
        else if(index == 1)
        {
            SetState(DEAD_EYE_ROOF_4_RAY_STATE, true);
            SendStateChangeRequest(mConditionState);
            return true;
        }
        else if(index == 2)
        {
            SetState(DEAD_EYE_ROOF_CONTINUE_RAY_STATE, true);
            SendStateChangeRequest(mConditionState);
            return true;
        }
        else if(index == 3)
        {
            SetState(DEAD_EYE_ROOF_NET_RAY_STATE, true);
            SendStateChangeRequest(mConditionState);
            return true;
        }
        else if(index == 4)
        {
            return false;
        }
        return false;
	}

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so skillIndex is 1, 2 or 3, giving
    /// CoopSkill1 to CoopSkill3.
    /// </summary>
    public override void CoopCastSkill()
    {
        int skillIndex = Random.Range(1, 4);
        SetState("CoopSkill" + skillIndex);
    }
    public override void StartCatching()
    {
        base.StartCatching();
        // The run sound loops through the chase and is stopped in EndCatching, so the two must
        // stay paired.
        PlaySoundLoop(AudioName.DEADEYE_RUN);
    }
    
    public override void EndCatching()
    {
        base.EndCatching();
        StopSound(AudioName.DEADEYE_RUN);
    }
    
    public override void StartGotHit()
    {
        base.StartGotHit();
        PlaySound(AudioName.DEADEYE_ATTACKED);
    }
    
    /// <summary>
    /// Draws a middle slot; for a laser slot (1 to 3), if the roll passes and the last state was a
    /// ground laser, LaserCatch is set instead. Otherwise slot 0 is ContinueCatch, slots 1 to 3 the
    /// X, four and shoulder lasers, and slot 4 the rock attack.
    /// </summary>
    void StartMiddleAttack()
    {
        int index = GetAttackIndex(1);
        bool laserCatch = false;

        if(index == 1 || index == 2 || index == 3)
        {
            if(Random.value <= DeadEyeParameter.CATCH_BETWEEN_LASER_ATTACK_CHANCE)
            {
                if(mLastConditionState.mState == DEAD_EYE_X_RAY_STATE 
                    || mLastConditionState.mState == DEAD_EYE_4_RAY_STATE 
                    || mLastConditionState.mState == DEAD_EYE_SHOULDER_RAY_STATE)
                {
                    SetState("LaserCatch");
                    laserCatch = true;
                }
            }
        }
        if(!laserCatch)
        {
            if(index == 0)
                SetState("ContinueCatch");
            else if(index == 1)
                SetState(DEAD_EYE_X_RAY_STATE, true);
            else if(index == 2)
                SetState(DEAD_EYE_4_RAY_STATE, true);
            else if(index == 3)
                SetState(DEAD_EYE_SHOULDER_RAY_STATE, true);
            else if(index == 4)
                SetState(DEAD_EYE_ROCK_ATTACK_STATE, true);
            else
                Debug.LogError("dd");
        }
        // Sent in every case, so other players follow whichever state was set.
        SendStateChangeRequest(mConditionState);
    }

    /// <summary>
    /// Slot 0 is the first dash attack and slot 1 the leap; any other slot leaves the state
    /// unchanged but still sends it.
    /// </summary>
    void StartRangeAttack()
    {
        int index = GetAttackIndex(2);

        if(index == 0)
            SetState(DEAD_EYE_DASH01_ATTACK_STATE, true);
        else if(index == 1)
            SetState(DEAD_EYE_LEAP_ATTACK_STATE, true);
        else
            Debug.LogError("dd");
        SendStateChangeRequest(mConditionState);
    }
    #endregion
}
