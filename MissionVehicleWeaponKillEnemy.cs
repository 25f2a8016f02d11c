/*
 * Runs a kill-count mission for vehicle weapons. LoadConfig reads this mission's table row for the
 * target count and weapon type. LevelStart publishes that type and zeroes a shared counter on the
 * MissionManager singleton, and CheckIfComplete compares the counter with the target. LoadConfig
 * has to run before LevelStart, because LevelStart hands out whatever mType LoadConfig left.
 */
using UnityEngine;

public class MissionVehicleWeaponKillEnemy : Mission
{
	int mTargetAmount;
	EVehicleWeaponType mType;
	
	public MissionVehicleWeaponKillEnemy()
	{
	}
	
	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		
		GameDataTable csvDataTable = this.GetDataTable();
		
		// If no row matches ID, the target stays 0, so the first check after LevelStart already
		// reports SUCCESS because 0 >= 0.
		mTargetAmount = 0;

		for(int j = 0; j < csvDataTable.Count; j++) 
		{
			int id = csvDataTable.GetInt(j, 0);

			if(id ==  this.ID)
			{
				mTargetAmount = csvDataTable.GetInt(j, 1);
				
				string typeString = csvDataTable.GetString(j, 2);
				
				if(System.Enum.IsDefined(typeof(EVehicleWeaponType), typeString)) {
					mType = (EVehicleWeaponType)System.Enum.Parse(typeof(EVehicleWeaponType), typeString,true);
				}
				else {
					Debug.LogError("Invalid Mission Weapon Type: " + typeString);
				}
				
				break;
			}
		}
	}
	
	public override void LevelStart()
	{
		base.LevelStart();
		
		this.mProcess = EMissionProcess.NORMAL;
		
		MissionManager.GetInstance().VehicleWeaponKillEnemyType = mType ;
		MissionManager.GetInstance().VehicleWeaponKillEnemyAmount = 0 ;
	}
	
	public override EMissionProcess CheckIfComplete()
	{
		if( this.mProcess == EMissionProcess.NORMAL )
		{
			if( MissionManager.GetInstance().VehicleWeaponKillEnemyAmount >= mTargetAmount )
			{
				this.mProcess = EMissionProcess.SUCCESS;
			}
		}
		
		return this.mProcess;
	}
	
	public override float GetProgressPercentage()
	{
		// The result is not capped. For example, 12 kills against a target of 10 returns 1.2.
		return (float) MissionManager.GetInstance().VehicleWeaponKillEnemyAmount/(float)mTargetAmount;
	}
}
