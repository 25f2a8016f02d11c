/*
 * Feeds a hand-built daily reward response into the lobby and checks whether the login reward page
 * opens. An unclaimed flag opens it on the login page; a claimed flag leaves both the page and its
 * button alpha off. Lobby builds the shared scene that each test starts from.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void TheLobbyOpensTheLoginRewardPageWhenTheServerSaysTodaysRewardIsUnclaimed()
    {
        LobbyScript lobby = Lobby();

        ProcessRewardInfo(0);
        // The button alpha turns on at once, but the page itself only opens after the frames
        // below.
        Assert.True(lobby.DailyBonusAlpha.enabled);
        EngineLoop.Frames(2);

        Assert.True(lobby.DailyBonus.gameObject.activeSelf);
        Assert.True(lobby.DailyBonus.pageLogin.activeSelf);
        Assert.False(lobby.DailyBonus.pageAnnouncement.activeSelf);
    }

    [Fact]
    public void AClaimedRewardLeavesThePageClosedAndTheButtonStill()
    {
        LobbyScript lobby = Lobby();

        ProcessRewardInfo(1);
        EngineLoop.Frames(2);

        Assert.False(lobby.DailyBonusAlpha.enabled);
        Assert.False(lobby.DailyBonus.gameObject.activeSelf);
    }

    static LobbyScript Lobby()
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        UserState userState = GameApp.GetInstance().GetUserState();
        userState.Init();
        userState.SetOnlineRegisted(true);
        DailyBonusManager.GetInstance().SetLoginRewardList(null);
        Placeholders.Scene<UIMsgBox>("MsgUI");
        LobbyScript lobby = Placeholders.Scene<LobbyScript>("LobbyScript", l => l.DailyBonus = StorePage.Load<UIDailyBonus>("Scene/DailyBonus"));
        EngineLoop.Frames(2);
        Assert.False(lobby.DailyBonus.gameObject.activeSelf);
        return lobby;
    }

    /// <summary>
    /// Writes a body for DailyRewardInfoResponse.ReadData. It holds a leading byte, the claimed
    /// flag, an entry count of 7 that matches the loop, and seven entries. Entry n is a 1 byte, a
    /// zero short and 1000 × n, so the first is 1000 and the last is 7000. A trailing zero byte
    /// ends the body.
    /// </summary>
    static void ProcessRewardInfo(byte received)
    {
        BytesBuffer info = new BytesBuffer(64);
        info.AddByte(3);
        info.AddByte(received);
        info.AddByte(7);
        for (int day = 1; day <= 7; day++)
        {
            info.AddByte(1);
            info.AddShort(0);
            info.AddInt(1000 * day);
        }
        info.AddByte(0);
        DailyRewardInfoResponse response = new DailyRewardInfoResponse();
        response.ReadData(info.GetBytes());
        response.ProcessLogic();
    }
}
