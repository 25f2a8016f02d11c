/*
 * Defines robot kinds valued zero to two; PROTECTED_NPC is zero and so the default.
 */
using UnityEngine;

public enum ERobotType { 
	PROTECTED_NPC = 0,
	XIAOHUOBAN,
	DEFENDER,
}
