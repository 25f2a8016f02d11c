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
			int @int = dataTable.GetInt(row, 0);
			if (@int == this.ID)
			{
				this.mSurvivalTime = dataTable.GetInt(row, 1);
				this.TimeLimitation = this.mSurvivalTime;
				int int2 = dataTable.GetInt(row, 2);
				for (int j = 0; j < int2; j++)
				{
					byte b = (byte)dataTable.GetInt(row, 3 + j);
					if (!this.mIdList.Contains(b))
					{
						this.mIdList.Add(b);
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
		Dictionary<byte, GameObject> dictionary = new Dictionary<byte, GameObject>();
		GameObject[] array = GameObject.FindGameObjectsWithTag(TagName.MISSION_PROTECTED_ITEM);
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			int num = 0;
			string text = gameObject.name.Replace(MissionNamePrefix.PROTECTED_TIME, string.Empty);
			if (int.TryParse(text, out num))
			{
				if (!dictionary.ContainsKey((byte)num))
				{
					dictionary.Add((byte)num, gameObject);
				}
				else
				{
					UnityEngine.Debug.LogError("Duplicated Destination ID = " + num);
				}
			}
			else
			{
				UnityEngine.Debug.LogError("Failed to parse id. p = " + text);
			}
		}
		for (int j = 0; j < this.mIdList.Count; j++)
		{
			byte key = this.mIdList[j];
			if (dictionary.ContainsKey(key))
			{
				MissionManager.SetMissionGameObjectState(dictionary[key], true);
				MissionProtectionScript component = dictionary[key].GetComponent<MissionProtectionScript>();
				if (null != component)
				{
					ProtectedItem protectedItem = new ProtectedItem();
					protectedItem.OwnerMission = this;
					protectedItem.Name = dictionary[key].name;
					protectedItem.Speed = 0f;
					protectedItem.SpeedValues = new List<float>();
					protectedItem.CanMove = false;
					protectedItem.MaxHp = component.MaxHP;
					protectedItem.PathPoints = new List<GameObject>();
					protectedItem.PrefabName = "Mission/Protected/" + component.Prefab;
					protectedItem.SpawnPosition = dictionary[key].transform.position;
					protectedItem.spawnRotation = dictionary[key].transform.rotation;
					protectedItem.Init();
					GameApp.GetInstance().GetGameWorld().AddProtectedItem(protectedItem);
					this.mProtectedItemList.Add(protectedItem);
					GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_PROTECTED_ITEM, "PortectedItem" + j, protectedItem.GetTransform());
				}
				else
				{
					UnityEngine.Debug.LogError("Failed to find MissionProtectionScript in " + dictionary[key].name);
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
		if (this.mProcess == EMissionProcess.NORMAL)
		{
			foreach (ProtectedItem current in this.mProtectedItemList)
			{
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
