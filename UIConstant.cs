/*
 * Fixed values of the UI: NGUI colour codes put before a text ("[rrggbb]", closed by "[-]"), team
 * and seat colours, icon name prefixes by equipment type (head, body, arm, foot, bag, weapon,
 * item), the win conditions and values a room search offers (entry 0 of each means none chosen),
 * the loading screen pictures and the avatar's part names.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIConstant
{
	public static string COLOR_POSTFIX = "[-]";
	public static string CURRENCY_COLOR_GOLD_PREFIX = "[ffd200]";
	public static string CURRENCY_COLOR_MITHRIL_PREFIX = "[00d2ff]";
	public static string CURRENCY_COLOR_NOT_ENOUGH_PREFIX = "[ff2020]";
	public static string EQUIP_COMPARE_GOOD_PREFIX = "[30ff30]";
	public static string EQUIP_COMPARE_BAD_PREFIX = "[ff3030]";
	public static string RANK_TOP_COLOR_PREFIX = "[ffd200]";
	public static string RANK_NORMAL_COLOR_PREFIX = "[ffffff]";

	public static Color COLOR_RED_TEAM = new Color(1.0f, 0.25f, 0.25f);
	public static Color COLOR_BLUE_TEAM = new Color(0.25f, 0.6f, 1.0f);
	public static string COLOR_RED_TEAM_STRING = "[ff4040]";
	public static string COLOR_BLUE_TEAM_STRING = "[4099ff]";
	public static Color COLOR_SCORE = new Color(1.0f, 0.82f, 0.0f);
	public static Color[] FFA_SEAT_COLOR = new Color[]
	{
		new Color(1.0f, 0.25f, 0.25f), new Color(0.25f, 0.6f, 1.0f), new Color(0.3f, 1.0f, 0.3f), new Color(1.0f, 0.82f, 0.0f),
		new Color(0.8f, 0.4f, 1.0f), new Color(1.0f, 0.55f, 0.1f), new Color(0.2f, 1.0f, 1.0f), new Color(1.0f, 0.5f, 0.8f)
	};
	public static string[] FFA_SEAT_COLOR_PREFIX = new string[]
	{
		"[ff4040]", "[4099ff]", "[4dff4d]", "[ffd200]", "[cc66ff]", "[ff8c1a]", "[33ffff]", "[ff80cc]"
	};

	public static Color COLOR_MISSION_SUMMARY_SUCCESS = new Color(0.3f, 1.0f, 0.3f);
	public static Color COLOR_SUB_MISSION_SUMMARY_SUCCESS = new Color(0.6f, 1.0f, 0.6f);
	public static Color COLOR_MISSION_SUMMARY_IN_PROGRESS = Color.white;
	public static Color COLOR_MISSION_SUMMARY_FAIL = new Color(1.0f, 0.25f, 0.25f);

	public static string[] EQUIPS_ICON_STRING_PREFIX = new string[] { "head_", "body_", "arm_", "foot_", "bag_", "gun_", "item_" };
	public static List<string> SUB_AVATAR = new List<string> { "Head", "Body", "Hand", "Foot" };

	public static byte[] SEARCH_ROOM_WIN_CONDITION = new byte[] { 0, 1, 2 };
	public static short[] SEARCH_ROOM_WIN_VALUE_FOR_SCORE = new short[] { 0, 20, 30, 50 };
	public static short[] SEARCH_ROOM_WIN_VALUE_FOR_TIMER = new short[] { 0, 300, 600, 900 };
	public static string[] WIN_VALUE_FOR_SCORE = new string[] { "20", "30", "50" };
	public static string[] WIN_VALUE_FOR_TIMER = new string[] { "5:00", "10:00", "15:00" };

	public static string[] LOADING_SPRITE_NAMES = new string[] { "loading_01", "loading_02", "loading_03", "loading_null", "loading_04", "loading_05" };

	public static string FULL_VERSION_URL = "http://www.gamestudio.example/fullversion";
}
