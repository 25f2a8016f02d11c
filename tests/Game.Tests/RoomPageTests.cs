/*
 * Builds the lobby page from placeholder objects and walks its room creation pages against a local
 * game server. A versus create goes through the mode, map and win condition pages to the wait
 * page, with the player as master. A failed create reply keeps the map page open, leaves the room
 * id at -1 and shows a message box. The constructor gives each test its own server and save
 * folder, and Dispose closes the network and stops the server.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RoomPageTests : IDisposable
{
    int port;

    public RoomPageTests()
    {
        port = GameServerLink.StartServer();
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        // -1 is the room id that the failure test expects to stay in place.
        Lobby.GetInstance().SetCurrentRoomID(-1);
    }

    public void Dispose()
    {
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void CreatingAVersusRoomGoesThroughModeMapAndRuleToTheWaitPage()
    {
        GameServerLogin.OnlineThroughGameApp(port, 1251, "Tester");
        LobbyScript lobby = LobbyScene();
        VSRoomUIScript room = lobby.PVP.RoomUI;
        // The placeholder pages start with no children, so one selectable item is added to each
        // before the clicks below pick child 0.
        Item(room.ModeSelectPage, RoomPage.ModeSelectPage, (int)Mode.VS_KOTH);
        Item(room.MapSelectPage, RoomPage.MapSelectPage, 3);

        Placeholders.Click(lobby.PVP.CreateGameButton);
        Assert.False(lobby.LobbyPage.activeSelf);
        Assert.Equal(RoomPage.ModeSelectPage, room.GetCurrentPage());
        Placeholders.Click(room.ModeSelectPage.transform.GetChild(0).gameObject);
        Placeholders.Click(room.NextButton);
        Placeholders.Click(room.MapSelectPage.transform.GetChild(0).gameObject);
        Placeholders.Click(room.NextButton);
        Assert.Equal(RoomPage.WinConditionSelectPage, room.GetCurrentPage());
        Placeholders.Click(room.CreateButton);
        // Creating a room gets its answer over the network, so frames are pumped until the wait
        // page shows and the lobby holds a room.
        Wait(() => room.GetCurrentPage() == RoomPage.WaitParnterPage && Lobby.GetInstance().CurrentRoom != null);

        Assert.True(room.WaitParnterPage.activeSelf);
        Assert.True(Lobby.GetInstance().IsMasterPlayer);
        Assert.Equal(Mode.VS_KOTH, GameApp.GetInstance().GetGameMode().ModePlay);
        Assert.Equal(3, Lobby.GetInstance().CurrentRoom.mapID);
        Assert.Contains("Tester", room.RoomInfo.text);
        Assert.True(room.StartButton.activeSelf);
    }

    [Fact]
    public void AFailedCreateStaysOnTheCreatePagesAndTellsThePlayer()
    {
        LobbyScript lobby = LobbyScene();
        VSRoomUIScript room = lobby.PVE.RoomUI;
        Placeholders.Click(lobby.PVE.CreateGameButton);
        Assert.Equal(RoomPage.MapSelectPage, room.GetCurrentPage());

        // Feeds a refusal, a single false, straight into the create room response without going
        // through the server.
        BytesBuffer reply = new BytesBuffer(1);
        reply.AddBool(false);
        Response response = ResponseFactory.CreateResponse(OnlinePacketID.C_CREATE_ROOM);
        response.ReadData(reply.GetBytes());
        response.ProcessLogic();
        EngineLoop.Frames(2);

        Assert.Equal(RoomPage.MapSelectPage, room.GetCurrentPage());
        Assert.True(room.MapSelectPage.activeSelf);
        Assert.Equal(-1, Lobby.GetInstance().GetCurrentRoomID());
        Assert.True(UIMsgBox.instance.IsMessageShow());
    }

    static LobbyScript LobbyScene()
    {
        Placeholders.Scene<UIMsgBox>("MsgUI");
        LobbyScript lobby = Placeholders.Scene<LobbyScript>("LobbyScript");
        lobby.PVE.Type = VSTarget.PVE;
        // The PVE panel reuses the PVP room UI and is marked PVE, so both tests drive the same
        // VSRoomUIScript, which is also set as the static instance.
        lobby.PVE.RoomUI = lobby.PVP.RoomUI;
        VSRoomUIScript.mInstance = lobby.PVP.RoomUI;
        return lobby;
    }

    static void Item(GameObject page, RoomPage type, int id)
    {
        GameObject item = new GameObject("Item" + id);
        item.SetActive(false);
        VSRoomItemScript script = item.AddComponent<VSRoomItemScript>();
        script.PageType = type;
        script.id = id;
        script.Highlight = new GameObject("Highlight").AddComponent<UISprite>();
        item.transform.parent = page.transform;
        item.SetActive(true);
    }

    static void Wait(Func<bool> done)
    {
        // Polls for up to 20 seconds, one frame and a 5 ms sleep at a time, then asserts once more
        // so that a timeout fails the test.
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done() && DateTime.Now < end)
        {
            EngineLoop.Frames(1);
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }
}
