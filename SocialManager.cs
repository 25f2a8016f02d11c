/*
 * Keeps the social side of the players: the local player's social identity (from the user state's
 * friend type) and one SocialPlayer per friend's platform and account id, and puts their profile
 * pictures on head textures once the picture files are there.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialManager
{
	protected static SocialManager instance;

	public SocialPlayer LocalSocialPlayer;

	protected Dictionary<string, SocialPlayer> mSocialPlayers = new Dictionary<string, SocialPlayer>();

	public static SocialManager GetInstance()
	{
		if (instance == null)
		{
			instance = new SocialManager();
		}
		return instance;
	}

	public void InitSocialManager()
	{
		LocalSocialPlayer = new SocialPlayer();
		LocalSocialPlayer.friendType = GameApp.GetInstance().GetUserState().GetFriendType();
		mSocialPlayers.Clear();
	}

	public SocialPlayer GetSocialPlayer(FriendType portraitType, long portraitId, string twitterName)
	{
		string id = portraitType == FriendType.Twitter ? twitterName : portraitId.ToString();
		string key = portraitType + ":" + id;
		SocialPlayer socialPlayer;
		if (!mSocialPlayers.TryGetValue(key, out socialPlayer))
		{
			socialPlayer = new SocialPlayer();
			socialPlayer.friendType = portraitType;
			socialPlayer.SetSocialID(id);
			mSocialPlayers[key] = socialPlayer;
		}
		return socialPlayer;
	}

	public void LoadSocialData(SocialPlayer socialPlayer)
	{
		if (socialPlayer != null && socialPlayer.friendType == FriendType.GameCenter)
		{
			socialPlayer.UpdateGCHead();
		}
	}

	public void RefreshFacebook()
	{
		if (LocalSocialPlayer != null)
		{
			LocalSocialPlayer.facebookTexture = null;
		}
	}

	public static void UpdateHead(SocialPlayer socialPlayer, UITexture headPortrait)
	{
		if (socialPlayer != null && headPortrait != null && socialPlayer.HasPhoto())
		{
			headPortrait.mainTexture = socialPlayer.GetPhoto();
		}
	}
}
