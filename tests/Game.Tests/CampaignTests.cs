/*
 * Provides the campaign setup helpers that other test classes share, and tests the campaign flow.
 * NewSave points persistent storage at a fresh temporary folder, clears the GameApp, GlobalData
 * and MissionManager singletons by reflection, and initialises a user state with the tutorial
 * skipped. StartFirstMission then starts map 0, level 1 through the mission select script. The
 * tests cover winning the first level and keeping its reward across a reload, reaching that level
 * by clicking through the start scene, losing to damage, and unlocking the next stage after a
 * stage's last level.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// Returns the path of the save file inside the new folder, so callers can inspect what was
    /// written.
    /// </summary>
    public static string NewSave()
    {
        EngineLoop.Reset();
        // A GUID in the folder name gives every call its own storage, so saves never leak between
        // tests.
        string dir = Path.Combine(Path.GetTempPath(), "j2-" + Guid.NewGuid().ToString("N"));
        EngineLoop.Settings["persistentDataPath"] = dir;
        // Nulling the private static instance makes the next GetInstance build a new GameApp that
        // reads the new storage path.
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalData).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(MissionManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The Lobby singleton is not reset, so its master flag is cleared by hand in case a co-op
        // test left it set.
        Lobby.GetInstance().IsMasterPlayer = false;
        EngineLoop.SceneBuilder = SceneBuilder.Build;
        GameApp.GetInstance().GetUserState().Init();
        GameApp.GetInstance().GetUserState().InitLevelName();
        GameApp.GetInstance().GetUserState().bInit = true;
        GameApp.GetInstance().GetUserState().SetSkipTutorial(true);
        UnityEngine.Object.Instantiate(Resources.Load("UI/Common/LoadingUI/Prefab/LoadingUI"));
        return Path.Combine(dir, GameApp.SAVE_FILE_NAME);
    }

    // The first campaign level, as MissionSelectUIScript.OKClicked starts it, run until its world plays.
    public static GameWorld StartFirstMission()
    {
        GameObject page = new GameObject("MissionSelectUI");
        page.SetActive(false);
        MissionSelectUIScript select = page.AddComponent<MissionSelectUIScript>();
        select.m_SeletecedMapID = 0;
        select.m_SeletecedLevelID = 1;
        select.m_difficultMode = EDifficultMode.NORMAL;
        select.OKClicked();
        // The mission has started once the world exists and has its local player.
        EnemyTests.RunUntil(() => GameApp.GetInstance().GetGameWorld() != null && GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null);
        return GameApp.GetInstance().GetGameWorld();
    }

    [Fact]
    public void ACampaignMissionLoadsItsLevelCountsKillsAndItsWinSavesTheReward()
    {
        string save = NewSave();
        UserState user = GameApp.GetInstance().GetUserState();
        int cash = user.GetCash();

        GameWorld world = StartFirstMission();

        Assert.Equal("Level1_1", Application.loadedLevelName);
        Assert.Equal(Mode.CamPain, GameApp.GetInstance().GetGameMode().ModePlay);
        Mission mission = MissionManager.GetInstance().GetCurrentStageMission(0);
        Assert.Equal(MissionType.KILL_ENEMIES_AREA, mission.Type);
        LocalPlayer player = world.GetLocalPlayer();
        EnemyTests.RunUntil(() => world.GetEnemies().Count == 3);

        // The enemies are copied into an ArrayList so the kills do not change the collection being
        // enumerated.
        foreach (Enemy enemy in new System.Collections.ArrayList(world.GetEnemies().Values))
        {
            // MaxHp + 1 exceeds any remaining hp, and the mission must stay NORMAL even after the
            // third kill, because the win is reached only over the following frames.
            enemy.OnHit(new DamageProperty(player, enemy.MaxHp + 1));
            Assert.Equal(EMissionProcess.NORMAL, mission.Process);
        }
        Assert.Equal(3, player.Kills);
        EnemyTests.RunUntil(() => player.State == Player.WIN_STATE);
        Assert.Equal(EMissionProcess.SUCCESS, mission.Process);
        Assert.True(user.GetMissionStatus(0, 1, 0, EDifficultMode.NORMAL));
        EnemyTests.RunUntil(() => ResultPageUI.mInstance != null && world.State == GameState.GameOverUIWin);
        // The reward gold must be filled in before Exit, which pays it.
        EnemyTests.RunUntil(() => user.MainMissionRewardGold == mission.GetRewardCash());

        ResultPageUI.mInstance.Exit();

        Assert.Equal(cash + mission.GetRewardCash(), user.GetCash());
        // Winning sub stage 1 unlocks and selects sub stage 2.
        Assert.Equal(2, user.GetUnlockedSubStageId());
        Assert.Equal(2, user.GetSelectedSubStageIndex());
        // Load re-reads the save file, proving the paid cash was written to disk.
        GameApp.GetInstance().Load();
        Assert.Equal(cash + mission.GetRewardCash(), GameApp.GetInstance().GetUserState().GetCash());
    }

    [Fact]
    public void TheStartReachesTheFirstLevelThroughTheCampaignDoorAndTheMissionOk()
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = Path.Combine(Path.GetTempPath(), "j2s-" + Guid.NewGuid().ToString("N"));
        // Only GameApp is reset here, because this test starts from the boot scene instead of
        // NewSave.
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SceneBuilder.Boot();
        EngineLoop.Frames(200);
        GameApp.GetInstance().GetUserState().SetSkipTutorial(true);

        // Each Click finds a scene object by name and returns true only if it found one to click.
        Assert.True(SceneBuilder.Click("CampaignCollision"));
        EnemyTests.RunUntil(() => Application.loadedLevelName == "ShopAndCustomize2" && SceneBuilder.Find("m_OKButton") != null);
        EngineLoop.Frames(30);
        Assert.True(SceneBuilder.Click("m_OKButton"));
        EngineLoop.Frames(2);
        Assert.True(SceneBuilder.Click("TryButton"));
        EnemyTests.RunUntil(() => GameApp.GetInstance().GetGameWorld() != null && GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null);

        Assert.Equal("Level1_1", Application.loadedLevelName);
        EnemyTests.RunUntil(() => GameApp.GetInstance().GetGameWorld().GetEnemies().Count > 0);
    }

    [Fact]
    public void DamageTakesTheShieldThenHpAndADeathWithoutReviveFailsTheMission()
    {
        NewSave();
        GameWorld world = StartFirstMission();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetShield(50, 50);

        // The shield of 50 absorbs the first 50 of the 150 damage, so hp drops by the other 100.
        player.OnHit(new DamageProperty(null, 150));
        Assert.Equal(0, player.ItemShield);
        Assert.Equal(player.MaxHp - 100, player.Hp);

        player.OnHit(new DamageProperty(null, player.MaxHp));
        Assert.Equal(0, player.Hp);
        Assert.Same(Player.DEAD_STATE, player.State);
        EnemyTests.RunUntil(() => player.State == Player.WAIT_REBIRTH_STATE);
        // Without a revive, the player goes from dead to waiting for rebirth and then to the lose
        // state.
        EnemyTests.RunUntil(() => player.State == Player.LOSE_STATE, 300);
        EnemyTests.RunUntil(() => world.State == GameState.GameOverUILose && ResultPageUI.mInstance != null);
        Assert.False(GameApp.GetInstance().GetUserState().GetMissionStatus(0, 1, 0, EDifficultMode.NORMAL));
    }

    [Fact]
    public void WinningTheLastLevelOfAStageUnlocksTheNextStage()
    {
        GameWorld world = EnemyTests.NewBattle();
        UserState user = GameApp.GetInstance().GetUserState();
        user.SetSelectedStageIndex(0);
        // Stage 0 is placed on its last sub stage, index TOTAL_SUB_STAGE - 1.
        user.SetSelectedSubStageIndex((byte)(Global.TOTAL_SUB_STAGE - 1));

        world.SetGameState(GameState.GameOverUIWin);
        // ResultPageUI.mInstance is used right after the state is set, so the win state must have
        // produced the result page.
        ResultPageUI.mInstance.Exit();

        Assert.Equal(1, user.GetUnlockedStageId());
        Assert.Equal(1, user.GetUnlockedSubStageId());
        Assert.Equal(1, user.GetSelectedStageIndex());
        Assert.Equal(1, user.GetSelectedSubStageIndex());
    }
}
