/// <summary>
/// Triggers when the referenced state reports itself finished for the given unit.
/// </summary>
public class StateFinishCondition : BaseCompareCondition{

    public GameUnitState mGameUnitState;

    public override bool IsTriggered(GameUnit gameUnit)
    {
        return mGameUnitState.IsFinish(gameUnit);
    }
}
