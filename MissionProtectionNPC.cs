/*
 * Runs an escort mission whose protected objects are robots created by the game world. LoadConfig
 * fills mIdList from the protection table and reads idle time, fire time, max HP and damage scale
 * from the robot table; all of these are used in LevelStart, so it must come first. LevelStart
 * resolves each id to a tagged scene object and creates a PROTECTED_NPC robot at that object's
 * pose. It applies path and speed settings from the object's MissionProtectionScript and the
 * combat settings from the config, then registers each robot for protection and radar.
 * CheckIfComplete and GetProgressPercentage poll the resulting list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionProtectionNPC : Mission
{
	public MissionProtectionNPC()
	{
	}

	/// <summary>
	/// Idle time, fire time and HP are zeroed first, so a mission with no robot-table row gets zero
	/// values.
	/// </summary>
	public override void  LoadConfig(int i)
	{
		base.LoadConfig(i);

		mIdleTime = 0;
		mFireTime = 0;
		mMaxHP = 0;

		
		GameDataTable protectionTable = GetDataTable();
		mIdList = new List<byte>();
		
		// Reads the first matching row: COL_1 is the count, and ids start at COL_2, so 7, 2, 3, 5
		// gives [3, 5] with duplicates dropped.
		for (int row = 0; row < protectionTable.Count; row++)
		{
			int id = protectionTable.GetInt(row, GameDataTable.ColumnIndex.COL_0); 
			if(id == ID)
			{
				int count = protectionTable.GetInt(row, GameDataTable.ColumnIndex.COL_1);
				
				for (int j = 0; j < count; j++)
				{
					byte pid = (byte)protectionTable.GetInt(row, (GameDataTable.ColumnIndex)(GameDataTable.ColumnIndex.COL_2 + j));
					
					if(!mIdList.Contains(pid))
					{
						mIdList.Add(pid);
					}
				}
				
				break;
			}
		}

		GameDataTable robotTable = GetRobotTable();

		// This loop has no break, so if several rows match the mission ID, the last one's values
		// are used.
		for (int row = 0; row < robotTable.Count; row++)
		{
			int id = robotTable.GetInt(row, GameDataTable.ColumnIndex.COL_0);
			if(id == ID)
			{
				mIdleTime = robotTable.GetFloat(row, GameDataTable.ColumnIndex.COL_1);
				mFireTime = robotTable.GetFloat(row, GameDataTable.ColumnIndex.COL_2);
				mMaxHP = robotTable.GetInt(row, GameDataTable.ColumnIndex.COL_3);

				mDamageScale = robotTable.GetFloat (row, GameDataTable.ColumnIndex.COL_4);
			}
		}
	}
	
	public override void LevelStart()
	{
		base.LevelStart();
		
		mProcess = EMissionProcess.NORMAL;
		
		mProtectedItemList = new List<Robot>();
		
		Dictionary<byte, GameObject> protectionDict = new Dictionary<byte, GameObject>();
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag(TagName.MISSION_PROTECTED_ITEM);
		
		// Each object is keyed by the number left after stripping the prefix. Unparsable names and
		// duplicate ids are logged and skipped, and the first object keeps the id.
		foreach(GameObject obj in objs)
		{
			int id = 0;
			string substr = obj.name.Replace(MissionNamePrefix.PROTECTED_TIME, string.Empty);
			
			if(int.TryParse(substr, out id))
			{
				if(!protectionDict.ContainsKey((byte)id))
				{
					protectionDict.Add((byte)id, obj);
				}
				else
				{
					Debug.LogError("Duplicated Destination ID = " + id);
				}
			}
			else
			{
				Debug.LogError("Failed to parse id. p = " + substr);
			}
		}
		
		for(int i = 0; i < mIdList.Count; i++)
		{
			byte id = mIdList[i];
			
			if(protectionDict.ContainsKey(id))
			{
				MissionProtectionScript script = protectionDict[id].GetComponent<MissionProtectionScript>();
				
				if(null != script)
				{
					// HP comes from the robot table, not the script, and Hp starts at MaxHp. The
					// script's WaitTime becomes the idle time along the path, while the table's
					// idle and fire times set the attack cycle and the damage scale goes to the
					// weapon. IsLeader is cleared here and set only on the first robot once the
					// loop ends.
					Robot robot = GameApp.GetInstance().GetGameWorld().CreateRobot(ERobotType.PROTECTED_NPC, protectionDict[id].transform.position, protectionDict[id].transform.rotation);
					((Robot)robot).OwnerMission = this;
					((Robot)robot).Name = protectionDict[id].name;
					((Robot)robot).Speed = script.Speed;
					((Robot)robot).SpeedValues = script.SpeedValues;
					((Robot)robot).CanMove = true;
					((Robot)robot).MaxHp = mMaxHP;
					((Robot)robot).Hp = ((Robot)robot).MaxHp;
					((Robot)robot).PathPoints = script.PathPoints;
					((Robot)robot).IsLeader = false;
					((Robot)robot).NPCIdleDuration = script.WaitTime;

					((Robot)robot).AttackIdleDuration = mIdleTime;
					((Robot)robot).AttackDuration = mFireTime;

					((Robot)robot).SetWeaponDamage(mDamageScale);

					GameApp.GetInstance().GetGameWorld().AddProtectedNPC(robot);
					mProtectedItemList.Add(robot);
					
					GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_PROTECTED_ITEM, "PortectedItem" + i, robot.GetTransform());
				}
				else
				{
					Debug.LogError("Failed to find MissionProtectionScript in " + protectionDict[id].name);
				}
			}
			else
			{
				Debug.LogError("Failed to find Destination GameObject ID = " + mIdList[i]);
			}
		}
		
		// The first robot created, in config order, leads, and mission progress follows it.
		if(mProtectedItemList.Count > 0)
		{
			mProtectedItemList[0].IsLeader = true;
		}
	}
	
	/// <summary>
	/// Arrival is checked before destruction, so if all robots have arrived the mission succeeds
	/// even if one is destroyed in the same check. An empty list succeeds at once. After SUCCESS or
	/// FAIL the state no longer changes.
	/// </summary>
	public override EMissionProcess CheckIfComplete()
	{
		if(EMissionProcess.NORMAL == mProcess)
		{
			bool arrive = true;
			
			foreach(Robot item in mProtectedItemList)
			{
				if(!item.Arrived)
				{
					arrive = false;
				}
			}
			
			if(arrive)
			{
				mProcess = EMissionProcess.SUCCESS;
			}
		}
		
		if(EMissionProcess.NORMAL == mProcess)
		{
			foreach(Robot item in mProtectedItemList)
			{
				if(item.Destroyed)
				{
					Debug.Log ("FAIL");
					mProcess = EMissionProcess.FAIL;
				}
			}
		}
		
		return mProcess;
	}
	
	/// <summary>
	/// Reports the leader robot's progress along its path, so at least one robot must exist.
	/// </summary>
	public override float GetProgressPercentage()
	{
		return mProtectedItemList[0].GetCurrentIndexPercent();
	}
	
	private List<byte> mIdList;
	private List<Robot> mProtectedItemList;
	
	private float mIdleTime;
	private float mFireTime;
	private int mMaxHP;
	private float mDamageScale;
}
