/*
 * Lets EConditionMessage values convert implicitly into ConditionMessage graph nodes.
 */
using System;

public class GraphNode
{
	public EGraphNodeType Type = EGraphNodeType.NONE;

    public static implicit operator GraphNode(EConditionMessage message)
    {
        return new ConditionMessage(message);
    }
}
