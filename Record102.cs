/// <summary>
/// Adds, after the 101 fields, the customize colours, the graphic quality capability with its bloom
/// and colour-correction switches, and then the aim, steady, smooth-move and joystick-inversion
/// options. Save and Load handle them in matching order.
/// </summary>
public class Record102 : Record101
{
	public static new string mVersion = "102";

	public Record102(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		new CustomizeColorRec100(us.GetCustomizeColorData()).Save(bb);
		// The capability enum is stored as one byte, so only values from 0 to 255 survive the
		// round trip.
		bb.AddByte((byte)us.mGraphicQuality.mCapbility);
		bb.AddBool(us.mGraphicQuality.mSwitchBloom);
		bb.AddBool(us.mGraphicQuality.mSwitchColorCorrection);
		bb.AddBool(us.GetPVEAutoAim());
		bb.AddBool(us.GetPVPAutoAim());
		bb.AddBool(us.GetSteadyModeOn());
		bb.AddBool(us.GetSmoothMoveOn());
		bb.AddBool(us.GetHorizontalJoyStickRevert());
		bb.AddBool(us.GetVerticalJoyStickRevert());
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		new CustomizeColorRec100(us.GetCustomizeColorData()).Load(bb);
		us.mGraphicQuality.mCapbility = (DeviceCaps.Capbility)bb.ReadByte();
		us.mGraphicQuality.mSwitchBloom = bb.ReadBool();
		us.mGraphicQuality.mSwitchColorCorrection = bb.ReadBool();
		us.SetPVEAutoAim(bb.ReadBool());
		us.SetPVPAutoAim(bb.ReadBool());
		us.SetSteadyModeOn(bb.ReadBool());
		us.SetSmoothMoveOn(bb.ReadBool());
		us.SetHorizontalJoyStickRevert(bb.ReadBool());
		us.SetVerticalJoyStickRevert(bb.ReadBool());
	}
}
