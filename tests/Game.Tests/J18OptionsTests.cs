using Xunit;

public class J18OptionsTests
{
    [Fact]
    public void LanguageAndControlSettingsSurviveSaveAndLoad()
    {
        UserState user = SaveTests.FreshUser();
        user.SetUserLanguage(EUserLanguage.FRENCH);
        user.TouchInputSensitivity = 8;
        user.SetGravity(false);
        user.SetSkipDialog(true);
        user.SetVerticalJoyStickRevert(true);
        user.SetPVPAutoAim(false);
        GameApp.GetInstance().Save();

        user.Init();
        user.bInit = false;
        GameApp.GetInstance().Load();

        Assert.Equal(EUserLanguage.FRENCH, user.GetUserLanguage());
        Assert.Equal(8, user.TouchInputSensitivity);
        Assert.False(user.GetGravity());
        Assert.True(user.GetSkipDialog());
        Assert.True(user.GetVerticalJoyStickRevert());
        Assert.False(user.GetPVPAutoAim());
    }
}
