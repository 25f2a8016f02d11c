/*
 * Fills one scoreboard row for a player and keeps it current. Init takes the user state from the
 * game for the local player and from the remote player otherwise. It sets rank, name and colors
 * once and writes every stat. OnUpdate, polled by the page, rewrites name color, icon and stats,
 * but not rank or name text. UpdateName renames the row for ordering, SetHighlight swaps the name
 * label for the highlight objects, and the add-friend and profile buttons lead to OnButtonClick.
 * Update redraws the head picture each frame from the social player that Init stored.
 */
using UnityEngine;

public class PlayerScoreScript : MonoBehaviour {
	
	public UISprite RankIcon;
	public UILabel RankLevel;
	public UILabel PlayerName;	
	public UISprite WeaponIcon;
    public UISprite MuntantBossIcon; 
	public UILabel ModeSpecialInfo;
	public UILabel KillCount;
	public UILabel DeathCount;
	public UILabel AssistCount;
	public UILabel Score;	
	public UISprite SELF_Background;
    public GameObject HighlightObjs;
    public GameObject AddFriend;
    public GameObject SeeInfo;
	public UITexture Head;
	public UISprite Frame;
    /// <summary>
    /// Middle part of the row names set by UpdateName, between the team prefix and the rank index.
    /// </summary>
    private static string mGameObjectInitName = "_PlayerScore_";

    private Player mPlayer;
    private UserState mUserState;
    private SocialPlayer mSocialPlayer;
    /// <summary>
    /// An all-zero color until Init sets it. A player outside FFA who is on neither team keeps it.
    /// </summary>
    private Color mNameColor = new Color();
    private Color mScoreColor = UIConstant.COLOR_SCORE;

	void Awake()
	{
        // Both buttons must be assigned, or neither gets a handler.
        if (AddFriend != null && SeeInfo != null)
        {
            UIEventListener.Get(AddFriend).onClick += OnButtonClick;
            UIEventListener.Get(SeeInfo).onClick += OnButtonClick;
        }
	}
	
	public void Init(Player player)
    {
        mPlayer = player;
		if(player.GameUnitType==EGameUnitType.LOCAL_PLAYER)
		{
			mUserState = GameApp.GetInstance().GetUserState();
			SELF_Background.gameObject.SetActive(true);
			PlayerName.text = Lobby.GetInstance().GetUserName();
		}
		else
		{		
			mUserState = (player as RemotePlayer).GetUserState();
			mScoreColor = UIConstant.COLOR_SCORE;	
			PlayerName.text = mPlayer.GetName();
		}
        // In FFA the name takes the color of the player's seat, indexed by seat ID; in other modes
        // it takes the team color.
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_FFA)
        {
            mNameColor = UIConstant.FFA_SEAT_COLOR[(int)player.GetSeatID()];
        }
        else if (player.Team == TeamName.Blue)
        {
            mNameColor = UIConstant.COLOR_BLUE_TEAM;
        }
        else if (player.Team == TeamName.Red)
        {
            mNameColor = UIConstant.COLOR_RED_TEAM;
        }
        RankIcon.spriteName = Rank.GetRankIconName(mUserState.GetRank().rankID);
		RankLevel.text = Rank.GetRankLevelString(mUserState.GetRank().rankID);
		PlayerName.color = mNameColor;

		if(player.IsBoss && MuntantBossIcon!=null)
        {
            WeaponIcon.gameObject.SetActive(false);
            MuntantBossIcon.gameObject.SetActive(true);
            // Sprite names count from 1: a BossIndex of 0 gives head_boss_01.
            int temIndex = player.BossIndex + 1;
            MuntantBossIcon.spriteName = "head_boss_0" + temIndex;
		}
		else
		{
            WeaponIcon.gameObject.SetActive(true);            
            if(MuntantBossIcon!=null)
            {
                MuntantBossIcon.gameObject.SetActive(false);                
            }
            WeaponIcon.spriteName = "weapons_" + mPlayer.GetWeapon().GetGunID();           
		}
		// In GIANT_BETRAYAL the special column shows total damage to the player boss; in other
		// modes it shows occupation with an x prefix, such as x3.
		if(GameApp.GetInstance().GetGameMode().ModePlay==Mode.GIANT_BETRAYAL)
		{
			ModeSpecialInfo.text = mPlayer.VSStatistics.GetTotleDamageToPlayerBoss().ToString();
            ModeSpecialInfo.color = mScoreColor;
			KillCount.text = mPlayer.VSStatistics.PlayerBossKills.ToString();
            KillCount.color = mScoreColor;
		}
		else
		{
			ModeSpecialInfo.text = ("x"+mPlayer.VSStatistics.Occupy).ToString();
            ModeSpecialInfo.color = mScoreColor;
			KillCount.text = mPlayer.VSStatistics.Kills.ToString();
            KillCount.color = mScoreColor;
		}
		DeathCount.text = mPlayer.VSStatistics.Death.ToString();
        DeathCount.color = mScoreColor;
		// The assist column adds plain and good assists: 2 and 1 show as 3.
		AssistCount.text = ((mPlayer.VSStatistics.Assist)+(mPlayer.VSStatistics.GoodAssist)).ToString();
        AssistCount.color = mScoreColor;
		int score = mPlayer.VSStatistics.Score;
		Score.text = score.ToString();
        Score.color = mScoreColor;
        UserState userState = GameApp.GetInstance().GetUserState();
        if(AddFriend!=null)
		{
            // Add-friend is hidden for the local player, for an unregistered player, and for one
            // whose account ID is already in the friend dictionary.
            if (mPlayer.IsLocal() || !mPlayer.GetIsRegisted() || userState.GetFriendDictionary().ContainsKey(mPlayer.GetAccountID()))
	        {
	            AddFriend.SetActive(false);
	        }
		}
        mSocialPlayer = player.SocialPlayer;
		GameWorld.RefreshHeadFrame(Frame, player);
	}
	
	public void OnUpdate()
	{
        // Does nothing until Init has set both the player and the user state.
        if (mPlayer != null && mUserState!=null)
        {
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_FFA)
            {
                mNameColor = UIConstant.FFA_SEAT_COLOR[(int)mPlayer.GetSeatID()];
            }
            else if (mPlayer.Team == TeamName.Blue)
            {
                mNameColor = UIConstant.COLOR_BLUE_TEAM;
            }
            else if (mPlayer.Team == TeamName.Red)
            {
                mNameColor = UIConstant.COLOR_RED_TEAM;
            }
            PlayerName.color = mNameColor;

            if (mPlayer.IsBoss && MuntantBossIcon!=null)
            {
                WeaponIcon.gameObject.SetActive(false);
                MuntantBossIcon.gameObject.SetActive(true);
                int temIndex = mPlayer.BossIndex + 1;
                MuntantBossIcon.spriteName = "head_boss_0" + temIndex;
            }
            else
            {   
                WeaponIcon.gameObject.SetActive(true);                
                if (MuntantBossIcon != null)
                {
                    MuntantBossIcon.gameObject.SetActive(false);                
                }
                WeaponIcon.spriteName = "weapons_" + mPlayer.GetWeapon().GetGunID();
            }
            if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
            {
                ModeSpecialInfo.text = mPlayer.VSStatistics.GetTotleDamageToPlayerBoss().ToString();
                KillCount.text = mPlayer.VSStatistics.PlayerBossKills.ToString();
            }
            else
            {
                ModeSpecialInfo.text = ("x" + mPlayer.VSStatistics.Occupy).ToString();
                KillCount.text = mPlayer.VSStatistics.Kills.ToString();
            }
            DeathCount.text = mPlayer.VSStatistics.Death.ToString();
            AssistCount.text = ((mPlayer.VSStatistics.Assist) + (mPlayer.VSStatistics.GoodAssist)).ToString();
            int score = mPlayer.VSStatistics.Score;
            Score.text = score.ToString();
        }
	}
	
	void Update()
	{
		SocialManager.UpdateHead(mSocialPlayer, Head);
	}
	
	/// <summary>
	/// Names the row with a 0 or 1, then _PlayerScore_, then the rank index. The local player and
	/// teammates get 0 and everyone else 1, so a teammate at index 2 becomes 0_PlayerScore_2.
	/// </summary>
	public void UpdateName(int index)
	{
		string hierarchy = string.Empty;
		if(mPlayer.IsLocal() || mPlayer.Team == GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team)
		{
			hierarchy = "0";
		}
		else
		{
			hierarchy = "1";
		}
		gameObject.name = hierarchy+mGameObjectInitName + index;
	}
	
	public void SelfDestrution()
	{
		// Immediate destruction removes the row from the grid before the page repositions it later
		// in the same refresh. A deferred Destroy would leave the row there until the frame ends.
		DestroyImmediate(this.gameObject);
	}
	
	public void SetHighlight(bool highlight)
	{
		// The highlight objects and the name label are never shown together.
		HighlightObjs.SetActive(highlight);
		PlayerName.gameObject.SetActive(!highlight);
	}


	public void OnButtonClick(GameObject go)
	{
		AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_OK );		
        if (go == AddFriend)
        {
			
            // Acts only for other players. If the user state's DontMindIfRegisted check passes, a
            // friend request goes out by account ID; otherwise a localized message is shown on the
            // result page.
            if (!mPlayer.IsLocal())
            {
				if(GameApp.GetInstance().GetUserState().DontMindIfRegisted())
				{
	                SwFriendAddRequest addRequest = new SwFriendAddRequest(mPlayer.GetAccountID());
	                GameApp.GetInstance().GetWWWManager().SendRequest(addRequest);		
				}
				else
				{
					UIMsgBox.instance.ShowMessage(PVPResultPageUI.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_3"), 8, 23);
				}
            }
        }
        else if (go == SeeInfo)
        {
            // Builds a profile page from the prefab at (0, 2000, 0), fills it from this row's user
            // state and account ID, and hides the result page's avatar frame.
            GameObject infoPage = Resources.Load("UI/Menu/PlayerInfo/Prefab/PlayerInfoUI") as GameObject;
            GameObject tempPlayerInfoPage = Instantiate(infoPage, new Vector3(0f, 2000f, 0f), Quaternion.identity) as GameObject;
            PlayerInfoUI playerInfoUI = tempPlayerInfoPage.GetComponent<PlayerInfoUI>();
            playerInfoUI.InitByUserState(mUserState, mPlayer.IsLocal());
            playerInfoUI.SetAccountID(mPlayer.GetAccountID());
            PVPResultPageUI.mInstance.SelfStatiticPage.AvatarFrame.SetActive(false);
        }
	}
}
