/*
 * Defines PvP skill categories, PERK through PRESTIGE_SKILL, valued zero to three in order.
 */
using UnityEngine;

public enum EPvpSkillType{
	PERK = 0,
	KILL_STREAK,
	MUTANT_SKILL,
	PRESTIGE_SKILL
}
