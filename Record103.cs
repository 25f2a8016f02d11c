/// <summary>
/// Adds three purchase and progress flags, the current title frame id, the
/// play-times-after-ignore-rating counter and lastAnnouncementId after the 102 fields, and reads
/// them back in the same order.
/// </summary>
public class Record103 : Record102
{
	public static new string mVersion = "103";

	public Record103(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		bb.AddBool(us.GetUnlockPackBought());
		bb.AddBool(us.GetFirstIapSuccess());
		bb.AddBool(us.GetHasGetFirstBossVoidMaterials());
		bb.AddInt(us.GetCurrentTilteFrameID());
		bb.AddInt(us.GetPlayTimesAfterIgnoreRating());
		bb.AddInt(us.lastAnnouncementId);
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		us.SetUnlockPackBought(bb.ReadBool());
		us.SetFirstIapSuccess(bb.ReadBool());
		us.SetHasGetFirstBossVoidMaterials(bb.ReadBool());
		us.SetCurrentTilteFrameID(bb.ReadInt());
		us.SetPlayTimesAfterIgnoreRating(bb.ReadInt());
		us.lastAnnouncementId = bb.ReadInt();
	}
}
