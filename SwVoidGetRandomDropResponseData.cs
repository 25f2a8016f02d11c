/*
result
if(result == 0)
{
	byte drop1Count
	short	drop1id
	
	short	drop2type (drop1Count times)
	
	byte bossCount
	short	bossDrop
}
*/

public class SwVoidGetRandomDropResponseData: SwVoidBaseResponseData
{
	public int result;
	public short[] dropRoundArray;
	public short[] dropTypeArray;
	public short[] dropBossArray;

	public SwVoidGetRandomDropResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		result = bb.ReadInt();
		
		if(result == SwErrorCode.SUCCESS)
		{
			//dropRound
			byte dropRoundCount = bb.ReadByte();
			// One byte count sizes both the round and the type arrays, and every round id is read
			// before any type, not in pairs. With a count of 2 the order is round0, round1, type0,
			// type1, then the boss count.
			dropRoundArray = new short[dropRoundCount];
			for(byte i = 0; i < dropRoundCount; i++)
				dropRoundArray[i] = bb.ReadShort();
			
			//dropTypeArray
			dropTypeArray = new short[dropRoundCount];
			for(byte i = 0; i < dropRoundCount; i++)
				dropTypeArray[i] = bb.ReadShort();	
			
			//dropBossArray
			byte dropBossCount =  bb.ReadByte();
			// The boss list has its own byte count, so it holds 0 to 255 entries; on failure all
			// three arrays stay null.
			dropBossArray = new short[dropBossCount];
			for(byte i = 0; i < dropBossCount; i++)
				dropBossArray[i] = bb.ReadShort();
		}
	}
}
