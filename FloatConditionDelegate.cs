/// <summary>
/// Returns whether a condition holds for a GameUnit given one float value.
/// </summary>
public delegate bool FloatConditionDelegate(GameUnit gameUnit, float value);
