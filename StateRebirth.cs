/*
 * Drives the death and respawn overlay for the local player. Update polls the player's state each
 * frame. On entering a rebirth-wait, initial-loadout or boss-skill-choice state it sets the panel
 * up once, hides combat HUD parts and chooses a paid, disabled, GO or page layout. It then pulses
 * a countdown label. Clicks go through OnButtonClicked to RebirthClicked, which charges mithril
 * and doubles the price. ClickEffectFinied then respawns locally or sends a network request. A
 * video path respawns later in CheckVideo. Leaving those states resets the panel and restores the
 * HUD.
 */
using System;
using UnityEngine;
using Sw;

public class StateRebirth : MonoBehaviour 
{
	public UILabel m_Number;
	public UILabel mRebirthMithril;
	public GameObject RebirthObj;
	public GameObject ExitButton;
	public GameObject RebirthButton;
	public GameObject UnabledButton;
	public GameObject GoButton;
	public GameObject VideoRebirthButton;
	/// <summary>
	/// When true, the starting price is 5 instead of 15, the GO button is used, and
	/// ClickEffectFinied takes the loadout id from LoadoutPage's selected VS tab.
	/// </summary>
	public bool IsForPVP = false;
	public LoadoutPageScript LoadoutPage;
	public SelectMutantSkillPage MutantSkillPage;

	/// <summary>
	/// Records which page the last VS setup opened, so Update can tell when the player's state no
	/// longer matches it.
	/// </summary>
	private const int OPEN_NULL = 0;
	private const int OPEN_LOADOUT = 1;
	private const int OPEN_BOSSSKILL = 2;

	private bool mIsjudgeAD = true;

	/// <summary>
	/// Seconds a coop rebirth click blocks the countdown; after that the wait is released if the
	/// player is still in a rebirth-wait state.
	/// </summary>
	private float mCoopRebirthClickedWaitingTime = 15f;

	/// <summary>
	/// Static request to reopen RebirthObj; Update consumes and clears it only while the player is
	/// in one of the waiting states.
	/// </summary>
	[NonSerialized]
	public static bool needShowRebithObj = false;
	
	/// <summary>
	/// One-shot guard so the setup block runs on the first frame of a waiting state; it is cleared
	/// when that state ends or the open page no longer matches it.
	/// </summary>
	private bool bRebirthInit = false;
	/// <summary>
	/// Elapsed time at which the next label pulse starts, always one second after the current pulse
	/// start. In Update a local Timer has the same name, hence this.rebirthTimer there.
	/// </summary>
	private float rebirthTimer = 0;
	private float rebirthAnimaStartTimer = 0;
	/// <summary>
	/// Captured once so each pulse scales and fades relative to the label's original size and
	/// colour.
	/// </summary>
	private Vector3 mBaseScale;
	private Color mBaseColor;
	private Player player;
	/// <summary>
	/// Loadout id sent with an online rebirth request; it starts from the user's current customize
	/// id and, in PVP, is replaced by the selected VS tab when the player confirms.
	/// </summary>
	private int mCurrentPVPLoadoutID;

	/// <summary>
	/// Price of the next paid rebirth, kept only in encoded string form; every read decodes it
	/// through AntiCracking and every write re-encodes it with the same key. Being static, it is
	/// shared by all instances and reset by each Awake.
	/// </summary>
	private static string _currentRebirthMithril;
	private static int currentRebirthMithril {
		get {
			return AntiCracking.DecryptBufferStr(_currentRebirthMithril, "fuhuojiage");
		}
		set {
			_currentRebirthMithril = AntiCracking.CryptBufferStr(value, "fuhuojiage");
		}
	}
	/// <summary>
	/// Thirty-second limit for the VS initial loadout choice; setup starts it with Do(), and when
	/// it is Ready, Update confirms the choice through ClickEffectFinied.
	/// </summary>
	private Timer chooseTimer = null;

	/// <summary>
	/// Set by a coop rebirth click. While it is set, the rebirth countdown is frozen until
	/// mCoopRebirthClickedWaitingTime passes from mCoopRebirthClickedTime.
	/// </summary>
	private bool mIsCoopRebirthClicked = false;
	private float mCoopRebirthClickedTime = 0;

	/// <summary>
	/// Once set by a local respawn or a started video, Update no longer shows the video rebirth
	/// button.
	/// </summary>
	private bool mIsRebirth = false;
	private bool mIsReadyToShowMovie = false;
	
	private SystemLanguage language;

	void Awake ()
	{
		language = Application.systemLanguage;
        Debug.Log("EUserLanguage language = " + language);

		chooseTimer = new Timer(30, false);
		RebirthObj.SetActive(false);
		bRebirthInit = false;
		rebirthTimer = 0;
		rebirthAnimaStartTimer = 0;
		mBaseScale = m_Number.transform.localScale;
		mBaseColor = m_Number.color;
		
		// This can still be null; Update retries the lookup every frame.
		player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		if (IsForPVP)
		{
			mCurrentPVPLoadoutID = GameApp.GetInstance().GetUserState().GetCurrentCustomizeDataID();
			currentRebirthMithril = 5;
		}
		else
		{
			currentRebirthMithril = 15;
		}
		if (ExitButton != null)
		{
			UIEventListener.Get(ExitButton).onClick += OnButtonClicked;
		}
		UIEventListener.Get(RebirthButton).onClick += OnButtonClicked;
		// The video rebirth button is wired only in single-player, the only mode in which Update
		// shows it.
		if (GameApp.GetInstance().GetGameMode().IsSingle())
		{
			UIEventListener.Get(VideoRebirthButton).onClick += OnButtonClicked;
		}
	}

	private int mWhichIsOpen = OPEN_NULL;

	/// <summary>
	/// Finishes a video rebirth once GameApp.IsVideo is set. It restores time (the video click
	/// paused it), respawns the player, hides the button and clears the flag so it runs once.
	/// </summary>
	private void CheckVideo()
	{
		if (GameApp.IsVideo)
		{
			Debug.Log("call VideoRebirth!");
			if (player != null && VideoRebirthButton != null)
			{
				Debug.Log("call VideoRebirth 2!");
				Time.timeScale = 1;
				player.ReSpawnPVE();
				VideoRebirthButton.SetActive(false);
				GameApp.IsVideo = false;
			}
		}
	}
	
	void Update () 
	{
		if (player == null) player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		if (GameApp.GetInstance().AppStatus == 1 &&
		    GameApp.GetInstance().NativeXVideoStatus == 1)
		{
			CheckVideo();
		}
		if (player != null)
		{
			if ((player.State == Player.WAIT_REBIRTH_STATE
				|| player.State == Player.WAIT_VS_REBIRTH_STATE
				|| player.State == Player.VS_INIT_LOADOUT_STATE
				|| player.IsInChooseBossSkillState()))
			{
				// In single-player the video button is shown only when both native statuses are 1,
				// no rebirth has happened yet and an ad is ready; in every other single-player
				// case it is hidden.
				if (GameApp.GetInstance().GetGameMode().IsSingle())
				{
					if (GameApp.GetInstance().AppStatus == 1)
					{
						if (GameApp.GetInstance().NativeXVideoStatus == 1)
						{
							if (!mIsRebirth)
							{
								if (AndroidPluginScript.IsReadyAdcolony())
								{
									if (!VideoRebirthButton.activeSelf)
									{
										VideoRebirthButton.SetActive(true);
									}
								}
								else
								{
									if (VideoRebirthButton.activeSelf)
									{
										VideoRebirthButton.SetActive(false);
									}
								}
							}
						}
						else 
						{
							if (VideoRebirthButton.activeSelf)
							{
								VideoRebirthButton.SetActive(false);
							}
						}
					}
					else 
					{
						if (VideoRebirthButton.activeSelf)
						{
							VideoRebirthButton.SetActive(false);
						}
					}					
				}
				if (needShowRebithObj)
				{
					RebirthObj.SetActive(true);
					needShowRebithObj = false;
				}
				if (!bRebirthInit)
				{
					bRebirthInit = true;
					// In a VS rebirth wait, a player with the spawn-point skill gets the online
					// HUD's rebirth page instead of RebirthObj; HUDBase.instance must then be a
					// HUDOnline.
					if (player.GetSkills().HasSkill(Sw.EnhanceSkillConfig.SkillsType.CHOOSE_SPAWN_POINT)
						&& player.State == Player.WAIT_VS_REBIRTH_STATE)
					{
						HUDOnline hudOnline = (HUDOnline)HUDBase.instance;
						hudOnline.ActiveRebirthPage();
					}
					else
					{
						RebirthObj.SetActive(true);
					}
					rebirthAnimaStartTimer = 0;
					// With the start at 0 and the threshold at 1, the first pulse covers elapsed
					// time 0 to 1.
					this.rebirthTimer = 1;
					// Re-enables the collider that the previous paid rebirth disabled.
					RebirthButton.collider.enabled = true;
					mIsCoopRebirthClicked = false;

					// hide hp
					if (HUDBase.instance != null
						&& HUDBase.instance.m_Weapon != null
						&& HUDBase.instance.m_Weapon.gameObject.activeSelf)
					{
						HUDBase.instance.m_Weapon.gameObject.SetActive(false);
						HUDBase.instance.PlayerHPObj.SetActive(false);
					}
					if (StateBuff.mInstance != null && StateBuff.mInstance.gameObject.activeSelf)
					{
						StateBuff.mInstance.gameObject.SetActive(false);
					}

					if (player.State == Player.WAIT_REBIRTH_STATE
						|| player.State == Player.WAIT_VS_REBIRTH_STATE)
					{
						mRebirthMithril.text = currentRebirthMithril.ToString();
						// When the player cannot afford the price, only the disabled button shows;
						// the mithril check is repeated at click time.
						if (player.GetUserState().GetMithril() < currentRebirthMithril)
						{
							RebirthButton.SetActive(false);
							UnabledButton.SetActive(true);
							if (IsForPVP)
							{
								GoButton.SetActive(false);
							}
						}
						else
						{
							RebirthButton.SetActive(true);
							UnabledButton.SetActive(false);
							if (IsForPVP)
							{
								GoButton.SetActive(false);
							}
						}
					}
					else
					{
						// Loadout and boss-skill states offer no paid rebirth. PVP shows GO and
						// starts the thirty-second choice timer.
						UnabledButton.SetActive(false);
						RebirthButton.SetActive(false);
						if (IsForPVP)
						{
							GoButton.SetActive(true);
							chooseTimer.Do();
						}
					}
					if (GameApp.GetInstance().GetGameMode().IsVSMode())
					{
						if (HUDBase.instance != null && UIRadar.mInstance != null)
						{
							HUDBase.instance.m_JoystickManager.gameObject.SetActive(false);
							HUDBase.instance.m_BossStickmanager.gameObject.SetActive(false);
							UIRadar.mInstance.gameObject.SetActive(false);
						}
						if (player.IsInChooseBossSkillState())
						{
							MutantSkillPage.gameObject.SetActive(true);
							MutantSkillPage.OpenPage(player.BossIndex, player.BossSkillScore);
							LoadoutPage.gameObject.SetActive(false);

							//选技能hde干掉
							if (HUDBase.instance != null && HUDBase.instance.m_Weapon != null)
							{
								HUDBase.instance.m_Weapon.Hide();
								HUDBase.instance.PlayerHPObj.SetActive(false);
							}
							if (StateBuff.mInstance != null)
							{
								StateBuff.mInstance.gameObject.SetActive(false);
							}
							
							mWhichIsOpen = OPEN_BOSSSKILL;
						}
						else
						{
							MutantSkillPage.gameObject.SetActive(false);
							LoadoutPage.gameObject.SetActive(true);
							// GIANT_BETRAYAL shows only the coop tab. Other VS modes enable the
							// first N VS tabs, where N is the online customize size, so N must not
							// exceed VsTabScriptList.Count.
							if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
							{
								LoadoutPage.CoopTabScript.gameObject.SetActive(true);
								for (int j = 0; j < LoadoutPage.VsTabScriptList.Count; ++j)
								{
									LoadoutPage.VsTabScriptList[j].gameObject.SetActive(false);
								}
							}
							else
							{
								LoadoutPage.CoopTabScript.gameObject.SetActive(false);
								int vsTabNumber = GameApp.GetInstance().GetUserState().GetOnlinePlayer().GetOnlineCustomizeSize();
								for (int j = 0; j < vsTabNumber; ++j)
								{
									LoadoutPage.VsTabScriptList[j].gameObject.SetActive(true);
								}
							}
							mWhichIsOpen = OPEN_LOADOUT;
						}
					}
				}
				// If the state changed while a page is open, the panel resets and the frame stops,
				// so the next waiting state runs setup again.
				if (mWhichIsOpen == OPEN_LOADOUT)
				{
					//在界面中自行变动仍需要面板打开，必须让显示状态与游戏状态同步。
					if (player.State != Player.WAIT_REBIRTH_STATE
						&& player.State != Player.WAIT_VS_REBIRTH_STATE
						&& player.State != Player.VS_INIT_LOADOUT_STATE)
					{
						mWhichIsOpen = OPEN_NULL;
						//如果翻开过一次重复刷新UI
						bRebirthInit = false;
						return;
					}
				}
				else if (mWhichIsOpen == OPEN_BOSSSKILL)
				{
					//在界面中自行变动仍需要面板打开，必须让显示状态与游戏状态同步。
					if (!player.IsInChooseBossSkillState())
					{
						mWhichIsOpen = OPEN_NULL;
						bRebirthInit = false;
						return;
					}
				}

				Timer rebirthTimer = player.GetRebirthTimer();
				float rebirthScale = 1;
				if (player.IsInChooseBossSkillState())
				{
					//process choose Skill timer
					float chooseSKillTimeSpan = MutantSkillPage.GetChooseSkillSpanTime();
					// Each branch below runs the same one-second pulse. For example, with a start
					// of 3.0 and an elapsed time of 3.4, the scale is 1.4 and the alpha is base.a
					// − 0.4; at 4.0 a new pulse begins.
					if (chooseSKillTimeSpan >= this.rebirthTimer)//初始状态进入就会满足该条件
					{
						rebirthAnimaStartTimer = chooseSKillTimeSpan;
						this.rebirthTimer = chooseSKillTimeSpan+1;
					}
					else
					{
						if (m_Number != null)
						{
							if (GameApp.GetInstance().GetGameMode().IsVSMode())
							{
								// The remaining seconds are rounded up, so 2.1 seconds left shows
								// 3.
								m_Number.text = Mathf.CeilToInt(MutantSkillPage.GetChooseSkillRestTime()).ToString();
							}
						}
						rebirthScale = 1 + (chooseSKillTimeSpan - rebirthAnimaStartTimer);
						m_Number.gameObject.SetActive(true);
						m_Number.transform.localScale = new Vector3(mBaseScale.x * rebirthScale, mBaseScale.y * rebirthScale, 1);
						m_Number.color = new Color(mBaseColor.r, mBaseColor.g, mBaseColor.b, mBaseColor.a + 1 - rebirthScale);
					}
				}
				else if (player.State == Player.VS_INIT_LOADOUT_STATE)
				{
					//process choose loadout timer
					float chooseTimeSpan = chooseTimer.GetTimeSpan();
					if (chooseTimeSpan >= this.rebirthTimer)//初始状态进入就会满足该条件
					{
						rebirthAnimaStartTimer = chooseTimeSpan;
						this.rebirthTimer = chooseTimeSpan+1;
					}
					else
					{
						if (m_Number != null)
						{
							if (GameApp.GetInstance().GetGameMode().IsVSMode())
							{
								m_Number.text = Mathf.CeilToInt(chooseTimer.GetInterval() - chooseTimer.GetTimeSpan()).ToString();
							}
						}
						rebirthScale = 1 + (chooseTimeSpan - rebirthAnimaStartTimer);
						m_Number.gameObject.SetActive(true);
						m_Number.transform.localScale = new Vector3(mBaseScale.x * rebirthScale, mBaseScale.y * rebirthScale, 1);
						m_Number.color = new Color(mBaseColor.r, mBaseColor.g, mBaseColor.b, mBaseColor.a + 1 - rebirthScale);
					}
					// When the thirty seconds run out, the current tab is confirmed automatically,
					// as if GO had been pressed.
					if (chooseTimer.Ready())
					{
						ClickEffectFinied();
					}
				}
				else if (!rebirthTimer.Ready())
				{
				    // After a coop click the countdown is frozen, not animated, until the wait
				    // below expires.
				    if (!mIsCoopRebirthClicked)
				    {
					    //process rebirth timer
					    float rebirthTimeSpan = rebirthTimer.GetTimeSpan();
					    if (rebirthTimeSpan >= this.rebirthTimer)//初始状态进入就会满足该条件
					    {
						    rebirthAnimaStartTimer = rebirthTimeSpan;
						    this.rebirthTimer = rebirthTimeSpan + 1;
					    }
					    else
					    {
						    // Truncation gives the shown second; for example, an elapsed time of
						    // 2.3 gives (int)3.7 = 3. VS modes show the player's own remaining
						    // time instead.
						    int t = (int)(6 - rebirthTimeSpan);
						    if (m_Number != null)
						    {
							    if (GameApp.GetInstance().GetGameMode().IsVSMode())
							    {
								    m_Number.text = player.GetVSRebirthRemainingTime().ToString();
							    }
							    else
							    {
								    m_Number.text = t.ToString();
							    }
						    }
						    rebirthScale = 1 + (rebirthTimeSpan - rebirthAnimaStartTimer);
						    m_Number.gameObject.SetActive(true);
						    m_Number.transform.localScale = new Vector3(mBaseScale.x * rebirthScale, mBaseScale.y * rebirthScale, 1);
						    m_Number.color = new Color(mBaseColor.r, mBaseColor.g, mBaseColor.b, mBaseColor.a + 1 - rebirthScale);
					    }
				    }
				    else
				    {
					    // After fifteen seconds in a rebirth-wait state since the click, the block
					    // on the player's rebirth timer is lifted and the countdown resumes.
					    if (Time.time - mCoopRebirthClickedTime >= mCoopRebirthClickedWaitingTime)
					    {
						    mIsCoopRebirthClicked = false;
						    (player as LocalPlayer).IsCoopRebirthTimerBlock = false;
					    }
				    }
				}
			}
			else
			{
				// This runs every frame outside the waiting states, so each restore below must be
				// safe to repeat.
				rebirthAnimaStartTimer = 0;
				rebirthTimer = 0;
				bRebirthInit = false;
				RebirthObj.SetActive(false);

				// hud show
				if (!player.IsBoss)
				{
					if (HUDBase.instance != null
						&& HUDBase.instance.m_Weapon != null
						&& !HUDBase.instance.m_Weapon.gameObject.activeSelf)
					{
						HUDBase.instance.m_Weapon.gameObject.SetActive(true);
					}
					if (StateBuff.mInstance != null && !StateBuff.mInstance.gameObject.activeSelf)
					{
						StateBuff.mInstance.gameObject.SetActive(true);
					}
				}
				if (HUDBase.instance != null)
				{
					HUDBase.instance.PlayerHPObj.SetActive(true);
				}
				if (GameApp.GetInstance().GetGameMode().IsVSMode())
				{
					if (HUDBase.instance != null
						&& UIRadar.mInstance != null)
					{
						// In GIANT_BETRAYAL only non-boss players get the joystick back; other VS
						// modes always restore it.
						if (GameApp.GetInstance().GetGameMode().ModePlay != Mode.GIANT_BETRAYAL)
						{
							HUDBase.instance.m_JoystickManager.gameObject.SetActive(true);
						}
						else if (!player.IsBoss)
						{
							HUDBase.instance.m_JoystickManager.gameObject.SetActive(true);
						}
						UIRadar.mInstance.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Charges for a paid rebirth only in a rebirth-wait state when the player can afford it, but
	/// it calls ClickEffectFinied in every case.
	/// </summary>
	public void RebirthClicked()
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		if (player.State == Player.WAIT_REBIRTH_STATE
			|| player.State == Player.WAIT_VS_REBIRTH_STATE)
		{
			if (player.GetUserState().GetMithril() >= currentRebirthMithril)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
				// Disabling the collider blocks a second purchase until the next setup re-enables
				// it.
				RebirthButton.collider.enabled = false;

				RebirthButton.SetActive(false);
				if (GoButton != null)
				{
					GoButton.SetActive(false);
				}

				// The spend and the count are recorded against the PVE stage or the PVP match,
				// depending on the wait state.
				if(player.State == Player.WAIT_REBIRTH_STATE)
				{
					player.GetUserState().AnalysisManager.GetCurrentPVEStageInfo().MithrilUsed += currentRebirthMithril;
					player.GetUserState().AnalysisManager.GetCurrentPVEStageInfo().RebirthTime++;
				}
				else if(player.State == Player.WAIT_VS_REBIRTH_STATE)
				{
					player.GetUserState().AnalysisManager.GetCurrentPVPInfo().mithrilUsed += currentRebirthMithril;
					player.GetUserState().AnalysisManager.GetCurrentPVPInfo().rebirthTime++;
				}

				if (GameApp.GetInstance().GetGameMode().IsSingle())
				{
					// ClickEffectFinied, called at the end of this method, sets timeScale back to
					// 1.
					Time.timeScale = 0;
				}
				
				player.GetUserState().BuyWithMithril(currentRebirthMithril);

				if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
				{
					SyncMithrilRequest request = new SyncMithrilRequest();
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				if (GameApp.GetInstance().GetGameMode().IsCoopMode())
				{
					//标记上次按下复活的时间，用于复活倒计时假定结束，开始等待对方信息。如果对方长时间不复活，回复到等待复活的状态。
					mCoopRebirthClickedTime = Time.time;
					mIsCoopRebirthClicked = true;
					(player as LocalPlayer).IsCoopRebirthTimerBlock = true;
				}
				// The price doubles after each paid rebirth, for example 15 → 30 → 60, or 5 → 10 →
				// 20 in PVP; only a new Awake resets it.
				currentRebirthMithril = currentRebirthMithril * 2;
			}
		}
		ClickEffectFinied();
	}

	/// <summary>
	/// Final confirm step for paid rebirth, loadout timeout and the GO path. A GIANT_BETRAYAL boss
	/// in PVP sends its chosen skills and stops there. Multiplayer otherwise sends a rebirth
	/// request with the loadout id. Single-player respawns at once.
	/// </summary>
	public void ClickEffectFinied()
	{
		Time.timeScale = 1;
		if (IsForPVP)
		{
			if(GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL
				&& player.IsBoss)
			{
			    PlayerBossChooseSkillRequest request = new PlayerBossChooseSkillRequest(MutantSkillPage.GetSelectedSkills());
			    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				return;
			}

			mCurrentPVPLoadoutID = LoadoutPage.GetSelectedVSTabId();
		}

		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			RebirthButton.SetActive(false);
			(player as LocalPlayer).SendOnlineRebirthRequest(mCurrentPVPLoadoutID);
		}
		else
		{
			player.ReSpawnPVE();
			mIsRebirth = true;
			VideoRebirthButton.SetActive(false);
		}
	}

	private void OnButtonClicked(GameObject go) 
	{
		// The cancel sound plays for every button before dispatch.
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
		if (go == ExitButton)
		{
			if (HUDBase.instance != null)
			{
				((HUDOnline)HUDBase.instance).Exit();
			}
		}
		else if (go == RebirthButton)
		{
			RebirthClicked();
		}
		else if (go == VideoRebirthButton)
		{
			// A video needs a connection and both statuses at 1. It pauses the game, and
			// CheckVideo later resumes it. With no connection a message shows and time keeps
			// running.
			if (GameApp.GetInstance().IsConnectedToInternet())
			{
				if (GameApp.GetInstance().AppStatus == 1 &&
				    GameApp.GetInstance().NativeXVideoStatus == 1)
				{
					Time.timeScale = 0;
					mIsRebirth = true;
					VideoRebirthButton.SetActive(false);
					AndroidPluginScript.GetIsVideoRebirth(true);
                    AndroidPluginScript.CallAdcolonyVideo();
				}
			}
			else
			{
				Time.timeScale = 1;
				UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
			}
		}
	}

	/// <summary>
	/// Returns the decoded price of the next paid rebirth.
	/// </summary>
	public static int GetCurrentRebirthPrice()
	{
		return currentRebirthMithril;
	}
}
