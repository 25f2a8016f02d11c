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
        int port = FreePort();
        GameServer.Start(port);
        return port;
    }

    public static void Pump(NetworkManager network, Func<bool> done)
    {
        for (int i = 0; i < 300; i++)
        {
            network.ProcessReceivedPackets();
            if (done()) return;
            Thread.Sleep(10);
        }
        Assert.Fail("the expected packet did not come");
    }

    // Logs a connected client in as ConnectToGameServer does; the lobby then holds the channel the server gave it.
    public static NetworkManager Login(NetworkManager network, int userID, string name)
    {
        Lobby.GetInstance().SetChannelID(0);
        Lobby.GetInstance().SetCurrentRoomID(-1);
        network.SendRequest(new RoleLoginRequest(name, userID, "2024-01-01 10:00:00", (byte)EUserType.USER, false));
        Pump(network, () => Lobby.GetInstance().GetChannelID() != 0);
        return network;
    }

    public static NetworkManager Online(int port, int userID, string name)
    {
        return Login(new NetworkManager("127.0.0.1", port), userID, name);
    }

    public static NetworkManager OnlineThroughGameApp(int port, int userID, string name)
    {
        GameApp.GetInstance().DestoryNetWork();
        GameApp.GetInstance().CreateNetwork("127.0.0.1", port);
        return Login(GameApp.GetInstance().GetNetworkManager(), userID, name);
    }

    public static bool Seated(int channel)
    {
        RoomData room = Lobby.GetInstance().CurrentRoom;
        return room != null && room.seats.Any(p => p != null && p.ChannelId == channel);
    }
}
