/// <summary>
/// What a CheatCheckRequest reports: the player's move speed or a weapon's fire rate.
/// </summary>
public enum CheatType
{
	PLAYER_SPEED,
	WEAPON_SPEED_RATE
}
