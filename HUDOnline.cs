/// <summary>
/// Hosts the online match HUD. Awake hides every mode page, then shows the one that matches the
/// current game mode and records its HUD type; other modes keep the type None. The score, rebirth
/// and exit buttons share one click handler that tells them apart by GameObject. Exiting goes
/// through a confirmation box tagged with event id 29, and a YES answer runs Exit. Each UI update
/// hides the HUD while the bomb radar or the rebirth-point radar is active.
/// </summary>
public class HUDOnline : HUDBase, UIMsgListener {
	public UnityEngine.GameObject TDMPage;
	public UnityEngine.GameObject KOHPage;
	public UnityEngine.GameObject DominationPage;
	public UnityEngine.GameObject CTFPage;
	public UnityEngine.GameObject FFAPage;
	public UnityEngine.GameObject MutantPage;
	public UnityEngine.GameObject ScorePage;
	public UnityEngine.GameObject RebirthOnline;
	public UnityEngine.GameObject ScoreButton;
	public UnityEngine.GameObject ExitButton;
	public UIRadar BombRadar;
	public UIRadar ChoosePointRebirthRadar;
	private bool mIsScorePageOpen;
	private void Awake ()
	{
		// Sets the shared HUDBase instance, which other HUD scripts such as MutantHUD read.
		instance = this;
		CloseAll();
		mType = HUDType.None;
		
		TDMPage.SetActive(false);
		KOHPage.SetActive(false);
		DominationPage.SetActive(false);
		CTFPage.SetActive(false);
		FFAPage.SetActive(false);
		MutantPage.SetActive(false);
		ScorePage.SetActive(false);	
		RebirthOnline.SetActive(false);
		
		switch(GameApp.GetInstance().GetGameMode().ModePlay) {
		case Mode.VS_KOTH:
			mType = HUDType.VSKOHBattle;	
			KOHPage.SetActive(true);			
			break;
		case Mode.Domination:			
			mType = HUDType.VSDominationBattle;
			DominationPage.SetActive(true);
			break;
		case Mode.VS_TDM:
			mType = HUDType.VSTDMBattle;
			TDMPage.SetActive(true);
			break;
		case Mode.VS_CTF_TDM:
			mType = HUDType.VSCTFBattle;
			CTFPage.SetActive(true);
			break;
		case Mode.VS_FFA:
			mType = HUDType.VSFFABattle;
			FFAPage.SetActive(true);
			break;	
		case Mode.GIANT_BETRAYAL:
			mType = HUDType.VSMutant;
			MutantPage.SetActive(true);
			break;
		}
		
		mIsScorePageOpen = false;
		
		UIEventListener.Get(ScoreButton).onClick += OnClickButton;
		UIEventListener.Get(RebirthOnline).onClick += OnClickButton;
		UIEventListener.Get(ExitButton).onClick += OnClickButton;
		if(m_PlayerHpLabel != null)
		{
			m_PlayerHpLabel.gameObject.SetActive(false);
		}
	}
	
	protected override void OnInit(GameUIBundle bundle) {
		base.OnInit(bundle);
		UnityEngine.Debug.Log("ManagerHUD bundle : " + bundle);
		if(bundle != null) {
			object obj = bundle.Get(BUNDLE_KEY_HUD_TYPE);
			if(obj != null) {
				// The HUD type is stored in the bundle as a boxed int, so it is unboxed to int
				// before the enum cast; only HUDType.Battle loads a sub-HUD.
				LoadHUD((HUDType)(int)obj);
			}			
		}
	}
	
	public void LoadHUD(HUDType type) {
		switch(type) {
		case HUDType.Battle:
			LoadSubUI(new BattleSubHUD());
			break;
		}
	}
	
	public void OpenScorePage(bool open)
	{
		// Toggles the score page and swaps the button sprite between score_d when open and score_n
		// when closed, keeping mIsScorePageOpen in step for the next click.
		if(open)
		{
			ScorePage.SetActive(true);
			ScoreButton.GetComponentInChildren<UISprite>().spriteName = "score_d";
		}
		else
		{
			ScorePage.SetActive(false);
			ScoreButton.GetComponentInChildren<UISprite>().spriteName = "score_n";
		}
		mIsScorePageOpen = open;
	}
	
	private void OnClickButton(UnityEngine.GameObject go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		if(go == ScoreButton)
		{
			if(!mIsScorePageOpen)
				OpenScorePage(true);
			else
				OpenScorePage(false);
		}
		else if(go == RebirthOnline)
		{
			// Asks for a rebirth through the local player and hides the button, so it can't be
			// clicked again until it is shown once more.
			GameApp.GetInstance().GetGameWorld().GetLocalPlayer().SendRebirthRequest();
			
			RebirthOnline.SetActive(false);
		}
		else if(go == ExitButton)
		{
			// Event id 29 ties this box to the check in OnMsgButtonClick.
			UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PVP_EXIT_MIDDLE"), (byte)UIMessageListType.INVIGATION_EVENT, (byte)29);				
		}
	}
	
	public void Exit()
	{
		// Sends a leave-room request and clears the lobby room state. It then closes out the
		// battle as a loss, submits the scores and switches to UI phase 16.
		LeaveRoomRequest request = new LeaveRoomRequest();
		GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		Lobby.GetInstance().IsMasterPlayer = false;
		Lobby.GetInstance().SetCurrentRoomID(-1);
		
		if(GameApp.GetInstance().GetGameWorld()!= null)
		{
			GameApp.GetInstance().GetGameWorld().Exit = true;
			GameApp.GetInstance().GetGameWorld().GetLocalPlayer().OnQuitOnline();
			GameApp.GetInstance().GetGameWorld().SetGameState(GameState.GameOverUILose);
			GameApp.GetInstance().GetGameWorld().SubmitBattleScores();
		}
		GameApp.GetInstance().GetUIStateManager().FrGoToPhase(16, false, false, false);
	}
	
	public void ForceExit()
	{
		// Does the same teardown as Exit, but without sending a LeaveRoomRequest.
		Lobby.GetInstance().IsMasterPlayer = false;
		Lobby.GetInstance().SetCurrentRoomID(-1);
		
		if(GameApp.GetInstance().GetGameWorld()!= null)
		{
			GameApp.GetInstance().GetGameWorld().Exit = true;
			GameApp.GetInstance().GetGameWorld().GetLocalPlayer().OnQuitOnline();
			GameApp.GetInstance().GetGameWorld().SetGameState(GameState.GameOverUILose);
			GameApp.GetInstance().GetGameWorld().SubmitBattleScores();
		}
		GameApp.GetInstance().GetUIStateManager().FrGoToPhase(16, false, false, false);
	}
	
	protected override void OnUIUpdate() {
		base.OnUIUpdate();
		UpdatePlayerHP();
		if(BombRadar.gameObject.activeSelf)
		{
			Hide();
		}
		
		if(ChoosePointRebirthRadar.gameObject.activeSelf)
		{
			Hide();
		}
	}
	
	public override void HideWhenWaitingRebirth ()
	{
		base.HideWhenWaitingRebirth ();
		
		BombRadar.gameObject.SetActive(false);
	}
	
	public void ActiveBombPage(float radius, AdvancedSkill.EMissleType type, short skillID = (short)0)
	{
		// Sets up and opens the bomb radar only when it is closed; calls made while it is open
		// change nothing, including the radius, type and skill id.
		if(!BombRadar.gameObject.activeSelf)
		{
			BombRadar.gameObject.SetActive(true);
			BombRadar.GetComponent<UIRadar>().SetBombIconRadius(radius);
			BombRadar.GetComponent<UIRadar>().BombType = type;
			BombRadar.GetComponent<UIRadar>().SkillId = skillID;
		}
	}
	
	public void HideRebirthPage()
	{
		if(ChoosePointRebirthRadar.gameObject.activeSelf)
		{
			ChoosePointRebirthRadar.gameObject.SetActive(false);
		}
	}
	
	public void ActiveRebirthPage()
	{
		if(!ChoosePointRebirthRadar.gameObject.activeSelf)
		{
			ChoosePointRebirthRadar.gameObject.SetActive(true);
		}
	}
	
	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// Only the exit confirmation is handled here; the box closes whether YES or another button
		// was pressed.
		if(whichMsg.EventId == 29)
		{
			if(buttonId == UIMsg.UIMsgButton.YES)
			{
				Exit();
			}
			
			UIMsgBox.instance.CloseMessage();
		}
	}
}
