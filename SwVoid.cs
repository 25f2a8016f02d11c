/*
 * Makes a companion unit follow its owner player over the navmesh, bob up and down, fetch nearby
 * money and react to state changes received from the network. Behaviour runs through a state
 * machine: Loop forwards each frame to the current shared SwVoidState, and the Start*, Do* and
 * End* methods here hold per-state behaviour and switch states through SetState. SetSavedata must
 * come before init, because init reads the level and passive skills from that save data. After
 * that, init places the unit beside the player, builds the NavMeshAgent and enters the inactive
 * state. Subclasses add their own states, which ChangeStateFromResponse reaches through casts
 * chosen by mType.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoid : GameUnit
{    
    #region State
    public static bool isUse = true;

    /// <summary>
    /// These state objects are static, so every SwVoid shares the same instances, and any per-unit
    /// data has to live on the SwVoid passed into them.
    /// </summary>
    public static SwVoidState FLOATING_STATE = new SwVoidFloatingState();

    public static SwVoidState OPEN_STATE = new SwVoidOpenState();

    public static SwVoidState SPECIAL_IDLE_STATE = new SwVoidSpIdleState();

    public static SwVoidState AUTO_PICKUP_STATE = new SwVoidAutoPickState();
    
    public static SwVoidState INACTIVE_STATE = new SwVoidInactiveState();

    public static SwVoidState SHOP_STATE = new SwVoidShopState();
	
    #endregion
    #region These area can be comment or unused to EntityController
    protected Player mPlayer;
    protected Transform mPlayerTransform;
    protected Transform mPlayerSwVoidTransform;
    protected NavMeshAgent mNavMeshAgent;

    /// <summary>
    /// Null until SetState is first called from init or InitForUI, so Loop can only run after one
    /// of them.
    /// </summary>
    protected SwVoidState mState;

    protected GameUnit attackTarget;
    protected GameWorld gameWorld;

    public ESwVoidType mType;
    protected byte mLevel;    

    /// <summary>
    /// These serialized defaults are overwritten by LoadConfig during init.
    /// </summary>
    [SerializeField]
    protected float DISTANCE_CLOSE = 10;

    [SerializeField]
    protected float DISTANCE_MIDDLE = 20;

    [SerializeField]
    protected float DISTANCE_FAR = 30;

    [SerializeField]
    protected float floatingSpeed = 1;

    [SerializeField]
    protected float maxFloatingY = 1;
	
    /// <summary>
    /// Scales the bob amplitude. It is 0.5 while dashing or outside the floating state and 1
    /// otherwise, and it is re-chosen only at each half cycle.
    /// </summary>
    protected float floatingRate = 1;

	/// <summary>
	/// True while the bob phase modifyY is still in its first half, from 0 to 1.
	/// </summary>
	protected bool firstHalf = true;

    /// <summary>
    /// Static, so the value LoadConfig writes is shared by every instance.
    /// </summary>
    public static Vector3 SW_VOID_DELTA_POSITION = new Vector3(2, 0, 2);

    protected float startIdleTime;
    protected float startPickupTime;
    public float endPickupTime;
    public float timeToOpen { get; set; }

	/// <summary>
	/// Set once the player is beyond the far band and cleared only in the middle band. A unit
	/// already dashing therefore keeps dashing between the middle and far distances instead of
	/// slowing to a run.
	/// </summary>
	protected bool isDash;
	
    protected float farSpeed;
    protected float YDefaultOffset;

    /// <summary>
    /// Bob phase, kept between 0 and 2 so that sin(modifyY * PI) covers one full period.
    /// </summary>
    protected float modifyY = 0;

    /// <summary>
    /// Countdown in seconds to the next special idle, reset with Random.Range(5, 10). The int
    /// overload excludes the max, so it is a whole number from 5 to 9.
    /// </summary>
    protected float timeToSpecialIdle;
    protected SwVoidSavedata swVoidSavedata;
    #region Hero Attribute

    protected List<SwVoidAttribute> attributes;

    #endregion

    #region Skills
    protected List<Skill> skillListForPlayer;

    /// <summary>
    /// Set only by init, and only when no active passive slot holds the steel armor skill.
    /// </summary>
    protected bool hasAutoPickSkill;
    Vector3 autoPickItemPosition;
    ItemScript mTargetItem;
    #endregion

	/// <summary>
	/// Only the local owner's unit scans for items to pick up.
	/// </summary>
	protected bool isLocal;
    #endregion

    public virtual void Loop(float deltaTime)
    {
        mState.Update(this, Time.deltaTime);
    }

    /// <summary>
    /// Picks speed and animation from the horizontal distance to the follow point, with y zeroed
    /// first. With the default bands of 10, 20 and 30, a distance of 25 runs at Speed if not
    /// dashing, but keeps dashing at farSpeed if isDash is already set. The special idle countdown
    /// only ticks below the middle band.
    /// </summary>
    protected void catchPlayer(float deltaTime)
    {
        if(mPlayerSwVoidTransform == null){
            return;
        }

        Vector3 distance = mPlayerSwVoidTransform.position - GetTransform().position;
        distance.y = 0;

        float xzDistance = distance.magnitude;
        // Close band: keep following but leave the current animation alone.
        if (xzDistance < DISTANCE_CLOSE)
        {
            StartNavMesh(mPlayerSwVoidTransform.position, Speed);
            timeToSpecialIdle -= deltaTime;            
            if (timeToSpecialIdle < 0)
            {
                SetState(SPECIAL_IDLE_STATE);
                timeToSpecialIdle = UnityEngine.Random.Range(5, 10);
            }
        }
        else if (xzDistance < DISTANCE_MIDDLE)
        {
            StartNavMesh(mPlayerSwVoidTransform.position, Speed);
            PlayAnimation(AnimationString.Idle, WrapMode.Loop);
            isDash = false;
            timeToSpecialIdle -= deltaTime;
            if (timeToSpecialIdle < 0)
            {
                SetState(SPECIAL_IDLE_STATE);
                timeToSpecialIdle = UnityEngine.Random.Range(5, 10);
            }
        }
        else if (xzDistance < DISTANCE_FAR && !isDash)
        {
            StartNavMesh(mPlayerSwVoidTransform.position, Speed);
            PlayAnimation(AnimationString.SWVOID_RUN, WrapMode.Loop);
        }
        else
        {
            StartNavMesh(mPlayerSwVoidTransform.position, farSpeed);
            isDash = true;
            PlayAnimation(AnimationString.SWVOID_DASH, WrapMode.Loop);
        }
    }

    public virtual void init(GameObject gObject, Player player)
    {
        entityObject = gObject;
        entityTransform = entityObject.transform;

        LoadConfig();
        if(entityObject.GetComponent<CharacterController>() != null)
        {
            cc = entityObject.GetComponent<CharacterController>();
            characterControllerCenter = cc.center;
        }
        mPlayer = player;
        mPlayerTransform = mPlayer.GetTransform();       
        entityTransform.position = GetSafePositionAroundLocalPlayer(mPlayerTransform);
        player.mSwVoid = this;

		if(player.IsLocal()) {
			isLocal = true;
		} else {
			isLocal = false;
		}
			
		CreateNavMeshAgent();
        InitAnimation();        

        gameWorld = GameApp.GetInstance().GetGameWorld();
        SetPlayerFollowTransform();
        mNavMeshAgent.baseOffset = YDefaultOffset;
        timeToSpecialIdle = UnityEngine.Random.Range(5, 10);
        mLevel = swVoidSavedata.GetLevel();
        SetState(INACTIVE_STATE);

        // Checks both passive slots. Because of the else-if, auto pickup is flagged only when
        // neither active slot holds steel armor.
        if ((swVoidSavedata.isPassiveSkillActive(0) &&
			swVoidSavedata.GetPassiveSkillId(0) == SwVoidParameter.STEEL_ARMOR_SKILL)||
            (swVoidSavedata.isPassiveSkillActive(1) &&
			swVoidSavedata.GetPassiveSkillId(1) == SwVoidParameter.STEEL_ARMOR_SKILL))
        {
            Object particle = Resources.Load(EffectName.SKILL_1);
			GameObject particleObject = Instantiate(particle) as GameObject;
			particleObject.transform.parent = entityTransform.FindChild("VoidEntity");
			particleObject.transform.localPosition = Vector3.zero;
        } 
		else if ((swVoidSavedata.isPassiveSkillActive(0) &&
			swVoidSavedata.GetPassiveSkillId(0) == SwVoidParameter.AUTO_PICKUP_SKILL)||
            (swVoidSavedata.isPassiveSkillActive(1) &&
			swVoidSavedata.GetPassiveSkillId(1) == SwVoidParameter.AUTO_PICKUP_SKILL))
        {
            hasAutoPickSkill = true;
        }
    }

    /// <summary>
    /// Sets up a display-only unit with no player and no agent; only the shop state is entered.
    /// </summary>
    public void InitForUI(GameObject gObject)
    {
        entityObject = gObject;
        entityTransform = entityObject.transform;        
        InitAnimation();
        SetState(SHOP_STATE);
    }
    
	/// <summary>
	/// Does nothing when an agent already exists. The walkable mask combines the normal-ground and
	/// jump layer bits.
	/// </summary>
	public void CreateNavMeshAgent()
    {
        if (mNavMeshAgent == null)
        {
            entityObject.AddComponent<NavMeshAgent>();
            mNavMeshAgent = entityObject.GetComponent<NavMeshAgent>();
            mNavMeshAgent.speed = Speed;
            mNavMeshAgent.angularSpeed = 720;
            mNavMeshAgent.acceleration = 100000;
            mNavMeshAgent.baseOffset = -0.1f;
            mNavMeshAgent.walkableMask = 1 << NavMeshLayer.NORMAL_GROUND | 1 << NavMeshLayer.JUMP;
            mNavMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
            mNavMeshAgent.stoppingDistance = 0.5f;
            mNavMeshAgent.enabled = true;            
        }
    }

    /// <summary>
    /// Disables the agent; StartNavMesh re-enables it, so the two can alternate freely.
    /// </summary>
    public void StopNavMesh()
    {
        if (null != mNavMeshAgent && mNavMeshAgent.enabled)
        {
            mNavMeshAgent.Stop(true);
            mNavMeshAgent.enabled = false;
        }
    }

    /// <summary>
    /// Enables the agent before Resume and SetDestination, because StopNavMesh may have disabled
    /// it. Called every frame while following, so the speed argument always replaces the previous
    /// one.
    /// </summary>
    public void StartNavMesh(Vector3 destination, float newSpeed)
    {
        if(null != mNavMeshAgent)
        {
            mNavMeshAgent.enabled = true;
            mNavMeshAgent.Resume();
            mNavMeshAgent.SetDestination(destination);
            mNavMeshAgent.speed = newSpeed;
        }
    }
    public virtual void UpdateNavMeshInCatching()
    {
    }    

    /// <summary>
    /// Example: with floatingSpeed 1 and modifyY at 0.5, the sine is 1, so the offset is
    /// maxFloatingY * floatingRate + YDefaultOffset. Because floatingRate changes only at phases 1
    /// and 2, where the sine is 0, the amplitude switches without a visible jump. This writes to
    /// the agent, so it needs init to have run.
    /// </summary>
    public virtual void Floating()
    {
        bool isDashOrIdleState = false;
        if (isDash || mState != FLOATING_STATE)
        { isDashOrIdleState = true; }

        modifyY += floatingSpeed * Time.deltaTime;
		if (modifyY > 1.0f && firstHalf) {
			firstHalf = !firstHalf;
			if(isDashOrIdleState)
			{floatingRate = 0.5f; }
			else
			{floatingRate = 1f; }
		}
        if (modifyY > 2.0f)
        {            
            // Subtracting 2 rather than zeroing keeps any overshoot, so the phase stays
            // continuous.
            modifyY -= 2;
            firstHalf = !firstHalf;
            if(isDashOrIdleState)
            {floatingRate = 0.5f; }
            else 
            {floatingRate = 1f; }
        }
        mNavMeshAgent.baseOffset = (maxFloatingY * floatingRate * Mathf.Sin(modifyY * Mathf.PI)) + YDefaultOffset;
    }

    /// <summary>
    /// Ends the old state before starting the new one. Passing the current state again re-runs both
    /// End and Start.
    /// </summary>
    public virtual void SetState(SwVoidState newState)
    {
        if (mState != null)
            mState.End(this);

        mState = newState;
        if (mState != null)
            mState.Start(this);
    }

    public SwVoidState GetState()
    {
        return mState;
    }

    public virtual void DoIdleFloating(float deltaTime)
    {
        catchPlayer(deltaTime);
        Floating();
        Vector3 playerPosition;
        Vector3 playerXZPosition = mPlayer.GetPosition();
        // Uses this unit's own y, so the distance checks below are effectively horizontal.
        playerPosition = new Vector3(playerXZPosition.x, entityTransform.position.y, mPlayer.GetPosition().z);
		// Item scans are throttled: at least AUTO_PICKUP_INTERVAL seconds must pass since
		// endPickupTime, and the player must be within the configured close distance.
		if (isLocal && (Time.time - endPickupTime > SwVoidParameter.AUTO_PICKUP_INTERVAL) &&
            Vector3.Distance(entityTransform.position, playerPosition) < SwVoidParameter.DISTANCE_CLOSE)
        {
            TryPickupItem();
        }
        // After 5 seconds idle, if the player is still at least DISTANCE_FAR away, the unit jumps
        // beside the player and replays its open animation.
        if (Time.time - startIdleTime >= 5f && Vector3.Distance(playerPosition, entityTransform.position) >= DISTANCE_FAR)
        {
            StopNavMesh();
            entityTransform.position = GetSafePositionAroundLocalPlayer(mPlayerTransform);
            SetState(OPEN_STATE);
        }
    }

    public virtual void StartIdle()
    {
        PlayAnimation(AnimationString.SWVOID_IDLE, WrapMode.Loop);
        // Starts the 5-second clock checked in DoIdleFloating.
        startIdleTime = Time.time;
    }

    public virtual void DoOpen()
    {
        // Waits until the open clip has fully played and the owner is in a playing state.
        if (AnimationPlayed(AnimationString.SWVOID_OPEN, 1f) && mPlayer.InPlayingState())
        {
            SetState(FLOATING_STATE);
        }
    }

    public virtual void StartOpen()
    {
        PlayAnimation(AnimationString.SWVOID_OPEN, WrapMode.ClampForever);
    }

    public virtual void DoSpecialIdle()
    {
        if (AnimationPlayed(AnimationString.SWVOID_IDLE_SP, 1f))
        {
            SetState(FLOATING_STATE);
        }
    }

    public void StartAutoPickup()
    {
        startPickupTime = Time.time;
        StartNavMesh(autoPickItemPosition, Speed);
    }

    /// <summary>
    /// Distances are compared on x and z only. The destination's y is pinned to the unit's current
    /// height each frame.
    /// </summary>
    public void DoAutoPickup()
    {
        Vector3 tempItemPos = autoPickItemPosition;
        Vector3 tempPlayerPos = entityTransform.position;
        
        // Avoid pick up item when fall down
        tempItemPos.y = 0;
        tempPlayerPos.y = 0;
        autoPickItemPosition.y = entityTransform.position.y;
        
        StartNavMesh(autoPickItemPosition, Speed);
        // Within 1 unit horizontally, the item is handed to the player.
        if ((tempItemPos - tempPlayerPos).magnitude < 1)
        {
            mPlayer.OnPickUpBySwVoid(mTargetItem);
            SetState(FLOATING_STATE);
        }
        else if(mTargetItem == null || Time.time - startPickupTime > SwVoidParameter.AUTO_PICKUP_MAX_TIME)
        {
            StopNavMesh();
            SetState(FLOATING_STATE);
        }
    }

    public void StartInactive()
    {
        // Hides the object and schedules the next state 5 seconds later.
        timeToOpen = Time.time +5;
        entityObject.SetActive(false);
    }

    public void DoInactive()
    {
        if (timeToOpen < Time.time)
        {
            // No VoidEntity animation means there is no open clip to play, so the unit goes
            // straight to floating.
            if (animation == null)
            { SetState(FLOATING_STATE); }
            else
            { SetState(OPEN_STATE); }            
        }
    }

    public void EndInactive()
    {
        entityObject.SetActive(true);
    }
    /// <summary>
    /// Applies a state sent over the network. Each type-specific case checks mType before casting
    /// to a subclass, so the cast relies on mType matching the concrete class. A non-zero targetId
    /// selects a player; otherwise the enemy is found by "E_" plus enemyId. States not listed are
    /// ignored.
    /// </summary>
    public void ChangeStateFromResponse(ESwVoidStateID state, Vector3 pos, int targetId, short enemyId)
    {
            switch (state)
            {
                case ESwVoidStateID.SOLDIER_ATTACK:
                    if (mType == ESwVoidType.SOLDIER)
                    {
                        if (targetId != 0)
                        { attackTarget = gameWorld.GetPlayerByUserID(targetId); }
                        else
                        { attackTarget = gameWorld.GetEnemyByID("E_" + enemyId); }
                        ((SwVoidSoldier)this).isFirstRoundAttack = true;
                        SetState(SwVoidSoldier.ATTACK_STATE);
                        
                    }
                    break;

                case ESwVoidStateID.SOLDIER_CHANGE_TARGET:
                    if (mType == ESwVoidType.SOLDIER)
                    {
                        if (targetId != 0)
                        { attackTarget = gameWorld.GetPlayerByUserID(targetId); }
                        else
                        { attackTarget = gameWorld.GetEnemyByID("E_" + enemyId); }
			
                        ((SwVoidSoldier)this).isFirstRoundAttack = false;
                        SetState(SwVoidSoldier.ATTACK_STATE);
                    }
                    break;
                                    
                case ESwVoidStateID.DEMOMAN_EXPLODE:
                    if (mType == ESwVoidType.DEMOMAN)
                    {
                        ((SwVoidDemoman)this).GetExplodeResponse(pos);
                    }
                    break;

                case ESwVoidStateID.SPY_INVISIBLE:
                    if (mType == ESwVoidType.SPY)
                    {
                        ((SwVoidSpy)this).SetState(SwVoidSpy.INVISIBLE_STATE);
                    }
                    break;

                case ESwVoidStateID.SCOUT_DASH:
                    if (mType == ESwVoidType.SCOUT)
                    {
                        ((SwVoidScout)this).chargeTargetPosition = pos;
                        ((SwVoidScout)this).SetState(SwVoidScout.DASH_STATE);
                    }
                    break;

                case ESwVoidStateID.AUTO_PICKUP:
                    // For pickups, enemyId carries the money item's sequence ID.
                    mTargetItem = gameWorld.GetMoneyBySequenceID(enemyId);
					if(mTargetItem != null) {
                        autoPickItemPosition = mTargetItem.transform.position;
                        // Raised by the agent's baseOffset, as in TryPickupItem.
                        autoPickItemPosition.y += mNavMeshAgent.baseOffset;
                        SetState(AUTO_PICKUP_STATE);
                    }
                    break;

                case ESwVoidStateID.HEAVY_SHIELD:
                    if (mType == ESwVoidType.HEAVY)
                    {
                        SwVoidHeavy temp = this as SwVoidHeavy;
                        temp.shieldPosition = pos;
                        temp.SetState(SwVoidHeavy.SHIELD_STATE);
                    }
                    break;
            }        
    }

    /// <summary>
    /// Finds the nearest money item closer than AUTO_PICKUP_DISTANCE. Because minDistance starts at
    /// that limit, only strictly closer items qualify. For example, with a limit of 5 and items at
    /// 3 and 2, the item at 2 wins.
    /// </summary>
    protected void TryPickupItem()
    {
        if (hasAutoPickSkill)
        {
            if (gameWorld.GetItemList() == null)
            {
                return;
            }

            float minDistance = SwVoidParameter.AUTO_PICKUP_DISTANCE;
            foreach (ItemScript item in gameWorld.GetItemList())
            {
                if (item.itemType != LootType.MONEY)
                {
                    continue;
                }

                Vector3 tempPosition = item.transform.position;
                float distance = (entityTransform.transform.position - tempPosition).magnitude;
                if (distance < minDistance)
                {
                    autoPickItemPosition = tempPosition;
                    autoPickItemPosition.y = mNavMeshAgent.baseOffset + autoPickItemPosition.y;
                    mTargetItem = item;
                    minDistance = distance;
                }
            }

            // If nothing qualified, minDistance still equals the limit and no pickup starts.
            if (minDistance < SwVoidParameter.AUTO_PICKUP_DISTANCE)
            {
                SetState(AUTO_PICKUP_STATE);

                // In multiplayer the chosen item's sequenceID is sent so other clients can start
                // the same pickup.
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    ESwVoidStateID state = ESwVoidStateID.AUTO_PICKUP;                    
                    SwVoidStateRequest stateRequest = new SwVoidStateRequest(state, mTargetItem.sequenceID, 0, Vector3.zero);                    
                    GameApp.GetInstance().GetNetworkManager().SendRequest(stateRequest);
                }
            }
        }
    }

    /// <summary>
    /// Prefers a "SwVoidPosition" child on the player. Otherwise it moves this unit's own child
    /// under the player, so later calls find it there.
    /// </summary>
    protected void SetPlayerFollowTransform()
    {
        mPlayerSwVoidTransform = mPlayerTransform.FindChild("SwVoidPosition");
        if (mPlayerSwVoidTransform == null)
        {
            mPlayerSwVoidTransform = GetTransform().FindChild("SwVoidPosition");
            mPlayerSwVoidTransform.parent = mPlayer.GetTransform();
        }

        // The delta's x runs along the player's forward axis and its z along the right axis, so
        // (2, 0, 2) means 2 ahead and 2 to the right.
        mPlayerSwVoidTransform.position = mPlayer.GetTransform().position + SW_VOID_DELTA_POSITION.x * mPlayerTransform.forward + SW_VOID_DELTA_POSITION.z * mPlayerTransform.right + SW_VOID_DELTA_POSITION.y * mPlayerTransform.up;
        GetTransform().transform.position = mPlayerSwVoidTransform.position;
    }

    protected void LoadConfig()
    {
        DISTANCE_CLOSE = SwVoidParameter.DISTANCE_CLOSE;
        DISTANCE_MIDDLE = SwVoidParameter.DISTANCE_MIDDLE;
        DISTANCE_FAR = SwVoidParameter.DISTANCE_FAR;

        SW_VOID_DELTA_POSITION = SwVoidParameter.DELTA_POSITION_OF_PLAYER;
        floatingSpeed = SwVoidParameter.FLOATING_SPEED;
        maxFloatingY = SwVoidParameter.FLOATING_RANGE;
        Speed = SwVoidParameter.SPEED;
        farSpeed = SwVoidParameter.FAR_SPEED;

        YDefaultOffset = SwVoidParameter.Y_DEFAULT_OFFSET;
    }

    public virtual void InitSkillButton(StateSkill stateSkill)
    {

    }

    /// <summary>
    /// Clears the back-reference that init set on the player.
    /// </summary>
    public virtual void Destroy()
    {
        mPlayer.mSwVoid = null;
        Object.Destroy(entityObject);
    }

    public virtual void DestroyForUI()
    {
        Object.Destroy(entityObject);
    }

    public Player GetPlayer()
    {
        return mPlayer;
    }

    public string GetIconName()
    {
        return (SwVoidDataManager.GetSwVoidParameterString(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.ICON_NAME));
    }

    /// <summary>
    /// Compares the level stored by init with SwVoidParameter.HIGH_LEVEL.
    /// </summary>
    public bool IsHighLevel()
    {
        return mLevel >= SwVoidParameter.HIGH_LEVEL;
    }
    
    /// <summary>
    /// Tries the delta offset and then its mirror, both in the player's local space. Each ray is
    /// cast 4 units down from 2 above, so floor within 2 units of the point is accepted and the
    /// result is lifted 0.1. Fallbacks follow in order: the owner's position, the tagged default
    /// spawn point lifted 0.2, and finally the local player's position with no floor check.
    /// </summary>
    public Vector3 GetSafePositionAroundLocalPlayer(Transform tempPlayerTransform)
    {
        if(mPlayer == null){
            return Vector3.zero;
        }
        Vector3[] aroundDirection = { SW_VOID_DELTA_POSITION, -SW_VOID_DELTA_POSITION };
        Ray ray;
        RaycastHit hit;
        foreach (Vector3 direction in aroundDirection)
        {
            Vector3 temp = tempPlayerTransform.position + tempPlayerTransform.TransformDirection(direction);
            ray = new Ray(temp + Vector3.up * 2, Vector3.down);
            if (Physics.Raycast(ray, out hit, 4, 1 << PhysicsLayer.FLOOR))
            {
                temp.y = hit.point.y + 0.1f;
                return temp;
            }
			else {
				Debug.LogWarning("SwVoid GetSafePositionAroundLocalPlayer No Floor down: " + direction);
			}					
        }
        Debug.LogWarning("SwVoid GetSafePositionAroundLocalPlayer No Floor down in four direction, use mPlayer position.");
        ray = new Ray(mPlayer.GetPosition() + Vector3.up * 2, Vector3.down);
        if (Physics.Raycast(ray, out hit, 4, 1 << PhysicsLayer.FLOOR))
        {
            Debug.LogWarning("pos = " + hit.point + new Vector3(0, 0.1f, 0));
            return hit.point + new Vector3(0, 0.1f, 0);
        }
        Debug.LogWarning("SwVoid GetSafePositionAroundLocalPlayer mPlayer position invalid, use default point.");
        GameObject tempObj = GameObject.FindGameObjectWithTag(TagName.SWVOID_DEFAULT_SPAWN_POINT);
        if (tempObj != null)
        {
            ray = new Ray(tempObj.transform.position + Vector3.up * 2, Vector3.down);
            if (Physics.Raycast(ray, out hit, 4, 1 << PhysicsLayer.FLOOR))
            {
                Debug.LogWarning("pos = " + hit.point + new Vector3(0, 0.2f, 0));
                return hit.point + new Vector3(0, 0.2f, 0);
            }
        }
        Debug.LogWarning("SwVoid GetSafePositionAroundLocalPlayer FAIL to find default point, use local player position.");
        Debug.LogWarning("pos = " + GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetPosition() + new Vector3(0, 0.1f, 0));
        return GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetPosition() + new Vector3(0, 0.1f, 0);
    }

    #region Active Skill
    public virtual void ActiveSkill()
    {

    }
    #endregion

    /// <summary>
    /// True in every state except open and inactive.
    /// </summary>
    public virtual bool IsCoolDown()
    {
        return (mState != OPEN_STATE && mState != INACTIVE_STATE);
    }
    public virtual Timer GetTimer(int id){
        return null;
    }

    #region Animation
    public void InitAnimation()
    {
        // When there is no VoidEntity child, animation is left unset, which DoInactive checks.
        if (entityObject.transform.FindChild("VoidEntity"))
        {
            animation = entityObject.transform.FindChild("VoidEntity").animation;
        }        
    }

    public virtual void PlayAnimation(string name, WrapMode mode, float blendTime)
    {
        if(animation[name] == null)
        {
            Debug.LogError(name + " animation is null!");
            return;
        }
        // Stops a ClampForever clip that is still running from being restarted by repeated calls.
        if (animation.IsPlaying(name) && mode == WrapMode.ClampForever && AnimationPlayed(name, 1f) == false)
        {
            return;
        }
        animation[name].wrapMode = mode;
        animation.CrossFade(name, blendTime);
    }

    public virtual void PlayAnimation(string name, WrapMode mode)
    {
        PlayAnimation(name, mode, 0.2f);
    }

    public virtual bool IsPlayingAnimation(string name)
    {
        return animation.IsPlaying(name);
    }

    public virtual void PlayAnimationWithoutBlend(string name, WrapMode mode)
    {
        if (animation.IsPlaying(name) && mode == WrapMode.ClampForever && AnimationPlayed(name, 1f) == false)
        {
            return;
        }
        animation[name].wrapMode = mode;
        animation.Play(name);
    }

    /// <summary>
    /// percent is a fraction of clip length. Example: for a 2 s clip at percent 1, a forward clip
    /// is done once time reaches 2, and a reversed clip (negative speed) once time drops to 0. A
    /// missing clip returns false.
    /// </summary>
    public bool AnimationPlayed(string name, float percent)
    {
        if(animation[name] == null)
        {
            return false;
        }
        if (animation[name].speed >= 0)
        {
            if (animation[name].time >= animation[name].clip.length * percent)
            { return true; }            
        }
        else
        {
            if (animation[name].time <= animation[name].clip.length * (1 - percent))
            { return true; }
        }
        return false;
    }
    #endregion

    public virtual string GetCenter()
    {
        return string.Empty;
    }

    public bool IsReadyForActiveSkill()
    {
        // Includes the medic subclass's auto-heal state.
        if (mState == AUTO_PICKUP_STATE || mState == FLOATING_STATE || mState == SPECIAL_IDLE_STATE || mState == SwVoidMedic.AUTO_HEAL_STATE)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Must be called before init, which reads the level and passive skills from this data.
    /// </summary>
    public void SetSavedata(SwVoidSavedata swvoidSavedata)
    {
        swVoidSavedata = swvoidSavedata;
    }

    public virtual void HighLevelInit()
    {

    }
}
