/*
 * Tests the free-mithril offer flow: an AdsScript on an object named AdsObject gets reward
 * messages as "amount:source" strings, adds the mithril and writes the save. The page test clicks
 * every offer button of the ads prefab and checks from the captured log that each offer call was
 * made, with no mithril granted for merely opening offers.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FreeMithrilTests
{
    [Fact]
    public void AnOfferRewardAddsTheMithrilItGivesAndSavesIt()
    {
        UserState user = StorePage.FreshSave();
        int before = user.GetMithril();
        GameObject ads = new GameObject("AdsObject");
        ads.AddComponent<AdsScript>();

        ads.SendMessage("RewardMithril", "120:tapjoy");

        Assert.Equal(before + 120, user.GetMithril());
        Assert.True(File.Exists(GameApp.GetInstance().GetSavePath()));
    }

    [Fact]
    public void AnOfferRewardOverTheCapIsClampedTo1500()
    {
        UserState user = StorePage.FreshSave();
        int before = user.GetMithril();
        GameObject ads = new GameObject("AdsObject");
        ads.AddComponent<AdsScript>();

        // A 2000 reward is expected to add only 1500.
        ads.SendMessage("RewardMithril", "2000:nativex");

        Assert.Equal(before + 1500, user.GetMithril());
    }

    [Fact]
    public void TheAdsStartOnceTheMainMenuHasLoaded()
    {
        WebLink.Fresh();
        SceneBuilder.Boot();

        // Pump keeps stepping until the ads report their init finished, which happens once the
        // main menu has loaded.
        WebLink.Pump(() => GameApp.GetInstance().isAdInitFinished);

        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(GameApp.GetInstance().isAdInitFinished);
    }

    [Fact]
    public void TheFreeMithrilPageReadsThePointsCallsEachOfferAndCloses()
    {
        UserState user = StorePage.FreshSave();
        int before = user.GetMithril();
        new GameObject("AdsObject").AddComponent<AdsScript>();
        GameObject page = (GameObject)Object.Instantiate(Resources.Load("UI/Menu/Ads/Prefab/AdsUI"));

        string log = StorePage.Logged(() =>
        {
            EngineLoop.Frame();
            foreach (string button in new[] { "TapjoyButton", "SponsorPayButton", "NativeXButton", "FlurryButton", "AdcolonyButton", "CloseButton" })
                page.transform.Find(button).gameObject.SendMessage("OnClick");
            EngineLoop.Frame();
        });

        foreach (string call in new[] { "GetTapJoyPoints", "CallTapjoyOfferWall", "CallSponsorPayOfferWall", "CallNativeXAds", "CallFlurryAds", "CallAdcolonyRewardVideo" })
            Assert.Contains(call, log);
        // Unity's overloaded equality makes a destroyed object compare equal to null, which is how
        // the closed page shows here.
        Assert.True(page == null);
        Assert.Equal(before, user.GetMithril());
    }
}
