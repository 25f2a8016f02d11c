/// <summary>
/// Co-op boss check codes; Crimsonqueen is 4.
/// </summary>
public enum BossCoopCheckType
{
	Crimsonqueen = 4
}
