/*
int result
if(result == 0)
{
	byte newSlotCount
}
*/

public class SwVoidAddSlotResponseData : SwVoidBaseResponseData
{
	public int result;
	public byte  newSlotCount;
	
	public SwVoidAddSlotResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		result = bb.ReadInt();
		
		// newSlotCount is present only on success; otherwise it keeps its default of 0.
		if(result == SwErrorCode.SUCCESS)
			newSlotCount = bb.ReadByte();
	}
}
