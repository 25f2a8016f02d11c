using Xunit;

public class J19TutorialTests
{
    [Fact]
    public void AWatchedTutorialStaysWatchedAcrossSaveAndLoad()
    {
        UserState user = SaveTests.FreshUser();
        Assert.False(user.GetTutorialWatched(2));

        user.SetTutorialWatched(true, 2);
        GameApp.GetInstance().Save();
        user.Init();
        user.bInit = false;
        GameApp.GetInstance().Load();

        Assert.True(user.GetTutorialWatched(2));
        Assert.False(user.GetTutorialWatched(3));
        Assert.False(user.GetTutorialWatched(UserState.TUTORIAL_NUM));
    }
}
