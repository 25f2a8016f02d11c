/*
 * Runs a kill-count mission that either steps through a series of areas or counts all kills, and
 * can add a defender robot to guard. LoadConfig reads the area ids, per-area kill targets and
 * action count from the mission table, and the robot stats from the robot table. LevelStart then
 * finds the tagged area objects, shows only the first and spawns the robot. CheckIfComplete is
 * polled to move through the areas in list order via MoveToNextArea, trigger actions and set
 * success or failure. The progress methods report kills since the current area began against that
 * area's target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionKillEnemiesArea : Mission
{
    private bool mHasArea;
    /// <summary>
    /// Area ids in the order they must be visited; empty when the mission has no areas.
    /// </summary>
    private List<byte> mAreaId;
    /// <summary>
    /// Kill target for each area, parallel to mAreaId; without areas it holds one entry.
    /// </summary>
    private List<int> mTargetAmount;
    private bool mHasNPC;
    private Robot NPC;
    private float mIdleTime;
    private float mFireTime;
    private int mMaxHP;
    /// <summary>
    /// Index into mAreaId of the current area.
    /// </summary>
    private int mArrived;

    private Dictionary<byte, GameObject> mAreaList;
    private int TotalAmount;
    /// <summary>
    /// Kill count recorded when the current area began, so each area's target counts only new
    /// kills.
    /// </summary>
    private int mRecentKillTotalAmount;
    private int mActionNum;
    private float mDamageScale;

    public MissionKillEnemiesArea()
    {

    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);

        GameDataTable t = GetDataTable();
        mHasArea = false;
        mAreaId = new List<byte>();
        mTargetAmount = new List<int>();
        mHasNPC = false;
        mIdleTime = 0.0f;
        mFireTime = 0.0f;
        mMaxHP = 0;
        TotalAmount = 0;
        mActionNum = 0;

        int n = t.Count;
        for (int k = 0; k < n; k++)
        {
            int id = t.GetInt(k, 0);
            if (id == ID)
            {
                mHasArea = t.GetBoolean(k, 1);
                mHasNPC = t.GetBoolean(k, 2);

                if (mHasArea)
                {
                    int areaAmount = t.GetInt(k, 3);
                    // Each area uses a pair of columns starting at column 4, id then target, so
                    // two areas read columns 4 to 7; targets 5 and 8 give TotalAmount 13.
                    for (int j = 0; j < areaAmount; j++)
                    {
                        mAreaId.Add((byte)t.GetInt(k, 4 + j * 2));
                        mTargetAmount.Add(t.GetInt(k, 5 + j * 2));
                        TotalAmount += t.GetInt(k, 5 + j * 2);
                    }
                }
                else
                {
                    // Without areas, only column 5 is read, as the single target.
                    mTargetAmount.Add(t.GetInt(k, 5));
                    TotalAmount += t.GetInt(k, 5);
                }
                mActionNum = t.GetInt(k, 10);
                break;
            }
        }

        if (mHasNPC)
        {
            t = GetRobotTable();
            n = t.Count;
            // There is no break here, so if several rows match, the last row's values stay.
            for (int k = 0; k < n; k++)
            {
                int id = t.GetInt(k, 0);
                if (id == ID)
                {
                    mIdleTime = t.GetFloat(k, 1);
                    mFireTime = t.GetFloat(k, 2);
                    mMaxHP = t.GetInt(k, 3);
                    mDamageScale = t.GetFloat(k, 4);
                }
            }
        }
    }

    public override void LevelStart()
    {
        base.LevelStart();

        mAreaList = new Dictionary<byte, GameObject>();
        mArrived = 0;
        mRecentKillTotalAmount = 0;
        mProcess = EMissionProcess.NORMAL;
        if (mHasArea)
        {
            GameObject[] areaList = GameObject.FindGameObjectsWithTag(TagName.MISSION_ENEMY_AREA);
            foreach (GameObject go in areaList)
            {
                int id = 0;
                string areaString = go.name.Replace(MissionNamePrefix.ENEMY_AREA, string.Empty);
                // Area objects are named with the prefix followed by their numeric id; the id is
                // cast to byte to match mAreaId, and a repeated id makes Dictionary.Add throw.
                if (int.TryParse(areaString, out id))
                {
                    if (mAreaId.Contains((byte)id))
                    {
                        // 加入需要所需要的区域列表
                        mAreaList.Add((byte)id, go);
                    }
                    else
                    {
                        // 隐藏区域
                        MissionManager.SetMissionGameObjectState(go, false);
                    }
                }
                else
                {
                    Debug.LogError("Failed to parse id. area = " + areaString);
                }
            }

            // 显示第一个必经区域
            MissionManager.SetMissionGameObjectState(mAreaList[mAreaId[0]], true);
            // Both radar keys include the area id, which MoveToNextArea uses to remove them later.
            GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_ENEMY_AREA, ("KillEnemiesArea" + mAreaId[0]), (mAreaList[mAreaId[0]].transform));
            GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_PROTECTED_ITEM, ("KillEnemiesProtection" + mAreaId[0]), (mAreaList[mAreaId[0]].transform));

            MissionEnemiesAreaScript areaScript = mAreaList[mAreaId[0]].GetComponent<MissionEnemiesAreaScript>();

            if (mHasNPC)
            {
                NPC = GameApp.GetInstance().GetGameWorld().CreateRobot(ERobotType.DEFENDER);
                NPC.AttackIdleDuration = mIdleTime;
                NPC.AttackDuration = mFireTime;
                NPC.MaxHp = mMaxHP;
                NPC.Hp = NPC.MaxHp;
                // The robot guards the first area, within the radius set on that area's script.
                NPC.ProtectRadius = areaScript.Distance;
                NPC.MissionObject = mAreaList[mAreaId[0]];
                NPC.SetWeaponDamage(mDamageScale);
            }
            
        }
        else
        {
            GameWorld gWrd = GameApp.GetInstance().GetGameWorld();
            if (null != gWrd)
            {
                Player p = gWrd.GetLocalPlayer();
                if (null != p)
                {
                    // Without areas, the player is flagged as staying in the enemy area, and
                    // GetKilledCount counts Player.Kills instead of KillsInArea.
                    p.StayInEnemiesArea = true;
                }
                if (null != NPC)
                {
                    NPC.StayInEnemiesArea = true;
                }
            }
        }
    }


    public override EMissionProcess CheckIfComplete()
    {
        if (mTargetAmount.Count == 0)
        {
            Debug.Log(Type + " cannot read data from xls.");
            return EMissionProcess.NORMAL;
        }

        if (mProcess == EMissionProcess.NORMAL)
        {
            // With targets 5 and 8: at 5 kills mArrived becomes 1 and the baseline becomes 5, so
            // the second area completes when the count reaches 13.
            if (GetKilledCount() - mRecentKillTotalAmount >= mTargetAmount[mArrived])
            {
                ++mArrived;

                // Past the last area the index is clamped back and the mission succeeds; without
                // areas mAreaId is empty, so reaching the single target succeeds at once.
                if (mArrived >= mAreaId.Count)
                {
                    mArrived = mAreaId.Count - 1;
                    mProcess = EMissionProcess.SUCCESS;
                }
                else
                {
                    mRecentKillTotalAmount = GetKilledCount();
                    MoveToNextArea();
                }
            }
            else if (GetKilledCount() >= mActionCounter * TotalAmount/mActionNum)
            {
                // Reached only when no area finished in this call; the threshold uses integer math
                // on the whole-mission total, e.g. mActionCounter 1, TotalAmount 13 and mActionNum
                // 2 give 13 / 2 = 6 kills.
                TriggerAction();
            }
            
            // This check sits inside the same NORMAL pass, so a destroyed robot turns a success
            // set earlier in this call into FAIL.
            if (mHasNPC && null != NPC && NPC.Destroyed)
            {
                mProcess = EMissionProcess.FAIL;
            }
        }

        return mProcess;
    }

    public override float GetProgressPercentage()
    {
        // Once a boss has appeared the progress is shown as full.
        if (mIsBossAppeared)
        {
            return 1.0f;
        }
        int targetAmount = 0;
        // An empty area list means the mission has no areas, so the single target is used.
        if (mAreaList.Count ==  0)
        {
            targetAmount = mTargetAmount[0];
        }
        else
        {
            targetAmount = mTargetAmount[mArrived];
        }
        return (float)(GetKilledCount() - mRecentKillTotalAmount) / (float)targetAmount; 
    }

    public override string GetProgressText()
    {
        if (mIsBossAppeared)
        {
            return LocalizationManager.GetInstance().GetString("LOC_MISSOION_SPECIAL_BOSS");
        }
        int targetAmount = 0;
        if (mAreaList.Count == 0)
        {
             targetAmount = mTargetAmount[0];
        }
        else
        {
             targetAmount = mTargetAmount[mArrived];
        }
        // Shows kills since the current area began over that area's target, wrapped in colour
        // tags.
        return SummaryText + " [e4ce00](" + (GetKilledCount() - mRecentKillTotalAmount) + " / " + targetAmount + ")[-]";
    }

    /// <summary>
    /// Returns 0 when there is no game world or local player.
    /// </summary>
    private int GetKilledCount()
    {
        GameWorld gWrd = GameApp.GetInstance().GetGameWorld();
        if (null != gWrd)
        {
            Player p = gWrd.GetLocalPlayer();
            if (null != p)
            {
                if (mHasArea)
                {
                    return p.KillsInArea;
                }
                else
                {
                    return p.Kills;
                }
            }
        }

        return 0;
    }
    private void MoveToNextArea()
    {
        // Expects mArrived to be already advanced to at least 1; it hides the previous area and
        // removes its radar points, then shows and marks the current one.
        MissionManager.SetMissionGameObjectState(mAreaList[mAreaId[mArrived - 1]], false);
        MissionManager.SetMissionGameObjectState(mAreaList[mAreaId[mArrived]], true);

        // remove the old position and add the new one
        GameApp.GetInstance().GetGameWorld().RemoveRadarPointByKey("KillEnemiesArea" + mAreaId[mArrived - 1]);
        GameApp.GetInstance().GetGameWorld().RemoveRadarPointByKey("KillEnemiesProtection"+mAreaId[mArrived - 1]);
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_ENEMY_AREA, ("KillEnemiesArea" + mAreaId[mArrived]), (mAreaList[mAreaId[mArrived]].transform));
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_PROTECTED_ITEM, ("KillEnemiesProtection" + mAreaId[mArrived]), (mAreaList[mAreaId[mArrived]].transform));
    }
}
