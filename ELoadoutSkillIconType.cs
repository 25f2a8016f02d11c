/// <summary>
/// Icon modes zero to two: display only, display with selection, selection only.
/// </summary>
public enum ELoadoutSkillIconType
{
	DISPLAY = 0,
	DISPLAY_AND_SELECT,
	SELECTION
}
