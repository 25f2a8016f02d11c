/*
 * Abstract base for a mission. LoadConfig reads its settings and rewards from data tables by row,
 * and AddMissionActions groups scripted actions by step number. LevelStart resets the step
 * counter, calls LevelStart on every action and fires step 0. Each later TriggerAction call runs
 * the actions of the current step and moves to the next one. Success and fail actions sit under
 * two reserved keys and are started separately. Subclasses decide completion in CheckIfComplete,
 * and the status methods track whether the mission is uncompleted, half completed or completed.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Mission
{
        protected const int ACTION_NUMBER = 8;

        /// <summary>
        /// Keys looked up by TriggerSuccessAction and TriggerFailAction. TriggerAction would also
        /// run them if mActionCounter ever reached these values.
        /// </summary>
        private const int SUCCESS_ACTION_ID = 98;
        private const int FAIL_ACTION_ID = 99;

        public int ID { get; set; }
        public EDifficultMode DifficultMode { get; set; }
        public MissionType Type { get; set; }
        public bool IsMainMission { get; set; }
        public int TimeLimitation { get; set; }
        public string SummaryText { get; set; }
        public Dictionary<byte, SpawnConfig> EnemySpawnDictionary { get; set; }

        /// <summary>
        /// Maps a step number to the actions fired when mActionCounter reaches that step.
        /// </summary>
        private Dictionary<int, List<MissionAction>> mActionDictionary = new Dictionary<int, List<MissionAction>> ();

        /// <summary>
        /// The reward amounts are held only as strings from AntiCracking.CryptBufferStr under a
        /// fixed key. The private properties below convert them back to int on every read.
        /// </summary>
        private string _mGoldReward;
        private string _mMithrilReward;
        private string _mGoldReward_Heroic;
        private string _mMithrilReward_Heroic;

        private int mGoldReward {
                get {
                        return AntiCracking.DecryptBufferStr (_mGoldReward, "rengwujiangli");
                }
                set {
                        _mGoldReward = AntiCracking.CryptBufferStr (value, "rengwujiangli");
                }
        }

        private int mMithrilReward {
                get {
                        return AntiCracking.DecryptBufferStr (_mMithrilReward, "rengwujiangli");
                }
                set {
                        _mMithrilReward = AntiCracking.CryptBufferStr (value, "rengwujiangli");
                }
        }

        private int mGoldReward_Heroic {
                get {
                        return AntiCracking.DecryptBufferStr (_mGoldReward_Heroic, "rengwujiangli");
                }
                set {
                        _mGoldReward_Heroic = AntiCracking.CryptBufferStr (value, "rengwujiangli");
                }
        }

        private int mMithrilReward_Heroic {
                get {
                        return AntiCracking.DecryptBufferStr (_mMithrilReward_Heroic, "rengwujiangli");
                }
                set {
                        _mMithrilReward_Heroic = AntiCracking.CryptBufferStr (value, "rengwujiangli");
                }
        }

        /// <summary>
        /// mStatus holds the completion level set through the Set methods. mProcess is only read
        /// here through Process and is left to subclasses.
        /// </summary>
        protected EMissionStatus mStatus;
        protected EMissionProcess mProcess;
        protected int mActionCounter;

        public EMissionProcess Process {
                get {
                        return mProcess;
                }
        }

        public int ActionCounter {
                get {
                        return mActionCounter;
                }
        }

        public bool mIsBossAppeared;

        public float mMissionRefreshInterval = Global.REFRESH_MISSION_INTERVAL;

        public void SetComplete ()
        {
                mStatus = EMissionStatus.COMPLETED;
        }

        public void SetHalfComplete ()
        {
                mStatus = EMissionStatus.HALF_COMPLETED;
        }

        public void SetUnComplete ()
        {
                mStatus = EMissionStatus.UMCOMPLETED;
        }

        public bool IsComplete ()
        {
                return mStatus == EMissionStatus.COMPLETED;
        }

        public bool IsHalfComplete ()
        {
                return mStatus == EMissionStatus.HALF_COMPLETED;
        }

        /// <summary>
        /// True for both half and full completion, so callers can treat either as a pass.
        /// </summary>
        public bool IsAtLeastHalfComplete ()
        {
                return mStatus == EMissionStatus.HALF_COMPLETED || mStatus == EMissionStatus.COMPLETED;
        }

        /// <summary>
        /// Flattens each inner dictionary's values into a list under the same step key.
        /// Dictionary.Add throws on a key already present, so each step may be supplied only once.
        /// </summary>
        public void AddMissionActions (Dictionary<int, Dictionary<int, MissionAction>> dic)
        {
                foreach (int key in dic.Keys) {
                        List<MissionAction> actions = new List<MissionAction> ();

                        foreach (MissionAction action in dic[key].Values) {
                                actions.Add (action);
                        }

                        mActionDictionary.Add (key, actions);
                }
        }

        public abstract EMissionProcess CheckIfComplete ();

        public virtual string GetProgressText ()
        {
                return SummaryText;
        }

        /// <summary>
        /// Heroic mode reads the heroic mission file. The sheet name is this mission's Type as a
        /// string.
        /// </summary>
        protected GameDataTable GetDataTable ()
        {
                string pathName = DataFileName.MISSION_LIST;
                if (DifficultMode == EDifficultMode.HEROIC) {
                        pathName = DataFileName.MISSION_LIST_HEROIC;
                }
                return GameDataManager.GetInstance ().GetGameDataTable (pathName, Type.ToString ());
        }

        protected GameDataTable GetRobotTable ()
        {
                string pathName = DataFileName.MISSION_LIST;
                if (DifficultMode == EDifficultMode.HEROIC) {
                        pathName = DataFileName.MISSION_LIST_HEROIC;
                }
                return GameDataManager.GetInstance ().GetGameDataTable (pathName, DataSheetName.ROBOT_PROPERTY);
        }

        /// <summary>
        /// Reads row i of the overall sheet: ID from column 0, main-mission flag from 2, time limit
        /// from 3, and a localization key from 4 that is resolved to SummaryText.
        /// </summary>
        public virtual void LoadConfig (int i)
        {
                string pathName = DataFileName.MISSION_LIST;
                if (DifficultMode == EDifficultMode.HEROIC) {
                        pathName = DataFileName.MISSION_LIST_HEROIC;
                }
                GameDataTable table = GameDataManager.GetInstance ().GetGameDataTable (pathName, DataSheetName.MISSION_OVERALL);
                ID = table.GetInt (i, 0);
                IsMainMission = table.GetBoolean (i, 2);
                TimeLimitation = table.GetInt (i, 3);
                SummaryText = LocalizationManager.GetInstance ().GetString (table.GetString (i, 4));

                // Both the normal and the heroic rewards are loaded from the same row i whatever
                // DifficultMode is, so GetRewardCash and GetRewardMithril can answer for either
                // mode later.
                GameDataTable table2 = GameDataManager.GetInstance ().GetGameDataTable (DataFileName.MISSION_REWARDS, DataSheetName.MISSION_REWARDS);
                mGoldReward = table2.GetInt (i, 1);
                mMithrilReward = table2.GetInt (i, 2);
				
                GameDataTable table3 = GameDataManager.GetInstance ().GetGameDataTable (DataFileName.MISSION_REWARDS_HEROIC, DataSheetName.MISSION_REWARDS);
                mGoldReward_Heroic = table3.GetInt (i, 1);
                mMithrilReward_Heroic = table3.GetInt (i, 2);
        }

        /// <summary>
        /// Clears event enemies first, so a new step starts without the previous step's event
        /// spawns.
        /// </summary>
        public void TriggerAction ()
        {
			
                if (EnemySpawnScript.Instance != null)
                        EnemySpawnScript.Instance.ClearEventEnemy ();
				
                if (mActionDictionary.ContainsKey (mActionCounter)) {
                        foreach (MissionAction action in mActionDictionary[mActionCounter]) {
                                // Dialogue actions also play the dialogue sound before they fire.
                                if (action.Type == MissionActionType.ACT_DIALOG) {
                                        AudioManager.GetInstance ().PlaySound (AudioName.MENU_MISSION_DIALOGUE);
                                }
                                action.OnTrigger ();
                        }
                }

                // The counter advances even when the step has no actions, so a missing key simply
                // moves on to the next step.
                mActionCounter++;
        }

        /// <summary>
        /// Uses StartAction rather than OnTrigger and does not move mActionCounter.
        /// </summary>
        public void TriggerSuccessAction ()
        {
                if (mActionDictionary.ContainsKey (SUCCESS_ACTION_ID)) {
                        foreach (MissionAction action in mActionDictionary[SUCCESS_ACTION_ID]) {
                                action.StartAction ();
                        }
                }
        }

        public void TriggerFailAction ()
        {
                if (mActionDictionary.ContainsKey (FAIL_ACTION_ID)) {
                        foreach (MissionAction action in mActionDictionary[FAIL_ACTION_ID]) {
                                action.StartAction ();
                        }
                }
        }

        /// <summary>
        /// Order matters here: the counter and boss flag are reset and every action is prepared
        /// before TriggerAction fires step 0 and moves the counter to 1.
        /// </summary>
        public virtual void LevelStart ()
        {
                mActionCounter = 0;
                mIsBossAppeared = false;
                MissionManager.GetInstance ().SetLastRefreshTime ();

                GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ().inputController.ResetJoystickControlTime ();

                foreach (List<MissionAction> list in mActionDictionary.Values) {
                        foreach (MissionAction action in list) {
                                action.LevelStart ();
                        }
                }

                TriggerAction ();
        }

        public virtual float GetProgressPercentage ()
        {
                return 0f;
        }

        /// <summary>
        /// Uses the difficulty the user has currently selected, which can differ from this
        /// mission's DifficultMode.
        /// </summary>
        public virtual int GetRewardCash ()
        {
                return GetRewardCash (GameApp.GetInstance ().GetUserState ().GetSelectedDifficultMode ());
        }

        /// <summary>
        /// Only NORMAL returns the normal amount. Every other mode gets the heroic amount.
        /// </summary>
        public virtual int GetRewardCash (EDifficultMode diff)
        {
                if (diff == EDifficultMode.NORMAL) {
                        return mGoldReward;
                }

                return mGoldReward_Heroic;
        }

        public virtual int GetRewardMithril ()
        {
                return GetRewardMithril (GameApp.GetInstance ().GetUserState ().GetSelectedDifficultMode ());
        }

        public virtual int GetRewardMithril (EDifficultMode diff)
        {
                if (diff == EDifficultMode.NORMAL) {
                        return mMithrilReward;
                }

                return mMithrilReward_Heroic;
        }

        /// <summary>
        /// The base version only records the refresh time. Subclasses can extend it.
        /// </summary>
        public virtual void ReFreshMissionTarget ()
        {
                MissionManager.GetInstance ().SetLastRefreshTime ();
        }

        /// <summary>
        /// Collects each boss type once across all steps, including the success and fail keys. An
        /// ACT_BOSS action that is not a MissionActionBoss is skipped.
        /// </summary>
        public List<EnemyType> GetBossTypeList ()
        {
                List<EnemyType> list = new List<EnemyType> ();
                foreach (List<MissionAction> actionList in mActionDictionary.Values) {
                        foreach (MissionAction action in actionList) {
                                if (action.Type == MissionActionType.ACT_BOSS) {
                                        MissionActionBoss boss = action as MissionActionBoss;
                                        if (boss == null) {
                                                continue;
                                        }

                                        if (!list.Contains (boss.BossType)) {
                                                list.Add (boss.BossType);

                                        }
                                }
                        }
                }

                return list;
        }
}
