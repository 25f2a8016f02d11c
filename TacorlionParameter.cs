/*
 * Holds the Tacorlion's attack chance, distances and range limit as mutable static fields.
 */
using UnityEngine;

public class TacorlionParameter {

	public static float MeleeAttackChance = 0.5f;
	public static float MeleeAttackDistance = 5;
	public static float RangeAttackDistance = 15;
	public static int MAX_RANGE_TIME = 5;
}
