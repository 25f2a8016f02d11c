/*
 * Logs one client into a local game server through GameApp and creates a heroic boss room. It then
 * checks that the lobby makes this client master under its own channel, and that the game mode
 * takes on the room's difficulty and boss co-op play.
 */
using UnityEngine;
using Xunit;

public class CoopRoomTests
{
    [Fact]
    public void CreatingACoopRoomMakesTheCreatorItsMaster()
    {
        int port = GameServerLink.StartServer();
        // The flag is cleared first, so the assertion proves that creating the room sets it.
        Lobby.GetInstance().IsMasterPlayer = false;
        GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
        NetworkManager network = GameServerLogin.OnlineThroughGameApp(port, 1301, "Carol");
        int channel = Lobby.GetInstance().GetChannelID();

        network.SendRequest(new CreateRoomRequest((byte)Mode.Boss, 3, 0, 0, EDifficultMode.HEROIC));
        GameServerLink.Pump(network, () => Lobby.GetInstance().GetCurrentRoomID() > 0);

        Lobby lobby = Lobby.GetInstance();
        Assert.True(lobby.IsMasterPlayer);
        Assert.Equal(channel, lobby.MasterChannelID);
        Assert.Equal(EDifficultMode.HEROIC, lobby.DifficultMode);
        Assert.Equal(Mode.Boss, GameApp.GetInstance().GetGameMode().ModePlay);
        Assert.True(GameApp.GetInstance().GetGameMode().IsCoopMode());
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
