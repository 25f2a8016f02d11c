/*
 * Serializable dash attack tuning: lock, over and stop distances, knock speed, two speed arrays,
 * hit radius and sector shape.
 */
using System;

[Serializable]
public struct sDashAttack
{
	public float DASH_LOCK_DISTANCE;

	public float DASH_OVER_DISTANCE;

	public float DASH_STOP_DISTANCE;

	public float DASH_KNOCK_SPEED;

	public float[] DASH_SPEED;

	public float[] DASH_SPEED1;

	public float DASH_HIT_RADIUS;

	public float DASH_SECTOR_RADIUS;

	public float DASH_SECTOR_ANGLE;
}
