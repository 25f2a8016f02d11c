/*
 * One received snapshot holding position, Y rotation in degrees, a timestamp and an active flag;
 * NetworkTransformInterpolation keeps the newest one and eases toward it.
 */
using UnityEngine;

public class NetworkTransform
{
	public Vector3 position;
	public float eulerAnglesY;
	public int timeStamp;
	public bool activeState;

	public NetworkTransform(Vector3 pos, float eulerAnglesY, int timeStamp, bool activeState)
	{
		position = pos;
		this.eulerAnglesY = eulerAnglesY;
		this.timeStamp = timeStamp;
		this.activeState = activeState;
	}
}
