/*
 * Spawns a vehicle for the local player when the action fires. LoadConfig takes the second column
 * of the row matching ID, and StartAction casts it to EVehicleType.
 */
using System;
using GameDef;
using UnityEngine;

public class MissionActionVehicle : MissionAction
{
    private Int32 parameter1;

    public override void LoadConfig()
    {
        GameDataTable gameDataTable = this.GetDataTable();
        for (int i = 0; i < gameDataTable.Count; i++)
        {
            int id = gameDataTable.GetInt(i, 0);
            if (id == ID)
            {
                this.parameter1 = gameDataTable.GetInt(i, 1);
                break;
            }
        }
    }

    public override void StartAction()
    {
        // When no game world exists, nothing is spawned.
        if (null != GameApp.GetInstance().GetGameWorld())
        {
            GameApp.GetInstance().GetGameWorld().SpawnVehicle((Player)(GameApp.GetInstance().GetGameWorld().GetLocalPlayer()), (EVehicleType)this.parameter1);
        }
    }
}
