/*
 * Remembers the latest shake config and the Time.time at which it started.
 */
using UnityEngine;

public class CameraVibrateController
{
	protected CameraVibrateConfig mConfig;
	protected float mStartTime;

	public void Vibrate(CameraVibrateConfig config)
	{
		mConfig = config;
		mStartTime = Time.time;
	}
}
