/*
 * Base class for IK solvers that fit a bone chain to a target within positionAccuracy.
 */
using UnityEngine;



/// <summary>
/// Base class for IK solvers.
/// </summary>
public abstract class IKSolver {
	public abstract void Solve(Transform[] bones, Vector3 target);

	// Maximum error in units. Increasing this can result in performance gains.
	public float positionAccuracy = 0.001f;
}
