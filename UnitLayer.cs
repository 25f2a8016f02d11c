/// <summary>
/// Two integer layer constants: UPPER is 0, BOTTOM is 1.
/// </summary>
public class UnitLayer
{
	public const int UPPER = 0;
	public const int BOTTOM = 1;
}
