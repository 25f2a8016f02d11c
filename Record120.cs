/*
 * Adds the friend-remain dictionary after the 113 fields: a one-byte count, then each key and
 * value as ints.
 */
using System.Collections.Generic;

public class Record120 : Record113
{
	public static new string mVersion = "120";

	public Record120(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		Dictionary<int, int> remain = us.GetFriendRemainDictionary();
		bb.AddByte((byte)remain.Count);
		foreach (KeyValuePair<int, int> friend in remain)
		{
			bb.AddInt(friend.Key);
			bb.AddInt(friend.Value);
		}
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		Dictionary<int, int> remain = us.GetFriendRemainDictionary();
		// The state's own dictionary is cleared and refilled in place, so a key that appears twice
		// in the record keeps its last value.
		remain.Clear();
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int key = bb.ReadInt();
			remain[key] = bb.ReadInt();
		}
	}
}
