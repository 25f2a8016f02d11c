/*
 * Smooths a player's motion between network snapshots. ReceiveTransform keeps the newest snapshot
 * and works out which way the player stepped. Loop, run each frame, eases position and yaw toward
 * that snapshot. Position can be driven on a separate transform from rotation.
 */
using UnityEngine;

public class NetworkTransformInterpolation
{
	public const float LERP_SPEED = 10.0f;

	/// <summary>
	/// Derived in ReceiveTransform from the last two snapshots and relative to the player's facing;
	/// it stays Forward until two active snapshots arrive.
	/// </summary>
	public MoveDirection moveDirection = MoveDirection.Forward;
	public float cannonTurn;

	protected RemotePlayer mPlayer;
	protected Transform mTransform;
	protected Transform mPositionTransform;
	protected NetworkTransform mLast;

	public NetworkTransformInterpolation(RemotePlayer remotePlayer)
	{
		mPlayer = remotePlayer;
	}

	public void SetTransform(Transform transform)
	{
		mTransform = transform;
		mPositionTransform = transform;
	}

	public void SetPositionTransform(Transform transform)
	{
		mPositionTransform = transform;
	}

	/// <summary>
	/// Older timestamps are dropped; an equal timestamp is still accepted and replaces the stored
	/// snapshot.
	/// </summary>
	public void ReceiveTransform(NetworkTransform networkTransform)
	{
		if (mLast != null && networkTransform.timeStamp < mLast.timeStamp)
		{
			return;
		}
		if (mLast != null && mTransform != null && networkTransform.activeState)
		{
			// Undoing the yaw turns the world step into the player's own frame. At yaw 90 a step
			// of (1,0,0) becomes local (0,0,1), so it reads as Forward.
			Vector3 local = Quaternion.Euler(0, -networkTransform.eulerAnglesY, 0) * (networkTransform.position - mLast.position);
			// The larger horizontal axis decides, and a tie goes to Forward or Backward.
			if (Mathf.Abs(local.x) > Mathf.Abs(local.z))
			{
				moveDirection = local.x > 0 ? MoveDirection.Right : MoveDirection.Left;
			}
			else
			{
				moveDirection = local.z >= 0 ? MoveDirection.Forward : MoveDirection.Backward;
			}
		}
		mLast = networkTransform;
	}

	public void Loop()
	{
		if (mLast == null || mPositionTransform == null)
		{
			return;
		}
		// At 60 fps t is about 0.0167 * 10 = 0.167, so each frame closes roughly a sixth of the
		// remaining gap. The clamp stops a long frame from overshooting.
		float t = Mathf.Clamp01(Time.deltaTime * LERP_SPEED);
		mPositionTransform.position = Vector3.Lerp(mPositionTransform.position, mLast.position, t);
		if (mTransform != null)
		{
			mTransform.rotation = Quaternion.Slerp(mTransform.rotation, Quaternion.Euler(0, mLast.eulerAnglesY, 0), t);
		}
	}
}
