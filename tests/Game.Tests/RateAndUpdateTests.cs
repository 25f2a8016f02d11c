/*
 * Checks the rating prompt counter and the version mismatch prompt. After a won mission with nine
 * plays counted, exiting the result page shows the review prompt. Its OK logs a ShowAPPUrl(0) call
 * and sets the counter to -1, while Cancel sets it to 0, and -1 keeps the prompt from showing. A
 * login version mismatch shows a one-button box whose OK also calls ShowAPPUrl(0).
 */
using UnityEngine;
using Xunit;

public class RateAndUpdateTests
{
    static ResultPageUI WonMissionAfterPlays(int plays)
    {
        GameWorld world = EnemyTests.NewBattle();
        StorePage.MessageBox();
        GameApp.GetInstance().GetUserState().SetPlayTimesAfterIgnoreRating(plays);
        world.SetGameState(GameState.GameOverUIWin);
        return ResultPageUI.mInstance;
    }

    [Fact]
    public void TheTenthPlayAsksForAReviewAndItsOkOpensTheStorePageAndStopsAsking()
    {
        // Nine earlier plays make this exit the tenth, which the test expects to bring up the
        // prompt.
        ResultPageUI page = WonMissionAfterPlays(9);
        UserState user = GameApp.GetInstance().GetUserState();

        page.Exit();
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_REVIEW"), StorePage.Shown());
        string log = StorePage.Logged(() => StorePage.Click("ThreeButtons/OK"));

        Assert.Contains("ShowAPPUrl(0)", log);
        Assert.Equal(-1, user.GetPlayTimesAfterIgnoreRating());
        Assert.False(UIMsgBox.instance.IsMessageShow());
    }

    [Fact]
    public void ALaterStartsTheCountAgainAndAfterNeverNoReviewIsAsked()
    {
        WonMissionAfterPlays(9).Exit();
        UserState user = GameApp.GetInstance().GetUserState();
        StorePage.Click("ThreeButtons/Cancel");
        Assert.Equal(0, user.GetPlayTimesAfterIgnoreRating());

        // Starting from -1, the count the test name ties to Never, no box is shown and the count
        // stays -1.
        WonMissionAfterPlays(-1).Exit();

        Assert.Null(StorePage.Shown());
        Assert.Equal(-1, GameApp.GetInstance().GetUserState().GetPlayTimesAfterIgnoreRating());
    }

    [Fact]
    public void AVersionMismatchAtLoginSendsThePlayerToTheStorePage()
    {
        StorePage.FreshSave();
        StorePage.MessageBox();
        LoginPageScript page = StorePage.Make<LoginPageScript>("LoginPage");

        page.Register_CheckEmailResult(SwErrorCode.LOGIN_VERSION_MISMATCH);
        string log = StorePage.Logged(() => StorePage.Click("OneButton/OK"));

        Assert.Contains("ShowAPPUrl(0)", log);
        Assert.False(UIMsgBox.instance.IsMessageShow());
    }
}
