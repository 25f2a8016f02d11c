/// <summary>
/// Friend sources, with NA at 0 ahead of the four named sources.
/// </summary>
public enum FriendType
{
	NA,
	Tellaren,
	Facebook,
	GameCenter,
	Twitter,
	None = NA,
	Normal = NA
}
