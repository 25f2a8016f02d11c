/*
 * Helpers for tests that talk to the in-process game server over loopback TCP: picking a port,
 * starting the server, pumping received packets until a condition holds, and checking whether a
 * channel has a seat in the lobby's current room.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public static class GameServerLink
{
    public static int FreePort()
    {
        // Port 0 lets the system choose a free port, read back before the listener is closed.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static int StartServer()
    {
        EngineLoop.Reset();
        GameServer.Stop();
        GameServer.Start(0);
        return GameServer.Port;
    }

    public static void Pump(NetworkManager network, Func<bool> done)
    {
        // Packets arrive on another thread, so this polls every 10 ms for up to 20 seconds before
        // failing.
        DateTime end = DateTime.Now.AddSeconds(20);
        while (DateTime.Now < end)
        {
            network.ProcessReceivedPackets();
            if (done()) return;
            Thread.Sleep(10);
        }
        Assert.Fail("the expected packet did not come");
    }

    public static bool Seated(int channel)
    {
        RoomData room = Lobby.GetInstance().CurrentRoom;
        // Empty seats are null, hence the check before reading a channel id.
        return room != null && room.seats.Any(p => p != null && p.ChannelId == channel);
    }
}
