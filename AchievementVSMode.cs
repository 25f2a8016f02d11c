/// <summary>
/// Grouping of play modes returned by AchievementState.GetAchievementMode, with OTHER for
/// everything else.
/// </summary>
public enum AchievementVSMode
{
	FFA,
	TDM,
	CTF,
	KOTH,
	DOMINATION,
	GIANT_BETRAYAL,
	OTHER
}
