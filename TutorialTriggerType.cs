/// <summary>
/// String IDs for tutorial triggers, two-digit strings from "01" to "18". TutorialManager parses
/// them as integers and subtracts one to get a watched-flag index, so "07" maps to 6; they also
/// match column 0 of the tutorial data table.
/// </summary>
public class TutorialTriggerType
{
	public static string GAME_STORY = "01";
	public static string FIRST_MISSION = "02";
	public static string ATTACK_TUTORIAL = "03";
	public static string SHOP_TUTORIAL = "04";
	public static string COSTUMIZE_TUTORIAL = "05";
    public static string MISSION_TUTORIAL = "06";
	public static string FIRST_BOSS = "07";
    public static string ENDLESS_TUTORIAL = "08";
    public static string FIRST_ONLINE = "09";
    public static string FIRST_COOPERATION = "10";
    public static string FIRST_COMBAT = "11";
    public static string REGISTER_TUTORIAL = "12";
    public static string VOID_TUTORIAL = "13";
    public static string VOID_COMPOSE = "14";
    public static string FREE_WATCH = "15";
    public static string BOSS_INSTRUCTION = "16";
    public static string HEROIC_MISSION = "17";
    public static string SUIT_SET_TUTORIAL = "18";
}
