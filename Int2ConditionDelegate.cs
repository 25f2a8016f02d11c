/// <summary>
/// Returns whether a condition holds for a GameUnit given two int values.
/// </summary>
public delegate bool Int2ConditionDelegate(GameUnit gameUnit, int value1, int value2);
