/*
 * The test on an edge of a condition state graph; subclasses compare values of the unit.
 */
public class BaseCompareCondition
{
    public virtual bool IsTriggered(GameUnit creature)
    {
        return false;
    }
}
