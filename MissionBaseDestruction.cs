/*
 * Reads a mission's target base ids and bomb-site ids from one table row, then at level start
 * finds tagged scene objects whose names end in those numbers, hides every tagged object, and
 * links each matching base and bomb script back to this mission. Every base receives the full set
 * of bomb-site objects, and only the first site of the first base is shown and put on the radar.
 * The increase methods advance the counters, and success comes when the base count reaches the
 * number of bomb sites read from the table. LoadConfig must run before LevelStart, which walks the
 * id lists it fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionBaseDestruction : Mission
{		
	//map mission ID set
	List<byte> mBombIdList;
	//map mission compare  target
	List<byte> mBaseIdList;
	
	//map mission Destruction mBase id list
	List<MissionEnemyBaseScript> mBaseScriptList = new List<MissionEnemyBaseScript>();
	
	//map mission mBomb id list
	List<MissionBombScript> mBombScriptList = new List<MissionBombScript>();
		
    /// <summary>
    /// Counts bases done; it is the value compared with mTotalNumber for success and progress.
    /// </summary>
    private int mCurrentBaseId;
    private int mCurrentBombId;

    /// <summary>
    /// Holds the bomb-site count from the table, not the base count.
    /// </summary>
    private int mTotalNumber;
	
	/// <summary>
	/// Position of the first shown bomb site, replayed by the radar refresh effect.
	/// </summary>
	public Vector3 mEffectPosition;
	
    public MissionBaseDestruction()
    {

    }
	
    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);
        GameDataTable tTbl = GetDataTable();
        mBombIdList = new List<byte>();
        mBaseIdList = new List<byte>();
        // Only the first row whose column 0 equals ID is used; with no match the lists stay empty
        // and mTotalNumber keeps its earlier value.
        for (int i1 = 0; i1 < tTbl.Count; i1++)
        {
            int tId = tTbl.GetInt(i1, 0);
            //解析当前任务ID
            if (tId == ID)
            {
                // Column 1 gives the base count and base ids follow from column 2, e.g. a count of
                // 2 reads columns 2 and 3; the bomb section starts at fixed column 7, so five base
                // ids fill the gap.
                int tTargetNumber = tTbl.GetInt(i1, 1);
                for (int i2 = 0; i2 < tTargetNumber; i2++)
                {
                    byte tTargetId = (byte)tTbl.GetInt(i1, 2 + i2);
                    mBaseIdList.Add(tTargetId);
                }

                int tSetNumber = tTbl.GetInt(i1, 7);
                for (int i3 = 0; i3 < tSetNumber; i3++)
                {
                    byte tSetId = (byte)tTbl.GetInt(i1, 8 + i3);
                    mBombIdList.Add(tSetId);
                }
                // Success therefore needs as many base increments as there are bomb sites.
                mTotalNumber = tSetNumber;
                break;
            }
        }
    }	
	
    public override void LevelStart()
    {
        base.LevelStart();
        mProcess = EMissionProcess.NORMAL;
        mCurrentBaseId = 0;
        mCurrentBombId = 0;
        // Rebuilt on every start so scripts from an earlier run are not kept.
        mBaseScriptList = new List<MissionEnemyBaseScript>();   //mission base list
		mBombScriptList = new List<MissionBombScript>();        //mission mBomb script list
		
        //find mBomb base
        GameObject subGameObject;
        GameObject[] tGameobjectWithTag = GameObject.FindGameObjectsWithTag(TagName.MISSION_ENEMY_BASE);
		// Every tagged object is checked once per wanted id, so objects are hidden repeatedly and
		// an unparsable name logs once per id; script order follows the table order, and a
		// duplicate id adds the same script twice.
		foreach (int p in mBaseIdList)
		{
            foreach (GameObject item in tGameobjectWithTag)
            {
                int result = 0;
    			string tmpStr = item.name.Replace(MissionNamePrefix.ENEMY_BASE, string.Empty);
    			if (int.TryParse(tmpStr, out result))
    			{
    				if (p == result)
    				{
    	                subGameObject = item;
    	
    	                mBaseScriptList.Add(subGameObject.GetComponent<MissionEnemyBaseScript>());
    				}

                    MissionManager.SetMissionGameObjectState(item, false);
				}
				else
				{
					Debug.LogError("Failed to parse id. p = " + tmpStr);
				}
            }
		}

        //find mBase mBomb
        GameObject[] tMissionBomb = GameObject.FindGameObjectsWithTag(TagName.MISSION_BOMB);
		foreach (int p in mBombIdList)
		{
            foreach (GameObject tempGameObject in tMissionBomb)
            {
				int result = 0;
    			string tmpStr = tempGameObject.name.Replace(MissionNamePrefix.BOMB, string.Empty);
    			if (int.TryParse(tmpStr, out result))
    			{
    				if (p == result)
    				{
                        MissionBombScript tMissionMBombScript = tempGameObject.GetComponent<MissionBombScript>();
                        mBombScriptList.Add(tMissionMBombScript);
                        // All bombs share this one list instance, so they see the same bases.
                        tMissionMBombScript.BaseScript = mBaseScriptList;    //mission base mission set script list
                        tMissionMBombScript.SetMissionBaseDestruction(this);    //mission mBase to mission script
                    }

                    MissionManager.SetMissionGameObjectState(tempGameObject, false);
                }
				else
				{
					Debug.LogError("Failed to parse id. p = " + tmpStr);
				}

            }
        }

        //mission base script list
		foreach (MissionEnemyBaseScript tBase in mBaseScriptList)
		{
			//associated with current mission
			tBase.SetMissionBaseDestruction(this);
			
			// Each base gets its own list, but it holds every bomb site, not just sites tied to
			// that base.
			tBase.BombList = new List<GameObject>();
			for (int i = 0; i < mBombScriptList.Count; ++i)
			{
				tBase.BombList.Add(mBombScriptList[i].gameObject);
			}
		}
			
        //show current nuclear setup
        if (mBaseScriptList[0].BombList.Count > 0)
        {
            // Assumes at least one base matched; an empty base list throws here.
            MissionManager.SetMissionGameObjectState(mBaseScriptList[0].BombList[0], true);
            AddMissionBombPoint(mBaseScriptList[0].BombList[0]);
			
			mEffectPosition = mBaseScriptList[0].BombList[0].transform.position;
        }
		
        // Spreads TimeLimitation evenly over all targets, e.g. 120 with 2 bases and 3 sites gives
        // 24.
        mMissionRefreshInterval = (float)TimeLimitation / (mBaseIdList.Count + mBombIdList.Count);

    }

    public override EMissionProcess CheckIfComplete()
    {
        // Only a NORMAL mission can turn to SUCCESS, and only when the count equals the total
        // exactly.
        if (mProcess == EMissionProcess.NORMAL && mCurrentBaseId == mTotalNumber)
        {
            mProcess = EMissionProcess.SUCCESS;
        }
        return mProcess;
    }

    public override string GetProgressText()
    {
        // The bracketed colour code wraps the count, e.g. "(1 / 3)".
        return SummaryText + " [e4ce00](" + mCurrentBaseId + " / " + mTotalNumber + ")[-]";
    }

    public void IncreaseBombNumber()
    {
        mCurrentBombId += 1;
    }

    public void IncreaseBaseNumber()
    {
        mCurrentBaseId += 1;
    }

    public int GetBombNumber()
    {
        return mCurrentBombId;
    }

    public int GetBaseNumber()
    {
        return mCurrentBaseId;
    }

    public void AddMissionEnemyBasePoint(GameObject go)
    {
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_ENEMY_BASE, "enemyBase", go.transform);
    }

    public void AddMissionBombPoint(GameObject go)
    {
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_BOMB, "bomb", go.transform);
    }

    public override float GetProgressPercentage()
    {
        // e.g. 1 base of 3 gives about 0.333.
        return (float)mCurrentBaseId / (float)mTotalNumber;
    }
	
	public override void ReFreshMissionTarget()
	{
		base.ReFreshMissionTarget();
		//refresh radar pip
		if(null != UIRadar.mInstance && null != MissionDetailsHUD.m_Instance)
		{
			UIRadar.mInstance.RefreshTargetEffect("RefreshMissionBaseDestruction", mEffectPosition);
			MissionDetailsHUD.m_Instance.RefreshMission();
		}
	}
}
