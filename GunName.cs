/// <summary>
/// Four weapon names as const, so compiled callers embed these values.
/// </summary>
public class GunName
{
    public const string MP5 = "MP5";
    public const string AK47 = "AK47";
    public const string XM1014 = "XM1014";
    public const string BAZINGA = "BAZINGA";

    public GunName()
    {
    }
}
