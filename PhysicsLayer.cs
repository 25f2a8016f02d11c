/*
 * Unity layer indices, each in the range 0 to 31, named by what the layer holds. A layer mask
 * built from one of them is 1 << value, so PLAYER gives 512.
 */
using UnityEngine;

public class PhysicsLayer
{
	public const int FLOOR = 8;
	public const int PLAYER = 9;
	public const int REMOTE_PLAYER = 10;
	public const int WALL_AGAINST_BULLET = 11;
	public const int WALL_AGAINST_PALYER = 12;
	public const int DEFAULT = 0;
	public const int ENEMY = 13;
	public const int TRANSPARENT_WALL = 1;
	public const int VOID_SHIELD = 14;
	public const int BOSS = 15;
	public const int ROBOT = 16;
	public const int DESTRUCTIBLE = 17;
	public const int VEHICLE = 18;
	public const int BOSS_BODY = 19;
	public const int PROJECTILE = 20;
	public const int PROTECTED_ITEM = 21;
	public const int TRIGGER = 22;
}
