/*
 * Shows a player's profile panel: name, account ID, rank icon and level, experience, prestige and
 * a 3D avatar under AvatarFrame. InitByUserState and InitByOnlineFriend each fill the labels
 * through SetInfo and build the model through CreateModel from a six-slot array of five avatar
 * parts, then a weapon. Each panel stays in the static list from Awake to OnDestroy, and a panel
 * initialized as local becomes mLocalInstance. Only a local panel shows the prestige and edit-name
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoUI : MonoBehaviour
{
	/// <summary>
	/// OnDestroy clears this only if it still points to the panel being destroyed.
	/// </summary>
	public static PlayerInfoUI mLocalInstance;
	public static List<PlayerInfoUI> PlayerInfoUI_List = new List<PlayerInfoUI>();

	public UILabel PlayerName;
	public UILabel AccountID;
	public UISprite RankIcon;
	public UILabel RankLevel;
	public UILabel Exp;
	public UILabel Prestige;
	public GameObject AvatarFrame;
	public GameObject PrestigeButton;
	public GameObject EditNameButton;
	public GameObject CloseButton;
	public GameObject EditNamePage;

	private GameObject mModel;

	void Awake()
	{
		PlayerInfoUI_List.Add(this);
		UIEventListener.Get(PrestigeButton).onClick += OnButtonClick;
		UIEventListener.Get(EditNameButton).onClick += OnButtonClick;
		UIEventListener.Get(CloseButton).onClick += OnButtonClick;
		// The name page starts hidden, and the edit-name button opens it.
		EditNamePage.SetActive(false);
	}

	void OnDestroy()
	{
		PlayerInfoUI_List.Remove(this);
		if (mLocalInstance == this)
		{
			mLocalInstance = null;
		}
	}

	public void InitByUserState(UserState userState, bool isLocal)
	{
		if (isLocal)
		{
			mLocalInstance = this;
		}
		OnlinePlayer onlinePlayer = userState.GetOnlinePlayer();
		// Values come from the online player when there is one; otherwise experience falls back to
		// UserState and prestige to 0.
		int exp = onlinePlayer != null ? onlinePlayer.GetExp() : userState.GetExp();
		byte prestige = onlinePlayer != null ? onlinePlayer.GetPrestige() : (byte)0;
		string name = isLocal ? Lobby.GetInstance().GetUserName() : userState.GetOnlineNickname();
		SetInfo(name, exp, prestige, isLocal);

		short[] avatar = userState.GetAvatar();
		// Up to five parts are copied, so a shorter avatar array leaves the rest at 0, and slot 5
		// takes the first battle weapon ID.
		short[] avatars = new short[6];
		for (int i = 0; i < avatar.Length && i < 5; i++)
		{
			avatars[i] = avatar[i];
		}
		avatars[5] = userState.GetBattleWeaponIDs()[0];
		CreateModel(avatars);
	}

	public void InitByOnlineFriend(OnlineFriend friend)
	{
		SetInfo(friend.GetName(), friend.GetExp(), (byte)friend.GetPrestige(), false);
		SetAccountID(friend.GetUserId());
		// With no customize data, no model is built and any earlier model stays.
		if (friend.GetCustomize() != null)
		{
			short[] avatars = new short[6];
			for (int i = 0; i < friend.GetCustomize().mAvatarIdArray.Length && i < 5; i++)
			{
				avatars[i] = friend.GetCustomize().mAvatarIdArray[i];
			}
			avatars[5] = friend.GetCustomize().GetFirstWeaponID();
			CreateModel(avatars);
		}
	}

	public void SetAccountID(int accountID)
	{
		AccountID.text = "ID:" + accountID;
	}

	public void PrestigeComplete(byte prestige, int exp)
	{
		// The shown name is kept, and the buttons follow whether this panel is still
		// mLocalInstance.
		SetInfo(PlayerName.text, exp, prestige, this == mLocalInstance);
	}

	public void ShowModels()
	{
		if (mModel != null)
		{
			mModel.SetActive(true);
		}
	}

	public void HideModels()
	{
		if (mModel != null)
		{
			mModel.SetActive(false);
		}
	}

	private void SetInfo(string name, int exp, byte prestige, bool isLocal)
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		Rank rank = userState.GetRank(exp);
		List<Rank> rankList = userState.GetRankList();
		PlayerName.text = name;
		RankIcon.spriteName = Rank.GetRankIconName(rank.rankID);
		RankLevel.text = Rank.GetRankLevelString(rank.rankID);
		Exp.text = exp.ToString();
		Prestige.text = prestige.ToString();
		// Prestige is offered only when the rank for exp has the same ID as the last entry of the
		// rank list.
		PrestigeButton.SetActive(isLocal && rank.rankID == rankList[rankList.Count - 1].rankID);
		EditNameButton.SetActive(isLocal);
	}

	private void CreateModel(short[] avatars)
	{
		if (mModel != null)
		{
			// The old model is destroyed first, so only one model sits under AvatarFrame.
			Destroy(mModel);
		}
		mModel = AvatarBuilder.GetInstance().CreateUIAvatar(avatars, true);
		mModel.transform.parent = AvatarFrame.transform;
		mModel.transform.localPosition = Vector3.zero;
		mModel.transform.localRotation = Quaternion.Euler(0f, 128f, 0f);
	}

	private void OnButtonClick(GameObject go)
	{
		if (go == PrestigeButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerPrestigeRequest());
		}
		else if (go == EditNameButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The frame and model stay hidden while the name page is shown.
			AvatarFrame.SetActive(false);
			HideModels();
			EditNamePage.SetActive(true);
		}
		else if (go == CloseButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			if (CustomizeUIScript.mInstance != null)
			{
				CustomizeUIScript.mInstance.gameObject.SetActive(true);
			}
			// Destroying the panel runs OnDestroy, which removes it from the list.
			Destroy(gameObject);
		}
	}
}
