/// <summary>
/// Adds the last sync time, as DateTime ticks in a long, and the total play time, as an int, after
/// the 112 fields, and restores them in that order.
/// </summary>
public class Record113 : Record112
{
	public static new string mVersion = "113";

	public Record113(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		bb.AddLong(us.GetSyncRecordTime().Ticks);
		bb.AddInt((int)us.GetTotalPlayTime());
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		us.SetSyncRecordTime(new System.DateTime(bb.ReadLong()));
		us.SetTotalPlayTime(bb.ReadInt());
	}
}
