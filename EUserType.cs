/// <summary>
/// User kinds with explicit values that leave a gap, so ROBOT is 99.
/// </summary>
public enum EUserType
{
	USER = 0,
	GUEST = 1,
	ROBOT = 99,
	NORMAL = USER
}
