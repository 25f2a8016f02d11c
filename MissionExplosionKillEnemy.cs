/*
 * Completes once the explosion kill counter kept on MissionManager reaches a configured target;
 * LevelStart resets that counter.
 */
using UnityEngine;

public class MissionExplosionKillEnemy : Mission
{
    int mTargetAmount;
    public MissionExplosionKillEnemy()
    {
    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);
        GameDataTable tb = GetDataTable();

        mTargetAmount = 0;

        // There is no break, so the last row matching ID sets the target; with no match it stays 0
        // and the first check succeeds.
        for (int row = 0; row < tb.Count; ++row)
        {
            int j = tb.GetInt(row, 0);
            if (j == ID)
            {
                mTargetAmount = tb.GetInt(row, 1);
            }
        }
    }

    public override void LevelStart()
    {
        base.LevelStart();
        mProcess = EMissionProcess.NORMAL;
        MissionManager.GetInstance().ExplosionKillEnemyAmount = 0;
    }

    public override EMissionProcess CheckIfComplete()
    {
        if (EMissionProcess.NORMAL == mProcess)
        {
            if (MissionManager.GetInstance().ExplosionKillEnemyAmount >= mTargetAmount)
            {
                mProcess = EMissionProcess.SUCCESS;
            }
        }
        return mProcess;
    }

    public override float GetProgressPercentage()
    {
        // Can exceed 1 once kills pass the target, e.g. 12 of 10 gives 1.2.
        return (float)MissionManager.GetInstance().ExplosionKillEnemyAmount / (float)mTargetAmount;
    }
}
