/*
 * Loads every mission and its scripted actions from the normal and heroic data tables into
 * per-stage grids, then drives the mission for the level being played. Init builds the grids once,
 * or again after OnLanguageChanged. LevelInit must run before a level to reset counters and read
 * the main mission's settings. Update then starts the level once the in-game UI is ready. From
 * then on it refreshes targets, checks completion on a one-second timer and fires queued actions.
 * Gameplay code feeds kill events into the public counters that missions read. Winning writes
 * completion flags back to the user state and reports the win to the player and the HUD.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result of a mission check: NORMAL means neither won nor lost yet, and the main mission's result
/// decides whether the level ends in a win or a failure.
/// </summary>
public enum EMissionProcess
{
    NORMAL,
    SUCCESS,
    FAIL
}

/// <summary>
/// Singleton that owns both difficulty grids and the per-level state; the stage, sub-stage and
/// difficulty it works on are always read fresh from the user state and game mode.
/// </summary>
public class MissionManager
{
    /// <summary>
    /// Created on the first GetInstance call and kept for the life of the program.
    /// </summary>
    private static MissionManager mInstance;

    /// <summary>
    /// Indexed as [stage][subStage].MissionArray[missionIndex], sized TOTAL_STAGE by
    /// TOTAL_SUB_STAGE by MISSION_SIZE; slots not named by any table row stay null after Init.
    /// </summary>
    private MissionGroup[][] mNormalMissionArray;
    private MissionGroup[][] mHeroicMissionArray;

    /// <summary>
    /// Throttles CheckMissionComplete; the constructor sets its interval to one second.
    /// </summary>
    private Timer mCheckTimer = new Timer();
    /// <summary>
    /// False from LevelInit until Update sees the in-game UI ready and calls LevelStart, which runs
    /// exactly once per level.
    /// </summary>
    private bool mIsLevelStarted;
    /// <summary>
    /// Taken from the level's main mission in LevelInit; a positive value makes LevelStart start
    /// the mission clock.
    /// </summary>
    private int mTimeLimitation;
    /// <summary>
    /// Survival levels are exempt from the clock-runs-out failure in CheckMissionComplete.
    /// </summary>
    private bool mIsSurvival;
    /// <summary>
    /// Once set by OnMainMissionComplete, Update stops checking missions and running actions until
    /// the next LevelInit.
    /// </summary>
    private bool mMainMissionFinished;
    /// <summary>
    /// Actions queued through AddAction; each is started once when its CanStart is true, then
    /// dropped, and the list is emptied by LevelInit.
    /// </summary>
    private List<MissionAction> mActionList = new List<MissionAction>();
    /// <summary>
    /// Like mIsSurvival, exempts protection levels from the clock-runs-out failure.
    /// </summary>
    private bool mIsProtection;

    /// <summary>
    /// Guards Init against rebuilding; OnLanguageChanged clears it so the next Init reloads every
    /// table.
    /// </summary>
    private bool mIsInited;

    /// <summary>
    /// Update compares Time.time with this plus the first mission's refresh interval; only
    /// SetLastRefreshTime moves it forward, Update itself never does.
    /// </summary>
    private float LastRefreshTime = 0;//刷新任务目标提起的时间

    /// <summary>
    /// Private so the only instance comes from GetInstance.
    /// </summary>
    private MissionManager()
    {
        // One-second interval for the completion check.
        mCheckTimer.SetTimer(1.0f, false);
    }

    public static MissionManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new MissionManager();
        }

        return mInstance;
    }

    public int TimeLimitation
    {
        get { return mTimeLimitation; }
    }

    public bool MainMissionFinished
    {
        get { return mMainMissionFinished; }
    }

	//Mission parameters
    public int SpecialEnemyKills { get; set; }
	/// <summary>
	/// Target enemy type and elite flag for CheckSpecialEnemy; both must match before
	/// SpecialEnemyKills goes up.
	/// </summary>
	public EnemyType SpecialEnemyType {get; set;}
	public bool IsSpecialEnemyElite {get; set;}
	
	/// <summary>
	/// Target weapon for CheckWeaponKillEnemy: the weapon type is compared unless it is
	/// SPECIAL_GUN, in which case WeaponKillEnemyID is compared with the exact weapon id.
	/// </summary>
	public MissionWeaponType WeaponKillEnemyType {get; set;}
	public int WeaponKillEnemyID {get; set;}
	public int WeaponKillEnemyAmount {get; set;}

	/// <summary>
	/// A vehicle type of NA counts kills from any vehicle; any other value counts only that vehicle
	/// type.
	/// </summary>
	public EVehicleType VehicleKillEnemyType {get; set;}
	public int VehicleKillEnemyAmount {get; set;}

	/// <summary>
	/// Vehicle weapon kills count only on an exact weapon type match; there is no wildcard as there
	/// is for vehicle type.
	/// </summary>
	public EVehicleWeaponType VehicleWeaponKillEnemyType {get; set;}
	public int VehicleWeaponKillEnemyAmount {get; set;}

	/// <summary>
	/// Counts only rocket kills whose damage type is explosion, whether or not a vehicle is
	/// involved.
	/// </summary>
	public int ExplosionKillEnemyAmount {get; set;}

	/// <summary>
	/// Reset to zero by LevelInit; this class never raises it.
	/// </summary>
	public int DamageToSpecialEnemy {get; set;}
	
	/// <summary>
	/// Reset to 100 by LevelInit, so a value of 100 means the protected item is at full health.
	/// </summary>
	public float ProtectedItemHpPercentage {get; set;}

    public bool IsProtection
    {
        get { return mIsProtection; }
    }

    /// <summary>
    /// Builds both grids, then loads the normal and heroic action tables into lookups keyed by
    /// mission, trigger and action id, and finally creates each mission from the mission tables. It
    /// attaches the mission's actions and sets its completion from the saved user state. Bad rows
    /// are logged and skipped rather than stopping the load.
    /// </summary>
    public void Init()
    {
        // Repeated calls do nothing until OnLanguageChanged clears the flag.
        if (mIsInited)
        {
            return;
        }

        // Every group gets an empty mission array up front, so AddMission and GetMission can index
        // any in-range slot without null groups.
        mNormalMissionArray = new MissionGroup[Global.TOTAL_STAGE][];
        mHeroicMissionArray = new MissionGroup[Global.TOTAL_STAGE][];

        for (int i = 0; i < Global.TOTAL_STAGE; i++)
        {
            mNormalMissionArray[i] = new MissionGroup[Global.TOTAL_SUB_STAGE];
            mHeroicMissionArray[i] = new MissionGroup[Global.TOTAL_SUB_STAGE];

            for (int j = 0; j < Global.TOTAL_SUB_STAGE; j++)
            {
                mNormalMissionArray[i][j] = new MissionGroup();
                mNormalMissionArray[i][j].MissionArray = new Mission[Global.MISSION_SIZE];

                mHeroicMissionArray[i][j] = new MissionGroup();
                mHeroicMissionArray[i][j].MissionArray = new Mission[Global.MISSION_SIZE];
            }
        }

        // Set before the tables are read, so an exception while loading still leaves the manager
        // marked as initialised.
        mIsInited = true;

        // Lookup of missionId to triggerId to actionId to action; it lives only for this call and
        // is handed out per mission through AddMissionActions.
        Dictionary< int, Dictionary< int, Dictionary<int, MissionAction> > > normalMissionActionList
            = new Dictionary< int, Dictionary< int, Dictionary<int, MissionAction> > >();

        GameDataTable actionOverallTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ACTION_LIST, DataSheetName.ACTION_OVERALL);

        for (int i = 0; i < actionOverallTable.Count; i++)
        {
            // Column 0 is the mission id in the same three-digit form the mission table uses; a
            // zero id marks a row with no mission and is skipped.
            int missionId = actionOverallTable.GetInt(i, 0);
            if (missionId == 0)
            {
                continue;
            }

            int triggerId = actionOverallTable.GetInt(i, 1);
            int actionId = actionOverallTable.GetInt(i, 2);

            // Column 5 names the action type; Enum.IsDefined is case-sensitive, so the text must
            // match an enum name exactly even though Parse is told to ignore case.
            string typeString = actionOverallTable.GetString(i, 5);
            MissionActionType actionType = MissionActionType.NONE;
            if (System.Enum.IsDefined(typeof(MissionActionType), typeString))
            {
                actionType = (MissionActionType)System.Enum.Parse(typeof(MissionActionType), typeString, true);

                MissionAction action = null;

                // A defined type with no case here, such as NONE, leaves action null and is logged
                // as a null action.
                switch (actionType)
                {
                    case MissionActionType.ACT_CAMERA:
                        {
                            action = new MissionActionCamera();
                            break;
                        }
                    case MissionActionType.ACT_VFX:
                        {
                            action = new MissionActionVFX();
                            break;
                        }
                    case MissionActionType.ACT_OBJECT:
                        {
                            action = new MissionActionObject();
                            break;
                        }
                    case MissionActionType.ACT_PICKUP:
                        {
                            action = new MissionActionPickup();
                            break;
                        }
                    case MissionActionType.ACT_SPAWN:
                        {
                            action = new MissionActionEnemySpawn();
                            break;
                        }
                    case MissionActionType.ACT_SPAWN_PARAM:
                        {
                            action = new MissionActionSpawnParam();
                            break;
                        }
                    case MissionActionType.ACT_DIALOG:
                        {
                            action = new MissionActionDialog();
                            break;
                        }
                    case MissionActionType.ACT_BOSS:
                        {
                            action = new MissionActionBoss();
                            break;
                        }
                    case MissionActionType.ACT_DESTROY:
                        {
                            action = new MissionActionDestroy();
                            break;
                        }
                    case MissionActionType.ACT_RADAR:
                        {
                            action = new MissionActionRadar();
                            break;
                        }
                    case MissionActionType.ACT_VEHICLE:
                        {
                            action = new MissionActionVehicle();
                            break;
                        }
                    case MissionActionType.ACT_ROUTEENEMY:
                        {
                            action = new MissionActionRouteEnemy();
                            break;
                        }
                }

                if (action != null)
                {
                    action.Type = actionType;
                    // Column 3 is the action's own config id and column 4 its start delay; these
                    // and the difficulty are set before LoadConfig, which runs after them.
                    action.ID = actionOverallTable.GetInt(i, 3);
                    action.Delay = actionOverallTable.GetFloat(i, 4);
                    action.difficultMode = EDifficultMode.NORMAL;

                    action.LoadConfig();

                    // Outer and middle levels are created on first use, so a mission or trigger
                    // exists in the lookup only if at least one valid action names it.
                    if (!normalMissionActionList.ContainsKey(missionId))
                    {
                        Dictionary<int, Dictionary<int, MissionAction>> triggerActionList = new Dictionary<int, Dictionary<int, MissionAction>>();
                        normalMissionActionList.Add(missionId, triggerActionList);
                    }

                    if (!normalMissionActionList[missionId].ContainsKey(triggerId))
                    {
                        Dictionary<int, MissionAction> actionList = new Dictionary<int, MissionAction>();
                        normalMissionActionList[missionId].Add(triggerId, actionList);
                    }

                    // A repeated mission, trigger and action id keeps the first action loaded and
                    // only logs the later one.
                    if (!normalMissionActionList[missionId][triggerId].ContainsKey(actionId))
                    {
                        normalMissionActionList[missionId][triggerId].Add(actionId, action);
                    }
                    else
                    {
                        Debug.LogError("DUPLICATED NORMAL ACTION: missioinId = " + missionId + ", triggerId = " + triggerId + ", actionId = " + actionId);
                    }
                }
                else
                {
                    Debug.LogError("[NORMAL ACTION IS NULL]: row = " + i + ", typeString = " + typeString + ", actionType = " + actionType);
                }
            }
            else
            {
                Debug.LogError("[INVALID NORMAL ACTION TYPE]: row = " + i + ", typeString = " + typeString);
            }
        }

        // Same load as the normal table, but from the heroic action file and with HEROIC
        // difficulty on every action.
        Dictionary<int, Dictionary<int, Dictionary<int, MissionAction>>> heroicMissionActionList
            = new Dictionary<int, Dictionary<int, Dictionary<int, MissionAction>>>();

        GameDataTable heroicActionOverallTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ACTION_LIST_HEROIC, DataSheetName.ACTION_OVERALL);

        for (int i = 0; i < heroicActionOverallTable.Count; i++)
        {
            int missionId = heroicActionOverallTable.GetInt(i, 0);
            if (missionId == 0)
            {
                continue;
            }

            int triggerId = heroicActionOverallTable.GetInt(i, 1);
            int actionId = heroicActionOverallTable.GetInt(i, 2);

            string typeString = heroicActionOverallTable.GetString(i, 5);
            MissionActionType actionType = MissionActionType.NONE;
            if (System.Enum.IsDefined(typeof(MissionActionType), typeString))
            {
                actionType = (MissionActionType)System.Enum.Parse(typeof(MissionActionType), typeString, true);

                MissionAction action = null;

                switch (actionType)
                {
                    case MissionActionType.ACT_CAMERA:
                        {
                            action = new MissionActionCamera();
                            break;
                        }
                    case MissionActionType.ACT_VFX:
                        {
                            action = new MissionActionVFX();
                            break;
                        }
                    case MissionActionType.ACT_OBJECT:
                        {
                            action = new MissionActionObject();
                            break;
                        }
                    case MissionActionType.ACT_PICKUP:
                        {
                            action = new MissionActionPickup();
                            break;
                        }
                    case MissionActionType.ACT_SPAWN:
                        {
                            action = new MissionActionEnemySpawn();
                            break;
                        }
                    case MissionActionType.ACT_SPAWN_PARAM:
                        {
                            action = new MissionActionSpawnParam();
                            break;
                        }
                    case MissionActionType.ACT_DIALOG:
                        {
                            action = new MissionActionDialog();
                            break;
                        }
                    case MissionActionType.ACT_BOSS:
                        {
                            action = new MissionActionBoss();
                            break;
                        }
                    case MissionActionType.ACT_DESTROY:
                        {
                            action = new MissionActionDestroy();
                            break;
                        }
                    case MissionActionType.ACT_RADAR:
                        {
                            action = new MissionActionRadar();
                            break;
                        }
                    case MissionActionType.ACT_VEHICLE:
                        {
                            action = new MissionActionVehicle();
                            break;
                        }
                    case MissionActionType.ACT_ROUTEENEMY:
                        {
                            action = new MissionActionRouteEnemy();
                            break;
                        }
                }

                if (action != null)
                {
                    action.Type = actionType;
                    action.ID = heroicActionOverallTable.GetInt(i, 3);
                    action.Delay = heroicActionOverallTable.GetFloat(i, 4);
                    action.difficultMode = EDifficultMode.HEROIC;

                    action.LoadConfig();

                    if (!heroicMissionActionList.ContainsKey(missionId))
                    {
                        Dictionary<int, Dictionary<int, MissionAction>> triggerActionList = new Dictionary<int, Dictionary<int, MissionAction>>();
                        heroicMissionActionList.Add(missionId, triggerActionList);
                    }

                    if (!heroicMissionActionList[missionId].ContainsKey(triggerId))
                    {
                        Dictionary<int, MissionAction> actionList = new Dictionary<int, MissionAction>();
                        heroicMissionActionList[missionId].Add(triggerId, actionList);
                    }

                    if (!heroicMissionActionList[missionId][triggerId].ContainsKey(actionId))
                    {
                        heroicMissionActionList[missionId][triggerId].Add(actionId, action);
                    }
                    else
                    {
                        Debug.LogError("DUPLICATED HEROIC ACTION: missioinId = " + missionId + ", triggerId = " + triggerId + ", actionId = " + actionId);
                    }
                }
                else
                {
                    Debug.LogError("[HEROIC ACTION IS NULL]: row = " + i + ", typeString = " + typeString + ", actionType = " + actionType);
                }
            }
            else
            {
                Debug.LogError("[INVALID HEROIC ACTION TYPE]: row = " + i + ", typeString = " + typeString);
            }
        }

        // Both mission tables are read row by row in step, using the same index i.
        GameDataTable missionGameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.MISSION_LIST, DataSheetName.MISSION_OVERALL);
        GameDataTable heroicMissionGameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.MISSION_LIST_HEROIC, DataSheetName.MISSION_OVERALL);

        // Saved completion state, so reloaded missions keep the player's progress.
        UserState userState = GameApp.GetInstance().GetUserState();

        int stageId = 0;
        int subStageId = 0;
        int missionIndex = 0;

        // The loop runs for the normal table's row count and reads the heroic table at the same
        // row indices.
        int tableSize = missionGameDataTable.Count;

        for (int i = 0; i < tableSize; i++)
        {
            // The counter picks the table and action lookup and is also cast to EDifficultMode for
            // the mission, the saved status and the grid.
            for (int useHeroic = 0; useHeroic < 2; useHeroic++)
            {
                GameDataTable gdt = missionGameDataTable;
                Dictionary<int, Dictionary<int, Dictionary<int, MissionAction>>> actionList = normalMissionActionList;

                if (useHeroic == 1)
                {
                    gdt = heroicMissionGameDataTable;
                    actionList = heroicMissionActionList;
                }

                // Splits the mission id by decimal digits: for 213, stage = 213/100 - 1 = 1,
                // subStage = (213%100)/10 = 1, mission = 213%10 - 1 = 2.
                int missionID = gdt.GetInt(i, 0);
                stageId = (missionID / 100) - 1;
                subStageId = (missionID % 100) / 10;
                missionIndex = (missionID % 10) - 1;

                string typeString = gdt.GetString(i, 1);
                MissionType missionType = MissionType.NONE;

                // Same exact-name rule as for action types; an unknown type string is logged
                // together with the difficulty of the table it came from.
                if (System.Enum.IsDefined(typeof(MissionType), typeString))
                {
                    missionType = (MissionType)System.Enum.Parse(typeof(MissionType), typeString, true);

                    Mission mission = null;

                    switch (missionType)
                    {
                        case MissionType.EMPTY:
                            {
                                mission = new MissionEmpty();
                                break;
                            }
                        case MissionType.INFINITE:
                            {
                                mission = new MissionInfinite();
                                break;
                            }
                        case MissionType.DESTINATION:
                            {
                                mission = new MissionDestination();
                                break;
                            }
                        case MissionType.PROTECTION:
                            {
                                mission = new MissionProtection();
                                break;
                            }
                        case MissionType.PROTECTION_MOVE:
                            {
                                mission = new MissionProtectionMove();
                                break;
                            }
                        case MissionType.PROTECTION_NPC:
                            {
                                mission = new MissionProtectionNPC();
                                break;
                            }
                        case MissionType.KILL_ENEMIES_AREA:
                            {
                                mission = new MissionKillEnemiesArea();
                                break;
                            }
                        case MissionType.SURVIVAL:
                            {
                                mission = new MissionSurvival();
                                break;
                            }
                        case MissionType.BASE_DESTRUCTION:
                            {
                                mission = new MissionBaseDestruction();
                                break;
                            }
                        case MissionType.KILL_SPECIAL_ENEMY:
                            {
                                mission = new MissionKillSpecialEnemy();
                                break;
                            }
                        case MissionType.ITEM_DESTRUCTION:
                            {
                                mission = new MissionItemDestruction();
                                break;
                            }
                        case MissionType.RANDOM_DESTRUCTION:
                            {
                                mission = new MissionRandomDestruction();
                                break;
                            }
                        case MissionType.WEAPON_KILL_ENEMY:
                            {
                                mission = new MissionWeaponKillEnemy();
                                break;
                            }
                        case MissionType.VEHICLE_KILL_ENEMY:
                            {
                                mission = new MissionVehicleKillEnemy();
                                break;
                            }
                        case MissionType.VEHICLE_WEAPON_KILL_ENEMY:
                            {
                                mission = new MissionVehicleWeaponKillEnemy();
                                break;
                            }
                        case MissionType.EXPLOSION_KILL_ENEMY:
                            {
                                mission = new MissionExplosionKillEnemy();
                                break;
                            }
                        case MissionType.PLAYER_STATUS:
                            {
                                mission = new MissionPlayerStatus();
                                break;
                            }
                        case MissionType.PICK_UP:
                            {
                                mission = new MissionPickup();
                                break;
                            }
                        case MissionType.PRE_BOSS:
                            {
                                mission = new MissionPreBoss();
                                break;
                            }
                        case MissionType.BOSS:
                            {
                                mission = new MissionBoss();
                                break;
                            }
						
                        case MissionType.CHARGE_DESTROY:
                            {
                                mission = new MissionChargeDestroy();
                                break;
                            }
						
                        case MissionType.KILL_ROUTE_ENEMY:
                            {
                                mission = new MissionKillRouteEnemy();
                                break;
                            }
                    }

                    if (mission != null)
                    {
                        // Type and difficulty are set before LoadConfig, which receives the table
                        // row index i.
                        mission.Type = missionType;
                        mission.DifficultMode = (EDifficultMode)useHeroic;
                        mission.LoadConfig(i);
                        // Completion flag comes from the saved state for this difficulty, so
                        // progress survives a reload.
                        if (userState.GetMissionStatus(stageId, subStageId, missionIndex, (EDifficultMode)useHeroic))
                        {
                            mission.SetComplete();
                        }
                        else
                        {
                            mission.SetUnComplete();
                        }
                        // Rebuilds the three-digit id from the split parts: stage 1, subStage 1,
                        // mission 2 gives 2*100 + 10 + 2 + 1 = 213, the key used by the action
                        // table.
                        int missionIDInActions = (stageId + 1) * 100 + subStageId * 10 + missionIndex + 1;
                        // A mission with no rows in the action table gets no actions attached.
                        if (actionList.ContainsKey(missionIDInActions))
                        {
                            mission.AddMissionActions(actionList[missionIDInActions]);
                        }
                        // AddMission drops missions whose indices are past the grid size.
                        AddMission(stageId, subStageId, missionIndex, mission, (EDifficultMode)useHeroic);
                    }
                    else
                    {
                        Debug.LogError("[MISSION IS NULL]: row = " + i + ", typeString = " + typeString + ", missionType = " + missionType);
                    }
                }
                else
                {
                    Debug.LogError("[INVALID MISSION TYPE]: row = " + i + ", typeString = " + typeString + ", difficult = " + (EDifficultMode)useHeroic);
                }
            }
        }
    }

    /// <summary>
    /// Copies saved completion flags onto every mission in both grids without reloading tables;
    /// does nothing before Init, and relies on every slot holding a mission.
    /// </summary>
    public void UpdateMissionState()
    {
        if (!mIsInited)
        {
            return;
        }

        UserState userState = GameApp.GetInstance().GetUserState();

        MissionState normalMissionState = userState.GetNormalMissionState();
        MissionState heroicMissionState = userState.GetHeroicMissionState();
        for (int i = 0; i < Global.TOTAL_STAGE; i++)
        {
            for (int j = 0; j < Global.TOTAL_SUB_STAGE; j++)
            {
                for (int k = 0; k < Global.MISSION_SIZE; k++)
                {
                    if (normalMissionState.GetMissionStatus(i, j, k))
                    {
                        mNormalMissionArray[i][j].MissionArray[k].SetComplete();
                    }
                    else
                    {
                        mNormalMissionArray[i][j].MissionArray[k].SetUnComplete();
                    }

                    if (heroicMissionState.GetMissionStatus(i, j, k))
                    {
                        mHeroicMissionArray[i][j].MissionArray[k].SetComplete();
                    }
                    else
                    {
                        mHeroicMissionArray[i][j].MissionArray[k].SetUnComplete();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only clears the init flag; the grids are rebuilt by the next Init call, which reloads every
    /// table.
    /// </summary>
    public void OnLanguageChanged()
    {
        mIsInited = false;
    }

    /// <summary>
    /// Places a mission in the grid for its difficulty; indices past a grid dimension are silently
    /// ignored.
    /// </summary>
    private void AddMission(int stageId, int subStageId, int missionId, Mission mission, EDifficultMode diffMode)
    {
        if (stageId >= Global.TOTAL_STAGE || subStageId >= Global.TOTAL_SUB_STAGE || missionId >= Global.MISSION_SIZE)
        {
            return;
        }

        if (diffMode == EDifficultMode.NORMAL)
        {
            mNormalMissionArray[stageId][subStageId].MissionArray[missionId] = mission;
        }
        else if (diffMode == EDifficultMode.HEROIC)
        {
            mHeroicMissionArray[stageId][subStageId].MissionArray[missionId] = mission;
        }
    }

    /// <summary>
    /// Returns the mission at that slot for the given difficulty, or null when an index is past the
    /// grid or the difficulty is neither NORMAL nor HEROIC.
    /// </summary>
    public Mission GetMission(byte stageId, byte subStageId, int missionId, EDifficultMode diffMode)
    {
        if (stageId >= Global.TOTAL_STAGE || subStageId >= Global.TOTAL_SUB_STAGE || missionId >= Global.MISSION_SIZE)
        {
            return null;
        }

        if (diffMode == EDifficultMode.NORMAL)
        {
            return mNormalMissionArray[stageId][subStageId].MissionArray[missionId];
        }
        else if (diffMode == EDifficultMode.HEROIC)
        {
            return mHeroicMissionArray[stageId][subStageId].MissionArray[missionId];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Resolves which stage and sub-stage the current game uses: in co-op the net index stands in
    /// for the stage, and survival, boss and final boss modes use fixed sub-stage ids. Other co-op
    /// modes keep the selected sub-stage.
    /// </summary>
    public Mission GetCurrentStageMission(int missionId)
    {
        byte stage = GameApp.GetInstance().GetUserState().GetSelectedStageIndex();
        byte subStage = GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex();
        byte net = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
        EDifficultMode diff = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode();

        if (GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            stage = net;
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
            {
                subStage = (byte)Global.SURVIVAL_SUB_STAGE_ID;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Boss)
            {
                subStage = (byte)Global.BOSS_SUB_STAGE_ID;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
            {
                subStage = (byte)Global.BOSS_FINAL_SUB_STAGE_ID;
            }
        }

        return GetMission(stage, subStage, missionId, diff);
    }

    /// <summary>
    /// Indices of missions completed during the current level, for result screens; LevelInit
    /// replaces the list with a new one, so a reference kept from an earlier level keeps its old
    /// entries.
    /// </summary>
    private List<int> mFirstCompleteSubMissionIdList = new List<int>();

    public List<int> GetFirstCompleteSubMissionIdList()
    {
        return mFirstCompleteSubMissionIdList;
    }

    /// <summary>
    /// Queues an action for UpdateAction, which starts it once its CanStart returns true.
    /// </summary>
    public void AddAction(MissionAction action)
    {
        mActionList.Add(action);
    }

    /// <summary>
    /// Prepares mission state for the level about to be played; versus mode skips mission handling
    /// entirely. It clears per-level counters and flags and radar points. It then reads time limit,
    /// survival and protection settings from the main mission of the resolved stage and sub-stage.
    /// </summary>
    public void LevelInit()
    {
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            return;
        }

		mIsLevelStarted = false;
        mFirstCompleteSubMissionIdList = new List<int>();

        // Radar points from the previous level are removed before any new mission actions add
        // their own.
        GameApp.GetInstance().GetGameWorld().RemoveAllRadarPoints();

        byte stage = GameApp.GetInstance().GetUserState().GetSelectedStageIndex();
        byte subStage = GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex();
        byte net = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
        EDifficultMode diff = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode();

        if (GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            stage = net;
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
            {
                subStage = (byte)Global.SURVIVAL_SUB_STAGE_ID;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Boss)
            {
                subStage = (byte)Global.BOSS_SUB_STAGE_ID;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
            {
                subStage = (byte)Global.BOSS_FINAL_SUB_STAGE_ID;
            }
        }

        // Defaults apply when no main mission sets them, for example a stage with no time limit
        // leaves mTimeLimitation at zero.
        mTimeLimitation = 0;
        mMainMissionFinished = false;
        mIsSurvival = false;
        mIsProtection = false;
		
		//Mission parameters
		WeaponKillEnemyAmount = 0;
		
		VehicleKillEnemyAmount = 0;
		VehicleWeaponKillEnemyAmount = 0;
		
		ExplosionKillEnemyAmount = 0;
		DamageToSpecialEnemy = 0;
		ProtectedItemHpPercentage = 100.0f;
		
        // Selects the grid for the chosen difficulty; any value other than HEROIC uses the normal
        // grid.
        MissionGroup[][] missionGrid = mNormalMissionArray;

        if (diff == EDifficultMode.HEROIC)
        {
            missionGrid = mHeroicMissionArray;
        }

        // The range check avoids indexing past the grid when a mode's sub-stage id exceeds its
        // size.
        if (stage < missionGrid.Length && subStage < missionGrid[stage].Length)
        {
            Mission[] missionArray = missionGrid[stage][subStage].MissionArray;

            foreach (Mission mission in missionArray)
            {
                if (mission != null)
                {
                    if (mission.IsMainMission)
                    {
                        // If several main missions have a positive limit, the last one in array
                        // order wins.
                        if (mission.TimeLimitation > 0)
                        {
                            mTimeLimitation = mission.TimeLimitation;
                        }

                        if (mission.Type == MissionType.SURVIVAL)
                        {
                            mIsSurvival = true;
                        }

                        if (mission.Type == MissionType.PROTECTION ||
                            mission.Type == MissionType.PROTECTION_MOVE ||
                            mission.Type == MissionType.PROTECTION_NPC)
                        {
                            mIsProtection = true;
                        }
                    }
                }
            }
        }

        // The boss-leave flag is cleared so a previous level's flag cannot force success in this
        // one.
        mSpecialBossLeave = false;

        // Actions queued for the previous level are discarded.
        mActionList.Clear();
    }
    
    /// <summary>
    /// Runs once per level from Update: each mission of the current stage gets its LevelStart call,
    /// then the mission clock starts if LevelInit found a time limit.
    /// </summary>
    private void LevelStart()
    {
        mIsLevelStarted = true;

        for (int i = 0; i < Global.MISSION_SIZE; i++)
        {
            Mission mission = GetCurrentStageMission(i);
            if (mission != null)
            {
                mission.LevelStart();
            }
        }

        if (TimeLimitation > 0)
        {
            GameApp.GetInstance().GetGameWorld().StartMissionClock();
        }
    }

    /// <summary>
    /// Set by OnSpecialBossLeave; while true, CheckMissionComplete treats the main mission as won
    /// regardless of its own check.
    /// </summary>
    bool mSpecialBossLeave = false;
    public void OnSpecialBossLeave()
    {
        mSpecialBossLeave = true;
    }

    /// <summary>
    /// Ends the level's mission tracking: it fires the main mission's success or fail actions and
    /// settles the side missions. A side mission not yet half complete is completed only on a win
    /// that still passes its own check. A half-complete one is confirmed on a win and reset on a
    /// loss. Side missions already fully complete are left unchanged.
    /// </summary>
    public void OnMainMissionComplete(bool mainMissionSuccess)
    {
        // Set first, so Update stops calling CheckMissionComplete from the next frame on.
        mMainMissionFinished = true;

        byte stage = GameApp.GetInstance().GetUserState().GetSelectedStageIndex();
        byte subStage = GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex();
        byte net = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
        EDifficultMode diff = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode();

        if (GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            stage = net;
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
            {
                subStage = (byte)Global.SURVIVAL_SUB_STAGE_ID;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Boss)
            {
                subStage = (byte)Global.BOSS_SUB_STAGE_ID;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
            {
                subStage = (byte)Global.BOSS_FINAL_SUB_STAGE_ID;
            }
        }

        MissionGroup[][] missionGrid = mNormalMissionArray;

        if (diff == EDifficultMode.HEROIC)
        {
            missionGrid = mHeroicMissionArray;
        }

        if (stage < missionGrid.Length && subStage < missionGrid[stage].Length)
        {
            Mission[] missionArray = missionGrid[stage][subStage].MissionArray;

            for (int i = 0; i < missionArray.Length; i++)
            {
                if (missionArray[i] == null)
                {
                    continue;
                }

                if (missionArray[i].IsMainMission)
                {
                    if (mainMissionSuccess)
                    {
                        missionArray[i].TriggerSuccessAction();
                    }
                    else
                    {
                        missionArray[i].TriggerFailAction();
                    }
                }
                else
                {
                    if (missionArray[i].IsAtLeastHalfComplete() == false)
                    {
                        if (mainMissionSuccess
                            && missionArray[i].CheckIfComplete() == EMissionProcess.SUCCESS)
                        {
                            missionArray[i].SetComplete();
                            // Newly completed side missions are recorded by index for the result
                            // display.
                            mFirstCompleteSubMissionIdList.Add(i);
                        }
                    }
                    else if (missionArray[i].IsHalfComplete())
                    {
                        if (mainMissionSuccess)
                        {
                            missionArray[i].SetComplete();
                            mFirstCompleteSubMissionIdList.Add(i);
                        }
                        else
                        {
                            missionArray[i].SetUnComplete();
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Per-frame entry point, skipped in versus mode. The first frame after the in-game UI is ready
    /// starts the level. Then, while the main mission is unfinished and the world is running, it
    /// refreshes the first mission's target when its interval has passed, checks completion and
    /// starts ready actions.
    /// </summary>
    public void Update()
    {
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            return;
        }

        if (!mIsLevelStarted && InGameUIScript.bInited)
        {
            LevelStart();
        }

        if (mIsLevelStarted && !mMainMissionFinished && GameApp.GetInstance().GetGameWorld().State == GameState.Playing)
        {
            //Mission refresh logic
            Mission firstMission = GetCurrentStageMission(0);
            if (firstMission != null && Time.time - LastRefreshTime > firstMission.mMissionRefreshInterval)
            {
                firstMission.ReFreshMissionTarget();
            }


            // The completion check runs before actions, so a win found this frame leaves the
            // actions for this frame still to run.
            CheckMissionComplete();
            
            UpdateAction();
        }
    }

    //Last refresh time
    public void SetLastRefreshTime()
    {
        LastRefreshTime = Time.time;
    }

    /// <summary>
    /// Starts every queued action whose CanStart is true; started actions are gathered first and
    /// removed after the loop, because removing from a List while a foreach walks it throws
    /// InvalidOperationException.
    /// </summary>
    private void UpdateAction()
    {
        List<MissionAction> finishedActionList = new List<MissionAction>();

        foreach (MissionAction action in mActionList)
        {
            if (action.CanStart())
            {
                action.StartAction();
                finishedActionList.Add(action);
            }
        }

        foreach (MissionAction action in finishedActionList)
        {
            if (mActionList.Contains(action))
            {
                mActionList.Remove(action);
            }
        }
    }

    /// <summary>
    /// Runs at most once per timer interval. It resolves the current stage and difficulty the same
    /// way as GetCurrentStageMission, checks the main mission and marks side missions half complete
    /// as soon as their goals are met. It then handles a win or failure, and separately fails the
    /// player when the mission clock has run out.
    /// </summary>
    private void CheckMissionComplete()
    {
        if (mCheckTimer.Ready())
        {
            mCheckTimer.Do();

            byte stage = GameApp.GetInstance().GetUserState().GetSelectedStageIndex();
            byte subStage = GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex();
            byte net = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
            EDifficultMode diff = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode();

            if (GameApp.GetInstance().GetGameMode().IsCoopMode())
            {
                stage = net;
                if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
                {
                    subStage = (byte)Global.SURVIVAL_SUB_STAGE_ID;
                }
                else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Boss)
                {
                    subStage = (byte)Global.BOSS_SUB_STAGE_ID;
                }
                else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
                {
                    subStage = (byte)Global.BOSS_FINAL_SUB_STAGE_ID;
                }
            }

            Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

            MissionGroup[][] missionGrid = mNormalMissionArray;

            if (diff == EDifficultMode.HEROIC)
            {
                missionGrid = mHeroicMissionArray;
            }

            if (stage < missionGrid.Length && subStage < missionGrid[stage].Length)
            {
                // Stays NORMAL when no main mission is found; with several main missions, the last
                // one checked decides the outcome.
                EMissionProcess mainMissionProcess = EMissionProcess.NORMAL;               
                Mission[] missionArray = missionGrid[stage][subStage].MissionArray;
                List<int> halfMissions = new List<int>();

                for (int i = 0; i < missionArray.Length; i++)
                {
                    if (missionArray[i] == null)
                    {
                        continue;
                    }
                    // A pending boss leave counts as success without asking the mission.
                    if (missionArray[i].IsMainMission)
                    {
                        if (mSpecialBossLeave)
                        {
                            mainMissionProcess = EMissionProcess.SUCCESS;
                        }
                        else
                        {
                            mainMissionProcess = missionArray[i].CheckIfComplete();
                        }
                        // The IsComplete test keeps a main mission that was already complete from
                        // being added to the completed list again.
                        if (missionArray[i].IsComplete() == false && mainMissionProcess == EMissionProcess.SUCCESS)
                        {
                            mFirstCompleteSubMissionIdList.Add(i);
                            missionArray[i].SetComplete();
                            if(missionArray[i].Type == MissionType.BOSS)
                            {
                                missionGrid[stage][subStage - 1][i].SetComplete();
                                
                            }
                        }
                    }
                    else if (missionArray[i].IsAtLeastHalfComplete() == false && missionArray[i].CheckIfComplete() == EMissionProcess.SUCCESS)
                    {
                        missionArray[i].SetHalfComplete();
                        halfMissions.Add(i);
                    }


                }

                    // The HUD is told once per check about all side missions that became half
                    // complete in it.
                    if (halfMissions.Count > 0 && MissionDetailsHUD.m_Instance != null)
                    {
                        MissionDetailsHUD.m_Instance.OnSubMissionComplete(halfMissions);
                    }
               
                
                if (mainMissionProcess == EMissionProcess.SUCCESS)
                {
                    // Called before the player and world are told of the win, so success actions
                    // and side mission results are settled first.
                    OnMainMissionComplete(true);

                    if (player != null)
                    {
                        // The zero-kill achievement check applies only to stage 0, sub-stage 1.
                        if (stage == 0 && subStage == 1 && player.Kills == 0)
                        {
                            GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_NeedForSpeed();
                        }
                        GameApp.GetInstance().GetGameWorld().OnMainMissionFinished();
                        player.OnWin();

                        if (MissionDetailsHUD.m_Instance != null)
                        {
                            MissionDetailsHUD.m_Instance.OnWin();
                        }
                    }

                    // Copies the completion flag of every mission in the grid used this level into
                    // the user state, not only the current stage's missions.
                    UserState userState = GameApp.GetInstance().GetUserState();
                    for (int i = 0; i < Global.TOTAL_STAGE; i++)
                    {
                        for (int j = 0; j < Global.TOTAL_SUB_STAGE; j++)
                        {
                            for (int k = 0; k < Global.MISSION_SIZE; k++)
                            {
                                if (missionGrid[i][j].MissionArray[k] != null)
                                {
                                    userState.SetMissionStatus(i, j, k, missionGrid[i][j].MissionArray[k].IsComplete());
                                }
                            }
                        }
                    }
                }
                else if (mainMissionProcess == EMissionProcess.FAIL)
                {
                    // A player already in the win or lose state is not failed again.
                    if (player != null && player.State != Player.WIN_STATE && player.State != Player.LOSE_STATE)
                    {
                        player.OnMissionFail();
                    }
                }
            }

            // Time-out failure applies only while the main mission is unfinished and the level is
            // neither survival nor protection, for which running out of time is not a loss here.
            if (!mMainMissionFinished && !mIsSurvival && !mIsProtection)
            {
                if (player != null && player.State != Player.WIN_STATE && player.State != Player.LOSE_STATE)
                {
                    VSClock vsClock = GameApp.GetInstance().GetGameWorld().MissionClock;
                    if (vsClock != null)
                    {
                        // Fails as soon as the clock reaches zero or below; checked at most once
                        // per timer interval.
                        if (vsClock.GetTimeLeft() <= 0)
                        {
                            player.OnMissionFail();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides a mission object: each direct child is set active or inactive, then the first
    /// MonoBehaviour found on the object is enabled or disabled, and the object itself is switched
    /// last. Grandchildren keep their own active flags.
    /// </summary>
    public static void SetMissionGameObjectState(GameObject missionObject, bool isActive)
    {
        int childCount = missionObject.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            missionObject.transform.GetChild(i).gameObject.SetActive(isActive);
        }

        MonoBehaviour mb = missionObject.GetComponent<MonoBehaviour>();
        if (null != mb)
        {
            mb.enabled = isActive;
        }

        missionObject.SetActive(isActive);
    }

    /// <summary>
    /// Raises the kill counters that weapon, vehicle and explosion missions read from one kill's
    /// damage data; a null argument changes nothing. Vehicle kills never count toward the plain
    /// weapon counter, and the explosion counter is checked for every kill.
    /// </summary>
    public void CheckWeaponKillEnemy(DamageProperty damageProperty)
    {
        if (damageProperty == null)
        {
            return;
        }
        
        if(damageProperty.isVehicle)
        {
            if(VehicleKillEnemyType == EVehicleType.NA || VehicleKillEnemyType == damageProperty.vehicleType)
            {
                VehicleKillEnemyAmount ++;
            }
            
            if(VehicleWeaponKillEnemyType == damageProperty.vehicleWeaponType)
            {
                VehicleWeaponKillEnemyAmount ++;
            }
        }
        else
        {
            // With SPECIAL_GUN the exact weapon id must match; otherwise the fired weapon type is
            // mapped to its mission weapon type and compared.
            if(WeaponKillEnemyType != MissionWeaponType.SPECIAL_GUN)
            {
                if(WeaponKillEnemyType == Weapon.GetMissionWeaponType(damageProperty.wType))
                {
                    WeaponKillEnemyAmount ++;
                }
            }
            else
            {
                if(WeaponKillEnemyID == damageProperty.weaponid)
                {
                    WeaponKillEnemyAmount ++;
                }
            }
        }
        
        if(damageProperty.damageType == PlayerDamageType.EXPLOSION && damageProperty.wType == WeaponType.RPG)
        {
            ExplosionKillEnemyAmount ++;
        }
    }
    /// <summary>
    /// Sets completion on normal-difficulty missions, using -1 as "all" at each level: stageId -1,
    /// subStageId 2 and missionId -1 marks every mission of sub-stage 2 in every stage. Heroic
    /// missions are never touched.
    /// </summary>
    public void SetAllMainMissionStatus(int stageId, int subStageId, int missionId, EMissionStatus status)
    {
        if (stageId == -1)
        {
            for (int i = 0; i < Global.TOTAL_STAGE; i++)
            {
                SetMissionStatusForStage(i, subStageId, missionId, status);
            }
        }
        else
        {
            SetMissionStatusForStage(stageId, subStageId, missionId, status);
        }
    }
    /// <summary>
    /// Expands a subStageId of -1 to every sub-stage of the given stage.
    /// </summary>
    private void SetMissionStatusForStage(int stageId, int subStageId, int missionId, EMissionStatus status)
    {
        if (subStageId == -1)
        {
            for (int i = 0; i < Global.TOTAL_SUB_STAGE; i++)
            {
                SetMissionStatusForSubStage(stageId, i, missionId, status);
            }
        }
        else
        {
            SetMissionStatusForSubStage(stageId, subStageId, missionId, status);
        }
    }
    /// <summary>
    /// Expands a missionId of -1 to every mission slot; any status other than COMPLETED marks
    /// missions as not complete.
    /// </summary>
    private void SetMissionStatusForSubStage(int stageId, int subStageId, int missionId, EMissionStatus status)
    {
        if (missionId == -1)
        {
            for (int i = 0; i < Global.MISSION_SIZE; i++)
            {
                if (status == EMissionStatus.COMPLETED)
                {
                    mNormalMissionArray[stageId][subStageId].MissionArray[i].SetComplete();
                }
                else
                {
                    mNormalMissionArray[stageId][subStageId].MissionArray[i].SetUnComplete();
                }
            }
        }
        else
        {
            if (status == EMissionStatus.COMPLETED)
            {
                mNormalMissionArray[stageId][subStageId].MissionArray[missionId].SetComplete();
            }
            else
            {
                mNormalMissionArray[stageId][subStageId].MissionArray[missionId].SetUnComplete();
            }
        }
    }
	
	/// <summary>
	/// Counts a kill only when both the enemy type and the elite flag match the mission's target.
	/// </summary>
	public void CheckSpecialEnemy(EnemyType type, bool isElite)
	{
		if(SpecialEnemyType.Equals(type) && isElite == IsSpecialEnemyElite)
		{
			SpecialEnemyKills ++;
		}
	}

    public bool IsInited()
    {
        return mIsInited;
    }

    /// <summary>
    /// Looks only at the current stage's first mission and reports whether it is one of the three
    /// enemy-killing mission types.
    /// </summary>
    public bool IsCurrentMissionKillingEnemy()
    {
        Mission mission = GetCurrentStageMission(0);
        if (mission != null && (mission.Type == MissionType.KILL_ENEMIES_AREA
            || mission.Type == MissionType.KILL_ROUTE_ENEMY
            || mission.Type == MissionType.KILL_SPECIAL_ENEMY))
        {
            return true;
        }
        return false;
    }
}
