// Stand-in for the Facebook SDK's FB class (Unity SDK 5/6): Init completes, nobody logs in (Login leaves the game for the login app and comes back, as on a device: the scene's objects get OnApplicationPause(true), then (false); it answers a cancelled login) and API calls answer an error.
using System;
using UnityEngine;

public sealed class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get { return false; } }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		Debug.Log("FB.Login(" + scope + "): cancelled");
		foreach (bool pause in new[] { true, false })
			foreach (GameObject g in EngineLoop.SceneObjects())
				if (g.activeInHierarchy) g.SendMessage("OnApplicationPause", pause, SendMessageOptions.DontRequireReceiver);
		if (callback != null) callback(new FBResult("login cancelled"));
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm formData)
	{
		Debug.Log("FB.API(" + query + ", " + method + "): not logged in");
		if (callback != null) callback(new FBResult("not logged in"));
	}
}
