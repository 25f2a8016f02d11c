/// <summary>
/// The level type of the enum.
/// </summary>
public enum ELevelType
{
    GAME,
    MENU,
}
