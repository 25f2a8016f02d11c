/*
 * Uploads an edited customize record to a local game server. It then expects the server's reply to
 * replace the client's copy, and a second login to bring back the same weapon and item values.
 */
using UnityEngine;
using Xunit;

public class LoadoutTests
{
    [Fact]
    public void AnUploadedLoadoutIsConfirmedAndKeptByTheServer()
    {
        int port = GameServerLink.StartServer();
        NetworkManager network = GameServerLogin.OnlineThroughGameApp(port, 1601, "Dave");
        OnlinePlayer player = GameApp.GetInstance().GetUserState().GetOnlinePlayer();
        OnlineCustomizeData sent = player.GetOnlineCustomizeById(1);
        sent.mWeaponIdArray[2] = 9;
        sent.mItemIdArray[0] = 4;

        network.SendRequest(new UploadLoadoutRequest());
        // Pumping stops once the record at id 1 is a different object, which shows that the reply
        // has been applied.
        GameServerLink.Pump(network, () => player.GetOnlineCustomizeById(1) != sent);

        Assert.Equal(9, player.GetOnlineCustomizeById(1).mWeaponIdArray[2]);
        Assert.Equal(4, player.GetOnlineCustomizeById(1).mItemIdArray[0]);
        GameServerLogin.OnlineThroughGameApp(port, 1601, "Dave");
        OnlineCustomizeData kept = GameApp.GetInstance().GetUserState().GetOnlinePlayer().GetOnlineCustomizeById(1);
        Assert.Equal(9, kept.mWeaponIdArray[2]);
        Assert.Equal(4, kept.mItemIdArray[0]);
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
