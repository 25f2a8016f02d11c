/*
 * Mission that needs protected items to survive for a configured number of seconds. LoadConfig
 * reads the survival time and a list of item ids. LevelStart finds the scene objects tagged as
 * protected items and maps them by the number left after removing a name prefix. For each
 * configured id it builds a ProtectedItem and registers it with the game world and the radar.
 * CheckIfComplete succeeds once the time has passed, otherwise fires TriggerAction at eighths of
 * that time. It fails if any tracked item is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionProtection : Mission
{
	private int mSurvivalTime;

	private float mStartTime;

	private List<byte> mIdList;

	private List<ProtectedItem> mProtectedItemList;

	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		GameDataTable dataTable = base.GetDataTable();
		this.mIdList = new List<byte>();
		for (int row = 0; row < dataTable.Count; row++)
		{
			int missionId = dataTable.GetInt(row, 0);
			if (missionId == this.ID)
			{
				this.mSurvivalTime = dataTable.GetInt(row, 1);
				// The survival time is also copied into the base class's TimeLimitation.
				this.TimeLimitation = this.mSurvivalTime;
				int idCount = dataTable.GetInt(row, 2);
				// Column 2 holds the count and the ids follow from column 3. Example: a count of 2
				// reads columns 3 and 4. Duplicate ids are dropped.
				for (int j = 0; j < idCount; j++)
				{
					byte itemId = (byte)dataTable.GetInt(row, 3 + j);
					if (!this.mIdList.Contains(itemId))
					{
						this.mIdList.Add(itemId);
					}
				}
				break;
			}
		}
	}

	public override void LevelStart()
	{
		base.LevelStart();
		this.mProcess = EMissionProcess.NORMAL;
		this.mStartTime = Time.time;
		this.mProtectedItemList = new List<ProtectedItem>();
		Dictionary<byte, GameObject> itemsById = new Dictionary<byte, GameObject>();
		GameObject[] protectedObjects = GameObject.FindGameObjectsWithTag(TagName.MISSION_PROTECTED_ITEM);
		for (int i = 0; i < protectedObjects.Length; i++)
		{
			GameObject gameObject = protectedObjects[i];
			int itemId = 0;
			// The object name minus the prefix must parse as an int. Names that don't are logged
			// and skipped, and a repeated id keeps the first object found.
			string idText = gameObject.name.Replace(MissionNamePrefix.PROTECTED_TIME, string.Empty);
			if (int.TryParse(idText, out itemId))
			{
				if (!itemsById.ContainsKey((byte)itemId))
				{
					itemsById.Add((byte)itemId, gameObject);
				}
				else
				{
					UnityEngine.Debug.LogError("Duplicated Destination ID = " + itemId);
				}
			}
			else
			{
				UnityEngine.Debug.LogError("Failed to parse id. p = " + idText);
			}
		}
		// Ids with no matching scene object, or objects without the script, are logged and get no
		// ProtectedItem.
		for (int j = 0; j < this.mIdList.Count; j++)
		{
			byte key = this.mIdList[j];
			if (itemsById.ContainsKey(key))
			{
				MissionManager.SetMissionGameObjectState(itemsById[key], true);
				MissionProtectionScript protectionScript = itemsById[key].GetComponent<MissionProtectionScript>();
				if (null != protectionScript)
				{
					ProtectedItem protectedItem = new ProtectedItem();
					protectedItem.OwnerMission = this;
					protectedItem.Name = itemsById[key].name;
					// Items here are built stationary: zero speed, no speed values and an empty
					// path.
					protectedItem.Speed = 0f;
					protectedItem.SpeedValues = new List<float>();
					protectedItem.CanMove = false;
					protectedItem.MaxHp = protectionScript.MaxHP;
					protectedItem.PathPoints = new List<GameObject>();
					protectedItem.PrefabName = "Mission/Protected/" + protectionScript.Prefab;
					protectedItem.SpawnPosition = itemsById[key].transform.position;
					protectedItem.spawnRotation = itemsById[key].transform.rotation;
					protectedItem.Init();
					GameApp.GetInstance().GetGameWorld().AddProtectedItem(protectedItem);
					this.mProtectedItemList.Add(protectedItem);
					// The radar key uses the list index j, not the item id.
					GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_PROTECTED_ITEM, "PortectedItem" + j, protectedItem.GetTransform());
				}
				else
				{
					UnityEngine.Debug.LogError("Failed to find MissionProtectionScript in " + itemsById[key].name);
				}
			}
			else
			{
				UnityEngine.Debug.LogError("Failed to find Destination GameObject ID = " + this.mIdList[j]);
			}
		}
	}

	public override EMissionProcess CheckIfComplete()
	{
		if (this.mProcess == EMissionProcess.NORMAL)
		{
			// Example: 120 seconds of survival with mActionCounter 3 gives an action threshold of
			// 360 / 8 = 45 seconds. Success comes after 120 seconds.
			if (Time.time - this.mStartTime > (float)this.mSurvivalTime)
			{
				UnityEngine.Debug.Log("SUCCESS");
				this.mProcess = EMissionProcess.SUCCESS;
			}
			else if (Time.time - this.mStartTime > (float)(this.mActionCounter * this.mSurvivalTime / 8))
			{
				this.TriggerAction();
			}
		}
		// Checked after the timer, so a poll that has just succeeded skips the destroyed test.
		if (this.mProcess == EMissionProcess.NORMAL)
		{
			foreach (ProtectedItem current in this.mProtectedItemList)
			{
				// Any one destroyed item fails the whole mission.
				if (current.Destroyed)
				{
					UnityEngine.Debug.Log("FAIL");
					this.mProcess = EMissionProcess.FAIL;
				}
			}
		}
		return this.mProcess;
	}

	public override float GetProgressPercentage()
	{
		return (Time.time - this.mStartTime) / (float)this.mSurvivalTime;
	}
}
