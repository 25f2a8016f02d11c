/*
 * Drives the battle HUD's buttons in the first campaign mission: pause, resume and restart, paid
 * revival after death, and the potion and weapon-switch buttons. Battle() loads a fresh save with
 * a second battle weapon and a potion slot, starts the mission, and waits until the HUD exists and
 * the first stage mission has acted before any click.
 */
using UnityEngine;
using Xunit;

public class BattleControlTests
{
    static GameWorld Battle()
    {
        CampaignTests.NewSave();
        UserState user = GameApp.GetInstance().GetUserState();
        // Weapon id 2 goes into battle slot 1 and item 1 into customize slot 0, and item 1's count
        // is raised by 2. The potion test expects one left after a use.
        user.SetBattleWeaponID(1, 2);
        user.GetCurrentCustomize().mItemIdArray[0] = 1;
        user.GetItems()[1].AddCount(2);
        GameWorld world = CampaignTests.StartFirstMission();
        EnemyTests.RunUntil(() => HUDBase.instance != null && MissionManager.GetInstance().GetCurrentStageMission(0).ActionCounter > 0);
        EngineLoop.Frame();
        return world;
    }

    [Fact]
    public void PauseResumeAndRestartFromTheBattleHud()
    {
        GameWorld world = Battle();

        // Pausing sets timeScale to 0 and the UI phase to MissionDetails, and resuming restores 1
        // and Battle.
        Assert.True(SceneBuilder.Click("m_PauseButton"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GamePhaseType.MissionDetails, GameApp.GetInstance().GetUIStateManager().GetCurrentPhase());
        Assert.True(SceneBuilder.Click("m_ResumeButton"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GamePhaseType.Battle, GameApp.GetInstance().GetUIStateManager().GetCurrentPhase());

        Assert.True(SceneBuilder.Click("m_RestartButton"));
        // Restart builds a new GameWorld, so the wait is for a different world instance with its
        // local player in place.
        EnemyTests.RunUntil(() => GameApp.GetInstance().GetGameWorld() != world && GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null);
        Assert.Equal("Level1_1", Application.loadedLevelName);
    }

    [Fact]
    public void ARevivePaysMithrilAndTheNextCostsDouble()
    {
        GameWorld world = Battle();
        UserState user = GameApp.GetInstance().GetUserState();
        // Two revivals cost the price and then twice the price, three prices in all, which the
        // extra 100 mithril is expected to cover.
        user.AddMithril(100);
        LocalPlayer player = world.GetLocalPlayer();
        int price = StateRebirth.GetCurrentRebirthPrice();

        for (int i = 1; i <= 2; i++)
        {
            int mithril = user.GetMithril();
            player.OnHit(new DamageProperty(null, player.MaxHp));
            EnemyTests.RunUntil(() => player.State == Player.WAIT_REBIRTH_STATE);
            EngineLoop.Frame();

            Assert.True(SceneBuilder.Click("RebirthButton"));
            EngineLoop.Frame();

            // Round i charges price × i: at a price of 10 that is 10, then 20. The next quote is
            // 40, four times the first.
            Assert.Equal(mithril - price * i, user.GetMithril());
            Assert.True(player.InPlayingState());
            Assert.Equal(player.MaxHp, player.Hp);
        }
        Assert.Equal(price * 4, StateRebirth.GetCurrentRebirthPrice());
    }

    [Fact]
    public void APotionIsUsedUpAndTheWeaponButtonCyclesTheBattleWeapons()
    {
        GameWorld world = Battle();
        LocalPlayer player = world.GetLocalPlayer();
        Item potion = GameApp.GetInstance().GetUserState().GetItems()[1];
        Transform grid = HUDBase.instance.m_StateItem.ItemsGrid.transform;
        Assert.Equal(1, grid.childCount);

        grid.GetChild(0).gameObject.SendMessage("OnClick");

        // One of the two is left after the use, yet the row is gone from the grid.
        Assert.Equal(1, potion.GetCount());
        Assert.Equal(0, grid.childCount);

        Weapon first = player.GetWeapon();
        Assert.Equal(1, first.GunID);
        Assert.True(SceneBuilder.Click("m_Weapon"));
        Assert.Equal(2, player.GetWeapon().GunID);
        Assert.True(SceneBuilder.Click("m_Weapon"));
        // Two clicks cycle weapon 1 to 2 and back to the very same Weapon instance, not a rebuilt
        // one.
        Assert.Same(first, player.GetWeapon());
    }
}
