/*
int result
*/

public class SwVoidGetFirstBossStaticMaterialsResponseData : SwVoidBaseResponseData
{
	public int result;
	
	public SwVoidGetFirstBossStaticMaterialsResponseData() : base(){}

	override public void ReadData(BytesBuffer bb)
	{
		// Only a result code comes back; there is no payload.
		result = bb.ReadInt();
	}
}
