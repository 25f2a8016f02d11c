/*
 * Tracks kills of one configured enemy type, optionally elite, until a target number is reached.
 * LevelStart publishes the type and elite flag to MissionManager and resets its kill counter,
 * which CheckIfComplete then reads on each poll.
 */
using UnityEngine;
using System;

public class MissionKillSpecialEnemy : Mission
{
    public EnemyType mType;
    public bool isElite;
    public int mSuccessNum;
    public int mCurrentNum;
    private float mStartTime;
    public int mIntervalNum;

    public MissionKillSpecialEnemy()
    {
    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);

        GameDataTable t = GetDataTable();
        int n = t.Count;
        for (int k = 0; k < n; k++)
        {
            int id = t.GetInt(k, 0);
            if (id == ID)
            {
                // Column 1 must hold an EnemyType member name, or Enum.Parse throws.
                mType = (EnemyType)Enum.Parse(typeof(EnemyType), t.GetString(k, 1));
                isElite = t.GetBoolean(k, 2);
                mSuccessNum = t.GetInt(k, 3);
                mIntervalNum = t.GetInt(k, 4);
                break;
            }
        }
    }

    public override void LevelStart()
    {
        base.LevelStart();

        mCurrentNum = 0;
        mProcess = EMissionProcess.NORMAL;
        mStartTime = Time.time;
        MissionManager.GetInstance().SpecialEnemyKills = 0;
        MissionManager.GetInstance().SpecialEnemyType = mType;
        MissionManager.GetInstance().IsSpecialEnemyElite = isElite;
    }

    public override EMissionProcess CheckIfComplete()
    {
        if (mProcess == EMissionProcess.NORMAL)
        {
            mCurrentNum = MissionManager.GetInstance().SpecialEnemyKills;
            if (mCurrentNum >= mSuccessNum)
            {
                mProcess = EMissionProcess.SUCCESS;
            }else if (Time.time - mStartTime > mActionCounter * TimeLimitation/mIntervalNum)
            {
                // Actions fire on elapsed time, not kills: with TimeLimitation 120 and
                // mIntervalNum 4, the first one fires after 30 seconds while mActionCounter is 1.
                TriggerAction();
            }
        }
        return mProcess;
    }

    public override float GetProgressPercentage()
    {
        // Uses the count read at the last CheckIfComplete call.
        return (float)mCurrentNum / (float)mSuccessNum;
    }
}
