/*
 * Tests NetworkManager's packet reading and connection handling with a raw loopback socket as the
 * server, so each test controls how bytes arrive. Packet frames a body as an id, the body length
 * and the body; tests then split one packet across writes, join two in one write, or put an
 * unknown id first. Lobby fields that the set-master and room-list responses change show whether
 * and in what order packets were handled. Another test checks that every concrete Response
 * subclass is made by ResponseFactory for some id below 1000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameServerLinkTests
{
    static byte[] Packet(short id, BytesBuffer body)
    {
        // The length field counts only the body, so a reader can skip a body it has no response
        // for.
        byte[] data = body.GetBytes();
        BytesBuffer packet = new BytesBuffer();
        packet.AddShort(id);
        packet.AddInt(data.Length);
        packet.AddBytes(data);
        return packet.GetBytes();
    }

    static byte[] SetMaster(int channel)
    {
        BytesBuffer body = new BytesBuffer();
        body.AddInt(channel);
        return Packet(OnlinePacketID.S_SET_MASTER_PLAYER, body);
    }

    // A raw socket stands in for the server, so the test decides how the bytes arrive.
    static NetworkManager Connect(out NetworkStream server)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The manager connects in its constructor; AcceptTcpClient waits for that connection, and
        // the listener is closed since only one is needed.
        NetworkManager network = new NetworkManager("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        server = listener.AcceptTcpClient().GetStream();
        listener.Stop();
        return network;
    }

    [Fact]
    public void APacketSplitAcrossReadsIsHandledOnceWhole()
    {
        EngineLoop.Reset();
        // Starting from 0 makes any change show that the packet was handled.
        Lobby.GetInstance().MasterChannelID = 0;
        NetworkStream server;
        NetworkManager network = Connect(out server);
        byte[] packet = SetMaster(4242);

        // Four bytes do not hold the whole header and body, so the manager must wait for the rest.
        server.Write(packet, 0, 4);
        // Gives the partial bytes time to reach the client before processing.
        Thread.Sleep(100);
        network.ProcessReceivedPackets();
        Assert.Equal(0, Lobby.GetInstance().MasterChannelID);

        server.Write(packet, 4, packet.Length - 4);
        GameServerLink.Pump(network, () => Lobby.GetInstance().MasterChannelID == 4242);
        network.CloseConnection();
    }

    [Fact]
    public void TwoPacketsInOneReadAreBothHandledInOrder()
    {
        EngineLoop.Reset();
        // A fresh list object lets the test spot the room-list response by its reference being
        // replaced.
        Lobby.GetInstance().RoomList = new List<RoomData>();
        NetworkStream server;
        NetworkManager network = Connect(out server);
        BytesBuffer noRooms = new BytesBuffer();
        // A body of a single zero byte carries an empty room list.
        noRooms.AddByte(0);
        byte[] both = SetMaster(7).Concat(Packet(OnlinePacketID.C_GET_ROOM_LIST, noRooms)).ToArray();
        List<RoomData> before = Lobby.GetInstance().RoomList;

        server.Write(both, 0, both.Length);

        GameServerLink.Pump(network, () => Lobby.GetInstance().RoomList != before);
        // The master id is already set once the room list arrives, so the first packet was handled
        // first.
        Assert.Equal(7, Lobby.GetInstance().MasterChannelID);
        Assert.Empty(Lobby.GetInstance().RoomList);
        network.CloseConnection();
    }

    [Fact]
    public void APacketIdWithNoResponseIsSkippedAndTheNextOneHandled()
    {
        EngineLoop.Reset();
        NetworkStream server;
        NetworkManager network = Connect(out server);
        BytesBuffer junk = new BytesBuffer();
        junk.AddInt(1);
        junk.AddInt(2);
        // An id of 999 with an eight-byte body must be skipped by its length so the set-master
        // packet behind it still parses.
        byte[] both = Packet(999, junk).Concat(SetMaster(31)).ToArray();

        server.Write(both, 0, both.Length);

        GameServerLink.Pump(network, () => Lobby.GetInstance().MasterChannelID == 31);
        Assert.Null(ResponseFactory.CreateResponse(999));
        network.CloseConnection();
    }

    [Fact]
    public void EveryResponseClassIsReachableByItsPacketId()
    {
        HashSet<Type> reachable = new HashSet<Type>();
        for (int id = 0; id < 1000; id++)
        {
            Response response = ResponseFactory.CreateResponse((short)id);
            if (response != null) reachable.Add(response.GetType());
        }

        Type[] all = typeof(Response).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Response)) && !t.IsAbstract).ToArray();
        Assert.NotEmpty(all);
        Assert.Empty(all.Where(t => !reachable.Contains(t)).Select(t => t.Name));
    }

    [Fact]
    public void ClosingTheConnectionStopsSendingAndReceiving()
    {
        EngineLoop.Reset();
        NetworkStream server;
        NetworkManager network = Connect(out server);
        Assert.True(network.IsConnected());

        network.CloseConnection();
        // Sending after closing must not reopen the connection.
        network.SendRequest(new StartGameRequest());

        Assert.False(network.IsConnected());
        Assert.Null(network.conn);
    }

    [Fact]
    public void NoServerMeansNotConnectedAndRequestsAreDropped()
    {
        EngineLoop.Reset();
        // The socket is bound but never listens, so connecting to its port is refused.
        using (Socket bound = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
        {
            bound.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            NetworkManager network = new NetworkManager("127.0.0.1", ((IPEndPoint)bound.LocalEndPoint).Port);

            network.SendRequest(new StartGameRequest());

            Assert.False(network.IsConnected());
            Assert.Null(network.conn);
        }
    }
}
