/*
 * Runs the full going-online path: boots the game on a fresh save folder to the main menu,
 * connects to a local game server through the main menu, and steps frames until the multiplayer
 * menu loads. It then checks the assigned channel, the live connection and that the save was
 * written.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameServerTests
{
    [Fact]
    public void GoingOnlineLogsInUploadsTheSaveAndLoadsTheMultiMenu()
    {
        int port = GameServerLink.StartServer();
        string dir = Path.Combine(Path.GetTempPath(), "j11-" + Guid.NewGuid().ToString("N"));
        EngineLoop.Settings["persistentDataPath"] = dir;
        // Clearing the GameApp singleton makes the booted game use the new save folder.
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Lobby.GetInstance().SetChannelID(0);
        UIMsgBox.instance = null;
        SceneBuilder.Boot();
        // Two hundred frames give the boot scenes time to reach the main menu.
        EngineLoop.Frames(200);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        MainMenuScript.mInstance.ConnectToGameServer("127.0.0.1", port, 1101, "2024-01-01 10:00:00", EUserType.USER, false);
        DateTime end = DateTime.Now.AddSeconds(20);
        // Connecting, logging in and loading the next scene take several frames and network round
        // trips, so this steps for up to 20 seconds.
        while (Application.loadedLevelName != "MultiMenu" && DateTime.Now < end)
        {
            EngineLoop.Frame();
            Thread.Sleep(5);
        }

        Assert.Equal("MultiMenu", Application.loadedLevelName);
        Assert.NotEqual(0, Lobby.GetInstance().GetChannelID());
        Assert.True(GameApp.GetInstance().IsConnectedToServer());
        // The save file appears in the test's folder, which is the save upload step.
        Assert.True(File.Exists(Path.Combine(dir, GameApp.SAVE_FILE_NAME)));
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
