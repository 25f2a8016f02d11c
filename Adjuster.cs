/// <summary>
/// A single static float that any code can read or change; it starts at 0.5.
/// </summary>
public class Adjuster
{
	public static float mOffsetStand = 0.5f;
}
