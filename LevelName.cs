/// <summary>
/// Level names numbered by position rather than by campaign order: Campaign05_boss is 15, after
/// Multiplayer_vsboss at 14.
/// </summary>
public enum LevelName
{
	Campaign01_01,
	Campaign01_04,
	Campaign01_boss,
	Campaign02_01,
	Campaign02_boss,
	Campaign03_01,
	Campaign03_boss,
	Campaign04_01,
	Campaign04_boss,
	Campaign05_01,
	Multiplayer_map01,
	Multiplayer_map02,
	Multiplayer_map03,
	Multiplayer_map04,
	Multiplayer_vsboss,
	Campaign05_boss,
	Multiplayer_map05
}
