/*
 * A message node of a condition state graph: the message sent to the unit and its data.
 */
public class ConditionMessage : GraphNode
{
    public EConditionMessage mMessage;
    public MessageBaseData mData;

    public ConditionMessage(EConditionMessage message)
    {
        Type = EGraphNodeType.CONDITION_MESSAGE;
        mMessage = message;
    }
}
