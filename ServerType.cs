/// <summary>
/// Server kinds with NONE at 0 and REVIEWER at 5; NUM, at 6, counts all of them.
/// </summary>
public enum ServerType
{
	NONE,
	USA_IOS,
	USA_ANDROID,
	ASIA_IOS,
	ASIA_ANDROID,
	REVIEWER,
	NUM
}
