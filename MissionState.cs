/*
 * Tracks mission completion for one difficulty mode as a grid of stage by sub-stage groups, each
 * holding MISSION_SIZE mission flags plus a version string per mission. The constructor allocates
 * the grid. Init then resets the unlock position and clears every flag. Setting a mission to
 * complete also stamps it with the current MissionStateVersion.
 */
using UnityEngine;

public class MissionState
{
	protected EDifficultMode	difficultMode;
	protected MissionStateGroup[][]	missionStatusArray;
	
	protected byte	mUnlockedStageId;
	protected byte	mUnlockedSubStageId;
	
	/// <summary>
	/// This is the version written by SetMissionStatus whenever a mission is marked complete.
	/// </summary>
	public static string MissionStateVersion = "104";
	
	public MissionState(EDifficultMode mode)
	{
		difficultMode = mode;

		missionStatusArray = new MissionStateGroup[Global.TOTAL_STAGE][];
		
		for(int t=0; t<Global.TOTAL_STAGE; t++)
		{
			missionStatusArray[t] = new MissionStateGroup[Global.TOTAL_SUB_STAGE];
			
			for(int tt=0; tt<Global.TOTAL_SUB_STAGE; tt++)
			{
				missionStatusArray[t][tt] = new MissionStateGroup();
				missionStatusArray[t][tt].StatusArray = new bool[Global.MISSION_SIZE];
				missionStatusArray[t][tt].VersionStatusArray = new string[Global.MISSION_SIZE];
			}
		}
		
	}
	
	/// <summary>
	/// Logs only stage 0, sub-stage 1.
	/// </summary>
	public void Print(){
		Debug.Log ("Print Mission!!!!!!");
		for(int i=0;i<Global.MISSION_SIZE;i++){
			Debug.Log("m/value: "+i+"/"+missionStatusArray[0][1][i]);
		}
	}
	
	public void Init()
	{
		mUnlockedStageId = 0;
		mUnlockedSubStageId = 0;
		
		if(difficultMode == EDifficultMode.NORMAL)
		{
			// In NORMAL mode the unlocked sub-stage starts at 1 instead of 0.
			mUnlockedSubStageId = 1;
		}
		
		for(int t=0; t<Global.TOTAL_STAGE; t++)
		{
			for(int tt=0; tt<Global.TOTAL_SUB_STAGE; tt++)
			{
				for(int ttt=0; ttt<Global.MISSION_SIZE; ttt++)
				{
					// Only the flags are cleared. Version strings are left as they were.
					missionStatusArray[t][tt][ttt] = false;
				}
			}
		}
		
	}
	
	public bool GetMissionStatus(int i, int j, int k)
	{
		return missionStatusArray[i][j][k];
	}
	
	public void SetMissionStatus(int i, int j, int k, bool status)
	{
		missionStatusArray[i][j][k] = status;
		// Clearing a mission leaves its previous version string in place.
		if(status)
		{
			missionStatusArray[i][j].SetVersion(k, MissionStateVersion);
		}
	}
	
	public string GetMissionVersionStatus(int i, int j, int k)
	{
		return missionStatusArray[i][j].GetVersion(k);
	}
	
	public void SetMissionVersionStatus(int i, int j, int k, string version)
	{
		missionStatusArray[i][j].SetVersion(k, version);
	}

	/// <summary>
	/// Returns the internal array itself, so a caller's changes affect this state directly.
	/// </summary>
	public MissionStateGroup[][] GetMissionStatusArray()
	{
		return missionStatusArray;
	}
	
	public void SetMissionStatusArray(MissionStateGroup[][] missions)
	{
		for(int t=0; t<missions.Length; t++)
		{
			// Bounds come from the first stage and sub-stage of missions, so every row is assumed
			// to be the same size.
			for(int tt=0; tt<missions[0].Length; tt++)
			{
				for(int ttt=0; ttt<missions[0][0].Length; ttt++)
				{
					missionStatusArray[t][tt][ttt] = missions[t][tt][ttt];
				}
			}
		}
	}
	
	public void SetUnlockedStageId(byte stage)
	{
		mUnlockedStageId = stage;
	}
	
	public byte GetUnlockedStageId()
	{
		return mUnlockedStageId;
	}
	
	public void SetUnlockedSubStageId(byte subStage)
	{
		mUnlockedSubStageId = subStage;
	}
	
	public byte GetUnlockedSubStageId()
	{
		return mUnlockedSubStageId;
	}
	
}
