/*
 * Mission that succeeds once a vehicle-kill counter kept on MissionManager reaches a target.
 * LoadConfig reads the target and vehicle type name from this mission's row. LevelStart publishes
 * the type and zeroes the counter on that shared object. CheckIfComplete and GetProgressPercentage
 * only read the counter, so whatever increments it drives this mission.
 */
using System;
using UnityEngine;

public class MissionVehicleKillEnemy : Mission
{
	private int mTargetAmount;

	private EVehicleType mType;

	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		GameDataTable dataTable = base.GetDataTable();
		this.mTargetAmount = 0;
		for (int row = 0; row < dataTable.Count; row++)
		{
			int missionId = dataTable.GetInt(row, 0);
			if (missionId == this.ID)
			{
				this.mTargetAmount = dataTable.GetInt(row, 1);
				string vehicleTypeName = dataTable.GetString(row, 2);
				// An unknown name is logged, and mType keeps the value it already had.
				if (Enum.IsDefined(typeof(EVehicleType), vehicleTypeName))
				{
					this.mType = (EVehicleType)((int)Enum.Parse(typeof(EVehicleType), vehicleTypeName, true));
				}
				else
				{
					UnityEngine.Debug.LogError("Invalid Mission Weapon Type: " + vehicleTypeName);
				}
				break;
			}
		}
	}

	public override void LevelStart()
	{
		base.LevelStart();
		this.mProcess = EMissionProcess.NORMAL;
		MissionManager.GetInstance().VehicleKillEnemyType = this.mType;
		// Zeroed at level start, so kills from an earlier level don't count.
		MissionManager.GetInstance().VehicleKillEnemyAmount = 0;
	}

	public override EMissionProcess CheckIfComplete()
	{
		if (this.mProcess == EMissionProcess.NORMAL && MissionManager.GetInstance().VehicleKillEnemyAmount >= this.mTargetAmount)
		{
			this.mProcess = EMissionProcess.SUCCESS;
		}
		return this.mProcess;
	}

	public override float GetProgressPercentage()
	{
		return (float)MissionManager.GetInstance().VehicleKillEnemyAmount / (float)this.mTargetAmount;
	}
}
