/*
 * Checks that a weapon chosen while the second versus tab of the loadout page is selected ends up
 * in the second of the three customize records that UploadLoadoutRequest serializes, and that the
 * ordinary battle weapon list stays as it was.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoadoutPageTests
{
    [Fact]
    public void AWeaponPutInTheSecondVersusLoadoutIsWhatTheUploadCarries()
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        UserState userState = GameApp.GetInstance().GetUserState();
        userState.Init();
        OnlinePlayer online = new OnlinePlayer();
        // Three empty records give the upload a known count, which the body's first byte has to
        // repeat.
        online.SetOnlineCustomizeArray(new OnlineCustomizeData[] { new OnlineCustomizeData(), new OnlineCustomizeData(), new OnlineCustomizeData() });
        userState.SetOnlinePlayer(online);
        // Saved so the last assert can show that the versus edit left the ordinary battle
        // loadout's second slot alone.
        short singleSecondWeapon = userState.GetBattleWeaponIDs()[1];
        LoadoutPageScript page = Placeholders.Scene<LoadoutPageScript>("LoadoutPage");

        page.ShowLoadoutPage();
        Placeholders.Click(GameObject.Find("VsTab1"));
        userState.SetBattleWeaponID(1, 5);
        page.HideLoadoutPage();

        BytesBuffer body = new BytesBuffer(new UploadLoadoutRequest().GetBody().GetBytes());
        Assert.Equal(3, body.ReadByte());
        OnlineCustomizeData[] sent = new OnlineCustomizeData[3];
        for (int i = 0; i < 3; i++)
        {
            sent[i] = new OnlineCustomizeData();
            new OnlineCustomizeRec100(sent[i]).ReadData(body);
        }
        Assert.Equal(5, sent[1].mWeaponIdArray[1]);
        Assert.Equal(0, sent[0].mWeaponIdArray[1]);
        Assert.Equal(1, page.GetSelectedVSTabId());
        Assert.Equal(singleSecondWeapon, userState.GetBattleWeaponIDs()[1]);
    }
}
