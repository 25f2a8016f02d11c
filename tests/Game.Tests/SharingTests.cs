/*
 * Tests for sharing a score. One starts from the result page of a won battle and clicks its share
 * button; the other starts the post coroutine directly. Both run three frames and then read the
 * failure text from the message box through StorePage.Shown.
 */
using UnityEngine;
using Xunit;

public class SharingTests
{
    [Fact]
    public void AFacebookShareFromTheResultPageWaitsForTheLoginAndEndsInTheFailureMessage()
    {
        GameWorld world = EnemyTests.NewBattle();
        StorePage.MessageBox();
        ApplicationPauseManager sharing = StorePage.Load<ApplicationPauseManager>("UI/Common/ApplicationPauseManager");
        // Entering GameOverUIWin brings up the result page, whose instance holds the share button.
        world.SetGameState(GameState.GameOverUIWin);
        ResultPageUI page = ResultPageUI.mInstance;
        Assert.True(page.FBButton.activeSelf);

        page.FBButton.SendMessage("OnClick");
        Assert.Equal(ApplicationPauseManager.EPostingType.PVE_SCORE, sharing.currentType);
        EngineLoop.Frames(3);

        Assert.False(sharing.IsPostingToFacebook);
        // With no login the post ends by showing the localized SNS_Post2 text followed by the
        // reason.
        Assert.Equal(LocalizationManager.GetInstance().GetString("SNS_Post2") + ": not logged in", StorePage.Shown());
    }

    [Fact]
    public void ATweetOfTheScoreIsRefusedAndTheFailureMessageShows()
    {
        StorePage.FreshSave();
        StorePage.MessageBox();
        ApplicationPauseManager sharing = StorePage.Load<ApplicationPauseManager>("UI/Common/ApplicationPauseManager");

        sharing.StartCoroutine(sharing.postToTwitter(ApplicationPauseManager.EPostingType.PVE_SCORE));
        EngineLoop.Frames(3);

        // Only the localized prefix is checked; the reason after it is left open.
        Assert.StartsWith(LocalizationManager.GetInstance().GetString("SNS_Post2") + ": ", StorePage.Shown());
    }
}
