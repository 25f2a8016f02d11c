/*
 * Sets up an escort mission in which configured protected items follow their paths, show on radar,
 * and decide success or failure. LoadConfig reads the escort ids for this mission from the data
 * table into mIdList, so it must run before LevelStart. LevelStart matches each id to a tagged
 * scene object, builds a ProtectedItem from that object's MissionProtectionScript, and registers
 * the item with the game world and radar. CheckIfComplete and GetProgressPercentage then read the
 * shared mProtectedItemList.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionProtectionMove : Mission
{
	public MissionProtectionMove()
	{
	}

	/// <summary>
	/// Uses the first row whose COL_0 equals the mission ID. COL_1 gives how many escort ids follow
	/// from COL_2 onward, so a row 7, 2, 3, 5 for mission 7 yields [3, 5]. Repeated ids are kept
	/// once, and with no matching row the list stays empty.
	/// </summary>
	public override void  LoadConfig(int i)
	{
		base.LoadConfig(i);

		GameDataTable protectionTable = GetDataTable();
		mIdList = new List<byte>();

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
	}

	public override void LevelStart()
	{
		base.LevelStart();

		mProcess = EMissionProcess.NORMAL;

		mProtectedItemList = new List<ProtectedItem>();

		Dictionary<byte, GameObject> protectionDict = new Dictionary<byte, GameObject>();
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag(TagName.MISSION_PROTECTED_ITEM);

		// Each tagged object is keyed by what remains of its name after the prefix is removed, so
		// prefix plus "4" maps to id 4. Unparsable names and repeated ids are logged and skipped,
		// and the first object seen keeps the id.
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

		// Items are created in config order, so the first id that resolves becomes the leader. Ids
		// with no scene object or no MissionProtectionScript are logged and produce no item.
		for(int i = 0; i < mIdList.Count; i++)
		{
			byte id = mIdList[i];

			if(protectionDict.ContainsKey(id))
			{
				MissionProtectionScript script = protectionDict[id].GetComponent<MissionProtectionScript>();
				
				if(null != script)
				{
					ProtectedItem item = new ProtectedItem();

					item.OwnerMission = this;
					item.Name = protectionDict[id].name;
					item.Speed = script.Speed;
					item.SpeedValues = script.SpeedValues;
					item.WaitTimes = script.WaitTime;
					item.CanMove = true;
					item.MaxHp = script.MaxHP;
					item.PathPoints = script.PathPoints;
					item.PrefabName = "Mission/Protected/" + script.Prefab;
					item.SpawnPosition = protectionDict[id].transform.position;
					item.spawnRotation = protectionDict[id].transform.rotation;
					item.ItemType = script.Type;
					
					item.Init();
					
					GameApp.GetInstance().GetGameWorld().AddProtectedItem(item);
					mProtectedItemList.Add(item);

					GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_PROTECTED_ITEM, "PortectedItem" + i, item.GetTransform());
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

		if(mProtectedItemList.Count > 0)
		{
			mProtectedItemList[0].IsLeader = true;
		}
	}

	/// <summary>
	/// Success is tested before failure, so if every item has arrived the mission succeeds even
	/// when one is destroyed in the same check. An empty list counts as all arrived. Once SUCCESS
	/// or FAIL is set, later calls just return it.
	/// </summary>
	public override EMissionProcess CheckIfComplete()
	{
		if(EMissionProcess.NORMAL == mProcess)
		{
			bool arrive = true;

			foreach(ProtectedItem item in mProtectedItemList)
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
			foreach(ProtectedItem item in mProtectedItemList)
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
	/// Progress is the leader's place along its path, and it needs at least one item created in
	/// LevelStart.
	/// </summary>
	public override float GetProgressPercentage()
	{
		return mProtectedItemList[0].GetCurrentIndexPercent();
	}
	
	private List<byte> mIdList;
	private List<ProtectedItem> mProtectedItemList;
}
