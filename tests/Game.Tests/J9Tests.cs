using System.IO;
using UnityEngine;
using Xunit;

public class J9Tests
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

        ads.SendMessage("RewardMithril", "2000:nativex");

        Assert.Equal(before + 1500, user.GetMithril());
    }

    [Fact]
    public void TheAdsStartOnceTheMainMenuHasLoaded()
    {
        WebLink.Fresh();
        SceneBuilder.Boot();

        WebLink.Pump(() => GameApp.GetInstance().isAdInitFinished);

        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(GameApp.GetInstance().isAdInitFinished);
    }
}
