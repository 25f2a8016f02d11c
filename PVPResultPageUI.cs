/*
 * Drives the PVP result screen: three tab pages, a 15-second countdown and the exit back to a
 * menu. Start shows the rank page and hides the exit button; after 5 seconds Update switches to
 * the self-statistics page and enables exit, and before then every tab and exit click is ignored.
 * When the countdown reaches zero outside a lobby room, Update calls Exit, which records
 * achievements and play counts, clears the lobby room and loads a menu scene. RestartGame undoes
 * Awake's hiding of the HUD and removes this page.
 */
using UnityEngine;

public class PVPResultPageUI : MonoBehaviour, UIMsgListener
{
	public enum PVPResultPageType
	{
		SelfPage,
		RankPage,
		AchievePage,
		
		/// <summary>
		/// Number of pages, not a page itself; ChangePage has no case for it.
		/// </summary>
		PageCount
	}
	public static PVPResultPageUI mInstance;
	
	public UIWidgetSet SelfStatisticButton;
	public UIWidgetSet RankButton;
	public UIWidgetSet AchieveButton;
	public UISprite Highlight_Self;
	public UISprite Highlight_Rank;
	public UISprite Highlight_Achieve;
	public PVPSelfStatisticPageScript SelfStatiticPage;
	public GameObject RankPage;
	public GameObject AchievePage;
	public GameObject ExitButton;
	public GameObject FBButton;
	public GameObject TTButton;
	
	public UILabel CountDown;
	public GameObject WaitingTipObj;
	
	/// <summary>
	/// Starts as SelfPage, the enum default, so ChangePage(SelfPage) returns at once until another
	/// page has been opened; Start opens RankPage first.
	/// </summary>
	PVPResultPageType mCurrentPage;
	float mTime;
	bool mIsWaiting;
	
	public PVPResultPageType CurrentPage
	{
		get
		{
			return mCurrentPage;
		}
	}
	
	void Awake()
	{
		mInstance = this;
		
		
		SelfStatiticPage.gameObject.SetActive(false);
		RankPage.SetActive(false);
		AchievePage.SetActive(false);		
		
		UIEventListener.Get(SelfStatisticButton.gameObject).onClick += OnButtonClick;
		UIEventListener.Get(RankButton.gameObject).onClick += OnButtonClick;
		UIEventListener.Get(AchieveButton.gameObject).onClick += OnButtonClick;
		UIEventListener.Get(ExitButton).onClick += OnButtonClick;
		UIEventListener.Get(FBButton).onClick += OnButtonClick;
		UIEventListener.Get(TTButton).onClick += OnButtonClick;
		
		if (HUDBase.instance != null) {
			HUDBase.instance.gameObject.SetActive(false);
		}
		if (UIRadar.mInstance != null) {
			UIRadar.mInstance.gameObject.SetActive(false);
		}
		
		// The waiting tip is shown only while the lobby has a current room, meaning an ID other
		// than -1.
		WaitingTipObj.SetActive((Lobby.GetInstance().GetCurrentRoomID() != -1));
		
		// The Facebook button stays only when AndroidConstant.isFacebook() is true; the Twitter
		// button is always hidden.
		if(!AndroidConstant.isFacebook())
		{
			FBButton.SetActive(false);
		}
		
		TTButton.SetActive(false);
	}
	
	// Use this for initialization
	void Start () 
	{
		// mTime marks the start of both the 15-second countdown and the 5-second wait in Update.
		mTime = Time.time;
		mIsWaiting = true;
		SelfStatisticButton.SetAlpha(0.5f);
		RankButton.SetAlpha(0.5f);
		AchieveButton.SetAlpha(0.5f);
		ChangePage(PVPResultPageType.RankPage);
		ExitButton.SetActive(false);
	}
	
	void OnDestroy()
	{
		mInstance = null;
		UIMsgBox.instance.CloseMessage();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Example: 3.2 s after Start, remainder = ceil(11.8) = 12; the label stops changing once
		// remainder drops below 0.
		float currentTime = Time.time - mTime;
		int remainder = Mathf.CeilToInt(15f - currentTime);
		
		if ( remainder >= 0 ){
			CountDown.text = remainder.ToString();
		}
		
		// The automatic exit happens only outside a lobby room; inside one, the page stays until
		// the player exits.
		if ( remainder <= 0 ) {
			if ( Lobby.GetInstance().GetCurrentRoomID() == -1){
				Exit();
			}
		}
		
		if ( mIsWaiting && currentTime >= 5 ){
			mIsWaiting = false;
			ChangePage(PVPResultPageType.SelfPage);
			ExitButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// Does nothing when the page is already current; otherwise it hides, dims to 0.5 alpha and
	/// unhighlights the current page's widgets, then shows, brightens and highlights the new one.
	/// </summary>
	public void ChangePage(PVPResultPageType page)
	{
		if ( page == mCurrentPage){
			return;
		}
		
		// close current page
		switch (mCurrentPage)
		{
			case PVPResultPageType.SelfPage: 
			{
				SelfStatiticPage.gameObject.SetActive(false);
				SelfStatisticButton.SetAlpha(0.5f);
				Highlight_Self.gameObject.SetActive(false);
				break;
			}
			case PVPResultPageType.RankPage: 
			{
				RankPage.SetActive(false);
				RankButton.SetAlpha(0.5f);
				Highlight_Rank.gameObject.SetActive(false);
				break;
			}
			case PVPResultPageType.AchievePage: 
			{
				AchievePage.SetActive(false);
				AchieveButton.SetAlpha(0.5f);
				Highlight_Achieve.gameObject.SetActive(false);
				break;
			}
		}
		
		// open new page
		switch (page)
		{
			case PVPResultPageType.SelfPage: 
			{
				// The self page is opened through its script rather than by activating its object.
				SelfStatiticPage.OpenPage();
				SelfStatisticButton.SetAlpha(1.0f);
				Highlight_Self.gameObject.SetActive(true);
				
				break;
			}
			case PVPResultPageType.RankPage: 
			{
				RankPage.SetActive(true);
				RankButton.SetAlpha(1.0f);
				Highlight_Rank.gameObject.SetActive(true);
				break;
			}
			case PVPResultPageType.AchievePage: 
			{
				AchievePage.SetActive(true);
				AchieveButton.SetAlpha(1.0f);
				Highlight_Achieve.gameObject.SetActive(true);
				break;
			}
		}
		
		mCurrentPage = page;
	}
	
	public void OnButtonClick(GameObject go)
	{
		if (go == SelfStatisticButton.gameObject)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The click sound still plays while waiting, but the page does not change.
			if ( mIsWaiting ) {
					return;
			}
			
			ChangePage(PVPResultPageType.SelfPage);
        }
        else if (go == RankButton.gameObject)
        {
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			if ( mIsWaiting ) {
					return;
			}
			
			ChangePage(PVPResultPageType.RankPage);
        }
        else if (go == AchieveButton.gameObject)
        {
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			if ( mIsWaiting ) {
					return;
			}
			
			ChangePage(PVPResultPageType.AchievePage);
        }
		else if (go == ExitButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			
			if ( mIsWaiting ) {
					return;
			}
			
			ExitButton.SetActive(false);
			Exit();
		}
		else if( go == FBButton)
		{
			// Both sharing paths need internet and save a screenshot first; without a valid
			// session, the pause manager is flagged for a PVP score post and a login is started
			// instead of posting.
			if( GameApp.GetInstance().IsConnectedToInternet())
			{
						Application.CaptureScreenshot("tempscreens.png");
				
						if (FacebookTools.isSessionValid()==false)
						{
							ApplicationPauseManager.mInstance.IsPostingToFacebook=true;
							ApplicationPauseManager.mInstance.currentType=ApplicationPauseManager.EPostingType.PVP_SCORE;
							FacebookTools.CallFBLogin();
						}
						else
						{
							ApplicationPauseManager.mInstance.StartCoroutine(
								ApplicationPauseManager.mInstance.postToFacebook(
								ApplicationPauseManager.EPostingType.PVP_SCORE));
						}			
				}
		}
		else if(go==TTButton)
		{
			if( GameApp.GetInstance().IsConnectedToInternet())
			{
				Application.CaptureScreenshot("tempscreens.png");
				ApplicationPauseManager.mInstance.StartCoroutine(
						ApplicationPauseManager.mInstance.postToTwitter(
							ApplicationPauseManager.EPostingType.PVP_SCORE)
					);
			}
		}
	}
		
	public void Exit()
	{
		// A win also adds a weapon win, and the combo-win check receives the result either way.
		if ( GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin)
		{
			GameApp.GetInstance().GetUserState().Achievement.AddWeaponWinWith();
			GameApp.GetInstance().GetUserState().Achievement.CheckComboWins(true);
		}
		else{
			GameApp.GetInstance().GetUserState().Achievement.CheckComboWins(false);
		}
	
		GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVPInfo().playTime++;
		
		GameApp.GetInstance().GetUserState().Achievement.AddWeaponUsed();
		GameApp.GetInstance().GetUserState().AnalysisManager.SetCurrentPlayRecord();
		
		Lobby.GetInstance().IsMasterPlayer = false;
		Lobby.GetInstance().SetCurrentRoomID(-1);
		// The leave-room request is sent only while connected, and the same check chooses the menu
		// scene.
		if ( GameApp.GetInstance().GetNetworkManager().IsConnected() ) {
				LeaveRoomRequest request = new LeaveRoomRequest();
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			GameWorld.LoadLevel("MultiMenu", ELevelType.MENU);
		}else {
			GameWorld.LoadLevel("MainMenu", ELevelType.MENU);
		}
	}
	
	/// <summary>
	/// Restores the HUD and radar that Awake hid, destroys every PlayerInfoUI in the shared list
	/// and clears it, then destroys this page.
	/// </summary>
	public void RestartGame()
	{
		if (HUDBase.instance != null) {
			HUDBase.instance.gameObject.SetActive(true);
		}
		if (UIRadar.mInstance != null) {
			UIRadar.mInstance.gameObject.SetActive(true);
		}
		foreach (PlayerInfoUI playerInfo in PlayerInfoUI.PlayerInfoUI_List)
		{
			Destroy(playerInfo.gameObject);
		}
		PlayerInfoUI.PlayerInfoUI_List.Clear();
		Destroy(this.gameObject);
	}
	
	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// Only message 23 is handled: OK sets the lobby's register flag and exits, and any button
		// closes the message box.
		if ( whichMsg.EventId == 23 )
		{
			if ( buttonId == UIMsg.UIMsgButton.OK )	
			{
				Lobby.GetInstance().NeedToTurnRegister = true;
				Exit();
			}
			UIMsgBox.instance.CloseMessage();
		}
	}
}
