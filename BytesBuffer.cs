/*
 * A growable byte array for network packets. The Add methods append big-endian values at mLength,
 * and the Read methods take them back from a separate cursor, mOffset. A writer builds a buffer
 * and takes a trimmed copy with GetBytes. A reader wraps the received bytes with the byte[]
 * constructor and must call the Read methods in the exact order the fields were written, because
 * nothing in the data marks where one field ends.
 */
using UnityEngine;
using System;
using System.Text;

public class BytesBuffer
{
	/// <summary>
	/// Backing store, which can be larger than the data it holds: only the first mLength bytes are
	/// content, and mOffset is the next byte the Read methods take.
	/// </summary>
	protected byte[] mBuffer;
	protected int mLength;
	protected int mOffset;

	public BytesBuffer() : this(16)
	{
	}

	/// <summary>
	/// The capacity is at least 16, so BytesBuffer(3) still allocates 16 bytes.
	/// </summary>
	public BytesBuffer(int capacity)
	{
		mBuffer = new byte[Math.Max(capacity, 16)];
	}

	/// <summary>
	/// Wraps the given array without copying it, with mLength set to the whole array and the read
	/// cursor at 0, ready for the Read methods.
	/// </summary>
	public BytesBuffer(byte[] data)
	{
		mBuffer = data;
		mLength = data.Length;
	}

	/// <summary>
	/// Size of a string as AddString writes it: one length byte plus the UTF-8 bytes, so "abc"
	/// gives 4.
	/// </summary>
	public static byte GetStringByteLength(string text)
	{
		return (byte)(1 + Encoding.UTF8.GetByteCount(text));
	}

	public byte[] GetBytes()
	{
		byte[] bytes = new byte[mLength];
		Array.Copy(mBuffer, bytes, mLength);
		return bytes;
	}

	public void AddBytes(byte[] bytes)
	{
		// Grows to at least double the current size, or exactly enough if that is larger: with a
		// capacity of 16 and 14 bytes used, adding 4 bytes resizes to Max(32, 18) = 32.
		if (mLength + bytes.Length > mBuffer.Length)
		{
			Array.Resize(ref mBuffer, Math.Max(mBuffer.Length * 2, mLength + bytes.Length));
		}
		Array.Copy(bytes, 0, mBuffer, mLength, bytes.Length);
		mLength += bytes.Length;
	}

	public void AddByte(byte value)
	{
		AddBytes(new byte[] { value });
	}

	public void AddBool(bool value)
	{
		AddByte((byte)(value ? 1 : 0));
	}

	public void AddShort(short value)
	{
		AddBytes(new byte[] { (byte)(value >> 8), (byte)value });
	}

	public void AddInt(int value)
	{
		// Most significant byte first, so 0x01020304 is written as 01 02 03 04; ReadInt puts the
		// bytes back together in the same order.
		AddBytes(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
	}

	public void AddLong(long value)
	{
		AddInt((int)(value >> 32));
		AddInt((int)value);
	}

	public void AddFloat(float value)
	{
		// Stores the float's raw IEEE bit pattern as an int, so ReadFloat gets back exactly the
		// same value.
		AddInt(BitConverter.SingleToInt32Bits(value));
	}

	public void AddVector3(Vector3 value)
	{
		AddFloat(value.x);
		AddFloat(value.y);
		AddFloat(value.z);
	}

	public void AddString(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		// The length prefix is a single byte, and ReadString reads it back with ReadByte.
		AddByte((byte)bytes.Length);
		AddBytes(bytes);
	}

	public byte ReadByte()
	{
		return mBuffer[mOffset++];
	}

	public bool ReadBool()
	{
		return ReadByte() != 0;
	}

	public short ReadShort()
	{
		return (short)((ReadByte() << 8) | ReadByte());
	}

	public int ReadInt()
	{
		return (ReadByte() << 24) | (ReadByte() << 16) | (ReadByte() << 8) | ReadByte();
	}

	/// <summary>
	/// Reads an int without moving the cursor, by stepping mOffset back over the 4 bytes just read.
	/// </summary>
	public int ReadIntNoOffset()
	{
		int value = ReadInt();
		mOffset -= 4;
		return value;
	}

	public long ReadLong()
	{
		long high = ReadInt();
		// The cast to uint keeps a negative low half from sign-extending over the high half: a low
		// int of -1 adds 0xFFFFFFFF, not all ones.
		return (high << 32) | (uint)ReadInt();
	}

	public float ReadFloat()
	{
		return BitConverter.Int32BitsToSingle(ReadInt());
	}

	public Vector3 ReadVector3()
	{
		return new Vector3(ReadFloat(), ReadFloat(), ReadFloat());
	}

	public byte[] ReadBytes(int length)
	{
		byte[] bytes = new byte[length];
		Array.Copy(mBuffer, mOffset, bytes, 0, length);
		mOffset += length;
		return bytes;
	}

	public string ReadString()
	{
		return Encoding.UTF8.GetString(ReadBytes(ReadByte()));
	}

	/// <summary>
	/// Like ReadString, but the length comes from a two-byte short prefix.
	/// </summary>
	public string ReadStringShortLength()
	{
		return Encoding.UTF8.GetString(ReadBytes(ReadShort()));
	}

	/// <summary>
	/// Reads an int length, then that many bytes, into a new buffer that has its own read cursor.
	/// </summary>
	public BytesBuffer ReadBytesBuffer()
	{
		return new BytesBuffer(ReadBytes(ReadInt()));
	}
}
