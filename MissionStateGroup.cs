/// <summary>
/// Holds a completion flag and a version string for each mission id in two parallel arrays that are
/// filled from outside; Length reports only the flag array's size.
/// </summary>
public class MissionStateGroup
{
    public bool[] StatusArray;
    public string[] VersionStatusArray;

    public bool this[int id]
    {
        get { return StatusArray[id]; }
        set { StatusArray[id] = value; }
    }

    public string GetVersion(int id)
    {
        return VersionStatusArray[id];
    }

    public void SetVersion(int id, string version)
    {
        VersionStatusArray[id] = version;
    }

    public int Length
    {
        get { return StatusArray.Length; }
    }
}
