/*
 * Tutorial trigger tests on a fresh user. A triggered tutorial is marked watched, stays watched
 * after a wipe and reload, and does not trigger again. With skipping on, the customise tutorial is
 * refused while FREE_WATCH still triggers.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void AShownTutorialIsMarkedWatchedAndSavedAndIsNotShownAgain()
    {
        UserState user = SaveTests.FreshUser();
        string customize = TutorialTriggerType.COSTUMIZE_TUTORIAL;
        Assert.False(TutorialManager.GetInstance().GetTutorialWatched(customize));

        Assert.True(TutorialManager.GetInstance().Trigger(customize));
        EngineLoop.Frames(1);
        // One frame after the trigger, the manager's to-do list holds two entries.
        Assert.Equal(2, TutorialManager.GetInstance().GetToDoList().Count);
        Assert.True(TutorialManager.GetInstance().GetTutorialWatched(customize));
        // Init clears the in-memory state, so the watched flag checked below must come from the
        // save.
        user.Init();
        user.bInit = false;
        GameApp.GetInstance().Load();

        Assert.True(TutorialManager.GetInstance().GetTutorialWatched(customize));
        Assert.False(TutorialManager.GetInstance().Trigger(customize));
        Assert.False(TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.SHOP_TUTORIAL));
        Assert.False(user.GetTutorialWatched(UserState.TUTORIAL_NUM));
    }

    [Fact]
    public void SkippingTutorialsRefusesEveryOneButTheFreeWatch()
    {
        UserState user = SaveTests.FreshUser();
        user.SetSkipTutorial(true);

        Assert.False(TutorialManager.GetInstance().Trigger(TutorialTriggerType.COSTUMIZE_TUTORIAL));
        Assert.True(TutorialManager.GetInstance().Trigger(TutorialTriggerType.FREE_WATCH));
    }
}
