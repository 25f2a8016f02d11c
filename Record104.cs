/// <summary>
/// Adds operating info to the 103 record and switches the analysis section to the 104 format.
/// Because Record100.Save calls SaveAnalysis virtually, the new analysis format sits in the middle
/// of the record, while the operating info goes at its end.
/// </summary>
public class Record104 : Record103
{
	public static new string mVersion = "104";

	public Record104(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		new OperRec100(us.GetOperatingInfo()).SaveData(bb);
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		// Skips one string ahead of the operating data, then fills a new OperatingInfo that
		// replaces the state's own.
		bb.ReadString();
		OperatingInfo info = new OperatingInfo();
		new OperRec100(info).LoadData(bb);
		us.SetOperatingInfo(info);
	}

	protected override void SaveAnalysis(BytesBuffer bb, UserState us)
	{
		new GameAnalysisRec104(us.AnalysisManager).SaveData(bb);
	}

	protected override void LoadAnalysis(BytesBuffer bb, UserState us)
	{
		bb.ReadString();
		GameAnalysisManager analysis = new GameAnalysisManager();
		new GameAnalysisRec104(analysis).LoadData(bb);
		us.AnalysisManager = analysis;
	}
}
