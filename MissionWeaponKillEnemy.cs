/*
 * Runs a kill-count mission for weapons. The table row gives the target count in column 1 and the
 * weapon type in column 2; for SPECIAL_GUN, column 3 gives a gun id. LevelStart pushes the type,
 * the gun id and a zeroed counter to MissionManager. CheckIfComplete then latches SUCCESS once
 * that counter reaches the target, and the getters expose the type and gun id read from the row.
 */
using UnityEngine;

public class MissionWeaponKillEnemy : Mission
{
	private int mTargetAmount;
	private MissionWeaponType mType;
	
	//for special gun kills mission
	private int GunID = 0;
	
	public MissionWeaponKillEnemy()
	{
	}
	
	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		
		GameDataTable csvDataTable = this.GetDataTable();
		
		mTargetAmount = 0;

		for(int j = 0; j < csvDataTable.Count; j++) 
		{
			int id = csvDataTable.GetInt(j, 0);

			if(id ==  this.ID)
			{
				mTargetAmount = csvDataTable.GetInt(j, 1);
				
				string typeString = csvDataTable.GetString(j, 2);
				
				// The type is reset before parsing, so an unknown type string leaves NO_GUN rather
				// than the type from an earlier LoadConfig.
				mType = MissionWeaponType.NO_GUN;
				
				if(System.Enum.IsDefined(typeof(MissionWeaponType), typeString)) {
					mType = (MissionWeaponType)System.Enum.Parse(typeof(MissionWeaponType), typeString,true);
					
					//specify the special gun type
					if( mType == MissionWeaponType.SPECIAL_GUN )
					{
						// This is read only for SPECIAL_GUN. Other types keep GunID's earlier
						// value, which starts at 0.
						GunID = csvDataTable.GetInt(j, 3);
					}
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
		
		MissionManager.GetInstance().WeaponKillEnemyType = mType ;
		MissionManager.GetInstance().WeaponKillEnemyID = GunID ;
		MissionManager.GetInstance().WeaponKillEnemyAmount = 0 ;
	}
	
	public override EMissionProcess CheckIfComplete()
	{
		if( this.mProcess == EMissionProcess.NORMAL )
		{
			if( MissionManager.GetInstance().WeaponKillEnemyAmount >= mTargetAmount )
			{
				// Once SUCCESS is set, later calls skip the comparison and keep returning it until
				// LevelStart sets NORMAL again.
				this.mProcess = EMissionProcess.SUCCESS;
			}
		}
		
		return this.mProcess;
	}
	
	public override float GetProgressPercentage()
	{
		// For example, 3 kills out of 10 gives 0.3. The value is not capped, so 12 out of 10 gives
		// 1.2.
		return (float) MissionManager.GetInstance().WeaponKillEnemyAmount/(float)mTargetAmount;
	}
	
	public MissionWeaponType GetMissionWeaponType()
	{
		return this.mType;
	}
	
	public int GetSpecialGunID()
	{
		return GunID;
	}
}
