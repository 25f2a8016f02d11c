/*
 * Adds, after the 110 fields, buy-version strings for every weapon level from 1 up and for every
 * armor piece. A null version is written as an empty string; on load, an empty string leaves a
 * weapon's version unchanged and sets an armor piece's version to null.
 */
using System.Collections.Generic;

public class Record111 : Record110
{
	public static new string mVersion = "111";

	public Record111(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		foreach (Weapon weapon in us.GetWeapons().Values)
		{
			bb.AddByte((byte)weapon.GunID);
			for (int level = 1; level < Weapon.BUY_VERSION_NUM; level++)
			{
				bb.AddString(weapon.GetBuyVersion()[level] == null ? string.Empty : weapon.GetBuyVersion()[level]);
			}
		}
		foreach (List<Armor> part in us.GetArmor())
		{
			foreach (Armor armor in part)
			{
				bb.AddString(armor.GetBuyVersion() == null ? string.Empty : armor.GetBuyVersion());
			}
		}
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		// The loop count comes from the state, not the stream, so the record must hold as many
		// weapons as the state being loaded; the armor loop below likewise assumes the same armor
		// layout.
		int count = us.GetWeapons().Count;
		for (int i = 0; i < count; i++)
		{
			Weapon weapon;
			us.GetWeapons().TryGetValue(bb.ReadByte(), out weapon);
			// The strings are read even when the gun id is unknown, which keeps the stream
			// aligned.
			for (int level = 1; level < Weapon.BUY_VERSION_NUM; level++)
			{
				string version = bb.ReadString();
				if (weapon != null && version != string.Empty)
				{
					weapon.GetBuyVersion()[level] = version;
				}
			}
		}
		foreach (List<Armor> part in us.GetArmor())
		{
			foreach (Armor armor in part)
			{
				string version = bb.ReadString();
				armor.SetBuyVersion(version == string.Empty ? null : version);
			}
		}
	}
}
