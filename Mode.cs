/// <summary>
/// Game modes from RANDOM_MODE 0 to GIANT_BETRAYAL 13; Mode_Count is 14.
/// </summary>
public enum Mode
{
	RANDOM_MODE,
	CamPain,
	Survival,
	Boss,
	VS_FFA,
	VS_TDM,
	VS_CTF_TDM,
	VS_CTF_FFA,
	TowerDefence,
	VS_KOTH,
	PRE_BOSS,
	BOSS_FINAL,
	Domination,
	GIANT_BETRAYAL,
	Mode_Count
}
