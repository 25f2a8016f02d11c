// Stand-in server's reader and writer of the game's packet bodies: big-endian, strings as a byte length and UTF-8, as the game's BytesBuffer writes them.
using System;
using System.Collections.Generic;
using System.Text;

public class ServerBuffer
{
    readonly List<byte> bytes = new List<byte>();
    readonly byte[] data;
    int offset;

    public ServerBuffer() { }
    public ServerBuffer(byte[] data) { this.data = data; }

    public int Remaining { get { return data.Length - offset; } }
    public byte[] ToArray() { return bytes.ToArray(); }

    public ServerBuffer Byte(int v) { bytes.Add((byte)v); return this; }
    public ServerBuffer Bool(bool v) { return Byte(v ? 1 : 0); }
    public ServerBuffer Short(int v) { return Byte(v >> 8).Byte(v); }
    public ServerBuffer Int(int v) { return Short(v >> 16).Short(v); }
    public ServerBuffer Long(long v) { return Int((int)(v >> 32)).Int((int)v); }
    public ServerBuffer Bytes(byte[] v) { bytes.AddRange(v); return this; }
    public ServerBuffer String(string v) { byte[] b = Encoding.UTF8.GetBytes(v); return Byte(b.Length).Bytes(b); }
    public ServerBuffer LongString(string v) { byte[] b = Encoding.UTF8.GetBytes(v); return Short(b.Length).Bytes(b); }

    public byte ReadByte() { return data[offset++]; }
    public bool ReadBool() { return ReadByte() != 0; }
    public short ReadShort() { return (short)((ReadByte() << 8) | ReadByte()); }
    public int ReadInt() { return (ReadShort() << 16) | (ushort)ReadShort(); }
    public long ReadLong() { return ((long)ReadInt() << 32) | (uint)ReadInt(); }
    public byte[] ReadBytes(int n) { byte[] b = new byte[n]; Array.Copy(data, offset, b, 0, n); offset += n; return b; }
    public string ReadString() { return Encoding.UTF8.GetString(ReadBytes(ReadByte())); }
}
