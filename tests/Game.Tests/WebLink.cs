using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// Starts the web servers' stand-in once for the tests, on a port below 32768 (the login reply carries ports as shorts), and
// points the game's host names at it; each test gets a fresh engine, save, device id and message box.
public static class WebLink
{
    public static UserState Fresh()
    {
        EngineLoop.Reset();
        // The server starts on a new short port if it was never started or if its port cannot fit
        // in a short.
        if (WebServer.Port == 0 || WebServer.Port > short.MaxValue) WebServer.Start(ShortPort());
        foreach (string host in new string[] { "sw1.game-server.example:8080", "sw1.game-server.example:8088", "sw1.game-server.example:7671", "ads.example:8088", "cpa.adtilt.com" })
            EngineLoop.Settings["host." + host] = "127.0.0.1:" + WebServer.Port;
        // Each test writes its saves into its own new temp directory.
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        Placeholders.Scene<UIMsgBox>("MsgUI");
        return NewDevice();
    }

    public static UserState NewDevice()
    {
        // Clearing GameApp's private singleton forces a new instance, and a random android UUID
        // makes the device look new to the server.
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameApp.GetInstance().UUID = "android:" + Guid.NewGuid().ToString("N");
        UserState user = GameApp.GetInstance().GetUserState();
        user.Init();
        return user;
    }

    public static int ShortPort()
    {
        // Starts at a random port from 20000 to 29999 and steps up until a loopback listener can
        // bind, so the port normally stays below 32768.
        for (int port = 20000 + new System.Random().Next(10000); ; port++)
            try
            {
                TcpListener l = new TcpListener(IPAddress.Loopback, port);
                l.Start();
                l.Stop();
                return port;
            }
            catch (SocketException) { }
    }

    public static void Send(WWWRequest request, Func<bool> done)
    {
        GameApp.GetInstance().GetWWWManager().SendRequest(request);
        Pump(done);
    }

    public static void Pump(Func<bool> done)
    {
        // Runs frames with 2 ms pauses until done holds or 20 seconds pass; the final assert fails
        // the test on timeout.
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done() && DateTime.Now < end)
        {
            EngineLoop.Frame();
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    public static string Shown(string key)
    {
        return LocalizationManager.GetInstance().GetString(key);
    }
}
