/*
result
if(result == 0)
{
	short materialCount
	short	materialType
}
*/

public class SwVoidGetRewardResponseData : SwVoidBaseResponseData
{
	public int result;
	public short[] materialTypeArray;

	public SwVoidGetRewardResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		result = bb.ReadInt();
		
		// The type list is present only on success; its count is a short and each entry is one
		// short, so on failure the array stays null.
		if(result == SwErrorCode.SUCCESS)
		{
			short materialCount = bb.ReadShort();
			materialTypeArray = new short[materialCount];
			for(short i = 0; i < materialCount; i++)
				materialTypeArray[i] = bb.ReadShort();
		}
	}
}
