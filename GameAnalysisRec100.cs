/*
 * Writes a player's gameplay statistics from a GameAnalysisManager into a BytesBuffer and reads
 * them back in the same order. SaveData writes a string tag, then a series of blocks: per-stage
 * PVE statistics for normal, hero, online survival, online boss and twin boss, then PVP stats,
 * void counters, PVE and PVP records, purchase counts, and mithril and gold source totals. Most
 * blocks start with one or two count bytes. LoadData takes its loop bounds from those stored bytes
 * rather than from Global, and writes the values into the arrays and objects the manager's getters
 * return. Both methods have to change together, because any field that is added, removed or moved
 * shifts every read after it.
 */
using System;

public class GameAnalysisRec100
{
    /// <summary>
    /// The manager is the only source and target of the data; this class keeps no statistics of its
    /// own.
    /// </summary>
    private GameAnalysisManager mManager;
    
    public GameAnalysisRec100 (GameAnalysisManager manager)
    {
        mManager = manager;
    }

    /// <summary>
    /// Appends every block in a fixed order. Each count is stored as a single byte, so it must stay
    /// within 0 to 255 or the cast will wrap and LoadData will read the wrong number of values.
    /// </summary>
    public void SaveData (BytesBuffer bb)
    {
        // LoadData does not read this string and starts at the next byte, so the buffer must
        // already be past this string when LoadData is called.
        bb.AddString("120");
        // These two dimension bytes are written once and cover both the normal and the hero grids
        // that follow.
        bb.AddByte((byte)Global.TOTAL_STAGE);
        bb.AddByte((byte)Global.TOTAL_SUB_STAGE);
        PVEStageAnalysisInfo[,] singleStageInfo = mManager.GetNormalSingleStageInfo();
        for(int i=0;i<Global.TOTAL_STAGE;i++){
            for(int j=0;j<Global.TOTAL_SUB_STAGE;j++){
                PVEStageAnalysisInfo info = singleStageInfo[i,j];
                // Each stage entry is nine ints in this exact order, and every PVE block in both
                // methods repeats it. For example, a 5×10 grid would write 50 entries, or 450
                // ints.
                bb.AddInt(info.playTime);
                bb.AddInt(info.passTime);
                bb.AddInt(info.goldCollect);
                bb.AddInt(info.mithrilCollect);
                bb.AddInt(info.normalVoidMatCollect);
                bb.AddInt(info.uncommonVoidMatCollect);
                bb.AddInt(info.rareVoidMatCollect);
                bb.AddInt(info.RebirthTime);
                bb.AddInt(info.MithrilUsed);
            }
        }
        // The hero grid has no dimension bytes of its own; LoadData reuses the normal grid's pair
        // for it.
        singleStageInfo = mManager.GetHeroSingleStageInfo();
        for(int i=0;i<Global.TOTAL_STAGE;i++){
            for(int j=0;j<Global.TOTAL_SUB_STAGE;j++){
                PVEStageAnalysisInfo info = singleStageInfo[i,j];
                bb.AddInt(info.playTime);
                bb.AddInt(info.passTime);
                bb.AddInt(info.goldCollect);
                bb.AddInt(info.mithrilCollect);
                bb.AddInt(info.normalVoidMatCollect);
                bb.AddInt(info.uncommonVoidMatCollect);
                bb.AddInt(info.rareVoidMatCollect);
                bb.AddInt(info.RebirthTime);
                bb.AddInt(info.MithrilUsed);
            }
        }
        // Online survival is a 2 × TOTAL_STAGE grid with mode on the first index and stage on the
        // second, unlike the stage × sub-stage layout above.
        bb.AddByte(2);
        bb.AddByte((byte)Global.TOTAL_STAGE);
        singleStageInfo = mManager.GetOnlineSurvivalInfo();
        for(int i=0;i<2;i++){
            for(int j=0;j<Global.TOTAL_STAGE;j++){
                PVEStageAnalysisInfo info = singleStageInfo[i,j];
                bb.AddInt(info.playTime);
                bb.AddInt(info.passTime);
                bb.AddInt(info.goldCollect);
                bb.AddInt(info.mithrilCollect);
                bb.AddInt(info.normalVoidMatCollect);
                bb.AddInt(info.uncommonVoidMatCollect);
                bb.AddInt(info.rareVoidMatCollect);
                bb.AddInt(info.RebirthTime);
                bb.AddInt(info.MithrilUsed);
            }
        }
        // Online boss uses the same 2 × TOTAL_STAGE layout and the same nine-int entry as online
        // survival.
        bb.AddByte(2);
        bb.AddByte((byte)Global.TOTAL_STAGE);
        singleStageInfo = mManager.GetOnlineBossInfo();
        for(int i=0;i<2;i++){
            for(int j=0;j<Global.TOTAL_STAGE;j++){
                PVEStageAnalysisInfo info = singleStageInfo[i,j];
                bb.AddInt(info.playTime);
                bb.AddInt(info.passTime);
                bb.AddInt(info.goldCollect);
                bb.AddInt(info.mithrilCollect);
                bb.AddInt(info.normalVoidMatCollect);
                bb.AddInt(info.uncommonVoidMatCollect);
                bb.AddInt(info.rareVoidMatCollect);
                bb.AddInt(info.RebirthTime);
                bb.AddInt(info.MithrilUsed);
            }
        }
        // Twin boss is a fixed 2×2 grid, so four entries or 36 ints.
        bb.AddByte(2);
        bb.AddByte(2);
        singleStageInfo = mManager.GetTwinBossInfo();
        for(int i=0;i<2;i++){
            for(int j=0;j<2;j++){
                PVEStageAnalysisInfo info = singleStageInfo[i,j];
                bb.AddInt(info.playTime);
                bb.AddInt(info.passTime);
                bb.AddInt(info.goldCollect);
                bb.AddInt(info.mithrilCollect);
                bb.AddInt(info.normalVoidMatCollect);
                bb.AddInt(info.uncommonVoidMatCollect);
                bb.AddInt(info.rareVoidMatCollect);
                bb.AddInt(info.RebirthTime);
                bb.AddInt(info.MithrilUsed);
            }
        }
        // Six PVP entries of three ints each, 18 ints in total. This entry type has its own field
        // set, not the nine-int stage entry.
        bb.AddByte(6);
        PVPAnalysisInfo[] pvpInfo = mManager.GetPvpInfo();
        for (int i=0;i<6;i++){
            PVPAnalysisInfo info = pvpInfo[i];
            bb.AddInt(info.playTime);
            bb.AddInt(info.rebirthTime);
            bb.AddInt(info.mithrilUsed);
        }
        // Two count bytes: the number of void infos and the length of each of its three counter
        // arrays. Here that is 6 infos × (6+6+6) = 108 ints.
        bb.AddByte(6);
        bb.AddByte(6);
        SwVoidAnalysisInfo[] voidInfos = mManager.GetVoidInfo();
        for (int i=0;i<6;i++){
            SwVoidAnalysisInfo voidInfo = voidInfos[i];
            for(int j=0;j<6;j++){
                // Each info writes all Upgrade values, then all Cancel values, then all Resolve
                // values, not one interleaved triple per index.
                bb.AddInt(voidInfo.UpgradeNum[j]);
            }
            for(int j=0;j<6;j++){
                bb.AddInt(voidInfo.CancelNum[j]);
            }
            for(int j=0;j<6;j++){
                bb.AddInt(voidInfo.ResolveNum[j]);
            }
        }
        // The fixed-size int arrays from here on each take a single length byte: 20, 20, 34, 7 and
        // 7.
        bb.AddByte(20);
        int[] pveRecord = mManager.GetPveRecord();
        for (int i=0;i<20;i++)
            bb.AddInt(pveRecord[i]);

        bb.AddByte(20);
        int[] pvpRecord = mManager.GetPvpRecord();
        for (int i=0;i<20;i++)
            bb.AddInt(pvpRecord[i]);
        
        bb.AddByte(34);
        var itemBuyNum = mManager.GetItemBuyNum();
        for(int i=0; i<34; i++)
            bb.AddInt(itemBuyNum[i]);

        bb.AddByte(7);
        var goldBuyNum = mManager.GetGoldBuyNum();
        for(int i=0; i<7; i++)
            bb.AddInt(goldBuyNum[i]);

        bb.AddByte(7);
        var mithrilBuyNum = mManager.GetMithrilBuyNum();
        for(int i=0; i<7; i++)
            bb.AddInt(mithrilBuyNum[i]);

        // The package block is the only one whose length comes from the collection at runtime
        // instead of a literal.
        var PackageBuyNum = mManager.GetPackageBuyNum();
        bb.AddByte((byte)PackageBuyNum.Count);
        foreach (int buyNum in PackageBuyNum)
            bb.AddInt(buyNum);

        // The final eight ints have no count byte. Their number and order, four mithril sources
        // then four gold sources, are implied by position alone.
        bb.AddInt(mManager.mithrilInfo.DailyBonusMithril);
        bb.AddInt(mManager.mithrilInfo.DailyTaskMithril);
        bb.AddInt(mManager.mithrilInfo.ADMithril);
        bb.AddInt(mManager.mithrilInfo.OfficialMithril);

        bb.AddInt(mManager.goldInfo.DailyBonusGold);
        bb.AddInt(mManager.goldInfo.DailyTaskGold);
        bb.AddInt(mManager.goldInfo.ADGold);
        bb.AddInt(mManager.goldInfo.OfficialGold);
    }

    /// <summary>
    /// Reads the blocks SaveData writes, in the same order. The stored counts drive every loop, so
    /// each block consumes exactly as many ints as were written. The manager's arrays must be at
    /// least as large as those counts, or indexing throws partway through the buffer.
    /// </summary>
    public void LoadData(BytesBuffer bb)
    {
        // These two bytes bound both the normal and the hero loops below, matching the single pair
        // SaveData writes.
        byte i = bb.ReadByte();
        byte j = bb.ReadByte();
        var singleStageInfo = mManager.GetNormalSingleStageInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            for (int j_index=0; j_index < j; j_index++)
            {
                // Values are assigned into the element already stored in the manager's array,
                // field by field, in the same nine-int order as SaveData.
                var info = singleStageInfo[i_index,j_index];
                info.playTime = bb.ReadInt();
                info.passTime = bb.ReadInt();
                info.goldCollect = bb.ReadInt();
                info.mithrilCollect = bb.ReadInt();
                info.normalVoidMatCollect = bb.ReadInt();
                info.uncommonVoidMatCollect = bb.ReadInt();
                info.rareVoidMatCollect = bb.ReadInt();
                info.RebirthTime = bb.ReadInt();
                info.MithrilUsed = bb.ReadInt();
            }
        }
        singleStageInfo = mManager.GetHeroSingleStageInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            for (int j_index=0; j_index < j; j_index++)
            {
                var info = singleStageInfo[i_index,j_index];
                info.playTime = bb.ReadInt();
                info.passTime = bb.ReadInt();
                info.goldCollect = bb.ReadInt();
                info.mithrilCollect = bb.ReadInt();
                info.normalVoidMatCollect = bb.ReadInt();
                info.uncommonVoidMatCollect = bb.ReadInt();
                info.rareVoidMatCollect = bb.ReadInt();
                info.RebirthTime = bb.ReadInt();
                info.MithrilUsed = bb.ReadInt();
            }
        }
        // From here each PVE block reads its own dimension pair before its entries.
        i = bb.ReadByte();
        j = bb.ReadByte();
        var onlineInfo = mManager.GetOnlineSurvivalInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            for (int j_index=0; j_index < j; j_index++)
            {
                var info = onlineInfo[i_index,j_index];
                info.playTime = bb.ReadInt();
                info.passTime = bb.ReadInt();
                info.goldCollect = bb.ReadInt();
                info.mithrilCollect = bb.ReadInt();
                info.normalVoidMatCollect = bb.ReadInt();
                info.uncommonVoidMatCollect = bb.ReadInt();
                info.rareVoidMatCollect = bb.ReadInt();
                info.RebirthTime = bb.ReadInt();
                info.MithrilUsed = bb.ReadInt();
            }
        }
        i = bb.ReadByte();
        j = bb.ReadByte();
        singleStageInfo = mManager.GetOnlineBossInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            for (int j_index=0; j_index < j; j_index++)
            {
                var info = singleStageInfo[i_index,j_index];
                info.playTime = bb.ReadInt();
                info.passTime = bb.ReadInt();
                info.goldCollect = bb.ReadInt();
                info.mithrilCollect = bb.ReadInt();
                info.normalVoidMatCollect = bb.ReadInt();
                info.uncommonVoidMatCollect = bb.ReadInt();
                info.rareVoidMatCollect = bb.ReadInt();
                info.RebirthTime = bb.ReadInt();
                info.MithrilUsed = bb.ReadInt();
            }
        }
        // The twin boss grid reads its bounds from the buffer as well, though SaveData always
        // writes 2 and 2.
        i = bb.ReadByte();
        j = bb.ReadByte();
        singleStageInfo = mManager.GetTwinBossInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            for (int j_index=0; j_index < j; j_index++)
            {
                var info = singleStageInfo[i_index,j_index];
                info.playTime = bb.ReadInt();
                info.passTime = bb.ReadInt();
                info.goldCollect = bb.ReadInt();
                info.mithrilCollect = bb.ReadInt();
                info.normalVoidMatCollect = bb.ReadInt();
                info.uncommonVoidMatCollect = bb.ReadInt();
                info.rareVoidMatCollect = bb.ReadInt();
                info.RebirthTime = bb.ReadInt();
                info.MithrilUsed = bb.ReadInt();
            }
        }
        // One count byte, then three ints per PVP entry.
        i = bb.ReadByte();
        var pvpInfo = mManager.GetPvpInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            var info = pvpInfo[i_index];
            info.playTime = bb.ReadInt();
            info.rebirthTime = bb.ReadInt();
            info.mithrilUsed = bb.ReadInt();
        }
        // The first byte is the number of void infos and the second is the length shared by the
        // three counter arrays of each info.
        i = bb.ReadByte();
        byte voidNum = bb.ReadByte();
        var voidInfo = mManager.GetVoidInfo();
        for (int i_index=0; i_index < i; i_index++)
        {
            var info = voidInfo[i_index];
            // All Upgrade values for an info come before its Cancel and Resolve values, matching
            // the grouped write order.
            for(int j_index=0;j_index<voidNum;j_index++){
                info.UpgradeNum[j_index] = bb.ReadInt();
            }
            for(int j_index=0;j_index<voidNum;j_index++){
                info.CancelNum[j_index] = bb.ReadInt();
            }
            for(int j_index=0;j_index<voidNum;j_index++){
                info.ResolveNum[j_index] = bb.ReadInt();
            }
        }
        // Each record array is filled from index 0 up to the stored count. Entries beyond that
        // count keep whatever the array already held.
        i = bb.ReadByte();
        int[] pveRecord = mManager.GetPveRecord();
        for (int i_index=0; i_index < i; i_index++)
            pveRecord[i_index] = bb.ReadInt();

        i = bb.ReadByte();
        int[] pvpRecord = mManager.GetPvpRecord();
        for (int i_index=0; i_index < i; i_index++)
            pvpRecord[i_index] = bb.ReadInt();

        i = bb.ReadByte();
        var itemBuyNum = mManager.GetItemBuyNum();
        for (int i_index=0; i_index < i; i_index++)
            itemBuyNum[i_index] = bb.ReadInt();

        i = bb.ReadByte();
        var goldBuyNum = mManager.GetGoldBuyNum();
        for (int i_index=0; i_index < i; i_index++)
            goldBuyNum[i_index] = bb.ReadInt();

        i = bb.ReadByte();
        var mithrilBuyNum = mManager.GetMithrilBuyNum();
        for (int i_index=0; i_index < i; i_index++)
            mithrilBuyNum[i_index] = bb.ReadInt();

        // Package counts are appended with Add rather than assigned by index. Any entries already
        // in this collection remain, and the loaded values follow them.
        var PackageBuyNum = mManager.GetPackageBuyNum();
        byte packageCount = bb.ReadByte();
        for (int i_index=0; i_index < packageCount; i_index++)
        {
            int value = bb.ReadInt();
            PackageBuyNum.Add(value);
        }

        // These last eight ints are read by position with no count, so they rely on every block
        // before them having consumed exactly what SaveData wrote.
        mManager.mithrilInfo.DailyBonusMithril = bb.ReadInt();
        mManager.mithrilInfo.DailyTaskMithril = bb.ReadInt();
        mManager.mithrilInfo.ADMithril = bb.ReadInt();
        mManager.mithrilInfo.OfficialMithril = bb.ReadInt();

        mManager.goldInfo.DailyBonusGold = bb.ReadInt();
        mManager.goldInfo.DailyTaskGold = bb.ReadInt();
        mManager.goldInfo.ADGold = bb.ReadInt();
        mManager.goldInfo.OfficialGold = bb.ReadInt();
    }
}
