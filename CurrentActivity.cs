/*
 * Lazily creates one wrapper around the Unity player's current Java activity and returns that same
 * instance from every getInstance call.
 */
using UnityEngine;

public class CurrentActivity
{
	private static CurrentActivity activity;
	public readonly AndroidJavaObject JavaObject;

	private CurrentActivity()
	{
		if (activity == null) {
			var ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			JavaObject = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}
	
	public static CurrentActivity getInstance() 
	{
		if (activity == null) {
			activity = new CurrentActivity();
		}		
		return activity;
	}
}
