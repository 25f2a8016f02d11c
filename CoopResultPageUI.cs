/*
 * Shows the end-of-match results of a cooperative game and pays the local player on exit. Awake
 * may start an online reward request, and Start calls Init, which orders the players by cash
 * through Sort and spawns one CoopPlayerResultScript row per player, keeping the local player's
 * row and totals. Update then polls the game world for the reward reply and writes its part count
 * into the local row. The Continue button credits the stored cash and mithril unless the detail
 * page was opened, then saves and loads a menu scene; the Detail button swaps this page for a
 * ResultPage instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoopResultPageUI : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Set by Awake and reset to null by OnDestroy.
	/// </summary>
	public static CoopResultPageUI mInstance;
	public UILabel Gold;
	public UILabel BonusTipGold;
	public UILabel BonusTipMithril;
	public GameObject DetailButton;
	public GameObject ContinueButton;
	public UISprite BossIcon;
	public UISprite EnemyIcon;
	public GameObject PlayersObj;
	public GameObject PlayerTemplate;
	
	/// <summary>
	/// Per-row offsets used by Init: row i is placed at (i*PlayerSpaceH, -i*PlayerSpaceV), so with
	/// the defaults the third row (i = 2) sits at (50, -140).
	/// </summary>
	public int PlayerSpaceH = 25;
	public int PlayerSpaceV = 70;
	
	bool mIsWaitingInit = false;
    /// <summary>
    /// Holds only the string returned by AntiCracking.CryptBufferStr; every read of
    /// mLocalPlayerGetCash decrypts it again, and every write encrypts it again.
    /// </summary>
    string _mLocalPlayerGetCash;
    private int mLocalPlayerGetCash
    {
        get
        {
            return AntiCracking.DecryptBufferStr(_mLocalPlayerGetCash, "REPLACE_WITH_CRYPT_KEY");
        }
        set
        {
            _mLocalPlayerGetCash = AntiCracking.CryptBufferStr(value, "REPLACE_WITH_CRYPT_KEY");
        }       
    }

    /// <summary>
    /// Uses the same encrypted-string storage as the cash field, for the mithril the local player
    /// earned.
    /// </summary>
    string _mLocalPlayerGetMithril;
    private int mLocalPlayerGetMithril
    {
        get
        {
            return AntiCracking.DecryptBufferStr(_mLocalPlayerGetMithril, "REPLACE_WITH_CRYPT_KEY");
        }
        set
        {
            _mLocalPlayerGetMithril = AntiCracking.CryptBufferStr(value, "REPLACE_WITH_CRYPT_KEY");
        }
    }
	
	/// <summary>
	/// Row of the local player, assigned in Init; Update writes the reward part count into it.
	/// </summary>
	CoopPlayerResultScript localPlayerResult = null;
	ResultPageUI mDetailResult = null;
	
	/// <summary>
	/// Players in descending order of the cash that Sort compares; rebuilt on every Init.
	/// </summary>
	List<Player> mPlayers = new List<Player>();
	/// <summary>
	/// Rows in the same order as mPlayers, searched by RefreshResult.
	/// </summary>
	List<CoopPlayerResultScript> playerResultList = new List<CoopPlayerResultScript>();
	
	/// <summary>
	/// Starts as GOT, so outside coop mode Update never polls; in coop mode Awake replaces it with
	/// the state returned by the online reward request.
	/// </summary>
	private SwVoidDataManager.ESwVoidGetRewardState needWaitOnlineInfo = SwVoidDataManager.ESwVoidGetRewardState.GOT;
	
	void Awake() 
	{
		mInstance = this;
		mDetailResult = null;
		// Both buttons share one handler, which tells them apart by the clicked object.
		UIEventListener.Get(DetailButton).onClick += OnButtonClick;
		UIEventListener.Get(ContinueButton).onClick += OnButtonClick;
		
		if ( GameApp.GetInstance().GetGameMode().IsCoopMode() ) {
			needWaitOnlineInfo = SwVoidDataManager.TryGetRewardFromOnline();
			
		}
		Debug.Log("first time" + needWaitOnlineInfo);
		TutorialManager.GetInstance().Trigger(TutorialTriggerType.FIRST_COOPERATION);
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	// Use this for initialization
	void Start () 
	{		
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Polls each frame only while the reward request is pending; either branch below leaves
		// WAITING and so stops the polling.
		if ( needWaitOnlineInfo == SwVoidDataManager.ESwVoidGetRewardState.WAITING ) {
			
			SwVoidGetRewardResponseData data = GameApp.GetInstance().GetGameWorld().VoidRewardData;
			if ( data != null ) {
				// The part count is written even when the reply reports a failure; only the
				// resulting state differs.
				int tieCount = data.materialTypeArray.Length;
				localPlayerResult.SetVoidParts(tieCount);
                if (data.result == SwErrorCode.SUCCESS)
                {
                    needWaitOnlineInfo = SwVoidDataManager.ESwVoidGetRewardState.GOT;
                }
                else
                {
                    needWaitOnlineInfo = SwVoidDataManager.ESwVoidGetRewardState.NO_CONNECT;
                }
			}
		}
	}
	
	public void Init()
	{		
		// Both bonus tips start hidden, and only the gold tip can be turned back on below.
		BonusTipGold.gameObject.SetActive(false);
		BonusTipMithril.gameObject.SetActive(false);
		Mission mission = MissionManager.GetInstance().GetCurrentStageMission(0);
		// Boss missions show the icon of the first boss in the mission's list, read as the sprite
		// name in column 17 of the enemy table; other missions hide the icon.
		if(mission!=null && mission.Type == MissionType.BOSS)
		{
			GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ENEMY_LIST,
				DataSheetName.ENEMY_OVERALL);
			EnemyType enemyType = ((MissionBoss)mission).GetBossList()[0].EnemyType;
		
			BossIcon.spriteName = gameDataTable.GetString((int)enemyType,
				17);	
		}
		else
		{
		    BossIcon.gameObject.SetActive(false);
		}

		
		// Clearing first keeps players from a previous call out of the new ranking; the local
		// player is inserted first, then each non-null remote player.
		mPlayers.Clear();
		
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		
		if (gameWorld != null)
		{
			Sort(gameWorld.GetLocalPlayer());
				
			foreach (RemotePlayer rp in gameWorld.GetRemotePlayers())
			{
				if (rp != null)
				{
					Sort(rp);
				}
			}
		}
		
		playerResultList.Clear();
		
		for (int i = 0; i < mPlayers.Count; i++)
		{
			GameObject job;

			job = Instantiate(PlayerTemplate) as GameObject;
			
			job.transform.parent = PlayersObj.transform;
			job.transform.localPosition = new Vector3(i*PlayerSpaceH, -i*PlayerSpaceV, 0);
			job.transform.localRotation = Quaternion.identity;
			job.transform.localScale = Vector3.one;
					
			CoopPlayerResultScript comp = job.GetComponent<CoopPlayerResultScript>();
			
			// Team gold is the boss cash; kill gold adds monster, pickup and bonus cash.
			int teamGold = mPlayers[i].GetBossCash();
			
			int killGold = mPlayers[i].GetMonsterCash()+ mPlayers[i].GetPickupCash() + mPlayers[i].GetBonusCash();
			
			// add skill's bonus - money booth
			if( mPlayers[i].IsLocal() )
			{
					// Only the local player's amounts include the MONEY_BOOTH factor: a skill
					// value of 0.2 turns 100 into 120, truncated toward zero.
					teamGold = (int)(teamGold * (1f + mPlayers[i].GetSkills().GetSkill(SkillsType.MONEY_BOOTH)));	
					killGold = (int)( killGold * (1f + mPlayers[i].GetSkills().GetSkill(SkillsType.MONEY_BOOTH)));
			}
			
			// Rank is i + 1, so the first player in sorted order is shown as 1.
			comp.Init(i + 1, mPlayers[i].GetName(),
					teamGold, 
					killGold,
					mPlayers[i].GetBossMithril(),
					-1,false, mPlayers[i]);
			
			if ( mPlayers[i].IsLocal()) 
			{
				// Without an online login the part count is shown as 0 straight away.
				if ( !mPlayers[i].GetUserState().HasLoginOnline() ) {
					comp.VoidParts.text = "0";
				}
				localPlayerResult = comp;
				// The whole sum is multiplied and then truncated once, so the total can exceed the
				// two row values: boss 15 and kill 15 with a 0.1 skill give rows of 16 and 16 but
				// a total of 33.
				mLocalPlayerGetCash = (int)( (mPlayers[i].GetBossCash() 
				+ mPlayers[i].GetMonsterCash() 
				+ mPlayers[i].GetPickupCash()
				+ mPlayers[i].GetBonusCash()) * (1f + mPlayers[i].GetSkills().GetSkill(SkillsType.MONEY_BOOTH)) );
				
				mLocalPlayerGetMithril = mPlayers[i].GetBossMithril();
				
				// The gold bonus tip appears only for a boss mission on the world's first
				// challenge, when the local player earned boss cash.
				if ( mission != null && mission.Type == MissionType.BOSS && mPlayers[i].GetBossCash() > 0 && gameWorld.FirstChallenge){
					BonusTipGold.gameObject.SetActive(true);
				}
				comp.SelfFrame.gameObject.SetActive(true);
				// The headline gold label shows the combined, truncated total rather than the row
				// values.
				Gold.text = mLocalPlayerGetCash.ToString();
			}
			
			playerResultList.Add(comp);
		}
		
		
	}
	
	/// <summary>
	/// Refreshes every row whose player has the given channel ID; if none matches, nothing changes.
	/// </summary>
	public void RefreshResult(int channelID)
	{
		foreach ( CoopPlayerResultScript script in playerResultList )
		{
			if ( script.GetPlayerChannelID() == channelID )
			{
				script.Refresh();
			}
		}
	}
	
	public void OnButtonClick(GameObject go)
	{
		if (go == DetailButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The detail page is loaded from Resources on the first click and reused afterwards;
			// this page hides itself either way.
			if (mDetailResult == null)
			{
				GameObject prefab = Resources.Load("UI/Menu/Result/Prefab/ResultPage") as GameObject;
				GameObject obj = Instantiate(prefab) as GameObject;
				mDetailResult = obj.GetComponent<ResultPageUI>();
			}
			else
			{
				mDetailResult.gameObject.SetActive(true);
			}
			
			gameObject.SetActive(false);
        }
        else if (go == ContinueButton)
        {			
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			NotificationManager.GetInstance().SendLocalNotificationForBoss();
			// A win counts both a play and a pass for the current PVE stage; any other state
			// counts only a play.
			if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin) {
				GameApp.GetInstance().GetUserState().Achievement.AddWeaponWinWith();
				GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVEStageInfo().playTime++;
				GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVEStageInfo().passTime++;
			}
			else{
				GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVEStageInfo().playTime++;
			}
			
			GameApp.GetInstance().GetUserState().Achievement.AddWeaponUsed();
			GameApp.GetInstance().GetUserState().AnalysisManager.SetCurrentPlayRecord();

			// Cash and mithril are credited and synced here only if the detail page was never
			// opened; once it has been created, this handler adds neither.
			if (mDetailResult == null)
			{
				GameApp.GetInstance().GetUserState().AddCash(mLocalPlayerGetCash);
				GameApp.GetInstance().GetUserState().Achievement.AddTotalCash(mLocalPlayerGetCash);
				GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVEStageInfo().goldCollect += mLocalPlayerGetCash;
				SyncCashRequest syncCashRequest = new SyncCashRequest();
				GameApp.GetInstance().GetNetworkManager().SendRequest(syncCashRequest);
				
				GameApp.GetInstance().GetUserState().AddMithril(mLocalPlayerGetMithril);
				GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVEStageInfo().mithrilCollect += mLocalPlayerGetMithril;
				SyncMithrilRequest syncGemRequest = new SyncMithrilRequest();
				GameApp.GetInstance().GetNetworkManager().SendRequest(syncGemRequest);
			}
			
			// The stage selection is reset to index 0 and the survival sub-stage before saving, so
			// the saved state holds these values.
			GameApp.GetInstance().GetUserState().SetSelectedStageIndex(0);
			GameApp.GetInstance().GetUserState().SetSelectedSubStageIndex((byte)Global.SURVIVAL_SUB_STAGE_ID);
			
			GameApp.GetInstance().Save();
			
			// Clears the lobby room; the menu scene that loads depends on whether the network
			// manager is still connected.
			Lobby.GetInstance().IsMasterPlayer = false;
            Lobby.GetInstance().SetCurrentRoomID(-1);
			if ( GameApp.GetInstance().GetNetworkManager().IsConnected() ) {
				GameWorld.LoadLevel("MultiMenu", ELevelType.MENU);
            }else {
				GameWorld.LoadLevel("MainMenu", ELevelType.MENU);
            }
		}
	}

	/// <summary>
	/// Required by UIMsgListener; this page ignores every message button.
	/// </summary>
	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		
	}
	
	/// <summary>
	/// Inserts a player so the list stays in descending cash order, comparing monster cash in
	/// Survival mode and boss cash otherwise, and always returns true. A value at least equal to
	/// the first goes to the front and one at most equal to the last goes to the end; otherwise a
	/// binary search narrows left and right until they are adjacent, then inserts at left + 1.
	/// Example: with [100, 50, 10] and 30, mid 1 holds 50, so left becomes 1 and 30 is inserted at
	/// index 2.
	/// </summary>
	public bool Sort(Player newPlayer)
	{
		if (mPlayers.Count == 0)
		{
			mPlayers.Add(newPlayer);
		}
		else
		{
			int left = 0;
			int right = mPlayers.Count - 1;
			int mid = (left + right) / 2;
			
			if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Survival)
			{
				if (newPlayer.GetMonsterCash() >= mPlayers[left].GetMonsterCash())
				{
					mPlayers.Insert(left, newPlayer);
				}
				else if (newPlayer.GetMonsterCash() <= mPlayers[right].GetMonsterCash())
				{
					mPlayers.Insert(right + 1, newPlayer);
				}
				else
				{
					// Invariant: the value at left is above the new one and the value at right is
					// below it; an exact match at mid ends the search, so the new player goes
					// right after the equal one.
					while (right - left > 1)
					{
						float cash = mPlayers[mid].GetMonsterCash();
						if(newPlayer.GetMonsterCash() == cash)
						{
							left = mid;
							break;
						}
						else if(newPlayer.GetMonsterCash() < cash)
						{
							left = mid;	
						}
						else
						{
							right = mid;
						}
						mid = (left + right) / 2;
					}
				    mPlayers.Insert(left + 1, newPlayer);
				}
			}
			else
			{
				// Same insertion as above, keyed on boss cash for every other mode.
				if (newPlayer.GetBossCash() >= mPlayers[left].GetBossCash())
				{
					mPlayers.Insert(left, newPlayer);
				}
				else if (newPlayer.GetBossCash() <= mPlayers[right].GetBossCash())
				{
					mPlayers.Insert(right + 1, newPlayer);
				}
				else
				{
					while (right - left > 1)
					{
						float cash = mPlayers[mid].GetBossCash();
						if(newPlayer.GetBossCash() == cash)
						{
							left = mid;
							break;
						}
						else if(newPlayer.GetBossCash() < cash)
						{
							left = mid;	
						}
						else
						{
							right = mid;
						}
						mid = (left + right) / 2;
					}
				    mPlayers.Insert(left + 1, newPlayer);
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Lets other scripts read the reward request state that Update advances.
	/// </summary>
	public SwVoidDataManager.ESwVoidGetRewardState GetNeedWaitSwVoidDrop()
	{
		return needWaitOnlineInfo;
	}
}
