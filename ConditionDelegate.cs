/// <summary>
/// Returns whether a condition holds for a GameUnit.
/// </summary>
public delegate bool ConditionDelegate(GameUnit gameUnit);
