/*
result
if(result == 0)
{	
	SwVoidResponseData[]	swVoid
	SwVoidMaterialResponseData[]	materialArray
	swVoidCountLimit
}
*/

public class SwVoidGetDataResponseData : SwVoidBaseResponseData
{	
	public int result;
	public SwVoidResponseData[] swVoidArray;
	public SwVoidMaterialResponseData[] materialArray;
	public byte swVoidCountLimit;
	

	public SwVoidGetDataResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		result = bb.ReadInt();
		
		// When the result is not success the arrays stay null and the limit stays 0.
		if(result == SwErrorCode.SUCCESS)
		{
			// Counts here are shorts, unlike the byte count in the create reply; a negative count
			// would make the array allocation throw.
			short swVoidCount = bb.ReadShort();
			swVoidArray = new SwVoidResponseData[swVoidCount];
			for(short i = 0; i < swVoidCount; i++)
			{
				SwVoidResponseData swVoidData = new SwVoidResponseData();
				
				
				swVoidData.ReadData(bb);
				
				swVoidArray[i] = swVoidData;
			}
			
			short materialCount = bb.ReadShort();
			materialArray = new SwVoidMaterialResponseData[materialCount];
			for(short i = 0; i < materialCount; i++)
			{
				materialArray[i] = new SwVoidMaterialResponseData();
				materialArray[i].type = bb.ReadShort();
				materialArray[i].number = bb.ReadShort();
			}
			// The count limit byte comes last, so both arrays must be read in full before it.
			swVoidCountLimit = bb.ReadByte();
		}
		
	}
}
