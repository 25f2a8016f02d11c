/// <summary>
/// Serializes a customization record (avatar, weapon and item ids, an int id, two skill id lists
/// and avatar colors) between a BytesBuffer and the OnlineCustomizeData given to the constructor.
/// Each list is a one-byte count followed by its entries, and WriteData emits fields in the exact
/// order ReadData consumes them, so the two must change together.
/// </summary>
public class OnlineCustomizeRec100
{
	OnlineCustomizeData mData;
	public OnlineCustomizeRec100(OnlineCustomizeData data)
	{
		mData = data;
	}
	
	public void ReadData(BytesBuffer bb)
	{
		byte size = 0;
		// Avatar, weapon, item and color arrays are filled in place, not reallocated, so a count
		// larger than the existing array throws IndexOutOfRangeException and a smaller count
		// leaves later slots unchanged.
		size = bb.ReadByte();
		for (int i = 0; i < size; ++i) {
			mData.mAvatarIdArray[i] = bb.ReadShort();
		}

		mData.mSwVoidId = bb.ReadInt();
		
		size = bb.ReadByte();
		for (int i = 0; i < size; ++i) {
			mData.mWeaponIdArray[i] = bb.ReadShort();
		}
		
		size = bb.ReadByte();
		for (int i = 0; i < size; ++i) {
			mData.mItemIdArray[i] = bb.ReadShort();
		}
		
		size = bb.ReadByte();
		// Skill arrays are reallocated to the read count, so their length always matches the
		// stream.
		mData.mPvpSkillIdArray = new short[size];
		for (int i = 0; i < mData.mPvpSkillIdArray.Length; ++i) {
			mData.mPvpSkillIdArray[i] = bb.ReadShort();
		}
		
		size = bb.ReadByte();
		mData.mAwardSkillIdArray = new short[size];
		for (int i = 0; i < mData.mAwardSkillIdArray.Length; ++i) {
			mData.mAwardSkillIdArray[i] = bb.ReadShort();
		}
		
		size = bb.ReadByte();
		for (int i = 0; i < size; ++i) {
			mData.mAvatarColorArray[i] = new AvatarColorData();
			mData.mAvatarColorArray[i].mMode = bb.ReadByte();
			mData.mAvatarColorArray[i].mSliderValue = bb.ReadByte();
			// Channels travel as 16-bit values and are truncated to byte here, so a stored 300
			// becomes 44.
			mData.mAvatarColorArray[i].mColor.r = (byte)bb.ReadShort();
			mData.mAvatarColorArray[i].mColor.g = (byte)bb.ReadShort();
			mData.mAvatarColorArray[i].mColor.b = (byte)bb.ReadShort();
			mData.mAvatarColorArray[i].mColor.a = (byte)bb.ReadShort();
		}
	}
	
	public void WriteData(BytesBuffer bb)
	{
		// Counts are cast to byte, so an array of 256 entries writes a count of 0 while still
		// writing all 256 entries.
		bb.AddByte((byte)mData.mAvatarIdArray.Length);
		foreach (short data in mData.mAvatarIdArray) {
			bb.AddShort(data);
		}

		bb.AddInt(mData.mSwVoidId);

		bb.AddByte((byte)mData.mWeaponIdArray.Length);
		foreach (short data in mData.mWeaponIdArray) {
			bb.AddShort(data);
		}
		
		bb.AddByte((byte)mData.mItemIdArray.Length);
		foreach (short data in mData.mItemIdArray) {
			bb.AddShort(data);
		}
		
		bb.AddByte((byte)mData.mPvpSkillIdArray.Length);
		foreach (short data in mData.mPvpSkillIdArray) {
			bb.AddShort(data);
		}
		
		bb.AddByte((byte)mData.mAwardSkillIdArray.Length);
		foreach (short data in mData.mAwardSkillIdArray) {
			bb.AddShort(data);
		}
		
		bb.AddByte((byte)mData.mAvatarColorArray.Length);
		for (int i = 0; i < mData.mAvatarColorArray.Length; ++i) {
			bb.AddByte(mData.mAvatarColorArray[i].mMode);
			bb.AddByte(mData.mAvatarColorArray[i].mSliderValue);
			bb.AddShort(mData.mAvatarColorArray[i].mColor.r);
			bb.AddShort(mData.mAvatarColorArray[i].mColor.g);
			bb.AddShort(mData.mAvatarColorArray[i].mColor.b);
			bb.AddShort(mData.mAvatarColorArray[i].mColor.a);
		}
	}
	
}
