/*
 * Adds the swVoid data after the 111 fields: the id in use, a count limit, the material list with
 * each material's new and wish flags, and each saved swVoid. Each swVoid is serialised on its own
 * into a memory stream and stored as its key, its byte length and its bytes, so Load can hand
 * exactly those bytes to a separate reader.
 */
using System.IO;
using System.Collections.Generic;

public class Record112 : Record111
{
	public static new string mVersion = "112";

	public Record112(UserState userState) : base(userState)
	{
	}

	protected override void Save(BytesBuffer bb, UserState us)
	{
		base.Save(bb, us);
		bb.AddInt(us.SwVoidIdInUsing);
		bb.AddByte(us.swvoidCountLimit);
		bb.AddByte((byte)us.swVoidMaterialList.Count);
		foreach (KeyValuePair<short, short> material in us.swVoidMaterialList)
		{
			bb.AddShort(material.Key);
			bb.AddShort(material.Value);
			bb.AddBool(us.GetMaterialIsNew(material.Key));
			bb.AddBool(us.GetMaterialWish(material.Key));
		}
		bb.AddByte((byte)us.swVoidList.Count);
		foreach (KeyValuePair<int, SwVoidSavedata> swVoid in us.swVoidList)
		{
			MemoryStream stream = new MemoryStream();
			new SwVoidSavedataRec100(swVoid.Value).Save(new BinaryWriter(stream));
			bb.AddInt(swVoid.Key);
			bb.AddInt((int)stream.Length);
			bb.AddBytes(stream.ToArray());
		}
	}

	protected override void Load(BytesBuffer bb, UserState us)
	{
		base.Load(bb, us);
		us.SwVoidIdInUsing = bb.ReadInt();
		us.swvoidCountLimit = bb.ReadByte();
		// All three material lists are cleared before filling, so materials absent from the record
		// do not survive a load.
		us.swVoidMaterialList.Clear();
		us.swVoidMaterialIsNewList.Clear();
		us.swVoidMaterialWishList.Clear();
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			short id = bb.ReadShort();
			us.SetMaterialNumber(id, bb.ReadShort());
			us.SetMaterialIsNew(id, bb.ReadBool());
			us.SetMaterialWish(id, bb.ReadBool());
		}
		us.swVoidList.Clear();
		count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			SwVoidSavedata swVoid = new SwVoidSavedata();
			// The id comes from the key written before the length, and it is set before the body
			// is read.
			swVoid.SetId(bb.ReadInt());
			new SwVoidSavedataRec100(swVoid).Load(new BinaryReader(new MemoryStream(bb.ReadBytes(bb.ReadInt()))));
			us.AddNewSwVoid(swVoid.GetId(), swVoid);
		}
	}
}
