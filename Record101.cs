/// <summary>
/// Adds the online account fields: user id, server address, two ports, email, password, nickname,
/// both registration flags and the friend type. They follow everything the base writes, and Load
/// reads them back in the same order once the base has finished.
/// </summary>
public class Record101 : Record100
{
	public static new string mVersion = "101";

	public Record101(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		bb.AddInt(us.GetOnlineUserId());
		bb.AddString(us.GetServerAddress());
		bb.AddInt(us.GetVoidServerPort());
		bb.AddInt(us.GetFriendServerPort());
		bb.AddString(us.GetOnlineEmail());
		bb.AddString(us.GetOnlinePassword());
		bb.AddString(us.GetOnlineNickname());
		bb.AddBool(us.GetOnlineRegisted());
		bb.AddBool(us.GetGuestRegisted());
		// The friend type is kept in one byte and cast back to FriendType on load.
		bb.AddByte((byte)us.GetFriendType());
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		us.SetOnlineUserId(bb.ReadInt());
		us.SetServerAddress(bb.ReadString());
		us.SetVoidServerPort(bb.ReadInt());
		us.SetFriendServerPort(bb.ReadInt());
		us.SetOnlineEmail(bb.ReadString());
		us.SetOnlinePassword(bb.ReadString());
		us.SetOnlineNickname(bb.ReadString());
		us.SetOnlineRegisted(bb.ReadBool());
		us.SetGuestRegisted(bb.ReadBool());
		us.SetFriendType((FriendType)bb.ReadByte());
	}
}
