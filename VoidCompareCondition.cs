/// <summary>
/// Triggers when the stored delegate returns true for the given unit.
/// </summary>
public class VoidCompareCondition : BaseCompareCondition
{
    public ConditionDelegate mDelegate;

    public override bool IsTriggered(GameUnit creature)
    {
        return mDelegate(creature);
    }
}
