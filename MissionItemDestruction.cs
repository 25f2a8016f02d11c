/*
 * Mission that loads only the base config, resets to NORMAL at level start, and whose completion
 * check returns the state unchanged.
 */
using UnityEngine;

public class MissionItemDestruction : Mission
{
    public MissionItemDestruction()
    {
    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);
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
}
