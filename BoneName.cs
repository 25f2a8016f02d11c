/*
 * Bone and attach-point names as string constants, each equal to its own identifier. They are
 * grouped by prefix: DEADEYE, SLASHER, CRIMSON_QUEEN, FROSTSTONE and ENEMY, plus plain names for
 * hands, feet, upper body, weapon and bag. Code that finds a transform by name must match these
 * strings exactly, so renaming a bone in a model means changing the value here too.
 */
using UnityEngine;

public class BoneName
{
	public const string DEADEYE_LASER_BACK_POINT_L = "DEADEYE_LASER_BACK_POINT_L";
	public const string DEADEYE_LASER_BACK_POINT_R = "DEADEYE_LASER_BACK_POINT_R";
	public const string Weapon = "Weapon";
	public const string WeaponL = "WeaponL";
	public const string Bag = "Bag";
	public const string DEADEYE_LASER_TAIL_POINT_L = "DEADEYE_LASER_TAIL_POINT_L";
	public const string DEADEYE_LASER_TAIL_POINT_R = "DEADEYE_LASER_TAIL_POINT_R";
	public const string ENEMY_BIP01 = "ENEMY_BIP01";
	public const string SLASHER_MOUTH = "SLASHER_MOUTH";
	public const string SLASHER_EYE = "SLASHER_EYE";
	public const string CRIMSON_QUEEN_LEFT_HAND = "CRIMSON_QUEEN_LEFT_HAND";
	public const string CRIMSON_QUEEN_RIGHT_HAND = "CRIMSON_QUEEN_RIGHT_HAND";
	public const string CRIMSON_QUEEN_TAIL = "CRIMSON_QUEEN_TAIL";
	public const string DEADEYE_LEFT_ARM = "DEADEYE_LEFT_ARM";
	public const string DEADEYE_RIGHT_ARM = "DEADEYE_RIGHT_ARM";
	public const string DEADEYE_SHOULDER_L = "DEADEYE_SHOULDER_L";
	public const string DEADEYE_SHOULDER_R = "DEADEYE_SHOULDER_R";
	public const string EnemyMesh = "EnemyMesh";
	public const string FROSTSTONE_HEAD = "FROSTSTONE_HEAD";
	public const string FROSTSTONE_RIGHT_ARM = "FROSTSTONE_RIGHT_ARM";
	public const string FROSTSTONE_RIGHT_HAND = "FROSTSTONE_RIGHT_HAND";
	public const string LeftFoot = "LeftFoot";
	public const string LeftHand = "LeftHand";
	public const string RightFoot = "RightFoot";
	public const string RightHand = "RightHand";
	public const string SLASHER_LEFT_ARM = "SLASHER_LEFT_ARM";
	public const string SLASHER_RIGHT_ARM = "SLASHER_RIGHT_ARM";
	public const string SLASHER_WEAPON = "SLASHER_WEAPON";
	public const string UpperBodyChildL = "UpperBodyChildL";
	public const string UpperBodyChildR = "UpperBodyChildR";
	/// <summary>
	/// A static array rather than a const, holding six names indexed 0 to 5. Because it isn't
	/// readonly, any code can replace it or change its entries at run time.
	/// </summary>
	public static string[] DEADEYE_HEAD_POINT = new string[] { "DEADEYE_HEAD_POINT_0", "DEADEYE_HEAD_POINT_1", "DEADEYE_HEAD_POINT_2", "DEADEYE_HEAD_POINT_3", "DEADEYE_HEAD_POINT_4", "DEADEYE_HEAD_POINT_5" };
}
