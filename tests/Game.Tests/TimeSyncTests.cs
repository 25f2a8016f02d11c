/*
 * Checks that a time sync reaches a local game server and records its reply. The network is
 * rebuilt against the server's port, one sync loop is sent, and the link is pumped until
 * LastSynTime is set.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class TimeSyncTests
{
    [Fact]
    public void ATimeSyncTakesTheServersClock()
    {
        int port = GameServerLink.StartServer();
        Thread.Sleep(300);
        EngineLoop.Frames(5);
        GameApp.GetInstance().DestoryNetWork();
        GameApp.GetInstance().CreateNetwork("127.0.0.1", port);
        NetworkManager network = GameApp.GetInstance().GetNetworkManager();
        TimeManager time = TimeManager.GetInstance();
        time.Init();
        time.setMaxLoopTimes(1);
        // Zeroing LastSynTime lets the pump condition tell when a reply has arrived.
        time.LastSynTime = 0f;

        time.Loop();
        GameServerLink.Pump(network, () => time.LastSynTime > 0f);

        Assert.Equal(Time.time, time.LastSynTime);
        Assert.True(time.NetworkTime >= 300);
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
