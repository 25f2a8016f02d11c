/*
 * Records per-player play and purchase statistics, and lets the rest of the game read and update
 * them. It keeps grids of single-player and online stage statistics, statistics for each versus
 * mode, rolling lists of the last 20 plays, shop and in-app purchase counters, package purchase
 * counts and upgrade counters. The getters return the internal arrays themselves, so callers
 * change the stored data in place. The current-play lookups read the selected stage, difficulty,
 * mode and boss type from the app's user state each time they run. The per-version gold and
 * mithril counters are stored as text and parsed again on every update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
public class GameAnalysisManager
{
    /// <summary>
    /// These constants equal the literal sizes used by the arrays and loops below, but those arrays
    /// do not use the constants, so changing a size means changing both.
    /// </summary>
    public const int TWIN_BOSS_NUM = 2;
    public const int PVP_MODE_NUM = 6;
    public const int RECORD_NUM = 20;
    public const int SHOP_ITEM_NUM = 34;
    public const int IAP_GOLD_NUM = 7;
    public const int IAP_MITHRIL_NUM = 7;
    public const int SWVOID_MAX_LEVEL = 6;

    /// <summary>
    /// Indexed [stage, substage]. The normal-difficulty grid and the hero grid below are both
    /// filled by the constructor, so no slot is ever null.
    /// </summary>
    private PVEStageAnalysisInfo[,] NormalSingleStageInfo = new PVEStageAnalysisInfo[
        Global.TOTAL_STAGE, Global.TOTAL_SUB_STAGE];

    private PVEStageAnalysisInfo[,] HeroSingleStageInfo = new PVEStageAnalysisInfo[
        Global.TOTAL_STAGE, Global.TOTAL_SUB_STAGE];

    /// <summary>
    /// Indexed [difficulty cast to int, selected net index]. The first dimension has only two
    /// slots, so it assumes difficulty values 0 and 1.
    /// </summary>
    private PVEStageAnalysisInfo[,] OnlineSurvivalInfo = new PVEStageAnalysisInfo[2,
        Global.TOTAL_STAGE];

    private PVEStageAnalysisInfo[,] OnlineBossInfo = new PVEStageAnalysisInfo[2, Global.TOTAL_STAGE];

    /// <summary>
    /// Slot [difficulty, 0] holds plays whose first boss is SLASHER, and slot [difficulty, 1] holds
    /// any other non-NA first boss.
    /// </summary>
    private PVEStageAnalysisInfo[,] OnlineTwinBossInfo = new PVEStageAnalysisInfo[2, 2];
    /// <summary>
    /// Indexed by AchievementVSMode cast to int.
    /// </summary>
    private PVPAnalysisInfo[] PVPInfo = new PVPAnalysisInfo[6];
    /// <summary>
    /// The newest entry is at index 0. PVE entries hold the ids encoded by SetCurrentPlayRecord,
    /// and PVP entries hold AchievementVSMode values.
    /// </summary>
    private int[] PVERecord = new int[20];
    private int[] PVPRecord = new int[20];
    private int[] ItemBuyNum = new int[34];
    private SwVoidAnalysisInfo[] VoidInfo = new SwVoidAnalysisInfo[6];
    private int[] GoldBuyNum = new int[7];
    private int[] MithrilBuyNum = new int[7];

    /// <summary>
    /// Each entry is empty or has the form "count@version|count@version", and the Add and Set
    /// methods below rewrite it.
    /// </summary>
    private string[] v104GoldBuyNum = new string[7];
    private string[] v104MithrilBuyNum = new string[7];


    /// <summary>
    /// Grows on demand when a package index beyond its end is read or incremented.
    /// </summary>
    private List<int> PackageBuyNum = new List<int>();

    public MithrilAnalysisInfo mithrilInfo = new MithrilAnalysisInfo();
    public GoldAnalysisInfo goldInfo = new GoldAnalysisInfo();

    public static string currentAnalysisVersion = "104";
    /// <summary>
    /// Fills every slot of every array, so the getters never hand out null elements.
    /// </summary>
    public GameAnalysisManager()
    {
        for (int i = 0; i < Global.TOTAL_STAGE; i++)
        {
            for (int j = 0; j < Global.TOTAL_SUB_STAGE; j++)
            {
                this.NormalSingleStageInfo[i, j] = new PVEStageAnalysisInfo();
                this.HeroSingleStageInfo[i, j] = new PVEStageAnalysisInfo();
            }
        }
        for (int k = 0; k < 2; k++)
        {
            for (int l = 0; l < Global.TOTAL_STAGE; l++)
            {
                this.OnlineSurvivalInfo[k, l] = new PVEStageAnalysisInfo();
                this.OnlineBossInfo[k, l] = new PVEStageAnalysisInfo();
            }
        }
        for (int m = 0; m < 2; m++)
        {
            for (int n = 0; n < 2; n++)
            {
                this.OnlineTwinBossInfo[m, n] = new PVEStageAnalysisInfo();
            }
        }
        for (int pvpIndex = 0; pvpIndex < 6; pvpIndex++)
        {
            this.PVPInfo[pvpIndex] = new PVPAnalysisInfo();
        }
        for (int recordIndex = 0; recordIndex < 20; recordIndex++)
        {
            this.PVERecord[recordIndex] = 0;
            this.PVPRecord[recordIndex] = 0;
        }
        for (int itemIndex = 0; itemIndex < 34; itemIndex++)
        {
            this.ItemBuyNum[itemIndex] = 0;
        }
        for (int voidIndex = 0; voidIndex < 6; voidIndex++)
        {
            this.VoidInfo[voidIndex] = new SwVoidAnalysisInfo();
        }
        for (int goldIndex = 0; goldIndex < 7; goldIndex++)
        {
            this.GoldBuyNum[goldIndex] = 0;
        }
        for (int mithrilIndex = 0; mithrilIndex < 7; mithrilIndex++)
        {
            this.MithrilBuyNum[mithrilIndex] = 0;
        }
        for (int mithrilIndex = 0; mithrilIndex < 7; mithrilIndex++)
        {
            this.v104GoldBuyNum[mithrilIndex] = string.Empty;
        }
        for (int mithrilIndex = 0; mithrilIndex < 7; mithrilIndex++)
        {
            this.v104MithrilBuyNum[mithrilIndex] = string.Empty;
        }
    }
    public PVEStageAnalysisInfo[,] GetNormalSingleStageInfo()
    {
        return this.NormalSingleStageInfo;
    }
    public PVEStageAnalysisInfo[,] GetHeroSingleStageInfo()
    {
        return this.HeroSingleStageInfo;
    }
    public PVEStageAnalysisInfo[,] GetOnlineSurvivalInfo()
    {
        return this.OnlineSurvivalInfo;
    }
    public PVEStageAnalysisInfo[,] GetOnlineBossInfo()
    {
        return this.OnlineBossInfo;
    }
    public PVEStageAnalysisInfo[,] GetTwinBossInfo()
    {
        return this.OnlineTwinBossInfo;
    }
    public PVPAnalysisInfo[] GetPvpInfo()
    {
        return this.PVPInfo;
    }
    public int[] GetPveRecord()
    {
        return this.PVERecord;
    }
    public int[] GetPvpRecord()
    {
        return this.PVPRecord;
    }
    public SwVoidAnalysisInfo[] GetVoidInfo()
    {
        return this.VoidInfo;
    }
    public int[] GetGoldBuyNum()
    {
        return this.GoldBuyNum;
    }
    public string[] Getv104GoldBuyNum()
    {
        return this.v104GoldBuyNum;
    }
    public void AddGoldBuyNum(int index, string ver)
    {
        string[] pairs = this.v104GoldBuyNum[index].Split('|');

        Dictionary<string, int> maps = new Dictionary<string, int>();
        foreach (string pair in pairs) {
            if (!string.IsNullOrEmpty(pair)){
                maps.Add(pair.Split('@')[1], int.Parse(pair.Split('@')[0]));
            }
        }

        if (maps.ContainsKey(ver)) maps[ver]++;
        else maps.Add(ver, 1);

        string tmp = string.Empty;
        foreach (var kv in maps){
            tmp += kv.Value + "@" + kv.Key + "|";
        }
        // Drops the trailing '|'. The map always holds at least ver, so tmp is never empty here.
        tmp = tmp.Substring(0, tmp.Length-1);
        this.v104GoldBuyNum[index] = tmp;
    }
    public void SetGoldBuyNum(int index, string ver, int num)
    {
        string[] pairs = this.v104GoldBuyNum[index].Split('|');
        
        Dictionary<string, int> maps = new Dictionary<string, int>();
        foreach (string pair in pairs) {
            if (!string.IsNullOrEmpty(pair)){
                maps.Add(pair.Split('@')[1], int.Parse(pair.Split('@')[0]));
            }
        }
        
        if (maps.ContainsKey(ver)) {
            if (num > maps[ver]) maps[ver] = num;
        }
        else maps.Add(ver, num);
        
        string tmp = string.Empty;
        foreach (var kv in maps){
            tmp += kv.Value + "@" + kv.Key + "|";
        }
        tmp = tmp.Substring(0, tmp.Length-1);
        this.v104GoldBuyNum[index] = tmp;
    }
    public int[] GetMithrilBuyNum()
    {
        return this.MithrilBuyNum;
    }    
    public string[] Getv104MithrilBuyNum()
    {
        return this.v104MithrilBuyNum;
    }
    /// <summary>
    /// Does the same as AddGoldBuyNum, but on the mithril strings.
    /// </summary>
    public void AddMithrilBuyNum(int index, string ver)
    {
        string[] pairs = this.v104MithrilBuyNum[index].Split('|');
        
        Dictionary<string, int> maps = new Dictionary<string, int>();
        foreach (string pair in pairs) {
            if (!string.IsNullOrEmpty(pair)){
                maps.Add(pair.Split('@')[1], int.Parse(pair.Split('@')[0]));
            }
        }
        
        if (maps.ContainsKey(ver)) maps[ver]++;
        else maps.Add(ver, 1);
        
        string tmp = string.Empty;
        foreach (var kv in maps){
            tmp += kv.Value + "@" + kv.Key + "|";
        }
        tmp = tmp.Substring(0, tmp.Length-1);
        this.v104MithrilBuyNum[index] = tmp;
    }   
    /// <summary>
    /// Does the same as SetGoldBuyNum, but on the mithril strings: it only raises a stored count or
    /// adds a new version.
    /// </summary>
    public void SetMithrilBuyNum(int index, string ver, int num)
    {
        string[] pairs = this.v104MithrilBuyNum[index].Split('|');
        
        Dictionary<string, int> maps = new Dictionary<string, int>();
        foreach (string pair in pairs) {
            if (!string.IsNullOrEmpty(pair)){
                maps.Add(pair.Split('@')[1], int.Parse(pair.Split('@')[0]));
            }
        }
        
        if (maps.ContainsKey(ver)) {
            if (num > maps[ver]) maps[ver] = num;
        }
        else maps.Add(ver, num);

        string tmp = string.Empty;
        foreach (var kv in maps){
            tmp += kv.Value + "@" + kv.Key + "|";
        }
        tmp = tmp.Substring(0, tmp.Length-1);
        this.v104MithrilBuyNum[index] = tmp;
    }
    public List<int> GetPackageBuyNum()
    {
        return this.PackageBuyNum;
    }
    /// <summary>
    /// toLevel starts at 1, so an upgrade to level 3 counts in UpgradeNum[2]. A toLevel of 0 or
    /// less throws.
    /// </summary>
    public void VoidUpgrade(int i, int toLevel)
    {
        this.VoidInfo[i].UpgradeNum[toLevel - 1]++;
        UnityEngine.Debug.Log("Upgrade Void" + i + " to level" + toLevel);
    }
    /// <summary>
    /// Creating a void counts as reaching level 1, so it shares slot 0 with VoidUpgrade(i, 1).
    /// </summary>
    public void ProduceVoid(int i)
    {
        this.VoidInfo[i].UpgradeNum[0]++;
        UnityEngine.Debug.Log("Create Void" + i);
    }
    /// <summary>
    /// level starts at 1, so it maps to ResolveNum[level - 1].
    /// </summary>
    public void ResolveVoid(int i, int level)
    {
        this.VoidInfo[i].ResolveNum[level - 1]++;
        UnityEngine.Debug.Log("Resolve Void" + i + " level" + level);
    }
    /// <summary>
    /// Any mode other than NORMAL returns the hero grid.
    /// </summary>
    public PVEStageAnalysisInfo GetPVEInfo(int stage, int substage, EDifficultMode mode)
    {
        if (mode == EDifficultMode.NORMAL)
        {
            return this.NormalSingleStageInfo[stage, substage];
        }
        return this.HeroSingleStageInfo[stage, substage];
    }
    /// <summary>
    /// Picks the statistics slot for the play now selected in the user state. Single-player plays
    /// use stage and substage. Online survival and single-boss plays use difficulty and net index.
    /// Twin-boss plays use difficulty and boss type.
    /// </summary>
    public PVEStageAnalysisInfo GetCurrentPVEStageInfo()
    {
        UserState userState = GameApp.GetInstance().GetUserState();
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            int selectedSubStageIndex = userState.GetSelectedSubStageIndex();
            int selectedStageIndex = userState.GetSelectedStageIndex();
            EDifficultMode selectedDifficultMode = userState.GetSelectedDifficultMode();
            // Maps the final-boss substage onto the boss substage, so both share one slot.
            if (selectedSubStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID)
            {
                selectedSubStageIndex = Global.BOSS_SUB_STAGE_ID;
            }
            if (selectedDifficultMode == EDifficultMode.NORMAL)
            {
                return this.NormalSingleStageInfo[selectedStageIndex, selectedSubStageIndex];
            }
            return this.HeroSingleStageInfo[selectedStageIndex, selectedSubStageIndex];
        }
        else
        {
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
            {
                byte selectedNetIndex = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
                int difficulty = (int)userState.GetSelectedDifficultMode();
                return this.OnlineSurvivalInfo[difficulty, (int)selectedNetIndex];
            }
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Boss || GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
            {
                if (userState.Boss1Type == EnemyType.NA)
                {
                    byte selectedNetIndex = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
                    int bossDifficulty = (int)userState.GetSelectedDifficultMode();
                    return this.OnlineBossInfo[bossDifficulty, (int)selectedNetIndex];
                }
                if (userState.Boss1Type == EnemyType.SLASHER)
                {
                    int slasherDifficulty = (int)userState.GetSelectedDifficultMode();
                    return this.OnlineTwinBossInfo[slasherDifficulty, 0];
                }
                int twinDifficulty = (int)userState.GetSelectedDifficultMode();
                return this.OnlineTwinBossInfo[twinDifficulty, 1];
            }
        }
        // Any other online mode logs here and falls back to the first normal stage slot, which
        // mixes its statistics into that slot.
        UnityEngine.Debug.Log("Cannot analyze this stage!");
        return this.NormalSingleStageInfo[0, 0];
    }
    /// <summary>
    /// Reads the achievement mode for the current play mode. OTHER falls back to slot 0 after
    /// logging.
    /// </summary>
    public PVPAnalysisInfo GetCurrentPVPInfo()
    {
        AchievementVSMode achievementMode = GameApp.GetInstance().GetUserState().Achievement.GetAchievementMode(GameApp.GetInstance().GetGameMode().ModePlay);
        if (achievementMode != AchievementVSMode.OTHER)
        {
            return this.PVPInfo[(int)achievementMode];
        }
        UnityEngine.Debug.Log("Cannot analyze this PVP mode!");
        return this.PVPInfo[0];
    }
    /// <summary>
    /// Moves each entry in the matching record array down one place, which drops the entry at index
    /// 19. It then writes the current play at index 0. Versus plays store the achievement mode, and
    /// every other play stores an id that DecodePVEID can split.
    /// </summary>
    public void SetCurrentPlayRecord()
    {
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            for (int i = this.PVPRecord.Length - 1; i > 0; i--)
            {
                this.PVPRecord[i] = this.PVPRecord[i - 1];
            }
            this.PVPRecord[0] = (int)GameApp.GetInstance().GetUserState().Achievement.GetAchievementMode(GameApp.GetInstance().GetGameMode().ModePlay);
            return;
        }
        for (int j = this.PVERecord.Length - 1; j > 0; j--)
        {
            this.PVERecord[j] = this.PVERecord[j - 1];
        }
        // Stays 0 for online modes that are neither survival nor boss, which is the same id as the
        // first normal stage.
        int recordId = 0;
        UserState userState = GameApp.GetInstance().GetUserState();
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            int selectedSubStageIndex = userState.GetSelectedSubStageIndex();
            int selectedStageIndex = userState.GetSelectedStageIndex();
            EDifficultMode selectedDifficultMode = userState.GetSelectedDifficultMode();
            if (selectedSubStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID)
            {
                selectedSubStageIndex = Global.BOSS_SUB_STAGE_ID;
            }
            // With S = TOTAL_STAGE and T = TOTAL_SUB_STAGE, the id is difficulty*S*T + stage*T +
            // substage. For example, with S = 5 and T = 4, difficulty 1, stage 2 and substage 3
            // give 20 + 8 + 3 = 31.
            recordId = (int)selectedDifficultMode * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE + selectedStageIndex * Global.TOTAL_SUB_STAGE + selectedSubStageIndex;
        }
        else
        {
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
            {
                byte selectedNetIndex = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
                int difficulty = (int)userState.GetSelectedDifficultMode();
                // The 2*S*T offset puts online plays in category 1, with the net index in the
                // stage position and substage 0.
                recordId = Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE * 2 + difficulty * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE + (int)selectedNetIndex * Global.TOTAL_SUB_STAGE;
            }
            else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Boss || GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
            {
                if (userState.Boss1Type == EnemyType.NA)
                {
                    byte selectedNetIndex = GameApp.GetInstance().GetUserState().GetSelectedNetIndex();
                    int bossDifficulty = (int)userState.GetSelectedDifficultMode();
                    // A single online boss uses the last substage slot (T - 1), so it stays apart
                    // from survival at the same net index.
                    recordId = Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE * 2 + bossDifficulty * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE + (int)selectedNetIndex * Global.TOTAL_SUB_STAGE + Global.TOTAL_SUB_STAGE - 1;
                }
                else if (userState.Boss1Type == EnemyType.SLASHER)
                {
                    int slasherDifficulty = (int)userState.GetSelectedDifficultMode();
                    // The 4*S*T offset puts twin-boss plays in category 2, with substage 0 for
                    // SLASHER and 1 for the other boss type.
                    recordId = Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE * 2 * 2 + slasherDifficulty * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE + 0;
                }
                else
                {
                    int twinDifficulty = (int)userState.GetSelectedDifficultMode();
                    recordId = Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE * 2 * 2 + twinDifficulty * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE + 1;
                }
            }
        }
        this.PVERecord[0] = recordId;
        int[] pveIdParts = this.DecodePVEID(this.PVERecord[0]);
    }
    /// <summary>
    /// Reverses the encoding into [category, difficulty, stage or net index, substage]. Category 0
    /// is single-player, 1 is online survival or boss, and 2 is twin boss. For example, with S = 5
    /// and T = 4, id 31 gives 31/40 = 0, then 31/20 = 1 with 11 left, then 11/4 = 2 and 3, so [0,
    /// 1, 2, 3].
    /// </summary>
    public int[] DecodePVEID(int ID)
    {
        int[] idParts = new int[4];
        idParts[0] = ID / (2 * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE);
        ID -= idParts[0] * 2 * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE;
        idParts[1] = ID / (Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE);
        ID -= idParts[1] * Global.TOTAL_STAGE * Global.TOTAL_SUB_STAGE;
        idParts[2] = ID / Global.TOTAL_SUB_STAGE;
        idParts[3] = ID - idParts[2] * Global.TOTAL_SUB_STAGE;
        return idParts;
    }
    public int[] GetItemBuyNum()
    {
        return this.ItemBuyNum;
    }
    /// <summary>
    /// Pads the list with zeros until index exists, then adds one. For example, with Count 2, index
    /// 4 adds three zeros and leaves index 4 at 1. A negative index throws from the list indexer.
    /// </summary>
    public void IncreasePackageBuy(int index)
    {
        if (index >= this.PackageBuyNum.Count)
        {
            while (this.PackageBuyNum.Count <= index)
            {
                this.PackageBuyNum.Add(0);
            }
        }
        this.PackageBuyNum[index]++;
    }
    /// <summary>
    /// Reading also pads the list, so calling this can change PackageBuyNum.Count.
    /// </summary>
    public int GetPackageBuy(int index)
    {
        if (index >= this.PackageBuyNum.Count)
        {
            while (this.PackageBuyNum.Count <= index)
            {
                this.PackageBuyNum.Add(0);
            }
        }
        return this.PackageBuyNum[index];
    }
    /// <summary>
    /// Always adds to the local ADGold total. The sync request is sent only while connected and is
    /// built here without any fields set.
    /// </summary>
    public void AddADCashAnalysis(int cash)
    {
        goldInfo.ADGold += cash;
        if (GameApp.GetInstance().IsConnectedToServer())
        {
            SyncCashRequest request = new SyncCashRequest();
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }
    /// <summary>
    /// Does the same as AddADCashAnalysis, but adds to ADMithril and sends a mithril sync request.
    /// </summary>
    public void AddADMithrilAnalysis(int mithril)
    {
        mithrilInfo.ADMithril += mithril;
        if (GameApp.GetInstance().IsConnectedToServer())
        {
            SyncMithrilRequest request = new SyncMithrilRequest();
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }
    /// <summary>
    /// Sums mithrilCollect over every normal and heroic single-player slot. The online grids are
    /// not counted. The limit applies only when the total is strictly above 5000.
    /// </summary>
    public bool IsMissionMithrilLimited()
    {
        int total = 0;
        for (int i = 0; i < Global.TOTAL_STAGE; i++)
        {
            for (int j = 0; j < Global.TOTAL_SUB_STAGE; j++)
            {
                PVEStageAnalysisInfo normalPVEInfo = GetPVEInfo(i, j, EDifficultMode.NORMAL);
                total += normalPVEInfo.mithrilCollect;
                PVEStageAnalysisInfo heroicPVEInfo = GetPVEInfo(i, j, EDifficultMode.HEROIC);
                total += heroicPVEInfo.mithrilCollect;
            }
        }

        return total > 5000;
    }
}
