/*
 * Reads the 2D resource packs' binary fields: a UTF-16 string behind a 16-bit length, and a data
 * block behind a 32-bit length after skipping the given number of bytes (the type is always a
 * byte block).
 */
using System;
using System.IO;
using System.Text;

public class Res2DManager
{
	public static object LoadData(BinaryReader br, int skip, int type)
	{
		br.ReadBytes(skip);
		int length = br.ReadInt32();
		return br.ReadBytes(length);
	}

	public static string ReadUncode(BinaryReader br)
	{
		Int16 length = br.ReadInt16();
		return Encoding.Unicode.GetString(br.ReadBytes(length * 2));
	}
}
