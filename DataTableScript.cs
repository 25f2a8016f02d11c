/*
 * Names the data files, sheets and language columns of the game's spreadsheet tables, and stores
 * each sheet as a serializable list of rows of string cells. GameDataTable converts a cell to int,
 * short, float, bool or string on request. When the row or column is past the end, or the text
 * does not parse, it logs an error and returns a default. ReadDictionary turns a localization
 * sheet into an ID-to-text map: row 0 holds the column headers and column 0 the IDs. A missing
 * language falls back to the English column, and an empty cell falls back to column 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DataFileName
{
    public static string ENEMY_LIST = "EnemyList";
    public static string ENEMY_SPAWN = "EnemySpawn";
    public static string ENEMY_SPAWN_HARD = "EnemySpawnHard";
    public static string MISSION_LIST = "MissionList";
    public static string MISSION_LIST_HEROIC = "MissionList_Heroic";
    public static string ACTION_LIST = "ActionList";
    public static string ACTION_LIST_HEROIC = "ActionList_Heroic";

    public static string DIALOGUE_LIST = "DialogueList";
    public static string EQUIPMENT = "Equipment";
    public static string LEVEL = "Level";

    public static string TEXT_LIST = "TextList";

    public static string SWVOID_LIST = "Void";
    public static string ROBOT = "Robot";
    public static string IAP_LIST = "IAP";
    public static string LOCALIZATION_LIST = "Localization";
    public static string TIP_LIST = "Tips";
    public static string SKILL = "Skill";
    public static string TUTORIAL = "Tutorial";
    public static string PICK_UP = "PickUp";
    public static string PVP_SKILL = "PVPSkill";
    public static string ACHIEVEMENT = "Achievement";
    public static string PLAYER_STATUS_ORDER = "PlayerStatusOrder";
    public static string PVP_EXP = "PVPExp";
    public static string DAILY_BONUS = "DailyBonus";
    public static string MISSION_REWARDS = "MissionRewards";
    public static string MISSION_REWARDS_HEROIC = "MissionRewards_Heroic";
    
}

/// <summary>
/// Header texts of the language columns in a localization sheet; ReadDictionary matches
/// languageName against row 0 exactly, and uses the English value as its fallback column.
/// </summary>
public class DataLanguageName
{
    public static string Chinese = "LOC_CH";
    public static string English = "LOC_EN";
    public static string French = "LOC_FR";
    public static string Germany = "LOC_DE";
    public static string Spanish = "LOC_ESP";
    public static string Korean = "LOC_KR";
    public static string Chinese_T = "LOC_CHT";
    public static string Japanese = "LOC_JPN";
    public static string Russian = "LOC_RU";
}

public class DataSheetName
{
    public static string ENEMY_OVERALL = "EnemyAll";
    public static string BOSS_DAMAGE = "BossDamage";
    public static string ONLINE_BOSS_DAMAGE = "OnlineBossDamage";
    public static string ONLINE_BOSS_BONUS = "OnlineBossBonus";
    public static string BOSS_DAMAGE_TYPE = "BossDamage_Type";
    public static string ENEMY_SPAWN_PARAM = "SpawnParas";
    public static string MISSION_OVERALL = "MissionAll";
    public static string ROBOT_PROPERTY = "ROBOT_PROPERTY";
    public static string ACTION_OVERALL = "ActionAll";

    public static string MISSION_DIALOGUE = "MissionDialogue";
    public static string DIALOGUE_AVATAR = "DialogueAvatar";
    public static string WEAPON = "Weapon";
    public static string VEHICLE = "Vehicle";
    public static string EQUIPMENT = "Equipment";
    public static string ITEMS = "Items";
    public static string SHOP_ITEMS = "ShopItems";
    public static string UPGRADES = "Upgrades";
    public static string PVP_RANK = "PVPRank";
    public static string ARMOR_SET_LIST = "SetList";
    public static string SUIT = "Suit";
    public static string LEVEL_NAME = "LevelName";
    public static string MULTI_LEVEL_NAME = "VS-LevelName";
    public static string COOP_LEVEL_NAME = "Coop-LevelName";
    public static string STORE_WEAPON = "STORE_WEAPON";
    public static string STORE_BONUS = "STORE_BONUS";
    public static string STORE_BAG = "STORE_BAG";
    public static string STORE_PROPS = "STORE_PROPS";
    public static string MESSAGE = "MESSAGE";
    public static string STAGE_NAME = "STAGE_NAME";

    public static string TIPS = "TIPS";
    
    public static string SWVOID_MATERIAL = "Material";
    public static string SWVOID_MATERIAL_DROP = "MaterialDrop";
    public static string SWVOID_COMPOSE_TABLE = "ComposeTable";
    public static string SWVOID_MATERIAL_DROP_TRASH = "MaterialDropTrash";
    public static string SWVOID_UPGRADE_ATTRIBUTE = "UpgradeAttribute";
    public static string SWVOID_ATTRIBUTE = "Attribute";
    public static string SWVOID_PASSIVE_SKILL = "PassiveSkill";
    public static string SWVOID_STATIC = "Static";
    public static string SWVOID_ACTIVE_SKILL = "ActiveSkill";
    public static string SWVOID_COOP_BOSS_MATERIAL_DROP = "MaterialDropOnlineBoss";

    public static string SWVOID_SLOT_PRICE = "VoidSlotPrice";
    public static string SWVOID_MATERIAL_CHEST = "MaterialChest";
    public static string SWVOID_CHEST_RATE = "ChestRate";
    

    public static string ROBOT_TRIGGER = "Trigger";
    public static string ROBOT_CORRESPONDENCE = "Correspondence";

    public static string IAP_PACKAGE = "Package";
    public static string IAP_MITRHIL = "IAP";
    public static string IAP_GOLD = "Gold";
    public static string IAP_PVP = "PVP";

    public static string LOCALIZATION_ALL = "overall";
    public static string LOCALIZATION_UI = "UI_Atlas";

    public static string TIP_LEVEL = "FixedLevel";
    public static string TIP_MISSION = "MissionType";
    public static string TIP_AFTER = "AfterMission";
    public static string TIP_RANDOM = "RandomTips";

    public static string SKILL_ALL = "All";
    public static string SKILL_VFX = "SKILL_VFX";

    public static string TUTORIAL_ALL = "OVERALL";
    public static string TUTORIAL_DIALOG = "DIALOG";
    public static string TUTORIAL_TEXT = "TEXT";

    public static string PICK_UP = "PickUp";
    public static string PICK_UP_DATA = "PickUpData";
    public static string PICK_UP_CAP = "PickUpCap";

    public static string PVP_SKILL_PERK = "Perk";
    public static string PVP_SKILL_KILL_STREAK = "KillStreak";
    public static string PVP_SKILL_PERK_SIZE = "PerkSize";
    public static string PVP_SKILL_LOADOUT_SIZE = "LoadoutSize";
    public static string PVP_SKILL_MUTANT_SKILL = "Mutant_Skill";
    public static string PVP_SKILL_PRESTIGE_SKILL = "PrestigeSkill";
    
    public static string ACHIEVEMENT_ALL = "Achievement";
    public static string STATISTICS = "Statistics";
    public static string TITLE = "Title";
    public static string STATUS_ORDER = "StatusOrder";
    public static string PVP_EXP = "PVPExp";
    public static string DAILY_LOGIN = "DailyLogin";
    public static string DAILY_LOGIN_REWARD = "DailyLoginReward";
    public static string DAILY_BONUS_STATIC = "Static";
    public static string DAILY_QUEST_SCORE_WITH_MODE = "ScoreWithMode";
    public static string DAILY_QUEST_SCORE_WITH_VALUE_ID = "ScoreWithValueId";
    public static string DAILY_QUEST_SCORE_WITH_GUN_LIMITED = "ScoreWithGunLimited";
    public static string MISSION_REWARDS = "MissionRewards";
    
}
public class DataTableColumnName
{

    /// <summary>
    /// Members take the ordinal values 0 to 5 in the order listed, so inserting or reordering a
    /// member renumbers every member after it.
    /// </summary>
    public enum ECoopLevelMapColumn
    {
        INDEX,
        DIFFICULT_MODE,
        MODE,
        MAP_ID,
        DISPLAY_NAME,
        MAP_ICON
    }
}

/// <summary>
/// Carries the tables on a scene object; because GameDataTable and GameDataRow are serializable,
/// Unity saves this public list with the object and shows it in the Inspector.
/// </summary>
public class DataTableScript : MonoBehaviour
{
    public List<GameDataTable> TableList;
}

[System.Serializable]
public class GameDataRow
{
    /// <summary>
    /// Cells of one row in column order; rows need not share a length, which is why the table
    /// getters check the column against each row's own Count.
    /// </summary>
    public List<string> DataList = new List<string>();

    /// <summary>
    /// No bounds check here: an index outside DataList throws ArgumentOutOfRangeException.
    /// </summary>
    public string this[int columnIndex]
    {
        get
        {
            return DataList[columnIndex];
        }
    }

    public int Count
    {
        get
        {
            return DataList.Count;
        }
    }
}

[System.Serializable]
public class GameDataTable
{	
    /// <summary>
    /// Used only in the error logs, to name the table that failed.
    /// </summary>
    public string TableName;
    public List<GameDataRow> RowList = new List<GameDataRow>();

    public GameDataRow this[int rowIndex]
    {
        get
        {
            return RowList[rowIndex];
        }
    }

    public int Count
    {
        get
        {
            return RowList.Count;
        }
    }

    public enum ColumnIndex
    {
        COL_0, COL_1, COL_2, COL_3, COL_4
    }

    public int GetInt(int row, ColumnIndex column)
    {
        return GetInt(row, (int)column);
    }

    public float GetFloat(int row, ColumnIndex column)
    {
        return GetFloat(row, (int)column);
    }

    /// <summary>
    /// Returns 0 for every failure, so a cell holding 0 cannot be told apart from a bad one except
    /// through the log. Only indexes past the end are checked; a negative row or column reaches the
    /// list indexer, which throws.
    /// </summary>
    public int GetInt(int row, int column)
    {
        int result = 0;

        if (row >= RowList.Count)
        {
            Debug.LogError("row index out of range: TableName = " + TableName + ", rowSize = " + RowList.Count + ", row = " + row);
            return result;
        }

        if (column >= RowList[row].Count)
        {
            Debug.LogError("column index out of range: TableName = " + TableName + ", columnSize = " + RowList[row].Count + ", column = " + column);
            return result;
        }

        // TryParse sets result to 0 when it fails, so a cell such as "1.5" or "abc" logs an error
        // and returns 0, while " 42 " parses to 42 because surrounding whitespace is allowed.
        if (!int.TryParse(RowList[row][column], out result))
        {
            Debug.LogError("invalid int data: TableName = " + TableName + ", row = " + row + ", column = " + column + ", data = " + RowList[row][column]);
        }

        return result;
    }

    /// <summary>
    /// Same checks as GetInt, plus a lower bound on the row; a negative column still reaches the
    /// indexer and throws.
    /// </summary>
    public short GetShort(int row, int column)
    {
        short result = 0;

        if (row < 0)
        {
            Debug.LogError("row index lower than zero : TableName = " + TableName + ", rowSize = " + RowList.Count + ", row = " + row);
            return result;
        }

        if (row >= RowList.Count)
        {
            Debug.LogError("row index out of range: TableName = " + TableName + ", rowSize = " + RowList.Count + ", row = " + row);
            return result;
        }

        if (column >= RowList[row].Count)
        {
            Debug.LogError("column index out of range: TableName = " + TableName + ", columnSize = " + RowList[row].Count + ", column = " + column);
            return result;
        }

        // Values outside -32768 to 32767 fail to parse, so "40000" logs an error and returns 0.
        if (!short.TryParse(RowList[row][column], out result))
        {
            Debug.LogError("invalid int data: TableName = " + TableName + ", row = " + row + ", column = " + column + ", data = " + RowList[row][column]);
        }

        return result;
    }

    public float GetFloat(int row, int column)
    {
        float result = 0;

        if (row >= RowList.Count)
        {
            Debug.LogError("row index out of range: TableName = " + TableName + ", rowSize = " + RowList.Count + ", row = " + row);
            return result;
        }

        if (column >= RowList[row].Count)
        {
            Debug.LogError("column index out of range: TableName = " + TableName + ", columnSize = " + RowList[row].Count + ", column = " + column);
            return result;
        }

        // float.TryParse uses the invariant culture's number format; a failed parse logs an error
        // and returns 0.
        if (!float.TryParse(RowList[row][column], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
        {
            Debug.LogError("invalid float data: TableName = " + TableName + ", row = " + row + ", column = " + column + ", data = " + RowList[row][column]);
        }

        return result;
    }

    /// <summary>
    /// Returns null when the row or column is past the end, whereas an existing empty cell is
    /// returned as stored.
    /// </summary>
    public string GetString(int row, int column)
    {
        if (row >= RowList.Count)
        {
            Debug.LogError("row index out of range: TableName = " + TableName + ", rowSize = " + RowList.Count + ", row = " + row);
            return null;
        }

        if (column >= RowList[row].Count)
        {
            Debug.LogError("column index out of range: TableName = " + TableName + ", columnSize = " + RowList[row].Count + ", column = " + column);
            return null;
        }
        return RowList[row][column];
    }

    public bool GetBoolean(int row, int column)
    {
        bool result = false;

        if (row >= RowList.Count)
        {
            Debug.LogError("row index out of range: TableName = " + TableName + ", rowSize = " + RowList.Count + ", row = " + row);
            return result;
        }

        if (column >= RowList[row].Count)
        {
            Debug.LogError("column index out of range: TableName = " + TableName + ", columnSize = " + RowList[row].Count + ", column = " + column);
            return result;
        }

        // bool.TryParse accepts only "true" or "false" in any letter case, with surrounding
        // whitespace allowed, so "1" or "yes" logs an error and returns false.
        if (!bool.TryParse(RowList[row][column], out result))
        {
            Debug.LogError("invalid boolean data: TableName = " + TableName + ", row = " + row + ", column = " + column + ", data = " + RowList[row][column]);
        }

        return result;
    }

    /// <summary>
    /// Builds an ID-to-text map for one language from a sheet whose row 0 holds the language codes.
    /// Row 0 goes through the same loop, so its column 0 text becomes a key too, mapped to the
    /// header of the chosen column. Example: headers ["ID", "LOC_EN", "LOC_FR"], a row ["BTN",
    /// "OK", ""] and languageName "LOC_FR" give index 2 and an empty cell, so BTN maps to "OK" from
    /// column 1, while "ID" maps to "LOC_FR". An empty RowList makes the first RowList[0] throw.
    /// </summary>
    public Dictionary<string, string> ReadDictionary(string languageName)
    {
        
        Dictionary<string, string> dict = new Dictionary<string, string>();

        // Contains runs first, so FindIndex below always finds the column and index is at least 0.
        if (RowList[0].DataList.Contains(languageName))
        {
            int index = RowList[0].DataList.FindIndex(delegate(string element)
            {
                return element.Equals(languageName);
            });

            for (int i = 0; i < RowList.Count; i++)
            {
                // Checks run in this order: empty ID, duplicate ID, row too short, then value. A
                // duplicate keeps the first row's text and skips the later one.
                if (string.IsNullOrEmpty(RowList[i][0]))
                {
                    Debug.LogError("LOC ID is invalid: row = " + i);
                }
                else if (dict.ContainsKey(RowList[i][0]))
                {
                    Debug.LogError("Duplicated LOC ID: " + RowList[i][0]);
                }
                else if (RowList[i].Count <= index)
                {
                    // A row that ends before the language column is logged by its ID and left out
                    // of the map, with no fallback to column 1.
                    Debug.LogError(RowList[i][0] + "注意不能用冒号！！！");
                }
                else if (!string.IsNullOrEmpty(RowList[i][index]))
                {
                    
                    dict.Add(RowList[i][0], RowList[i][index]);
                    
                }
                else
                {
                    // Reached only when index is at least 1, since at index 0 the ID cell was
                    // already found non-empty; Count > index then guarantees that column 1 exists.
                    // If column 1 is also empty, the ID maps to an empty string.
                    dict.Add(RowList[i][0], RowList[i][1]);
                }
            }

            return dict;
        }

        // The requested language is missing from row 0, so the same loop runs against the English
        // column instead; the caller gets English text, and only this log shows the change.
        Debug.LogError("The language is not found in the Localization Table: " + languageName);

        int currentRow = RowList[0].DataList.FindIndex(delegate(string element)
        {
            return element.Equals(DataLanguageName.English);
        });

        for (int i = 0; i < RowList.Count; i++)
        {
            if (string.IsNullOrEmpty(RowList[i][0]))
            {
                Debug.LogError("LOC ID is invalid: row = " + i);
            }
            else if (dict.ContainsKey(RowList[i][0]))
            {
                Debug.LogError("Duplicated LOC ID: " + RowList[i][0]);
            }
            else if (RowList[i].Count <= currentRow)
            {
                Debug.LogError(RowList[i][0] + "注意不能用冒号！！！");
            }
            else if (!string.IsNullOrEmpty(RowList[i][currentRow]))
            {
                dict.Add(RowList[i][0], RowList[i][currentRow]);
            }
            else
            {
                // Same column 1 fallback as above, here for empty English cells.
                dict.Add(RowList[i][0], RowList[i][1]);
            }
        }

        return dict;

        
    }
}
