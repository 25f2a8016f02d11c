/*
 * Loads every data table from the DataTable resource into a dictionary keyed by file and sheet
 * name. It then copies per-boss damage values and damage types into the boss parameter singletons.
 * GetInstance creates the single instance on first use and runs Init at once, so tables are ready
 * before any lookup. GetGameDataTable serves lookups for other code and for InitBossDamage itself.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager
{
    private static GameDataManager mInstance = null;
    /// <summary>
    /// Static, so Init does its work at most once, even if it is called again.
    /// </summary>
    private static bool mIsInited;

    private Dictionary<string, GameDataTable> mTableDictionary = null;

    public GameDataManager()
    {

    }

    public static GameDataManager GetInstance()
    {
        if (null == mInstance)
        {
            // The instance is stored before Init runs, so a GetInstance call made during Init
            // returns it instead of creating another.
            mInstance = new GameDataManager();

            // init function
            mInstance.Init();
        }
        return mInstance;
    }

    public void Init()
    {
        if (mIsInited)
        {
            return;
        }

        // Set before loading, so a second Init call returns at once even if loading throws part
        // way.
        mIsInited = true;
        mTableDictionary = new Dictionary<string, GameDataTable>();
        GameObject tableObject = Resources.Load("Data/DataTable") as GameObject;
        DataTableScript tableScript = tableObject.GetComponent<DataTableScript>();

        if (null != tableScript)
        {
            for (int i = 0; i < tableScript.TableList.Count; i++)
            {
                // Dictionary.Add throws on a duplicate TableName.
                mTableDictionary.Add(tableScript.TableList[i].TableName, tableScript.TableList[i]);
            }
        }

        // Needs the dictionary filled above, since it reads its tables through GetGameDataTable.
        InitBossDamage();
    }

    private void InitBossDamage()
    {
        // casts
        GameDataTable castTable = GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.BOSS_DAMAGE);
        GameDataTable castDamageTypeTable = GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.BOSS_DAMAGE_TYPE);
        for (int i = 0; i < castTable.Count; i++)
        {
            // The column count comes from the damage sheet, so the type sheet needs at least as
            // many columns in each row.
            int damageArrayCount = castTable[i].Count;
            int[] damages = new int[damageArrayCount];
            PlayerDamageType[] damageTypes = new PlayerDamageType[damageArrayCount];
            for (int j = 0; j < damageArrayCount; j++)
            {
                damages[j] = castTable.GetInt(i, j);
                // Each type cell must name a PlayerDamageType member; Enum.Parse throws otherwise.
                damageTypes[j] = (PlayerDamageType)Enum.Parse(typeof(PlayerDamageType), castDamageTypeTable.GetString(i, j));
            }
            
            // Row order is fixed: rows 0 to 4 feed these bosses in turn, and any further row only
            // logs an error.
            switch (i)
            {
                case 0:
                    SlasherParameter.GetInstance().DAMAGES = damages;
                    SlasherParameter.GetInstance().DAMAGE_TYPES = damageTypes;
                    break;
                case 1:
                    DeadEyeParameter.GetInstance().DAMAGES = damages;
                    DeadEyeParameter.GetInstance().DAMAGE_TYPES = damageTypes;
                    break;
                case 2:
                    FrostStoneParameter.GetInstance().DAMAGES = damages;
                    FrostStoneParameter.GetInstance().DAMAGE_TYPES = damageTypes;
                    break;
                case 3:
                    CerberliskParameter.GetInstance().DAMAGES = damages;
                    CerberliskParameter.GetInstance().DAMAGE_TYPES = damageTypes;
                    break;
                case 4:
                    CrimsonQueenParameter.GetInstance().DAMAGES = damages;
                    CrimsonQueenParameter.GetInstance().DAMAGE_TYPES = damageTypes;
                    break;
                default:
                    Debug.LogError("Type wrong.");
                    break;
            }
        }
    }

    public GameDataTable GetGameDataTable(string fileName, string sheetName)
    {
        // Keys are built as file, underscore, sheet: file A and sheet B look up "A_B"; a missing
        // key logs an error and returns null.
        string tableName = fileName + "_" + sheetName;
        if (!mTableDictionary.ContainsKey(tableName))
        {
            Debug.LogError("invalid data name! fileName = " + fileName + ", sheetName = " + sheetName);
            return null;
        }
        return mTableDictionary[tableName];
    }
}
