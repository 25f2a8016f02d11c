using UnityEngine;
using Xunit;

public class J17Tests
{
    static ApplicationPauseManager Sharing()
    {
        StorePage.FreshSave();
        StorePage.MessageBox();
        return StorePage.Load<ApplicationPauseManager>("UI/Common/ApplicationPauseManager");
    }

    [Fact]
    public void ATweetOfTheScoreIsRefusedAndTheFailureMessageShows()
    {
        ApplicationPauseManager sharing = Sharing();

        sharing.StartCoroutine(sharing.postToTwitter(ApplicationPauseManager.EPostingType.PVE_SCORE));
        EngineLoop.Frames(3);

        Assert.StartsWith(LocalizationManager.GetInstance().GetString("SNS_Post2") + ": ", StorePage.Shown());
    }

    [Fact]
    public void AFacebookShareWithoutALoginIsPostedOnReturnAndRefused()
    {
        ApplicationPauseManager sharing = Sharing();
        Assert.False(FB.IsLoggedIn);
        sharing.IsPostingToFacebook = true;
        sharing.currentType = ApplicationPauseManager.EPostingType.PVE_SCORE;

        sharing.SendMessage("OnApplicationPause", false);
        EngineLoop.Frames(3);

        Assert.False(sharing.IsPostingToFacebook);
        Assert.Equal(LocalizationManager.GetInstance().GetString("SNS_Post2") + ": not logged in", StorePage.Shown());
    }
}
