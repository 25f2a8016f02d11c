/// <summary>
/// SwVoidAttribute pairs a byte id with a short value. SwVoidResponseData fills itself from a
/// BytesBuffer in fixed order: an int id, a byte type and a byte level. Then come a byte count
/// followed by that many short skill IDs, and a byte count followed by that many id-value attribute
/// pairs. A count of zero gives an empty array.
/// </summary>
public class SwVoidAttribute
{
	public SwVoidAttribute (byte _id, short _value)
	{
		id = _id;
		value = _value;
	}
	
	public SwVoidAttribute ()
	{
	}
	
	public byte id { get; set; }
	public short value { get; set; } 
}


public class SwVoidResponseData
{
	public int id;
	public byte type;
	public byte level;
	
	public short[] skillIdArray;
	public SwVoidAttribute[]	attributeArray;

	
	public SwVoidResponseData()
	{}
	
	#region ReadData
	public void ReadData(BytesBuffer bb)
	{
		id = bb.ReadInt();
		type = bb.ReadByte();
		level = bb.ReadByte();
		
		int skillIdArrayLen = bb.ReadByte();
		skillIdArray = new short[skillIdArrayLen];
		for( byte i = 0 ; i < skillIdArrayLen ; i++ ){
			skillIdArray[i] = bb.ReadShort();
		}
		
		int attributeArrayLen = bb.ReadByte();
		attributeArray = new SwVoidAttribute[attributeArrayLen];
		for( byte i = 0 ; i < attributeArrayLen ; i++ ){
			attributeArray[i] = new SwVoidAttribute();
			attributeArray[i].id = bb.ReadByte();
			attributeArray[i].value = bb.ReadShort();
		}		
	}
	#endregion
}
