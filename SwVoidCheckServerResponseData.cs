/*
int result
*/

public class SwVoidCheckServerResponseData : SwVoidBaseResponseData
{
	public int result;
	
	public SwVoidCheckServerResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		// The reply holds only the result code, read as an int.
		result = bb.ReadInt();
	}
}
