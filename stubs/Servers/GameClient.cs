// Stand-in game server's connection to one client, with its player's health, rebirths, kills (in the match and in this life), kill streaks, giant betrayal damage (in the round and in the match) and the control point it stands on in a match: reads the framed packets (short id, int length, body) on its own thread and writes packets back.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

public class GameClient
{
    public readonly TcpClient Tcp;
    readonly NetworkStream stream;
    public int Channel;
    public int LoginSaveNum;
    public GamePlayer Player;
    public GameRoom Room;
    public int Hp, Kills, Combo, Rebirths, BossDamage, BossScore;
    public int Point = -1;
    public List<int> KillStreaks = new List<int>();

    public GameClient(TcpClient tcp, int channel)
    {
        Tcp = tcp;
        Tcp.NoDelay = true;
        stream = tcp.GetStream();
        Channel = channel;
        new Thread(ReadLoop) { IsBackground = true }.Start();
    }

    public void Send(short id, ServerBuffer body)
    {
        byte[] data = body.ToArray();
        byte[] packet = new ServerBuffer().Short(id).Int(data.Length).Bytes(data).ToArray();
        lock (this)
        {
            try { stream.Write(packet, 0, packet.Length); }
            catch (Exception) { }
        }
    }

    void ReadLoop()
    {
        try
        {
            byte[] header = new byte[6];
            while (Fill(header))
            {
                ServerBuffer h = new ServerBuffer(header);
                short id = h.ReadShort();
                byte[] body = new byte[h.ReadInt()];
                if (!Fill(body)) break;
                GameServer.Handle(this, id, new ServerBuffer(body));
            }
        }
        catch (Exception e) { Console.WriteLine("game server: " + e.Message); }
        GameServer.Drop(this);
    }

    bool Fill(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }
}
