/// <summary>
/// Returns whether a condition holds for a GameUnit given two float values.
/// </summary>
public delegate bool Float2ConditionDelegate(GameUnit gameUnit, float value1, float value2);
