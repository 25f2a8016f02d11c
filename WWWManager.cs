/*
 * Sends the HTTP requests (WWWRequest) through a WWWBehaviorScript kept across levels, and handles
 * their replies on the game loop: WWWBehaviorScript.Update calls ProcessReceivedPackets.
 */
using System.Collections.Generic;
using UnityEngine;

public class WWWManager
{
	protected WWWBehaviorScript mBehaviorScript;
	protected List<WWWRequest> mReceivedList = new List<WWWRequest>();

	public WWWManager()
	{
	}

	public void SendRequest(WWWRequest request)
	{
		if (mBehaviorScript == null)
		{
			GameObject obj = new GameObject("WWWManager");
			Object.DontDestroyOnLoad(obj);
			mBehaviorScript = obj.AddComponent<WWWBehaviorScript>();
		}
		mBehaviorScript.SendRequest(request);
	}

	public void AddReceivedRequest(WWWRequest request)
	{
		mReceivedList.Add(request);
	}

	public void ProcessReceivedPackets()
	{
		while (mReceivedList.Count > 0)
		{
			WWWRequest request = mReceivedList[0];
			mReceivedList.RemoveAt(0);
			request.ProcessResponse();
		}
	}
}
