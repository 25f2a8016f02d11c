using UnityEngine;
using Xunit;

public class J16LoadoutTests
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

    [Fact]
    public void AVersusRebirthTakesTheChosenLoadoutAndRespawnsAtTheSeatsPoint()
    {
        OnlinePlayer online = new OnlinePlayer();
        online.SetOnlineCustomizeArray(new OnlineCustomizeData[] { new OnlineCustomizeData(), new OnlineCustomizeData(), new OnlineCustomizeData() });
        online.GetOnlineCustomizeById(2).mWeaponIdArray[0] = 3;
        LocalPlayer player = J2EnemyTests.NewBattle(() => GameApp.GetInstance().GetUserState().SetOnlinePlayer(online)).GetLocalPlayer();
        for (int i = 0; i < 2; i++) new GameObject("Point" + i) { tag = TagName.RESPAWN }.transform.position = new Vector3(i * 10, 0, 0);
        player.seatID = 1;

        player.SendOnlineRebirthRequest(2);

        Assert.Equal(3, player.GetWeapon().GunID);
        Assert.Equal(new Vector3(10, 0, 0), player.GetPosition());
    }
}
