/*
 * Walks a guest through the main menu's multiplayer entry against a reset web link and a game
 * server on WebLink.ShortPort(), answering the message box with Cancel, then checks the recorded
 * server address, friend server port, guest nickname and live connection before shutting the
 * network and server down.
 */
using UnityEngine;
using Xunit;

public class AccountLoginTests
{
    [Fact]
    public void TheMultiplayDoorLogsInAsGuestStoresTheGameServersAddressAndConnectsToIt()
    {
        WebLink.Fresh();
        GameServer.Stop();
        GameServer.Start(WebLink.ShortPort());
        SceneBuilder.Boot();
        WebLink.Pump(() => Application.loadedLevelName == "MainMenu");
        EngineLoop.Frames(30);
        UserState user = GameApp.GetInstance().GetUserState();

        Placeholders.Click(MainMenuScript.mInstance.MultiplayCollision);
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.Cancel);
        WebLink.Pump(() => Application.loadedLevelName == "MultiMenu");

        Assert.Equal("127.0.0.1", user.GetServerAddress());
        Assert.Equal(WebServer.Port, user.GetFriendServerPort());
        Assert.Equal("Guest" + user.GetOnlineUserId(), user.GetOnlineNickname());
        Assert.True(GameApp.GetInstance().IsConnectedToServer());
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
