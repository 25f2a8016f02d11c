/// <summary>
/// Wire form of a daily quest. ReadData takes five bytes, two ints, three bytes and a short, in
/// that order, and the order must match the sender's layout.
/// </summary>
public class DailyQuestData 
{
	public byte index;
	public byte type;
	public byte questId;
	public byte valueId;
	public byte weaponId;
	public int value;
	public int valueGot;
	public byte hasDone;
	public byte hasRewardReceived;
	public byte isHeroic;
	public short rewardPoint;
	
	public DailyQuestData()
	{
		
	}
	
	public void ReadData(BytesBuffer buffer)
	{
		index = buffer.ReadByte();
		type = buffer.ReadByte();
		questId = buffer.ReadByte();
		valueId = buffer.ReadByte();
		weaponId = buffer.ReadByte();
		value = buffer.ReadInt();
		valueGot = buffer.ReadInt();
		hasDone = buffer.ReadByte();
		hasRewardReceived = buffer.ReadByte();
		isHeroic = buffer.ReadByte();
		rewardPoint = buffer.ReadShort();
	}
}
