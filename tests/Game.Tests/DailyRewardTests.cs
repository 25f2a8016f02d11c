/*
 * Tests daily bonus handling against a local game server. MessageBox builds a minimal UIMsgBox
 * with a message label and no buttons, wiring it while the object is inactive and then activating
 * it. One test claims the first login reward and checks that a second claim shows a message and
 * adds no cash. The other beats a boss matching today's boss quest online and waits for the server
 * to mark the quest done.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DailyRewardTests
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
        // The login days are reset to zero, so logging in must make them exactly one.
        DailyBonusManager.GetInstance().SetLoginDays(0);
        NetworkManager network = GameServerLogin.OnlineThroughGameApp(port, 701, "Erin");
        GameServerLink.Pump(network, () => DailyBonusManager.GetInstance().GetLoginDays() == 1);
        Assert.False(DailyBonusManager.GetInstance().GetHasRecievedReward());
        UserState user = GameApp.GetInstance().GetUserState();
        user.SetOnlineRegisted(true);
        UIDailyBonus page = StorePage.Load<UIDailyBonus>("Scene/DailyBonus");
        page.ChangePage(UIDailyBonus.EDailyBonusState.LOGIN);
        GameObject today = page.m_DailyLoginRewards[0].button;
        int cash = user.GetCash();

        Placeholders.Click(today);
        GameServerLink.Pump(network, () => DailyBonusManager.GetInstance().GetHasRecievedReward());
        // The first login reward is expected to add exactly 1000 cash, shown as X1000.
        Assert.Equal(cash + 1000, user.GetCash());
        Assert.Equal("X1000", page.rewardInfoPanel.GetComponentInChildren<UIDailyRewardInfo>().amountLabel.text);

        Placeholders.Click(today);
        GameServerLink.Pump(network, () => messages.IsMessageShow());
        // The refused second claim must leave the cash unchanged.
        Assert.Equal(cash + 1000, user.GetCash());
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void BeatingTodaysQuestBossOnlineCountsTheBossQuestOnTheServer()
    {
        int port = GameServerLink.StartServer();
        NetworkManager network = null;
        GameWorld world = EnemyTests.NewBattle(() =>
        {
            List<DailyQuest> before = DailyBonusManager.GetInstance().GetQuestList();
            network = GameServerLogin.OnlineThroughGameApp(port, 702, "Finn");
            // This compares list references, so any newly received quest list ends the wait.
            GameServerLink.Pump(network, () => DailyBonusManager.GetInstance().GetQuestList() != before);
        });
        GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
        DailyQuest quest = DailyBonusManager.GetInstance().GetQuestList().Find(q => q.type == (byte)DailyQuest.EDailyQuestType.BOSS);
        // The boss type is derived from the quest id: questId 1 gives EnemyType.SLASHER, and each
        // higher id gives the following enemy type.
        GameWorld.SpawnBoss((EnemyType)(quest.questId + EnemyType.SLASHER - 1), 0, Vector3.zero);

        // Finishing the main mission with that boss spawned is what reports the quest to the
        // server.
        world.OnMainMissionFinished();

        GameServerLink.Pump(network, () => DailyBonusManager.GetInstance().GetQuestList()[quest.index].hasDone == 1);
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
