/*
 * Logs a client into the game server and waits for the channel id the server assigns, either on a
 * new NetworkManager or on the one GameApp owns.
 */
using UnityEngine;

public static class GameServerLogin
{
    // Logs a connected client in as ConnectToGameServer does; the lobby then holds the channel the server gave it.
    public static NetworkManager Login(NetworkManager network, int userID, string name)
    {
        // Clearing the channel first makes a non-zero value prove the login answer arrived.
        Lobby.GetInstance().SetChannelID(0);
        Lobby.GetInstance().SetCurrentRoomID(-1);
        network.SendRequest(new RoleLoginRequest(name, userID, "2024-01-01 10:00:00", (byte)EUserType.USER, false));
        GameServerLink.Pump(network, () => Lobby.GetInstance().GetChannelID() != 0);
        return network;
    }

    public static NetworkManager Online(int port, int userID, string name)
    {
        return Login(new NetworkManager("127.0.0.1", port), userID, name);
    }

    public static NetworkManager OnlineThroughGameApp(int port, int userID, string name)
    {
        // Any earlier connection is dropped before GameApp creates a new one.
        GameApp.GetInstance().DestoryNetWork();
        GameApp.GetInstance().CreateNetwork("127.0.0.1", port);
        return Login(GameApp.GetInstance().GetNetworkManager(), userID, name);
    }
}
