/*
 * Mission that reads no config, resets to NORMAL at level start, and whose completion check only
 * returns the current state.
 */
using UnityEngine;

public class MissionEmpty : Mission
{
    public MissionEmpty()
    {

    }

    public override void LoadConfig(int i)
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
}
