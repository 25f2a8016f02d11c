/// <summary>
/// Purchase kinds numbered 0 to 2; Count follows them and equals three.
/// </summary>
public enum IAPType
{
	Mithril,
	RookiePackage,
	Sergeant,
	Count
}
