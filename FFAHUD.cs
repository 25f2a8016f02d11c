/*
 * Shows the name, score and head of both the local player and the current leader in a free-for-all
 * match. Reset fills the local player's labels once a local player exists, and Update retries it
 * each frame until then, returning early. After that, each frame rewrites both scores from the
 * local player's statistics and the world's top score. The leader's name, colour, head and frame
 * change only when a different player holds the top seat.
 */
using UnityEngine;
public class FFAHUD : MonoBehaviour {
	public static FFAHUD mInstance;
	public UILabel TopScore;
	public UILabel TopName;
	public UITexture TopHead;
	public UISprite TopHeadFrame;
	public UILabel SelfScore;
	public UILabel SelfName;
	public UITexture SelfHead;
	public UISprite SelfHeadFrame;
	private bool mResetComplete = false;
	private Texture mTopHeadDefault;
	/// <summary>
	/// The last leader drawn, so the leader's name and head are rebuilt only when the top player
	/// changes.
	/// </summary>
	private Player mLastTopPlayer = null;
	
	void Start() {
		mInstance = this;
		mResetComplete = false;
		
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
		{
			mResetComplete = true;
			Reset();
		}
		
		// Kept so the leader's head can go back to the default texture when a new leader has no
		// photo.
		mTopHeadDefault = TopHead.mainTexture;
		
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
		{
			SocialManager.UpdateHead((GameApp.GetInstance().GetGameWorld().GetLocalPlayer().SocialPlayer), SelfHead);
			GameWorld.RefreshHeadFrame(SelfHeadFrame, GameApp.GetInstance().GetGameWorld().GetLocalPlayer());
		}
	}
	
	void OnDestroy() {
		mInstance = null;
	}

	// Update is called once per frame
	void Update () {
		if(!mResetComplete)
		{
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
			{
				mResetComplete = true;
				Reset();
			}
			else
			{
				return;
			}
		}

		TopScore topInfo = GameApp.GetInstance().GetGameWorld().BattleInfo.TopScore;
		
		SelfScore.text = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().VSStatistics.FfaScore + " / " + Lobby.GetInstance().WinValue;
		TopScore.text = topInfo.score + " / "+ Lobby.GetInstance().WinValue;
		
		Player player = GameApp.GetInstance().GetGameWorld().GetPlayerBySeatID(topInfo.seatID);
		if(player != null && mLastTopPlayer != player)
		{		
			mLastTopPlayer = player;
			TopName.text = player.Name;
			TopName.color = UIConstant.FFA_SEAT_COLOR[player.GetSeatID()];
			// Falls back to the default texture when the leader has no social profile, or has no
			// photo while another texture is shown; otherwise SocialManager supplies the head.
			if(player.SocialPlayer == null || (!player.SocialPlayer.HasPhoto() && TopHead.mainTexture != mTopHeadDefault))
			{
				TopHead.mainTexture = mTopHeadDefault;
			}
			else
			{
				SocialManager.UpdateHead((player.SocialPlayer), TopHead);
			}
			
			GameWorld.RefreshHeadFrame(TopHeadFrame, player);
		}
	}
	
	public void Reset()
	{
		SelfName.text = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetName();
		SelfName.color = UIConstant.FFA_SEAT_COLOR[GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSeatID()];
		SelfScore.text = "0 / " + Lobby.GetInstance().WinValue;
		
		TopName.text = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetName();
		TopScore.text =  "0 / " + Lobby.GetInstance().WinValue;
		GameWorld.RefreshHeadFrame(SelfHeadFrame, GameApp.GetInstance().GetGameWorld().GetLocalPlayer());
	}
}
