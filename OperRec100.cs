/// <summary>
/// Saves and restores gameplay statistics held in an OperatingInfo: per-stage clear times, solo
/// death count, first and recent death locations, assault shot and hit counts, and recent
/// piece-gain times and counts for normal and Infinity battles. SaveData writes a version string,
/// then each block as a one-byte count (two for the stage grid) followed by its entries; LoadData
/// reads the same blocks in the same order, starting after that string.
/// </summary>
public class OperRec100
{
    OperatingInfo oper;

    public OperRec100(OperatingInfo oper)
    {
        this.oper = oper;
    }
	
	public void SaveData(BytesBuffer bb)
	{
		// LoadData does not read this string; it begins at the stage-count bytes that follow.
		bb.AddString("120");
		
        // Both grid dimensions are stored so the loader reads exactly as many ints as were
        // written; with 5 stages and 4 sub-stages that is 2 bytes plus 20 ints.
        bb.AddByte((byte)Global.TOTAL_STAGE);
        bb.AddByte((byte)Global.TOTAL_SUB_STAGE);
        for (int i = 0; i < Global.TOTAL_STAGE; i++)
        {
            for (int j = 0; j < Global.TOTAL_SUB_STAGE; j++)
                bb.AddInt(oper.clearStageTime[i, j]);
        }

        bb.AddInt(oper.soloDeathTimes);
        // Each LevelID takes three bytes: difficulty, stage and sub-stage.
        bb.AddByte((byte)oper.firstDeathLevelID.Count);
		for (int i = 0; i < oper.firstDeathLevelID.Count; i++)
        {
            bb.AddByte((byte)oper.firstDeathLevelID[i].Difficult);
            bb.AddByte(oper.firstDeathLevelID[i].StageID);
            bb.AddByte(oper.firstDeathLevelID[i].SubStageID);
        }
        bb.AddByte((byte)oper.recentlyDeathLevelID.Count);
        for (int i = 0; i < oper.recentlyDeathLevelID.Count; i++)
        {
            bb.AddByte((byte)oper.recentlyDeathLevelID[i].Difficult);
            bb.AddByte(oper.recentlyDeathLevelID[i].StageID);
            bb.AddByte(oper.recentlyDeathLevelID[i].SubStageID);
        }

        bb.AddInt(oper.assualtShootCount);
        bb.AddInt(oper.assualtHitCount);

        //各Stage
        bb.AddByte((byte)oper.recentlyNormalBattleGetPieceTime.Count);
        for (int i = 0; i < oper.recentlyNormalBattleGetPieceTime.Count; i++)
        {
			bb.AddInt(oper.recentlyNormalBattleGetPieceTime[i]);
		}
        bb.AddByte((byte)oper.recentlyNormalBattleGetPieceCount.Count);
        for (int i = 0; i < oper.recentlyNormalBattleGetPieceCount.Count; i++)
        {
			bb.AddInt(oper.recentlyNormalBattleGetPieceCount[i]);
        }

        //Infinity
        bb.AddByte((byte)oper.recentlyInfinityBattleGetPieceTime.Count);
        for (int i = 0; i < oper.recentlyInfinityBattleGetPieceTime.Count; i++)
        {
			bb.AddInt(oper.recentlyInfinityBattleGetPieceTime[i]);
		}
        bb.AddByte((byte)oper.recentlyInfinityBattleGetPieceCount.Count);
        for (int i = 0; i < oper.recentlyInfinityBattleGetPieceCount.Count; i++)
        {
			bb.AddInt(oper.recentlyInfinityBattleGetPieceCount[i]);
        }
    }

    public void LoadData(BytesBuffer bb)
    {
        // The saved dimensions drive the loop, so a grid larger than oper.clearStageTime throws
        // IndexOutOfRangeException.
        byte size1 = bb.ReadByte();
        byte size2 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            for (int j = 0; j < size2; j++)
                oper.clearStageTime[i, j] = bb.ReadInt();
        }

        oper.soloDeathTimes = bb.ReadInt();
        size1 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            LevelID levelID = new LevelID();
            levelID.Difficult = (EDifficultMode)bb.ReadByte();
            levelID.StageID = bb.ReadByte();
            levelID.SubStageID = bb.ReadByte();
            // Entries are appended with Add and the lists are not cleared first, so loading into a
            // populated OperatingInfo keeps the old entries ahead of the loaded ones.
            oper.firstDeathLevelID.Add(levelID);
        }
        size1 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            LevelID levelID = new LevelID();
            levelID.Difficult = (EDifficultMode)bb.ReadByte();
            levelID.StageID = bb.ReadByte();
            levelID.SubStageID = bb.ReadByte();
            oper.recentlyDeathLevelID.Add(levelID);
        }

        oper.assualtShootCount = bb.ReadInt();
        oper.assualtHitCount = bb.ReadInt();

        // Time and count lists are read separately, so nothing here checks that their lengths
        // agree.
        size1 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            oper.recentlyNormalBattleGetPieceTime.Add(bb.ReadInt());
        }

        size1 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            oper.recentlyNormalBattleGetPieceCount.Add(bb.ReadInt());
        }


        //Infinity
        size1 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            oper.recentlyInfinityBattleGetPieceTime.Add(bb.ReadInt());
        }

        size1 = bb.ReadByte();
        for (int i = 0; i < size1; i++)
        {
            oper.recentlyInfinityBattleGetPieceCount.Add(bb.ReadInt());
        }
	}
}
