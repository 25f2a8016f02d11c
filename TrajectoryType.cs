/*
 * Serializable trajectory kinds: Straight at 0 and Parabola at 1.
 */
using System;

[Serializable]
public enum TrajectoryType
{
	Straight,
	Parabola
}
