/*
 * Holds the Tank's distances, chances, knock-down speeds and dash tuning as public static fields
 * that any code can change at run time.
 */
using UnityEngine;

public class TankParameter {

	public static float Distance1 = 5;
	public static float Distance2 = 12;

	public static float MeleeAttackChance = 0.85f;
	public static float ShockAttackChance = 110.15f;

	public static float MeleeAttackKnockDownSpeed = 0.08f;

	public static float ShockAttackRadius = 6;
	public static float ShockAttackKnockDownSpeed = 0.1f;

	public static float CatchToDashTime = 25;
	public static float DashInterval = 40;
	public static float DashSpeed = 9;
	public static float DashDuration = 6;
	public static float DashAttackRadius = 4.5f;
	public static float DashAttackKnockDownSpeed = 0.15f;
	/// <summary>
	/// When compared with squared distances, 16 matches a radius of 4, which avoids computing a
	/// square root.
	/// </summary>
	public static float DashStartAttackRadiusSqr = 16f;

	public static float DashStopRotateDistance = 8;

	public static float GotHitStateInterval = 10;

}
