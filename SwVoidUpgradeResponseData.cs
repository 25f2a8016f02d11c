/// <summary>
/// Parses the reply to a void upgrade request. The result code comes first. Only on success do the
/// void id, a byte-counted array of new attribute values, and a byte-counted array of material type
/// and number pairs follow, so each list holds at most 255 entries.
/// </summary>
public class SwVoidUpgradeResponseData : SwVoidBaseResponseData
{
	public int								result;
	public int								swVoidId;
	public short[]							newAttributeArray;
	public SwVoidMaterialResponseData[]		materialArray;

	public SwVoidUpgradeResponseData()
	{}

	public override void ReadData( BytesBuffer bb)
	{
		result = bb.ReadInt();
		if (result == SwErrorCode.SUCCESS)
		{
			swVoidId = bb.ReadInt();
			
			byte length = bb.ReadByte();
			newAttributeArray = new short[length];
			for (byte i = 0; i < length; i++)
			{
				newAttributeArray[i] = bb.ReadShort();
			}
			
			byte materialLength = bb.ReadByte();
			materialArray = new SwVoidMaterialResponseData[materialLength];
			for (byte i = 0; i < materialLength; i++)
			{
				materialArray[i] = new SwVoidMaterialResponseData();
				materialArray[i].type = bb.ReadShort();
				materialArray[i].number = bb.ReadShort();
			}
		}
	}
}
