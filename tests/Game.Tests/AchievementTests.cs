/*
 * Checks achievement bookkeeping. A won first mission records achievement 3 and the MISSION_WON
 * counter only once Continue is clicked on the win page. Streak and best counters update as they
 * are fed. A saved record reloads its completions, and LateInit then brings them up to date with
 * the counters.
 */
using Xunit;

public class AchievementTests
{
    [Fact]
    public void ContinuingFromTheWinPageRecordsTheMissionAchievement()
    {
        CampaignTests.NewSave();
        UserState user = GameApp.GetInstance().GetUserState();
        GameWorld world = CampaignTests.StartFirstMission();
        EnemyTests.RunUntil(() => world.GetEnemies().Count == 3);
        // Iterating a copy of the enemy values keeps the enumeration intact if a kill changes the
        // world's enemy table.
        foreach (Enemy enemy in new System.Collections.ArrayList(world.GetEnemies().Values))
        {
            // One more than MaxHp kills each enemy with a single hit.
            enemy.OnHit(new DamageProperty(world.GetLocalPlayer(), enemy.MaxHp + 1));
        }
        EnemyTests.RunUntil(() => SceneBuilder.Find("ContinueButton") != null, 1200);
        // Still not completed when the win page shows, so the record is made by the Continue
        // click.
        Assert.False(user.Achievement.IsCompleted(3));

        Assert.True(SceneBuilder.Click("ContinueButton"));

        Assert.True(user.Achievement.IsCompleted(3));
        Assert.Equal(1, user.Achievement.GetCounter(AchievementState.EAchievementType.MISSION_WON));
    }

    [Fact]
    public void MaxCountersKeepTheBestAndCombosResetOnALoss()
    {
        AchievementState state = new AchievementState();
        state.CheckComboWins(true);
        state.CheckComboWins(true);
        // Win, win, loss, win: COMBO_WINS ends at 2, the longer run, not the current run of 1, and
        // MAX_COMBO keeps 7 over the later 3.
        state.CheckComboWins(false);
        state.CheckComboWins(true);
        state.CheckMaxCombo(7);
        state.CheckMaxCombo(3);

        Assert.Equal(2, state.GetCounter(AchievementState.EAchievementType.COMBO_WINS));
        Assert.Equal(7, state.GetCounter(AchievementState.EAchievementType.MAX_COMBO));
        Assert.True(state.IsCompleted(9));
        Assert.False(state.IsCompleted(10));
    }

    [Fact]
    public void AchievementsSurviveTheirRecordAndLateInitCatchesUp()
    {
        AchievementState state = new AchievementState();
        state.CheckAchievement_Mission(0);
        // The ALL_STAR counter is written directly, with no check run, so no achievement follows
        // from it yet.
        state.mCounters[(int)AchievementState.EAchievementType.ALL_STAR] = 10;
        BytesBuffer bb = new BytesBuffer(256);
        new AchievementRec100(state).SaveData(bb);

        AchievementState loaded = new AchievementState();
        // Saved by AchievementRec100 and read back through the record the factory picks for
        // Record120.mVersion. Completions survive, but the counter alone completes achievement 5
        // only after LateInit.
        RecordFactory.CreateAchievementRecord(Record120.mVersion, loaded).LoadData(new BytesBuffer(bb.GetBytes()));
        Assert.True(loaded.IsCompleted(3));
        Assert.False(loaded.IsCompleted(5));
        loaded.LateInit();
        Assert.True(loaded.IsCompleted(5));
    }
}
