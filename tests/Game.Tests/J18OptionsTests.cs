using UnityEngine;
using Xunit;

public class J18OptionsTests
{
    [Fact]
    public void LanguageAndControlsChosenOnTheOptionPagesSurviveSaveAndLoad()
    {
        UserState user = SaveTests.FreshUser();
        OptionUIScript options = Placeholders.Scene<OptionUIScript>("OptionUI");
        LanguagePageScript language = Placeholders.Scene<LanguagePageScript>("LanguagePage");
        foreach (GameObject button in new GameObject[] { language.Chinese, language.English, language.French, language.Germany, language.Spanish,
            language.Hongkong, language.Korean, language.Japanese, language.Russian })
        {
            new GameObject("OffSprite").transform.parent = button.transform;
        }
        ControlPageScript control = Placeholders.Scene<ControlPageScript>("ControlPage");
        EngineLoop.Frames(1);

        Placeholders.Click(language.French);
        control.Sensitivity.value = 0.8f;
        Placeholders.Click(control.GravityOffBtn);
        Placeholders.Click(control.SkipDialogOnBtn);
        Placeholders.Click(control.RightRevertOnBtn);
        Placeholders.Click(control.PVPAutoAimOffBtn);
        Placeholders.Click(options.ExitButton);
        user.Init();
        user.bInit = false;
        GameApp.GetInstance().Load();

        Assert.Equal(EUserLanguage.FRENCH, user.GetUserLanguage());
        Assert.Equal(EUserLanguage.FRENCH, LocalizationManager.GetInstance().currentLanguage);
        Assert.Equal(8, user.TouchInputSensitivity);
        Assert.False(user.GetGravity());
        Assert.True(user.GetSkipDialog());
        Assert.True(user.GetVerticalJoyStickRevert());
        Assert.False(user.GetPVPAutoAim());
    }
}
