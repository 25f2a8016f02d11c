/*
 * Settings for one camera shake: duration, type, target offset and offset change timing.
 */
using UnityEngine;

public class CameraVibrateConfig
{
	public float TotalTime;
	public float OutRatio;
	public CameraVibrateType Type = CameraVibrateType.NORMAL;
	public Vector3 TargetOffset;
	public float ChangeOffsetTime;
	public float ChangeOffsetFactor;
}
