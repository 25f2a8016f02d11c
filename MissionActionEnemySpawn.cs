/*
 * Builds a wave configuration for the enemy spawner and hands it over when the action starts.
 * Unlike the other actions, LoadConfig does not stop at the first matching row. Every row with
 * this action's ID becomes one Round, kept in table order, and each Round holds three enemy
 * entries that share that row's spawn origin and elite probability.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionActionEnemySpawn : MissionAction {

    public MissionActionEnemySpawn()
    {
    }

    public override void LoadConfig()
    {
        Dictionary<int, Dictionary<byte, SpawnConfig>> actionConfigs = new Dictionary<int, Dictionary<byte, SpawnConfig>>();
        GameDataTable dataTable = GetDataTable();
        
        mSpawnConfig = new SpawnConfig();
        mSpawnConfig.Rounds = new List<Round>();
        for(int row = 0; row < dataTable.Count; ++ row)
        {
            int id = dataTable.GetInt(row, 0);
            if(id == ID)
            {
                Round round = new Round();
                round.intermission = dataTable.GetFloat(row, 1);
                round.EnemyInfos = new List<EnemySpawnInfo>();
                // Falls back to GROUND when column 8 holds an unknown origin name, which is only
                // logged.
                SpawnFromType from = SpawnFromType.GROUND;
                string fromString = dataTable.GetString(row, 8);
                if (System.Enum.IsDefined(typeof(SpawnFromType), fromString))
                {
                    from = (SpawnFromType)System.Enum.Parse(typeof(SpawnFromType), fromString, true);
                }
                else
                {
                    Debug.LogError("[INVALID SPAWN FROM TYPE]: ID = " + ID + ", row = " + row + ", value = " + fromString);
                }
                
                int eliteProbabilityValue = dataTable.GetInt(row, 9);
                for (int col = 0; col < 3; ++ col)
                {
                    EnemySpawnInfo enemySpawnInfo = new EnemySpawnInfo();
                    // Enemy type and count alternate in pairs from column 2; for col 1 the type is
                    // in column 4 and the count in column 5.
                    string valueString = dataTable.GetString(row, 2 + col * 2);
                    if (System.Enum.IsDefined(typeof(EnemyType), valueString))
                    {
                        enemySpawnInfo.EType = (EnemyType)System.Enum.Parse(typeof(EnemyType), valueString, true);
                    }
                    else
                    {
                        // An unknown type name is logged and leaves EType at its default, while
                        // its count is still read and the entry still added.
                        Debug.LogError("[INVALID ENEMY TYPE]: ID = " + ID + ", row = " + row + ", col = " + col + ", value = " + valueString);
                    }
                    enemySpawnInfo.Count = dataTable.GetInt(row, 3 + col * 2);
                    enemySpawnInfo.From = from;
                    enemySpawnInfo.EliteProbability = eliteProbabilityValue;
                    round.EnemyInfos.Add(enemySpawnInfo);
                }

                mSpawnConfig.Rounds.Add(round);
            }
        }
    }

    public override void StartAction()
    {
        // The whole config, with all its rounds, goes to the spawner singleton in one call.
        EnemySpawnScript.Instance.SpawnEventEnemy(mSpawnConfig);
    }

    private SpawnConfig mSpawnConfig;

}
