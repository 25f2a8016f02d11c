/*
 * Serializable response pair of a short type and a short number.
 */
using System;

[Serializable]
public struct SwVoidMaterialResponseData
{
	public short type;

	public short number;
}
