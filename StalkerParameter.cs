/*
 * Holds the Stalker's tuning as public static fields that can change at run time;
 * JUMP_ATTACK_OFFSET has no initializer, so it starts at 0.
 */
using UnityEngine;

public class StalkerParameter {

	public static float MELEE_ATTACK_DISTANCE = 2;
	public static float JUMP_ATTACK_DISTANCE = 8;
	public static float JUMP_ATTACK_DURATION = 1.267f;
	public static float JUMP_ATTACK_STOP_AUTO_TARGET_TIME = 0.55f;
	public static float JUMP_ATTACK_STOP_MOVE_TIME = 0.7f;
	public static float JUMP_ATTACK_RADIUS = 3;
	public static float JUMP_ATTACK_OFFSET;

	public static float ATTACK_CHANCE1 = 0.4f;
	public static float ATTACK_CHANCE2 = 0.3f;
	public static float ATTACK_CHANCE3 = 0.1f;
}
