/// <summary>
/// NONE is declared last with value three, so the default value is CONDITION.
/// </summary>
public enum EGraphNodeType
{
    CONDITION,
    CONDITION_STATE,
    CONDITION_MESSAGE,
    NONE,
}
