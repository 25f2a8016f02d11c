/*
 * Start-up tests that boot the game through SceneBuilder into the main menu against a chosen save
 * folder. NewRun resets the engine, points persistentDataPath at the folder and clears GameApp's
 * private static instance by reflection, so the next GetInstance builds a new app; it returns the
 * save file path. Calling NewRun twice on one folder models two launches that share one save.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests
{
    static string NewRun(string saveDir)
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = saveDir;
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return Path.Combine(saveDir, GameApp.SAVE_FILE_NAME);
    }

    static string NewSaveDir()
    {
        // Only the path is built; the folder is not created here.
        return Path.Combine(Path.GetTempPath(), "j1-" + Guid.NewGuid().ToString("N"));
    }

    static void StartToMainMenu()
    {
        SceneBuilder.Boot();
        // The boot is given 200 frames to reach the main menu.
        EngineLoop.Frames(200);
    }

    [Fact]
    public void StartReachesTheMainMenuAndASecondStartLoadsTheSave()
    {
        string dir = NewSaveDir();
        string save = NewRun(dir);
        // Nothing is saved yet, so Load fails with a non-zero result.
        Assert.NotEqual(0, GameApp.GetInstance().Load());

        StartToMainMenu();

        Assert.Equal("MainMenu", Application.loadedLevelName);
        UserState first = GameApp.GetInstance().GetUserState();
        Assert.True(first.bInit);
        Assert.NotNull(GameObject.Find("GameApp").GetComponent<GameAppScript>());
        Assert.Equal(first.GetUserLanguage(), LocalizationManager.GetInstance().currentLanguage);
        first.AddCash(1234);
        int cash = first.GetCash();
        // Quitting writes the save, which the file check confirms.
        SceneBuilder.Quit();
        Assert.True(File.Exists(save));

        NewRun(dir);
        StartToMainMenu();

        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(GameApp.GetInstance().GetUserState().bInit);
        Assert.Equal(cash, GameApp.GetInstance().GetUserState().GetCash());
        Assert.True(File.Exists(save));
    }

    [Fact]
    public void AnIPhoneStartShowsTheLanguageTheUserSaved()
    {
        string dir = NewSaveDir();
        NewRun(dir);
        StartToMainMenu();
        GameApp.GetInstance().GetUserState().SetUserLanguage(EUserLanguage.FRENCH);
        SceneBuilder.Quit();

        NewRun(dir);
        // The second launch runs on IPhonePlayer with English preset, so only the saved setting
        // can bring back French.
        EngineLoop.Settings["platform"] = "IPhonePlayer";
        LocalizationManager.GetInstance().currentLanguage = EUserLanguage.ENGLISH;
        StartToMainMenu();

        Assert.Equal(EUserLanguage.FRENCH, LocalizationManager.GetInstance().currentLanguage);
    }

    [Fact]
    public void ADamagedSaveFailsToLoadAndTheStartBeginsAFreshUserState()
    {
        string dir = NewSaveDir();
        string save = NewRun(dir);
        // NewRun does not create the folder, so it is made here before the damaged file is
        // written.
        Directory.CreateDirectory(dir);
        File.WriteAllBytes(save, new byte[] { 3, (byte)'1', (byte)'2' });

        Assert.NotEqual(0, GameApp.GetInstance().Load());

        NewRun(dir);
        // A separately initialised UserState gives the default cash and mithril that the failed
        // load must fall back to.
        UserState fresh = new UserState();
        fresh.Init();
        StartToMainMenu();

        Assert.Equal("MainMenu", Application.loadedLevelName);
        UserState state = GameApp.GetInstance().GetUserState();
        Assert.True(state.bInit);
        Assert.Equal(fresh.GetCash(), state.GetCash());
        Assert.Equal(fresh.GetMithril(), state.GetMithril());
    }
}
