/*
 * Replaces the enemy spawner's global parameters when the action starts. LoadConfig fills a
 * SpawnParam from columns 1 to 9 of the first matching row: enemy caps, spawn interval, move and
 * stop distances, two spawn radii, and enemy acceleration and top speed.
 */
using UnityEngine;

public class MissionActionSpawnParam : MissionAction {
    
    public MissionActionSpawnParam()
    {
    }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        // With no matching row, the parameters keep their default values and are still applied on
        // start.
        mSpawnParam = new SpawnParam();
        for(int row = 0; row < dataTable.Count; ++ row)
        {
            int id = dataTable.GetInt(row, 0);
            if(id == ID)
            {
                mSpawnParam.MaxEnemyCount = dataTable.GetInt(row, 1);
                mSpawnParam.MaxMergeEnemyCount = dataTable.GetInt(row, 2);
                mSpawnParam.SpawnInterval = dataTable.GetFloat(row, 3);
                mSpawnParam.MoveSpawnDistance = dataTable.GetFloat(row, 4);
                mSpawnParam.StopSpawnDistance = dataTable.GetFloat(row, 5);
                mSpawnParam.ActionSpawnRadiusNear1 = dataTable.GetFloat(row, 6);
                mSpawnParam.ActionSpawnRadiusNear2 = dataTable.GetFloat(row, 7);
                mSpawnParam.EnemyAcceleration = dataTable.GetFloat(row, 8);
                mSpawnParam.MaxEnemySpeed = dataTable.GetFloat(row, 9);
                break;
            }
        }
    }

    public override void StartAction()
    {
        EnemySpawnScript.Instance.SpawnParameters = mSpawnParam;
    }

    private SpawnParam mSpawnParam;

}
