using UnityEngine;
using Xunit;

public class J7DailyRewardTests
{
    static UIMsgBox MessageBox()
    {
        GameObject box = new GameObject("UIMsgBox");
        box.SetActive(false);
        UIMsgBox script = box.AddComponent<UIMsgBox>();
        script.m_Msg = new GameObject("UIMsg").AddComponent<UIMsg>();
        script.m_Msg.m_Information = script.m_Msg.gameObject.AddComponent<UILabel>();
        script.m_Msg.m_ButtonGroups = new GameObject[0];
        box.SetActive(true);
        return script;
    }

    [Fact]
    public void TheDailyLoginRewardIsAddedOnceAndASecondClaimIsRefused()
    {
        int port = GameServerLink.StartServer();
        UIMsgBox messages = MessageBox();
        DailyBonusManager.GetInstance().SetLoginDays(0);
        NetworkManager network = GameServerLogin.OnlineThroughGameApp(port, 701, "Erin");
        GameServerLink.Pump(network, () => DailyBonusManager.GetInstance().GetLoginDays() == 1);
        Assert.False(DailyBonusManager.GetInstance().GetHasRecievedReward());
        GameObject bonusPage = new GameObject("UIDailyBonus");
        bonusPage.AddComponent<UIDailyBonus>();
        bonusPage.SetActive(false);
        UIDailyLoginReward today = new GameObject("Day1").AddComponent<UIDailyLoginReward>();
        today.button = new GameObject("Button");
        UserState user = GameApp.GetInstance().GetUserState();
        int cash = user.GetCash();

        today.OnButtonClick(today.button);
        GameServerLink.Pump(network, () => DailyBonusManager.GetInstance().GetHasRecievedReward());
        Assert.Equal(cash + 1000, user.GetCash());

        today.OnButtonClick(today.button);
        GameServerLink.Pump(network, () => messages.IsMessageShow());
        Assert.Equal(cash + 1000, user.GetCash());
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
