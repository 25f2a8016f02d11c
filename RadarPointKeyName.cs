/// <summary>
/// Two lowercase radar key strings, static and reassignable by any code.
/// </summary>
public class RadarPointKeyName
{

    public RadarPointKeyName()
    {

    }


    public static string POWER_CHARGER = "power_charger";
    public static string CHARGE_DESTRUCTIBLE_ITEM = "charge_destructible";
}
