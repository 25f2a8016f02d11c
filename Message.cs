/*
 * Frames a message as a class field, a size field and the content bytes. ToBytes writes them with
 * BinaryWriter and FromBytes reads them back in the same order with BinaryReader, both
 * little-endian. For example, class 3 with 4 content bytes becomes 2 + 2 + 4 = 8 bytes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Message base.
/// </summary>
public class Message
{
    private short _class;
    private short _size;
    private byte[] _content;

    public Message()
    {
    }

    /// <summary>
    /// The byte class widens to a short, and the size is taken from the content length, so content
    /// must not be null here.
    /// </summary>
    public Message(byte @class, byte[] content)
    {
        this._class = @class;
        _size = (short)content.Length;
        this._content = content;
    }

    public byte[] Content
    {
        get { return _content; }
        set { _content = value; }
    }

    public short Size
    {
        get { return _size; }
        set { _size = value; }
    }

    public short Class
    {
        get { return _class; }
        set { _class = value; }
    }

    public byte[] ToBytes()
    {
        byte[] buf;
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);

            //MessageClass
            bw.Write(_class);

            bw.Write(_size);

            // When the size is zero or negative, only the 4 header bytes are written.
            if (_size > 0)
            {
                //MessageContent
                bw.Write(_content);
            }
            // The bytes are taken before the writer closes, because closing it also closes the
            // stream.
            buf = ms.ToArray();
            bw.Close();
        }
        return buf;
    }

    public static Message FromBytes(byte[] Buffer)
    {
        Message message = new Message();
        using (MemoryStream ms = new MemoryStream(Buffer))
        {
            BinaryReader br = new BinaryReader(ms);

            // MessageClass
            message._class = br.ReadInt16();

            // MessageSize
            message._size = br.ReadInt16();

            // MessageContent
            if (message._size > 0)
            {
                // If the buffer holds fewer bytes than the size says, ReadBytes returns a shorter
                // array, and the size field keeps the declared value. When the size is 0, the
                // content stays null.
                message._content = br.ReadBytes((int)message._size);
            }
            br.Close();
            return message;
        }
    }
}
