/// <summary>
/// Four public static clip names; they are fields, not constants, so they can be reassigned at run
/// time.
/// </summary>
public class AnimationScript
{
	public static string Idle = "Idle";
	public static string Run = "Run";
	public static string Attack = "Attack";
	public static string Hurt = "Hurt";
}
