/// <summary>
/// One reward, read from the buffer as a type byte, an id short and a value int, in that order;
/// consumed by AddReward and the reward UI.
/// </summary>
public class SwDailyReward 
{
	
	private byte type;
	private short id;
	private int value;
			
	
	public SwDailyReward()
	{
		
	}
	
	public void ReadData(BytesBuffer buffer)
	{
		type = buffer.ReadByte();
		id = buffer.ReadShort();
		value = buffer.ReadInt();
	}
	
	public byte GetRewardType()
	{
		return type;
	}
	
	public short GetRewardId()
	{
		return id;
	}
	
	public int GetRewardValue()
	{
		return value;
	}
}
