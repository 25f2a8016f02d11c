/*
 * Holds one PvP rank row, which LoadConfig fills by row index from the rank sheet of the equipment
 * data. Static helpers map a rank number to its icon name and to its colored label.
 */
using UnityEngine;

public class Rank
{
    int rowId;
    public Rank(int rowId)
    {
        this.rowId = (byte)rowId;
    }

    public int exp;
    public byte rankID;
    public string rankName;

    /// <summary>
    /// If the table is missing, the fields keep their defaults.
    /// </summary>
    public void LoadConfig()
    {
        GameDataTable gdt = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.PVP_RANK);
        if (gdt != null)
        {
            rankID = (byte)gdt.GetInt(rowId, (int)EPvpRankColumn.ID);
            exp = gdt.GetInt(rowId, (int)EPvpRankColumn.EXP);
            rankName = gdt.GetString(rowId, (int)EPvpRankColumn.RankName);
        }
    }

    /// <summary>
    /// Five ranks share one icon: ranks 1 to 5 give rank_1, 6 to 10 give rank_2, and 46 gives
    /// rank_10.
    /// </summary>
    public static string GetRankIconName(int rank)
    {
        return "rank_" + (Mathf.FloorToInt((rank - 1) / 5) + 1);
    }

    public static string GetRankLevelString(int rank)
    {
        if (rank >= 46)
            return UIConstant.RANK_TOP_COLOR_PREFIX + rank + UIConstant.COLOR_POSTFIX;
        else
            return UIConstant.RANK_NORMAL_COLOR_PREFIX + rank + UIConstant.COLOR_POSTFIX;
    }

    enum EPvpRankColumn
    {
        ID = 0,
        EXP,
        RankName,
    }
}
