/// <summary>
/// NONE is -1, which leaves SLASHER at zero and makes it the default value.
/// </summary>
public enum EMissionBossType
{
    NONE = -1,
    SLASHER = 0,
    DEADEYE,
	FROSTSTONE,
	CERBERLISK,
    CRIMSONQUEEN
}
