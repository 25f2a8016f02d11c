/*
 * Saves the game when the page is disabled, but only if the current title frame ID differs from
 * the one recorded when the page was enabled.
 */
using UnityEngine;

public class HeadFramePage : MonoBehaviour {
	public UITexture Head;

	private int mLastHeadFrame = 0;

	void OnEnable()
	{
		mLastHeadFrame = GameApp.GetInstance().GetUserState().GetCurrentTilteFrameID();
	}

	void OnDisable()
	{
		if (mLastHeadFrame != GameApp.GetInstance().GetUserState().GetCurrentTilteFrameID())
		{
			GameApp.GetInstance().Save();
			Debug.Log("HeadFramePage save.");
		}
	}
}
