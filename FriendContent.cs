/*
 * Shows one friend as a list row and handles its three buttons. Awake wires the click and press
 * handlers, and Init fills in the name, rank, head frame and summon-count sprites and decides
 * which buttons stay visible. A click opens a player info panel, starts a partnered mission
 * through MissionSelectUIScript, or asks for confirmation before removal; the answer comes back
 * through OnMsgButtonClick. SetHighlight dims or brightens the row, and Update redraws the head
 * from the social player that Init loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendContent : MonoBehaviour, UIMsgListener
{
	public UILabel PlayerName;
	public UITexture Head;
	public UISprite HeadFrame;
	public UISprite RankIcon;
	public UILabel RankLevel;
	public GameObject HideWhenSummonObj;
	public UILabel SummonTip;
	public GameObject HighlightOBJ;
	public GameObject InfoButton;
	public GameObject InviteButton;
	public GameObject DeleteButton;
	public GameObject InfoHighlight;
	public GameObject InviteHighlight;
	public GameObject DeleteHighlight;
	public UISprite[] SummonCounts;

	/// <summary>
	/// The friend shown by this row; Init sets it and every button handler reads it.
	/// </summary>
	private OnlineFriend mFriend;
	/// <summary>
	/// Taken from this object in Awake; SetHighlight uses it to fade the whole row.
	/// </summary>
	private UIWidgetSet mWidgetSet;

	/// <summary>
	/// Init loads it, and Update polls it every frame to draw Head.
	/// </summary>
	private SocialPlayer mSocialPlayer;

	void Awake()
	{
		UIEventListener.Get(InfoButton).onClick += OnButtonClick;
		UIEventListener.Get(InviteButton).onClick += OnButtonClick;
		UIEventListener.Get(DeleteButton).onClick += OnButtonClick;
		
		UIEventListener.Get(InfoButton).onPress += OnButtonPress;
		UIEventListener.Get(InviteButton).onPress += OnButtonPress;
		UIEventListener.Get(DeleteButton).onPress += OnButtonPress;

		mWidgetSet = GetComponent<UIWidgetSet>();

		// The tip starts hidden; SetHighlight shows it only on rows whose invite button is active.
		SummonTip.gameObject.SetActive(false);
	}

	public void Init(OnlineFriend friend, bool isForOfflineSummon, int remainNum)
	{
		mFriend = friend;

		PlayerName.text = mFriend.GetName();

		int rankID = GameApp.GetInstance().GetUserState().GetRank(mFriend.GetExp()).rankID;
		RankIcon.spriteName = Rank.GetRankIconName(rankID);
		RankLevel.text = Rank.GetRankLevelString(rankID);


		// Offline-summon rows never offer delete, and neither does a friend whose user id is 24.
		if(isForOfflineSummon || friend.GetUserId() == 24)
		{
			DeleteButton.SetActive(false);
		}

		// Invite exists only in offline-summon mode, so normal rows keep info and, unless hidden
		// above, delete.
		if(!isForOfflineSummon)
		{
			InviteButton.SetActive(false);
		}

		// Repositioning after the buttons are toggled lets the grid close the gaps left by hidden
		// buttons.
		HighlightOBJ.GetComponent<UIGrid>().Reposition();
		SetHighlight(false);

		mSocialPlayer = friend.SocialPlayer;
		SocialManager.GetInstance().LoadSocialData(mSocialPlayer);

		GameWorld.RefreshHeadFrame(HeadFrame, friend.GetFrameType(), friend.GetPrestige());


		// Only the first remainNum sprites change, capped at the array length. For example,
		// remainNum 5 with 3 sprites sets all 3, and 0 sets none.
		for(int i = 0; i < remainNum; i ++)
		{
			if(i < SummonCounts.Length)
			{
				SummonCounts[i].spriteName = "friend_n";
			}
		}
	}

	private void OnButtonClick(GameObject go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

		if(go == InfoButton)
		{
            GameObject prefab = Resources.Load("UI/Menu/PlayerInfo/Prefab/PlayerInfoUI") as GameObject;
            GameObject infoUI = Object.Instantiate(prefab) as GameObject;
            PlayerInfoUI playerInfo = infoUI.GetComponent<PlayerInfoUI>();

            playerInfo.InitByOnlineFriend(mFriend);
		}
		else if(go == InviteButton)
		{
			Dictionary<int, int> friendRemainDic = GameApp.GetInstance().GetUserState().GetFriendRemainDictionary();
			// The invite goes ahead only while the friend's remaining count in the user state is
			// above zero.
			if(friendRemainDic[mFriend.GetUserId()] > 0)
			{
				// With no mission select screen open, a valid invite does nothing. Otherwise this
				// friend becomes the partner before the selection is confirmed.
				if (MissionSelectUIScript.m_Instance != null)
				{
					MissionSelectUIScript.m_Instance.SetSoloPlay(false);
					GlobalData.GetInstance().Partner = mFriend;
					MissionSelectUIScript.m_Instance.OKClicked();
				}
			}
			else 
			{
				// OnMsgButtonClick closes this notice when OK is pressed, matching the 25 it
				// checks.
				UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_40"), (byte)1, (byte)25);
			}
		}
		else if(go == DeleteButton)
		{
			// Nothing is removed yet. OnMsgButtonClick handles the 22 answer and sends the removal
			// only on yes.
			UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_24"), (byte)2, (byte)22);

		}
	}

	private void OnButtonPress(GameObject go, bool isPress)
	{
		if(go == InviteButton)
		{
			InviteHighlight.SetActive(isPress);
		}
		else if(go == InfoButton)
		{
			InfoHighlight.SetActive(isPress);
		}
		else if(go == DeleteButton)
		{
			DeleteHighlight.SetActive(isPress);
		}
	}

	/// <summary>
	/// Highlighted rows are fully opaque and others are at half alpha. In summon rows the tip takes
	/// the place of HideWhenSummonObj while highlighted.
	/// </summary>
	public void SetHighlight(bool highlight)
	{
		if(highlight == true)
		{
			mWidgetSet.SetAlpha(1f);
		}
		else
		{
			mWidgetSet.SetAlpha(0.5f);
		}
		HighlightOBJ.SetActive(highlight);

		if(InviteButton.activeSelf)
		{
			SummonTip.gameObject.SetActive(highlight);
			HideWhenSummonObj.SetActive(!highlight);
		}
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		//Friend remove
		if(whichMsg.EventId == 22)
		{
			if(buttonId == UIMsg.UIMsgButton.BUTTON_YES)
			{
				SwFriendRemoveRequest request = new SwFriendRemoveRequest(mFriend.GetUserId());
				GameApp.GetInstance().GetWWWManager().SendRequest(request);
			}
			
			// The box closes on either answer, unlike the 25 notice, which closes only on OK.
			UIMsgBox.instance.CloseMessage();
		}
		else if(whichMsg.EventId == 25)
		{
			if(buttonId == UIMsg.UIMsgButton.BUTTON_OK)
			{
				UIMsgBox.instance.CloseMessage();
			}
		}		
	}
	
	// Update is called once per frame
	void Update()
	{
		SocialManager.UpdateHead(mSocialPlayer, Head);
	}
}
