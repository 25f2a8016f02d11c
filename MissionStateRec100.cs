/// <summary>
/// Saves and restores a MissionState's three-level grid of mission flags and its unlocked stage and
/// sub-stage ids. SaveData writes three dimension bytes taken from the first row and first group,
/// then every flag as a bool, then the two ids. LoadData allocates a fresh TOTAL_STAGE ×
/// TOTAL_SUB_STAGE × MISSION_SIZE grid, fills it within the stored dimensions, sets the ids and
/// hands over the grid last.
/// </summary>
public class MissionStateRec100
{
    private MissionState mState;
    
    public MissionStateRec100 (MissionState state)
    {
        mState = state;
    }

    public void SaveData (BytesBuffer bb)
    {
        MissionStateGroup[][] missionStatus = mState.GetMissionStatusArray();
        bb.AddByte((byte)missionStatus.Length);
        // The dimensions come from element [0] and [0][0], so every row and group must share those
        // lengths. An empty outer or middle level writes zeros for the levels below it, keeping
        // three bytes on disk.
        if (missionStatus.Length > 0)
        {
            bb.AddByte((byte)missionStatus[0].Length);
            if (missionStatus[0].Length > 0)
            {
                bb.AddByte((byte)missionStatus[0][0].Length);
            }
            else
            {
                bb.AddByte(0);
            }
        }
        else
        {
            bb.AddByte(0);
            bb.AddByte(0);
        }
        for (int i=0; i<missionStatus.Length; i++)
        {
            for (int j=0; j<missionStatus[0].Length; j++)
            {
                for (int k=0; k<missionStatus[0][0].Length; k++)
                {
                    bb.AddBool(missionStatus[i][j][k]);
                }
            }
        }
        bb.AddByte(mState.GetUnlockedStageId());
        bb.AddByte(mState.GetUnlockedSubStageId());
    }

    public void LoadData(BytesBuffer bb)
    {
        // The grid is always allocated at the Global sizes, so stored dimensions must not exceed
        // them. Cells outside the stored dimensions keep their newly allocated values.
        MissionStateGroup[][] missionStatus = new MissionStateGroup[Global.TOTAL_STAGE][];
        for (int i=0; i<Global.TOTAL_STAGE; i++)
        {
            missionStatus[i] = new MissionStateGroup[Global.TOTAL_SUB_STAGE];
            for (int j=0; j<Global.TOTAL_SUB_STAGE; j++)
            {
                missionStatus[i][j] = new MissionStateGroup();
                missionStatus[i][j].StatusArray = new bool[Global.MISSION_SIZE];
            }
        }
        byte array1Size = bb.ReadByte();
        byte array2Size = bb.ReadByte();
        byte array3Size = bb.ReadByte();
        for (int i=0; i<array1Size; i++)
        {
            for (int j=0; j<array2Size; j++)
            {
                for (int k=0; k<array3Size; k++)
                {
                    missionStatus[i][j][k] = bb.ReadBool();
                }
            }
        }
        // The two id bytes are read after all the flags, matching the write order.
        mState.SetUnlockedStageId(bb.ReadByte());
        mState.SetUnlockedSubStageId(bb.ReadByte());
        mState.SetMissionStatusArray(missionStatus);
    }
}
