/*
 * Mission whose completion check only returns the current state, and whose progress text shows
 * kills: the local player's count in single mode, otherwise the world's total.
 */
using UnityEngine;

public class MissionInfinite : Mission
{
    public MissionInfinite()
    {

    }

    public override void LevelStart()
    {
        base.LevelStart();
        mProcess = EMissionProcess.NORMAL;
    }

    public override EMissionProcess CheckIfComplete()
    {
        return mProcess;
    }

    public override string GetProgressText()
    {
        return SummaryText + " [e4ce00](" + GetKilledCount() + ")[-]";
    }

    int GetKilledCount()
    {
        GameWorld lGameworld = GameApp.GetInstance().GetGameWorld();
        if (null != lGameworld)
        {
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                Player p = lGameworld.GetLocalPlayer();
                if (p != null)
                {
                    return p.Kills;
                }
            }
            else
            {
                return lGameworld.TotalEnemyKilled;
            }
        }
        return 0;
    }
}
