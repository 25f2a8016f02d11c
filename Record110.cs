/// <summary>
/// Lets the user state append its trial and push data after the 104 fields and read it back from
/// the same place.
/// </summary>
public class Record110 : Record104
{
	public static new string mVersion = "110";

	public Record110(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		us.SaveTrialAndPushData(bb);
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		us.LoadTrialAndPushData(bb);
	}
}
