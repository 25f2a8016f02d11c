/*
 * Holds one public, writable static setting, read through the class name.
 */
using UnityEngine;

public class EnemyBossParameter {
	public static float MAX_DEFEND_TIME = 30f;//无敌护盾持续时间
}
