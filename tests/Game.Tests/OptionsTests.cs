/*
 * Drives the option menu's control, video and language pages by clicks and slider values, then
 * exits. It then resets the user, reloads the save and checks that each choice came back.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void LanguageControlsAndQualityChosenOnTheOptionPagesSurviveSaveAndLoad()
    {
        UserState user = SaveTests.FreshUser();
        OptionUIScript options = StorePage.Load<OptionUIScript>("UI/Menu/OptionUI/Prefab/OptionUI");
        options.SetIsInMainMenu(true);
        EngineLoop.Frames(1);
        OptionMainPageScript main = options.GetMainPageScript();

        Placeholders.Click(main.ControlBtn);
        EngineLoop.Frames(1);
        ControlPageScript control = main.ControlPage.GetComponent<ControlPageScript>();
        // The slider value of 0.8 is expected back as a stored sensitivity of 8.
        control.Sensitivity.value = 0.8f;
        Placeholders.Click(control.GravityOffBtn);
        Placeholders.Click(control.SkipDialogOnBtn);
        Placeholders.Click(control.RightRevertOnBtn);
        Placeholders.Click(control.PVPAutoAimOffBtn);
        // Back returns to the main page so the next page button can be clicked.
        Placeholders.Click(main.BackBtn);
        Placeholders.Click(main.VideoBtn);
        EngineLoop.Frames(1);
        // A quality slider at one third is expected to map to the General capability.
        main.VideoPage.GetComponent<VideoPageScript>().m_GraphicsQuality.value = 1f / 3f;
        Placeholders.Click(main.BackBtn);
        Placeholders.Click(main.LanguageBtn);
        EngineLoop.Frames(1);
        Placeholders.Click(main.LanguagePage.GetComponent<LanguagePageScript>().French);
        Placeholders.Click(options.ExitButton);
        // Init resets the user's fields and Load reads them back from the save, so the asserts
        // check what the exit stored.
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
        Assert.Equal(DeviceCaps.Capbility.General, user.mGraphicQuality.mCapbility);
    }
}
