/*
 * Player-derived unit that follows a leader and fights beside it, choosing behaviour by robot type
 * through three condition-state layers. Init builds the entity and gives it a unique name, health
 * and a capsule collider, then registers its condition states and binds the leader to the local
 * player. While the game is playing, Loop sets mCurrentConditionLayer before updating each layer,
 * so SetState calls made during an update land on that layer. Condition messages reach
 * HandleMessage, which picks targets, speeds and destinations and switches states. Messages it
 * does not handle fall through to a mind handler. State objects are shared statics, so per-robot
 * values live in Robot fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Robot : Player
{
    /// <summary>
    /// The Vector2 ranges used in this class read x as the lower bound and y as the upper bound.
    /// They are public static, so changing one changes it for every robot.
    /// </summary>
    public static Vector2 ROBOT_MOVE_SPEED = new Vector2(4, 7);
    public static Vector2 ROBOT_STOP_TIME = new Vector2(1, 7);
    public static Vector2 ROBOT_DISTANCE = new Vector2(2,10);
    /// <summary>
    /// Thresholds for EDecideMoveOrIdle: under 10 units from the leader the robot idles, from 10 up
    /// to 20 it follows at the lower speed, and at 20 or more at the upper speed.
    /// </summary>
    public static Vector2 ROBOT_DISTANCE_TO_PLAYER = new Vector2(10, 20);

    public static Vector2 ATTACK_IDLE_DURATION = new Vector2(0.0f, 2.0f);
    public static Vector2 ATTACK_DURATION = new Vector2(1.5f, 6.0f);

    /// <summary>
    /// Seconds after the leader's last hit during which ETryAttack, and the DEFENDER's
    /// EFindNextTarget, are allowed to search for an enemy.
    /// </summary>
    public static float PLAYER_HAS_HIT_TARGET_MAX_TIME = 11.0f;

    /// <summary>
    /// XIAOHUOBAN searches use RADIUS_0 with an angle argument of 0 when the leader's last target
    /// is gone. RADIUS_1 and ANGLE_1 are used while that target is still in play, and by every
    /// protected NPC search.
    /// </summary>
    public static float ROBOT_CHOOSE_TARGET_RADIUS_0 = 100;
    public static float ROBOT_CHOOSE_TARGET_RADIUS_1 = 20;
    public static float ROBOT_CHOOSE_TARGET_ANGLE_1 = 120.0f;

	public static float NPC_CHOOSE_TARGET_RADIUS = 5;
    /// <summary>
    /// DEFENDER searches pair this angle with ProtectRadius around MissionObject.
    /// </summary>
    public static float NPC_CHOOSE_TARGET_ANGLE = 360;

    /// <summary>
    /// Seconds a dead XIAOHUOBAN robot stays visible before its dead state sends EGoneTeleport.
    /// </summary>
    public static float ROBOT_DISAPPEAR_AFTER_DEAD = 4.0f;
    public static string ROBOT_DISAPPEAR_VFX = "_Old/_Effect/RPG_EXP_87";

    public static float ROBOT_BACK_DURATION = 10.0f;
    public static string ROBOT_BACK_VFX = "_Old/_Effect/RPG_EXP_87";

    public static float ROBOT_SCALE = 1.0f;

    //charge 0.2-1.5s;
    public static Vector2 RailGunChargeDuration = new Vector2(0.2f, 1.5f);

    public bool Destroyed = false;//使用动画销毁直接踢出列表

    /// <summary>
    /// Set by ENPCMoveNext once CurrentLocation has gone past the last path point.
    /// </summary>
    public bool Arrived = false;//NPC应该已经到达目的地

	public Mission OwnerMission { get; set; }

	public bool CanMove { get; set; }

	public List<GameObject> PathPoints { get ; set; }

	public bool IsLeader { get; set; }

    public bool hasHPBar = false;

	/// <summary>
	/// One-based index into PathPoints and SpeedValues: a value of 1 selects element 0, and any
	/// value above PathPoints.Count means the path is done.
	/// </summary>
	public int CurrentLocation = 1;
	public List<float> NPCIdleDuration = new List<float>();
	private ProtectedItemHpScript mHpScript;
	/// <summary>
	/// Run speed for each path point, read with the same one-based CurrentLocation, so it needs at
	/// least as many entries as PathPoints.
	/// </summary>
	public List<float> SpeedValues = new List<float> ();

    /// <summary>
    /// Radius around MissionObject within which DEFENDER robots look for enemies.
    /// </summary>
    public float ProtectRadius = 30.0f;

    public GameObject MissionObject = null;

    /// <summary>
    /// Three state layers. Loop updates 0 and 2 only while the robot is in play, and 1 on every
    /// tick. Layer 1 alone decides InPlayingState, the aim type and StateStartTime.
    /// </summary>
    public ConditionState[] mConditionStates = new ConditionState[3];
    /// <summary>
    /// Layer that the overloads without a layer argument write to. Loop sets it before each layer's
    /// update, and after a Loop finishes it is left at 1.
    /// </summary>
    public int mCurrentConditionLayer =0;
    /// <summary>
    /// Maps a shared GameUnitState to this robot's ConditionState wrapping it.
    /// SetState(GameUnitState, ...) ignores states that are missing here.
    /// </summary>
    public Dictionary<GameUnitState, ConditionState> mStateSwitchDic = new Dictionary<GameUnitState, ConditionState>();
    /// <summary>
    /// Lookup by tag such as "NPCFire"; SetState(string) logs an error for an unknown tag instead
    /// of switching.
    /// </summary>
    public Dictionary<string, ConditionState> mStateTag = new Dictionary<string, ConditionState>();
    public List<ConditionState> mAllConditionState = new List<ConditionState>();

    private ERobotType mRobotType = ERobotType.XIAOHUOBAN;

    public float MoveStateStartTime;
    public float AttackIdleDuration;
    public float AttackDuration;
    public bool IsJustReturnedToGame;
    public Vector3 AimDirection;
    public float MoveIdleDuration = 1.0f;


    /// <summary>
    /// Only records the type; the entity, states and leader are set up later by Init.
    /// </summary>
    public Robot(ERobotType type = ERobotType.XIAOHUOBAN)
    {
        GameUnitType = EGameUnitType.ROBOT;
        mRobotType = type;
    }

    
    public Player GetLeader()
    {
        return mLeader;
    }

    /// <summary>
    /// Set to the local player in Init. Follow points, target searches and weapon damage are all
    /// measured against it.
    /// </summary>
    private Player mLeader;

    public ERobotType GetRobotType()
    {
        return mRobotType;
    }

    public void SetRobotType(ERobotType type)
    {
        mRobotType = type;
    }
    
    public override void Init()
    {
        // indexList must exist before ChooseNextPoint shuffles it.
        InitDivide();
        InitSkills();

        base.Init();

        if (mRobotType == ERobotType.XIAOHUOBAN)
        {
            entityObject.name = "_小伙伴";
            entityObject.layer = PhysicsLayer.ROBOT;
            entityObject.tag = TagName.PLAYER_ROOT;
        }
		else if(mRobotType == ERobotType.PROTECTED_NPC)
        {
            entityObject.name = "Protected_NPC";
            entityObject.layer = PhysicsLayer.ROBOT;
            entityObject.tag = TagName.PLAYER_ROOT;

            AddHPBar();
        }
        else if (mRobotType == ERobotType.DEFENDER)
        {
            entityObject.name = "DEFENDER";
            entityObject.layer = PhysicsLayer.ROBOT;
            entityObject.tag = TagName.PLAYER_ROOT;

			AddHPBar();
        }

        // Appends a counter to the base name until no existing robot has that name. If "DEFENDER"
        // and "DEFENDER1" exist, this robot becomes "DEFENDER2"; counters are never stacked.
        int index = 1;
        string str = entityObject.name;

        while (GameApp.GetInstance().GetGameWorld().GetRobotByName(str) != null)
        {
            str = entityObject.name + index;
            index++;
        }

        entityObject.name = str;
        

		entityObject.transform.localScale = new Vector3 (ROBOT_SCALE, ROBOT_SCALE, ROBOT_SCALE);

		// Snaps the Bag child onto its bone's origin when that child exists.
		Transform ts = entityTransform.FindChild (BoneName.Bag).FindChild ("Bag");
		if(ts != null){
			ts.localPosition = Vector3.zero;
		}

		// The HP_BOOTH skill raises MaxHp before health is refilled: a MaxHp of 100 with a skill
		// value of 20 starts the robot at 120 of 120.
		MaxHp += ((int)playerSkill.GetSkill (SkillsType.HP_BOOTH));
		Hp = MaxHp;

        ConditionStateManager.GetInstance().InitConditionState(this);

        // The leader must be assigned before UpdateWeaponDamage below, which reads its DPS.
        mLeader = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

        // Replaces the character controller with a capsule, added only if none exists. Height 2
        // centred one unit up spans local y 0 to y 2.
        GameObject.Destroy(entityObject.GetComponent<CharacterController>());
        if (entityObject.GetComponent<CapsuleCollider>() == null)
        {
            var collider = entityObject.AddComponent<CapsuleCollider>();
            collider.height = 2;
            collider.center = Vector3.up;
        }

        mFindTargetTimer.SetTimer(1.0f, false);

        UpdateWeaponDamage();
    }

    public override Collider GetCollider()
    {
        return entityObject.collider;
    }

    /// <summary>
    /// Ends the outgoing state before starting the new one. Setting the same state again ends and
    /// restarts it, and a null newState only ends the current one. Only layer-1 switches restamp
    /// StateStartTime, which the dead state's disappear timer reads.
    /// </summary>
    public void SetState(ConditionState newState, int layer)
    {
        if (mConditionStates[layer] != null)
        {
            mConditionStates[layer].mState.End(this);
        }
        mConditionStates[layer] = newState;
        if (mConditionStates[layer] != null)
        {
            mConditionStates[layer].mState.Start(this);
        }
        if(layer==1)
        {
            StateStartTime = Time.time;
        }
    }

    /// <summary>
    /// Writes to mCurrentConditionLayer, which during Loop is the layer whose update is running.
    /// </summary>
    public void SetState(ConditionState newState)
    {
        SetState(newState, mCurrentConditionLayer);
    }

    public void SetState(GameUnitState newState)
    {
        SetState(newState, mCurrentConditionLayer);
    }

    public void SetState(string stateTag)
    {
        if (mStateTag.ContainsKey(stateTag))
        {
            SetState(mStateTag[stateTag], mCurrentConditionLayer);
        }
        else
        {
            Debug.LogError("No StateTag: " + stateTag);
        }
    }

    /// <summary>
    /// States with no ConditionState in mStateSwitchDic are ignored without a log.
    /// </summary>
    public void SetState(GameUnitState state, int layer)
    {
        if (mStateSwitchDic.ContainsKey(state))
        {
            SetState(mStateSwitchDic[state], layer);
        }
    }

    /// <summary>
    /// Returns true only for messages this robot type handles here. Other messages go to the type's
    /// mind handler and return false, as does any robot type not listed.
    /// </summary>
    public override bool HandleMessage(EConditionMessage message)
    {
        if (mRobotType == ERobotType.XIAOHUOBAN)
        {
            if (message == EConditionMessage.EMoveToNextPoint)
            {
                // Random run speed between 4 and 7.
                mRunSpeed = UnityEngine.Random.Range(ROBOT_MOVE_SPEED.x, ROBOT_MOVE_SPEED.y);
                mTargetPosition = ChooseNextPoint();
                SetState(RobotMoveCatchState);
                return true;
            }
            else if (message == EConditionMessage.EDecideMoveOrIdle)
            {
                // With no leader in play the robot idles. Otherwise distance decides: 15 units
                // away it catches up at speed 4, and 25 units away at speed 7.
                if (mLeader == null || !mLeader.InPlayingState())
                {
                    SetState(RobotMoveIdleState);
                }
                else {
                    float dis = Vector3.Magnitude(mLeader.GetPosition() - this.GetPosition());
                    if (dis < ROBOT_DISTANCE_TO_PLAYER.x)
                    {
                        SetState(RobotMoveIdleState);
                    }
                    else if (dis < ROBOT_DISTANCE_TO_PLAYER.y)
                    {
                        mRunSpeed = ROBOT_MOVE_SPEED.x;
                        mTargetPosition = ChooseNextPoint();
                        SetState(RobotMoveCatchState);
                    }
                    else
                    {
                        mRunSpeed = ROBOT_MOVE_SPEED.y;
                        mTargetPosition = ChooseNextPoint();
                        SetState(RobotMoveCatchState);
                    }
                }
                return true;
            }
            else if (message == EConditionMessage.ETryAttack)
            {
                // Attacks only within 11 seconds of the leader's last hit: if the leader last hit
                // at t=100, searches can happen until just before t=111, and after that the robot
                // idles.
                if (Time.time - mLeader.LastHitTargetTime < PLAYER_HAS_HIT_TARGET_MAX_TIME)
                {
                    // While the leader's last target is still alive, the search is narrow (radius
                    // 20, 120 degrees); otherwise it widens to radius 100 with angle 0. After a
                    // non-null result, the found unit is read from GameWorld.ResultTarget.
                    if (mLeader.LastHitTarget != null && mLeader.LastHitTarget.InPlayingState())
                    {
                        if (GameWorld.FindEnemyTarget(mLeader, true, ROBOT_CHOOSE_TARGET_RADIUS_1, ROBOT_CHOOSE_TARGET_ANGLE_1) != null)
                        {
                            mTarget = GameWorld.ResultTarget;
                            SetState(RobotFireState);
                        }
                        else
                        {
                            SetState(RobotIdleState);
                        }
                    }
                    else
                    {
                        if (GameWorld.FindEnemyTarget(mLeader, false, ROBOT_CHOOSE_TARGET_RADIUS_0, 0) != null)
                        {
                            mTarget = GameWorld.ResultTarget;
                            SetState(RobotFireState);
                        }
                        else
                        {
                            SetState(RobotIdleState);
                        }
                    }
                }
                else
                {
                    SetState(RobotIdleState);
                }
                return true;
            }
            HandleMindMessage(message);
            return false;
        }
		else if(mRobotType == ERobotType.PROTECTED_NPC)
        {
            // Protected NPCs search with the same narrow parameters whether or not the leader's
            // last target is alive, and switch states by tag rather than by state object.
            if (message == EConditionMessage.EDefenseAttack)
            {
                if (mLeader.LastHitTarget != null && mLeader.LastHitTarget.InPlayingState())
                {
                    if (GameWorld.FindEnemyTarget(mLeader, true, ROBOT_CHOOSE_TARGET_RADIUS_1, ROBOT_CHOOSE_TARGET_ANGLE_1, true) != null)
                    {
                        mTarget = GameWorld.ResultTarget;
                        SetState("NPCFire");
                    }
                    else
                    {
                        SetState("NPCIdle");
                    }
                }
                else
                {
                    if (GameWorld.FindEnemyTarget(mLeader, true, ROBOT_CHOOSE_TARGET_RADIUS_1, ROBOT_CHOOSE_TARGET_ANGLE_1, true) != null)
                    {
                        mTarget = GameWorld.ResultTarget;
                        SetState("NPCFire");
                    }
                    else
                    {
                        SetState("NPCIdle");
                    }
                }
                return true;
            }
            else if (message == EConditionMessage.ENPCMoveNext)
            {
                // The owning mission's action runs before the next point is chosen.
                OwnerMission.TriggerAction();
                // With three path points, CurrentLocation 2 moves at SpeedValues[1] toward
                // PathPoints[1], while CurrentLocation 4 sets Arrived and keeps the previous
                // target. This branch does not advance CurrentLocation.
                if (CurrentLocation <= PathPoints.Count)
                {
                    mRunSpeed = SpeedValues[CurrentLocation-1];
                    Debug.Log("Go to " + PathPoints[CurrentLocation-1].name);
                    mTargetPosition = PathPoints[CurrentLocation-1].transform.position;
                }
                else
                {
                    Arrived = true;
                }
                // NPCMoveCatch is entered even after arrival, with the target position left
                // unchanged.
                SetState("NPCMoveCatch");
                return true;
            }
            else if (message == EConditionMessage.EFindNextTarget)
            {
                // Only refreshes mTarget: finding no enemy sends the NPC to idle, but finding one
                // leaves the current state as it is.
                if (mLeader.LastHitTarget != null && mLeader.LastHitTarget.InPlayingState())
                {
                    if (GameWorld.FindEnemyTarget(mLeader, true, ROBOT_CHOOSE_TARGET_RADIUS_1, ROBOT_CHOOSE_TARGET_ANGLE_1, true) != null)
                    {
                        mTarget = GameWorld.ResultTarget;
                    }
                    else
                    {
                        SetState("NPCIdle");
                    }
                }
                else
                {
                    if (GameWorld.FindEnemyTarget(mLeader, true, ROBOT_CHOOSE_TARGET_RADIUS_1, ROBOT_CHOOSE_TARGET_ANGLE_1, true) != null)
                    {
                        mTarget = GameWorld.ResultTarget;
                    }
                    else
                    {
                        SetState("NPCIdle");
                    }
                }
                return true;
            }
            NPCHandleMindMessage(message);
            return false;
        }
        else if (mRobotType == ERobotType.DEFENDER)
        {
            if (message == EConditionMessage.EMoveToNextPoint)
            {
                // DEFENDER always repositions around the leader at the upper speed of 7.
                mRunSpeed = ROBOT_MOVE_SPEED.y;
                mTargetPosition = ChooseNextPoint();
                SetState(RobotMoveCatchState);
                return true;
            }
            else if (message == EConditionMessage.EDecideMoveOrIdle)
            {
                if (mLeader == null || !mLeader.InPlayingState())
                {
                    SetState(RobotMoveIdleState);
                }
                else {
                    float dis = Vector3.Magnitude(mLeader.GetPosition() - this.GetPosition());
                    if (dis < ROBOT_DISTANCE_TO_PLAYER.x)
                    {
                        SetState(RobotMoveIdleState);
                    }
                    else if (dis < ROBOT_DISTANCE_TO_PLAYER.y)
                    {
                        mRunSpeed = ROBOT_MOVE_SPEED.x;
                        mTargetPosition = ChooseNextPoint();
                        SetState(RobotMoveCatchState);
                    }
                    else
                    {
                        mRunSpeed = ROBOT_MOVE_SPEED.y;
                        mTargetPosition = ChooseNextPoint();
                        SetState(RobotMoveCatchState);
                    }
                }
                return true;
            }
            else if (message == EConditionMessage.ETryAttack)
            {

                if (Time.time - mLeader.LastHitTargetTime < PLAYER_HAS_HIT_TARGET_MAX_TIME)
                {
                    if (mLeader.LastHitTarget != null && mLeader.LastHitTarget.InPlayingState())
                    {
                        // Still gated on the leader's last hit time, but the search is centred on
                        // MissionObject within ProtectRadius over the full 360 degrees.
                        if (GameWorld.FindEnemyTarget(MissionObject, ProtectRadius, NPC_CHOOSE_TARGET_ANGLE) != null)
                        {
                            mTarget = GameWorld.ResultTarget;
                            SetState(RobotFireState);
                        }
                        else
                        {
                            SetState(RobotIdleState);
                        }
                    }
                    else
                    {
						if (GameWorld.FindEnemyTarget(MissionObject, ProtectRadius, NPC_CHOOSE_TARGET_ANGLE,false) != null)
                        {
                            mTarget = GameWorld.ResultTarget;
                            SetState(RobotFireState);
                        }
                        else
                        {
                            SetState(RobotIdleState);
                        }
                    }
                }
                else
                {
                    SetState(RobotIdleState);
                }
                return true;
            }
            else if (message == EConditionMessage.EFindNextTarget)
            {
                // Same gating as ETryAttack, but a found enemy only replaces mTarget without
                // switching to the fire state.
                if (Time.time - mLeader.LastHitTargetTime < PLAYER_HAS_HIT_TARGET_MAX_TIME)
                {
                    if (mLeader.LastHitTarget != null && mLeader.LastHitTarget.InPlayingState())
                    {
                        if (GameWorld.FindEnemyTarget(MissionObject, ProtectRadius, NPC_CHOOSE_TARGET_ANGLE,false) != null)
                        {
                            mTarget = GameWorld.ResultTarget;
                        }
                        else
                        {
                            SetState(RobotIdleState);
                        }
                    }
                    else
                    {
						if (GameWorld.FindEnemyTarget(MissionObject, ProtectRadius, NPC_CHOOSE_TARGET_ANGLE, false) != null)
                        {
                            mTarget = GameWorld.ResultTarget;
                        }
                        else
                        {
                            SetState(RobotIdleState);
                        }
                    }
                }
                else
                {
                    SetState(RobotIdleState);
                }
                return true;
            }
            NPCHandleMindMessage(message);
            return false;
        }
        return false;
    }

    /// <summary>
    /// Handles the remaining XIAOHUOBAN messages and always returns false. Data for EDialog and
    /// ERandomChangeGun is read from Condition.MessageData, cast to the expected type.
    /// </summary>
    private bool HandleMindMessage(EConditionMessage message)
    {
        if (message == EConditionMessage.EDialog)
        {
            DialogMessageData messageData = (Condition.MessageData as DialogMessageData);
            // Random.Range with int bounds excludes the maximum, so Num + 1 makes the suffix run
            // from 1 to Num: with Num 3, start string X gives X1, X2 or X3.
            UserStateUI.GetInstance().FightDialogManager.PushMissionDialog(messageData.StartString + UnityEngine.Random.Range(1, messageData.Num + 1));
        }
        else if (message == EConditionMessage.EUseHealSkill)
        {
            //do nothing
        }
        else if (message == EConditionMessage.EBackToBattle)
        {
            IsJustReturnedToGame = false;

            GameObject backVfxObject = Resources.Load(ROBOT_BACK_VFX) as GameObject;

            GameObject.Instantiate(backVfxObject, GetPosition(), Quaternion.identity);
        }
        else if (message == EConditionMessage.ECastSkill)
        {
            //do nothing
        }
        else if (message == EConditionMessage.EUseAttackSkill)
        {
            Debug.Log("AOE:让火焰净化一切!");
        }
        else if (message == EConditionMessage.EGoneTeleport)
        {
            // Spawns the vanish effect, then moves the robot far above the scene and deactivates
            // it, so InPlayingState turns false. Switching layer 1 to the invalid state stops the
            // dead state from ticking.
            GameObject goneVfxObject = Resources.Load(ROBOT_DISAPPEAR_VFX) as GameObject;

            GameObject.Instantiate(goneVfxObject, GetPosition(), Quaternion.identity);

            GetTransform().position += new Vector3(0, 100000, 0);
            GetObject().SetActive(false);

            SetState(RobotInvalidState,1);
        }
        else if (message == EConditionMessage.ERandomChangeGun)
        {
            ChangeWeaponMessageData messageData = (Condition.MessageData as ChangeWeaponMessageData);
            RandomChangeWeapon(messageData.Chances);
        }

        return false;
    }

	/// <summary>
	/// Fallback for PROTECTED_NPC and DEFENDER. It reacts only to ERandomChangeGun and always
	/// returns false.
	/// </summary>
	private bool NPCHandleMindMessage(EConditionMessage message)
	{
        if (message == EConditionMessage.ERandomChangeGun)
		{
            ChangeWeaponMessageData messageData = (Condition.MessageData as ChangeWeaponMessageData);
            RandomChangeWeapon(messageData.Chances);
		}
        return false;
	}


    /// <summary>
    /// Stays 10 until a message sets a speed. It also sets the interval between nav re-paths.
    /// </summary>
    protected float mRunSpeed = 10;
    protected Timer mFindTargetTimer = new Timer();


    #region WalkAroundTarget

    /// <summary>
    /// Eight 45-degree sectors around the leader, which ChooseNextPoint tries in random order.
    /// </summary>
    private readonly int divide = 8;
    private int[] indexList;

    private void InitDivide()
    {
        indexList = new int[divide];
        float gap = 360 / divide;
        for (int i = 0; i < divide; i++)
        {
            indexList[i] = i;
        }
    }

    /// <summary>
    /// Resets and shuffles the sector order. For each sector it rotates the leader's forward by
    /// index * 45 degrees, scales it by a random 2 to 10 units and places it around the leader at
    /// the leader's height. It returns the first candidate the nav agent can reach in a straight
    /// line; if none can, or the agent is disabled, it returns the last candidate tried.
    /// </summary>
    public Vector3 ChooseNextPoint()
    {
        for (int i = 0; i < divide; i++)
        {
            indexList[i] = i;
        }
        // Integer division gives 45 before conversion, so sector index 3 points 135 degrees from
        // the leader's forward.
        float gap = 360 / divide;
        Vector3 result = Vector3.zero;
        for (int i = 0; i < divide; i++)
        {
            int temp = indexList[i];
            // Swapping slots keeps each sector index present exactly once.
            int randomIndex = UnityEngine.Random.Range(0, divide);
            indexList[i] = indexList[randomIndex]; indexList[randomIndex] = temp;
        }
        for (int i = 0; i < divide; i++)
        {
            result = Quaternion.Euler(0, indexList[i] * gap, 0) *
                (mLeader.GetTransform().forward * UnityEngine.Random.Range(ROBOT_DISTANCE.x, ROBOT_DISTANCE.y))
                                             + mLeader.GetPosition();
            result.y = mLeader.GetPosition().y;
            if (db.enabled && !db.Raycast(result, out mOutHit))
            {
                break;
            }
        }

        return result;
    }


    /// <summary>
    /// Shared output slot for the nav raycast; the hit details are never read.
    /// </summary>
    static UnityEngine.NavMeshHit mOutHit;

    #endregion

    #region State
    /// <summary>
    /// State objects are static and shared by every robot, so per-robot values live on Robot fields
    /// or in GetData.
    /// </summary>
    public static GameUnitState RobotMindState = new RobotMindState();

    #region Normal
    
    public static GameUnitState RobotMoveIdleState = new RobotMoveIdleState();
    public static GameUnitState RobotMoveCatchState = new RobotCatchState();
    public static GameUnitState RobotIdleState = new RobotIdleState();
    public static GameUnitState RobotFireState = new RobotFireState();
    public static GameUnitState RobotDeadState = new RobotDeadState();
    public static GameUnitState RobotInvalidState = new RobotInvalidState();
    
    #endregion
    #endregion


    #region Update

    public override void Loop(float deltaTime)
    {
        base.Loop(deltaTime);
        // Apart from the base loop, nothing runs unless the game world exists and is in the
        // Playing state.
        if (GameApp.GetInstance().GetGameWorld() == null || GameApp.GetInstance().GetGameWorld().State != GameState.Playing)
        {
            return;
        }
        // Layers 0 and 2 run only while the robot is alive and active. Layer 1 runs regardless, so
        // the dead state's timer keeps ticking. All three slots must be non-null here.
        if (InPlayingState())
        {
            mCurrentConditionLayer = 0;
            mConditionStates[0].Update(this);
            mCurrentConditionLayer = 2;
            mConditionStates[2].Update(this);
        }
        mCurrentConditionLayer = 1;
        mConditionStates[1].Update(this);
    }

    #endregion

    public override void UpdateNavMeshInCatching(bool force)
    {
        // Re-paths at most once every 3 / mRunSpeed seconds unless forced: at speed 4 that is 0.75
        // s, and at 7 about 0.43 s. Turning is switched off while the agent steers.
        if (force || Time.time - mLastUpdateNavMeshTime > 3.0f / mRunSpeed)
        {
            mLastUpdateNavMeshTime = Time.time;
            if (null != db)
            {
                db.enabled = true;
                db.Resume();
                db.SetDestination(mTargetPosition);
                db.speed = mRunSpeed;
                SetCanTurn(false);
            }
        }
    }

    public override bool InPlayingState()
    {
        // The robot counts as out of play if layer 1 holds RobotDeadState, or if the entity is
        // gone or inactive.
        return mConditionStates[1].mState != RobotDeadState && entityObject != null && entityObject.activeSelf;
    }

    public override bool IsLocal()
    {
        return true;
    }

    public override void UnderAttack(int damage)
    {
        // Damage and death apply only while in play, so a dead robot cannot die twice. Health is
        // clamped to the range 0 to MaxHp.
        if (InPlayingState())
        {
            Hp -= damage;
            Hp = Mathf.Clamp(Hp, 0, MaxHp);
            if (Hp <= 0)
            {
                OnDead();
            }
            else
            {
                AudioManager.GetInstance().PlaySoundAt(AudioName.PLAYER_HIT_LIGHT, entityTransform.position);
            }
        }
        // The health bar refreshes even when no damage was applied. The mission percentage is
        // clamped to its stored value, so it can only fall: 30 of 100 with a stored 50 gives 30,
        // and healing back to 60 leaves it at 30.
        if (hasHPBar)
        {
            mHpScript.SetHpFillAmount((float)Hp / (float)MaxHp);
            MissionManager.GetInstance().ProtectedItemHpPercentage = Mathf.Clamp(100.0f * Hp / MaxHp, 0.0f, MissionManager.GetInstance().ProtectedItemHpPercentage);
        }
        NeverGotHit = false;
    }

    public override void OnDead()
    {
        if (mVehicle != null)
        {
            mVehicle.GetOff();
        }
        GetWeapon().StopFire();
        GetWeapon().PlayIdleAnim();
        GetWeapon().StopSound();
        StopWalkSound();
        if (mVehicleState != EPlayerVehicleState.NONE && mVehicle != null)
        {
            mVehicle.StopAllSound();
        }
        // The dead state goes onto mCurrentConditionLayer, while InPlayingState reads only layer
        // 1.
        SetState(RobotDeadState);
        CreateDeadBlood();
        Destroyed = true;
    }

    public void Reset()
    {
        CompareData.Clear();
    }

    public void AddHPBar()
    {
        hasHPBar = true;
        // Needs entityTransform, so it runs only after base.Init. It offsets the prefab's own
        // position by the robot's position, then parents the bar so it follows.
        GameObject billBoardPrefab = Resources.Load("Mission/Protected/BillBoard") as GameObject;
        GameObject billBoard = GameObject.Instantiate(billBoardPrefab) as GameObject;
        billBoard.transform.position += GetPosition();
        billBoard.transform.parent = entityTransform;
        mHpScript = billBoard.GetComponent<ProtectedItemHpScript>();
    }

    public override void ChangeToIdleState()
    {
    }

    public void RandomChangeWeapon(float[] chances)
    {
        // Uses only the first weaponList.Count entries, so chances needs at least that many. A
        // pick equal to the current weapon changes nothing.
        float[] weaponChances = new float[weaponList.Count];
        for (int i = 0; i < weaponChances.Length; i++)
        {
            weaponChances[i] = chances[i];
        }
        int index = GameWorld.GetRandomIndex(weaponChances);
        if (weaponList[index] != weapon)
        {
            ChangeWeapon(weaponList[index]);
        }
    }

    public override bool IsRobot()
    {
        return true;
    }

    public void UpdateWeaponDamage()
    {
        // Pulls each weapon's DPS toward the leader's. With a leader DPS of 100, a weapon at 50
        // becomes 80, one at 200 becomes 125, and one at 100 stays 100 as the average of the two.
        float leaderDps = mLeader.GetCurrentDps();
        foreach (Weapon w in weaponList)
        {
            if (leaderDps >= w.Dps * 1.25f)
            {
                w.Dps = leaderDps * 0.8f;
            }
            else if (leaderDps <= w.Dps * 0.8f)
            {
                w.Dps = leaderDps * 1.25f;
            }
            else
            {
                w.Dps = (leaderDps + w.Dps) * 0.5f;
            }
        }
    }

    public void SetWeaponDamage(float scale)
    {
        // Multiplies the current DPS, so calls compound: two calls with 0.5 leave a quarter.
        foreach (Weapon w in weaponList)
        {
            w.Dps *= scale;
        }
    }

    protected override EAimType GetAimType()
    {
        // Only the idle or fire state on layer 1 gives an aim type; any other state returns NONE.
        EAimType aimType = EAimType.NONE;
        if (mConditionStates[1].mState == RobotIdleState)
        {
            aimType = weapon.GetIdleAimType();
        }
        else if (mConditionStates[1].mState == RobotFireState)
        {
            aimType = weapon.GetAttackAimType();
        }
        return aimType;
    }

    public float GetCurrentIndexPercent()
    {
        // Fraction of path points already passed: CurrentLocation 3 with 4 points gives 0.5.
        return (float)(CurrentLocation - 1) / (float)PathPoints.Count;
    }
}
