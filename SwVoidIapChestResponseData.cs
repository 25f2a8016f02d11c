/*
result
if(result == 0)
{
	byte length
	loop length
	{
		short type
		short number
	}
}
*/
using System.Collections.Generic;

public class SwVoidIapChestResponseData : SwVoidBaseResponseData
{
	public int result;
	public Dictionary<short, short> materialList;

	public SwVoidIapChestResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		result = bb.ReadInt();
		
		if(result == SwErrorCode.SUCCESS)
		{
			materialList = new Dictionary<short, short>();
			
			// The length is one byte, so there are at most 255 pairs, each read as type then
			// number.
			byte length = bb.ReadByte();
			for(int i = 0; i < length; i++)
			{
				short type = bb.ReadShort();
				short number = bb.ReadShort();
				// Add throws on a repeated key, so the reply must list each material type only
				// once.
				materialList.Add(type, number);
			}
		}
	}
}
