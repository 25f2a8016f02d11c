/*
 * Serializable step-back tuning: hit-count and attack-count triggers, wall distance, back
 * distance, speeds and time.
 */
using System;

[Serializable]
public struct sStepBack
{
	public int TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM;

	public int TRIGGER_STEP_BACK_MELEE_ATTACK_NUM;

	public float MINIMUM_DISTANCE_BEFORE_WALL;

	public float BACK_DISTANCE;

	public float BACK_MAXIMUM_SPEED;

	public float BACK_MINIMUM_SPEED;

	public float BACK_TIME;
}
