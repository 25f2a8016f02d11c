/*
 * Capture-the-flag score display. It waits until the game world has a local player, then shows
 * each team's score against the lobby's win value every frame and lights the icon of the local
 * player's team.
 */
using UnityEngine;

public class CTFHUD : MonoBehaviour
{
	public static CTFHUD mInstance;
	public UILabel BlueScore;
	public UILabel RedScore;
	public UISprite SelfRedIcon;
	public UISprite SelfBlueIcon;
	private bool mResetComplete = false;

	void Start()
	{
		mInstance = this;
		mResetComplete = false;
		// The local player may not exist yet when Start runs, so Update keeps checking until it
		// does.
		if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
		{
			mResetComplete = true;
			Reset();
		}
	}

	void Update()
	{
		if (!mResetComplete)
		{
			if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
			{
				mResetComplete = true;
				Reset();
			}
			return;
		}
		// TeamScores[0] is shown as blue and [1] as red, for example "3/10".
		BlueScore.text = GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[0] + "/" + Lobby.GetInstance().WinValue;
		RedScore.text = GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[1] + "/" + Lobby.GetInstance().WinValue;
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	public void Reset()
	{
		BlueScore.text = "0/" + Lobby.GetInstance().WinValue;
		RedScore.text = "0/" + Lobby.GetInstance().WinValue;
		// Any team other than Blue shows the red icon.
		bool isBlue = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team == TeamName.Blue;
		SelfBlueIcon.gameObject.SetActive(isBlue);
		SelfRedIcon.gameObject.SetActive(!isBlue);
	}
}
