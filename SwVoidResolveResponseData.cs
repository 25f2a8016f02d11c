/*
 * Parses the reply to a void resolve request: a result code and, only on success, the resolved
 * void id plus two byte-counted lists of material pairs. On failure both collections stay null.
 */
using System.Collections.Generic;

public class SwVoidResolveResponseData : SwVoidBaseResponseData
{
	public int								result;
	public int								resolvedVoidId;
	public SwVoidMaterialResponseData[]		materialArray;
	public Dictionary<short, short>			returnMaterials;

	public SwVoidResolveResponseData()
	{
	}

	public override void ReadData( BytesBuffer bb)
	{
		result = bb.ReadInt();
		if (result == SwErrorCode.SUCCESS) {
			resolvedVoidId = bb.ReadInt();

			byte length = bb.ReadByte();
			materialArray = new SwVoidMaterialResponseData[length];
			for (byte i = 0; i < length; i++)
			{
				materialArray[i] = new SwVoidMaterialResponseData();
				materialArray[i].type = bb.ReadShort();
				materialArray[i].number = bb.ReadShort();
			}

			// Each count is one byte, so a list holds at most 255 entries. A repeated material id
			// makes Dictionary.Add throw ArgumentException.
			byte resolveMaterialCount = bb.ReadByte();
			returnMaterials = new Dictionary<short, short>();
			for (byte i = 0; i < resolveMaterialCount; i++)
			{
				short id = bb.ReadShort();
				short count = bb.ReadShort();

				returnMaterials.Add( id, count);
			}
		}
	}
}
