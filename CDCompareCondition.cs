/*
 * A compare condition with a cool down: it fires when its timer (if any) is ready.
 */
public class CDCompareCondition : BaseCompareCondition
{
    public Timer mTimer;

    public override bool IsTriggered(GameUnit gameUnit)
    {
        return mTimer == null || mTimer.Ready2();
    }
}
