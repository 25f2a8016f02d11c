/*
 * An edge of a condition state graph: when its compare condition holds, the unit goes to the next
 * node (a state, or a message it handles). MessageData holds the data of the message being handled.
 */
public class Condition : GraphNode
{
    public static MessageBaseData MessageData;

    public BaseCompareCondition mCompare;
    public GraphNode mNext;

    public Condition()
    {
        Type = EGraphNodeType.CONDITION;
    }

    public bool Check(GameUnit gameUnit)
    {
        if (mCompare != null && !mCompare.IsTriggered(gameUnit))
        {
            return false;
        }
        ConditionMessage message = mNext as ConditionMessage;
        if (message != null)
        {
            MessageData = message.mData;
            gameUnit.HandleMessage(message.mMessage);
            return false;
        }
        ConditionState state = mNext as ConditionState;
        if (state == null)
        {
            return false;
        }
        Enemy enemy = gameUnit as Enemy;
        Robot robot = gameUnit as Robot;
        if (enemy != null)
        {
            enemy.ChangeToConditionState(state);
            enemy.SetState(state.mState as EnemyState, false);
            enemy.SetNextConditionState(state);
        }
        else if (robot != null)
        {
            robot.SetState(state);
        }
        return true;
    }
}
