public class MissionStateRec100
{
    private MissionState mState;
    
    public MissionStateRec100 (MissionState state)
    {
        mState = state;
    }

    public void SaveData (BytesBuffer bb)
    {
        MissionStateGroup[][] array = mState.GetMissionStatusArray();
        bb.AddByte((byte)array.Length);
        if (array.Length > 0)
        {
            bb.AddByte((byte)array[0].Length);
            if (array[0].Length > 0)
            {
                bb.AddByte((byte)array[0][0].Length);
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
        for (int i=0; i<array.Length; i++)
        {
            for (int j=0; j<array[0].Length; j++)
            {
                for (int k=0; k<array[0][0].Length; k++)
                {
                    bb.AddBool(array[i][j][k]);
                }
            }
        }
        bb.AddByte(mState.GetUnlockedStageId());
        bb.AddByte(mState.GetUnlockedSubStageId());
    }

    public void LoadData(BytesBuffer bb)
    {
        MissionStateGroup[][] array = new MissionStateGroup[Global.TOTAL_STAGE][];
        for (int i=0; i<Global.TOTAL_STAGE; i++)
        {
            array[i] = new MissionStateGroup[Global.TOTAL_SUB_STAGE];
            for (int j=0; j<Global.TOTAL_SUB_STAGE; j++)
            {
                array[i][j] = new MissionStateGroup();
                array[i][j].StatusArray = new bool[Global.MISSION_SIZE];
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
                    array[i][j][k] = bb.ReadBool();
                }
            }
        }
        mState.SetUnlockedStageId(bb.ReadByte());
        mState.SetUnlockedSubStageId(bb.ReadByte());
        mState.SetMissionStatusArray(array);
    }
}
