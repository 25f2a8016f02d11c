/*
 * Fills one entry of a room list from server-side room data: its name, player count, mode label,
 * map sprite, lock and ping icons, and level range. It records whether the local player's rank
 * falls inside that range. The room ID, password and level-fit flag are kept so the list code can
 * read them back after selection.
 */
using UnityEngine;

public class RoomTemplateScript : MonoBehaviour
{
	public UILabel RoomName;
	public UILabel RoomMode;	
	public UILabel RoomPopulation;
	public UISprite	Background;
	public UISprite	MapIcon;
	public UISprite	LockIcon;
	public UISprite	PingIcon;
	public UISprite DiffcultyIcon;
	public UILabel LevelLimit;
	
	public UISprite	Highlight;
	
	protected int mRoomID;
	protected VSTarget mTarget;
	protected bool mHasFriendIn;
	protected bool mHasPassword;
	protected short mPassword;
	protected bool mLevelFit;
	protected short mPing;
	
	/// <summary>
	/// mLevelFit is reset first, so a reused entry is marked unfit only by this call's level check.
	/// </summary>
	public void Init(int roomID, VSTarget target, bool hasFriendIn, Mode mode, int maxPlayerCount, int playerCount, int mapID, string roomName, bool hasPassword, short password, short ping, EDifficultMode diff, int minLevel, int maxLevel)
	{
		mLevelFit = true;

		mRoomID = roomID;
		mTarget = target;
		mHasFriendIn = hasFriendIn;
		
		if(mTarget == VSTarget.PVE)
		{
			Background.spriteName = "room_bk";

			// A difficulty other than NORMAL or HEROIC keeps whatever sprite name the icon already
			// had, but the icon is still shown.
			if(diff == EDifficultMode.NORMAL)
			{
				DiffcultyIcon.spriteName = "normal";
			}
			else if(diff == EDifficultMode.HEROIC)
			{
				DiffcultyIcon.spriteName = "hard";
			}
			DiffcultyIcon.gameObject.SetActive(true);

			LevelLimit.gameObject.SetActive(true);
			LevelLimit.text = "LV." + minLevel + "-" + maxLevel;

			// The player's rank ID is compared against the bounds, which are inclusive. With a
			// range of 5 to 10, rank 4 or 11 turns the text red and clears mLevelFit, while rank 5
			// or 10 fits.
			int userLevel = GameApp.GetInstance().GetUserState().GetRank().rankID;
			if(userLevel < minLevel || userLevel > maxLevel)
			{
				LevelLimit.text = "[FF0000]" + LevelLimit.text + "[-]";
				mLevelFit = false;
			}
		}
		else
		{
			Background.spriteName = "room1_bk";

			DiffcultyIcon.gameObject.SetActive(false);
			
			LevelLimit.gameObject.SetActive(true);
			LevelLimit.text = "LV." + minLevel + "-" + maxLevel;
			
			int userLevel = GameApp.GetInstance().GetUserState().GetRank().rankID;
			if(userLevel < minLevel || userLevel > maxLevel)
			{
				LevelLimit.text = "[FF0000]" + LevelLimit.text + "[-]";
				mLevelFit = false;
			}
		}
		
		RoomName.text = roomName;
		RoomPopulation.text = playerCount + "/" + maxPlayerCount;

		// Modes missing from this switch leave RoomMode and MapIcon as they were.
		switch(mode)
		{
		case Mode.Boss:
			if(mapID == 0)
			{
				MapIcon.spriteName = "LOC_LEVEL_MAP_0_BOSS";
			}
			else
			{
				// Wraps mapID into the range 1..Global.TOTAL_ACTIVATED_STAGE. If that total were
				// 5, mapID 7 gives (6 % 5) + 1 = 2.
				MapIcon.spriteName = "LOC_LEVEL_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1) + "_BOSS";
			}
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_MISSION_STAGE_BOSS");
			break;
		case Mode.Survival:
			MapIcon.spriteName = "LOC_LEVEL_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1);
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_MISSION_STAGE_EXPLORE");
			break;
		case Mode.VS_TDM:
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_PVP_ALLMODE_2");
			MapIcon.spriteName = "LOC_VS_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1);
			break;
		case Mode.VS_FFA:
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_PVP_ALLMODE_3");
			MapIcon.spriteName = "LOC_VS_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1);
			break;
		case Mode.VS_CTF_TDM:
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_PVP_ALLMODE_4");
			MapIcon.spriteName = "LOC_VS_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1);
			break;
		case Mode.VS_KOTH:
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_PVP_ALLMODE_5");
			MapIcon.spriteName = "LOC_VS_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1);
			break;
		case Mode.Domination:
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_PVP_ALLMODE_6");
			MapIcon.spriteName = "LOC_VS_MAP_" + ((mapID - 1) % Global.TOTAL_ACTIVATED_STAGE + 1);
			break;
		case Mode.GIANT_BETRAYAL:
			RoomMode.text = LocalizationManager.GetInstance().GetString("LOC_PVP_ALLMODE_7");
			MapIcon.spriteName = "LOC_VS_BOSSS_0";
			break;
		}

		Highlight.gameObject.SetActive(false);
		
		mHasPassword = hasPassword;
		mPassword = password;
		// The lock icon follows the password flag. The password itself is only stored here for
		// GetPassword.
		LockIcon.gameObject.SetActive(mHasPassword);
		
		mPing = ping;
		// Ping bands, with upper bounds inclusive: up to 100 shows net_5, up to 200 net_4, up to
		// 400 net_3, up to 700 net_2, and above that net_1. A ping of 150 shows net_4.
		if(mPing <= 100)
		{
			PingIcon.spriteName = "net_5";
		}
		else if(mPing <= 200)
		{
			PingIcon.spriteName = "net_4";
		}
		else if(mPing <= 400)
		{
			PingIcon.spriteName = "net_3";
		}
		else if(mPing <= 700)
		{
			PingIcon.spriteName = "net_2";
		}
		else
		{
			PingIcon.spriteName = "net_1";
		}
	}
	
	public void SetHighlight(bool isHighlight)
	{
		Highlight.gameObject.SetActive(isHighlight);
	}
	
	public int RoomID
	{
		get{return mRoomID;}
	}
	
	public bool HasPassword()
	{
		return mHasPassword;
	}
	
	public short GetPassword()
	{
		return mPassword;
	}
	
	public bool IsLevelFit()
	{
		return mLevelFit;
	}
}
