/*
 * Checks UIStateManager's phase history. A move with the third argument true keeps the phase
 * underneath as the previous phase. Going back to that phase, or making a plain move, clears the
 * previous phase to 0.
 */
using Xunit;

public class PauseTests
{
    [Fact]
    public void ThePauseKeepsTheBattleUnderneathAndAPlainPhaseChangeDropsThatHistory()
    {
        UIStateManager manager = new UIStateManager();
        manager.FrGoToPhase(GamePhaseType.Battle);
        manager.FrGoToPhase(GamePhaseType.MissionDetails, false, true);
        Assert.Equal(GamePhaseType.Battle, manager.GetPreviousPhase());

        manager.FrGoToPhase(GamePhaseType.Battle, true);
        Assert.Equal(GamePhaseType.Battle, manager.GetCurrentPhase());
        Assert.Equal(0, manager.GetPreviousPhase());

        manager.FrGoToPhase(GamePhaseType.MissionDetails, false, true);
        manager.FrGoToPhase(16);
        Assert.Equal(16, manager.GetCurrentPhase());
        Assert.Equal(0, manager.GetPreviousPhase());
    }
}
