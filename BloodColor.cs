/// <summary>
/// Names two blood colors, Red and Green, valued zero and one.
/// </summary>
public enum BloodColor
{
    Red,
    Green
}
