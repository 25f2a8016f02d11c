/*
result
if(result == 0)
{
	swVoid
	byte  		materialCount
	SwVoidMaterialResponseData	materialArray
}
*/

public class SwVoidCreateResponseData: SwVoidBaseResponseData
{
	public int result;
	public SwVoidResponseData swVoid;
	public SwVoidMaterialResponseData[] materialArray;

	public SwVoidCreateResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		result = bb.ReadInt();
		
		// Everything after result exists only on success; on failure swVoid and materialArray stay
		// null.
		if(result == SwErrorCode.SUCCESS)
		{
			swVoid = new SwVoidResponseData();
				swVoid.ReadData(bb);
			
			// The material count is one byte, so there are 0 to 255 entries; each entry is two
			// shorts, type then number, read in that order.
			byte materialCount = bb.ReadByte();
			materialArray = new SwVoidMaterialResponseData[materialCount];
			for(byte i = 0; i < materialCount; i++)
			{
				materialArray[i] = new SwVoidMaterialResponseData();
				materialArray[i].type = bb.ReadShort();
				materialArray[i].number = bb.ReadShort();
			}
				
		}
	}
}
