/// <summary>
/// Versus tuning values; GetAutoRecoverInVS halves a heal value, e.g. 30 gives 15.
/// </summary>
public class VSMath
{
	public static float GL_FLY_BOOTH = 1.5f;
	public static float AUTO_RECOVER_RATE_IN_VS = 0.5f;

	public static float GetAutoRecoverInVS(int healValue)
	{
		return healValue * AUTO_RECOVER_RATE_IN_VS;
	}
}
