/*
 * The game's fixed numbers: stage and sub-stage layout (sub-stage 0 is the survival level, 1 to 5
 * the missions, then the boss and the final boss), equipment counts, resource paths, prices and
 * push rules, and the build switches.
 */
using System.Collections.Generic;

/// <summary>
/// Every field is public static and not readonly, so any code can reassign one at run time and
/// every later reader sees the change.
/// </summary>
public class Global
{
	public static int TOTAL_STAGE = 5;
	public static int TOTAL_ACTIVATED_STAGE = 4;
	public static int IRREGULAR_STAGE_ID = 3;
	/// <summary>
	/// GetRoomDataResponse loads this sub-stage for a co-op room whose mode is not Boss.
	/// </summary>
	public static int SURVIVAL_SUB_STAGE_ID = 0;
	/// <summary>
	/// GetRoomDataResponse loads this sub-stage for a co-op room in Boss mode.
	/// </summary>
	public static int BOSS_SUB_STAGE_ID = 6;
	public static int BOSS_FINAL_SUB_STAGE_ID = 7;
	/// <summary>
	/// Counts sub-stage ids 0 through 7, one more than BOSS_FINAL_SUB_STAGE_ID.
	/// </summary>
	public static int TOTAL_SUB_STAGE = 8;
	public static int MISSION_SIZE = 3;
	public static float REFRESH_MISSION_INTERVAL = 1.0f;
	public static short[] ENEMY_SPAWN_ID_OFFSET = new short[] { 0, 1000, 2000, 3000, 4000, 5000 };

	/// <summary>
	/// Five, the same as the number of armor part counts that follow: head, body, arm, foot and
	/// bag.
	/// </summary>
	public static int AVATAR_PART_NUM = 5;
	public static int TOTAL_ARMOR_NUM = 20;
	public static int TOTAL_ARMOR_HEAD_NUM = 20;
	public static int TOTAL_ARMOR_BODY_NUM = 20;
	public static int TOTAL_ARMOR_ARM_NUM = 20;
	public static int TOTAL_ARMOR_FOOT_NUM = 20;
	public static int TOTAL_ARMOR_BAG_NUM = 10;
	public static int ITEM_MAX_COUNT = 99;
	public static int VOID_TYPE_NUM = 6;

	public static string QUALITY_LEVEL_1 = "High";
	public static string AVATAR_PATH = "Avatar";
	public static string BONE_NAME = "Bone";
	public static string HEAD_NAME = "Head";
	public static string BODY_NAME = "Body";
	public static string HAND_NAME = "Hand";
	public static string FOOT_NAME = "Foot";
	public static string BAG_PATH = "Bag";
	public static string BAG_PREFIX = "Bag_";
	public static string WEAPON_PATH = "Weapon";
	public static string WEAPON_PREFIX = "Weapon_";

	public static int MAX_LEVEL_WEAPONW = 30;
	public static int MACHINEGUN_MAX_STACK_NUM = 10;
	public static float MYTH_FIST_ANGLEV_FACTOR = 0.2f;
	public static float MYTH_FIST_ACC_BY_MOVE = 0.5f;
	public static float FLOORHEIGHT = 0.0f;
	public static float LOOT_CASH_STACK = 50.0f;
	public static int ACHIEVEMENT_SPIKES = 10;
	/// <summary>
	/// At 99,999,999 this stays far below int's maximum of 2,147,483,647.
	/// </summary>
	public static int MAX_CASH = 99999999;
	public static float MAX_LOGIN_WAITING_TIME = 30.0f;

	public static string TRIAL_UNLOCK_VERSION_STRING = "TRIAL";
	public static string PACKAGE_UNLOCK_VERSION_STRING = "PACKAGE";
	public static int TRIAL_WEAPON_LEVEL = 10;
	public static float TRIAL_WEAPON_SALE_RATE = 2.0f;
	/// <summary>
	/// Holds three levels, and WEAPON_UPGRADE_PUSH_OFF holds three factors, so the two lists have
	/// the same count.
	/// </summary>
	public static List<int> WEAPON_UPGRADE_PUSH_UP_LEVELS = new List<int> { 3, 5, 10 };
	public static float[] WEAPON_UPGRADE_PUSH_OFF = new float[] { 0.7f, 0.6f, 0.5f };
	public static int WEAPON_UPGRADE_PUSH_MITHRIL_EXCHANGE_RATE = 100;

	public static int PACKAGE_PUSH_SUB_STAGE = 5;
	public static int ROOKIE_PACKAGE_PUSH_STAGE = 1;
	public static int ROOKIE_PACKAGE_AVATAR_INDEX = 3;
	public static int ROOKIE_PACKAGE_LOSE_PUSH_TIMES = 3;
	public static int EXPERT_PACKAGE_PUSH_STAGE = 3;
	public static int EXPERT_PACKAGE_AVATAR_INDEX = 8;
	public static int EXPERT_PACKAGE_LOSE_PUSH_TIMES = 3;

	/// <summary>
	/// IapScript.VoidServerCheckSuccess starts a store purchase only when this is true and the
	/// device is online; otherwise it closes the busy box and shows a message.
	/// </summary>
	public static bool ENABLE_IAP = true;
	public static bool ENABLE_DEBUG_UI = false;
}
