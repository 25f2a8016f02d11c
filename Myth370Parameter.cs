/*
 * Holds five public, writable static settings, with no base class and no instance accessor, unlike
 * the boss parameter classes.
 */
using UnityEngine;

public class Myth370Parameter {
	
	/// 发射子弹达到该次数后，传送
	public static int ShotTimesToTeleport = 1;
	/// bullet发射时手臂距离Player多远算是到达位置
	public static float ShotAttackDistance = 25;
	
	/// 超时被抓，结束Catch
	public static float CatchTimeOut = 15;
	/// 随机传送的距离范围
	public static Vector2 TeleportDistance = new Vector2(3, 10);
	/// 传送结束引发爆炸并伤害玩家，记录爆炸半径
	public static float ExplodeRadius = 5;
}
