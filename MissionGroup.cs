/*
 * Wraps a Mission array so callers can index missions by position and read their count.
 */
using UnityEngine;

public class MissionGroup
{
    public Mission[] MissionArray;
	
    public MissionGroup()
    {
    }
    
    public Mission this[int id]
    {
        get { return MissionArray[id]; }
        set { MissionArray[id] = value; }
    }

    public int Length
    {
        get { return MissionArray.Length; }
    }
}
