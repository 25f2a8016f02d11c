/*
 * Keeps the client-side state for the daily login bonus, daily quests and server announcements in
 * one lazily created instance returned by GetInstance. Server responses come in through the
 * setters and the Received handlers. AddReward applies each reward to the user state, records gold
 * and mithril in the analysis counters by source, and sends a sync request. UI classes pull
 * display data through SetInfoToUI and SetInfoToUIRewardInfo, and the handlers push results to
 * UIDailyBonus only while its game object is active. SetQuestList has to run first, because
 * SetQuestInfo reads the quest list's Count and CheckBossQuest does nothing while the list is
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyBonusManager
{
	public enum EDailyBonusRewardType
	{
		NONE  = 0,
		GOLD  = 1,
		MITHRIL = 2,
		SW_VOID_MATERIAL = 3,
		POTION  = 4,
		FLASK = 5,
		SP_SW_VOID_MATERIAL = 6
	}
	
	public enum EDailyLoginColumn
	{
		DAYS  = 0,
		REWARD_TYPE = 1,
		VALUE = 2
	}
	
	public enum ERewardSourceType
	{
		DAILY_BONUS = 0,
		DAILY_TASK = 1,
		DAILY_TASK_FINAL = 2
	}
		
	/// <summary>
	/// Created on the first GetInstance call. Objects made with the public constructor are separate
	/// from it.
	/// </summary>
	private static DailyBonusManager mInstance;
	
	/// <summary>
	/// Whether today's login reward was taken. It sets the state of the current day's button and
	/// the lobby indicator.
	/// </summary>
	bool ReceivedhasLoginReward ;
	/// <summary>
	/// One-based login day. SetInfoToUI compares it with zero-based table rows.
	/// </summary>
	private byte mLoginDays;
	protected List<SwDailyReward> loginRewardList;
	private List<DailyQuest> dailyQuestList;
	/// <summary>
	/// Holds the last final-quest reward list passed to RecievedQuestFinalRewards.
	/// </summary>
	protected List<SwDailyReward> rewardList;
	protected SwAnnouncement currentSwAnnouncement;
	/// <summary>
	/// Set true by SetSwAnnouncement when an unseen id arrives. Nothing in this class sets it back
	/// to false.
	/// </summary>
	public bool HasNewAnnouncement
	{
		get;
		set;
	}
	
	public DailyBonusManager()
	{
		
	}
	
	public static DailyBonusManager GetInstance()
	{
		if(mInstance == null)
		{
			mInstance = new DailyBonusManager();
		}
		
		return mInstance;
	}
	
	public void SetLoginDays(byte days)
	{
		mLoginDays = days;
	}
	
	public byte GetLoginDays()
	{
		return mLoginDays;
	}
	
	public void SetLoginRewardList(List<SwDailyReward> list)
	{
		loginRewardList = list;
	}
	
	public List<SwDailyReward> GetLoginRewardList()
	{
		return loginRewardList;
	}
	
	/// <summary>
	/// Zero maps to false and any other value maps to true.
	/// </summary>
	public void SetHasRecievedReward(byte hasRecieved)
	{
		if(hasRecieved == 0)
		{
			ReceivedhasLoginReward = false;
		}
		else
		{
			ReceivedhasLoginReward = true;
		}
	}
	
	public bool GetHasRecievedReward()
	{
		return ReceivedhasLoginReward;
	}
	
	/// <summary>
	/// Reads the reward type and value from the daily-login sheet row at the widget's mIndex. Types
	/// 1 and 2 show the table value. Any other type shows the generic box with a count of 1.
	/// </summary>
	public void SetInfoToUI(UIDailyLoginReward dailyLoginUI)
	{
		//先不从服务器拿数据，写死在这里
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.DAILY_BONUS, DataSheetName.DAILY_LOGIN);
		int row = dailyLoginUI.mIndex;
		int type = table.GetInt(row, (int)EDailyLoginColumn.REWARD_TYPE);
		switch(type)
		{
		case 1:
			dailyLoginUI.SetIcon("LVE1");
			dailyLoginUI.SetValue(table.GetInt(row, (int)EDailyLoginColumn.VALUE));
			break;
		case 2:
			dailyLoginUI.SetIcon("LVE");
			dailyLoginUI.SetValue(table.GetInt(row, (int)EDailyLoginColumn.VALUE));
			break;
		default:
			dailyLoginUI.SetIcon("itembox");
			dailyLoginUI.SetValue(1);	//默认设为1；
			break;
		}
		
		// The byte is promoted to int, so mLoginDays 3 enables row 2 only. With mLoginDays 0 the
		// target is -1, no row matches, and every button stays inactive.
		if(row == mLoginDays - 1)
		{
			dailyLoginUI.SetButton(ReceivedhasLoginReward);	
		}
		else
		{
			dailyLoginUI.InactiveButton();
		}

	}
	
	/// <summary>
	/// Fills the reward panel according to the reward type. A type outside 1–6 leaves the panel
	/// unchanged.
	/// </summary>
	public void SetInfoToUIRewardInfo(UIDailyRewardInfo uiRewardInfo, byte rewardType, short rewardId, int rewardValue)
	{
		switch(rewardType)
		{
		case (byte)DailyBonusManager.EDailyBonusRewardType.GOLD:
			uiRewardInfo.SetIcon("LVE1", rewardType);
			uiRewardInfo.SetName(LocalizationManager.GetInstance().GetString("LOC_M_GOLD"));
			uiRewardInfo.SetValue(rewardValue);
			uiRewardInfo.SetRarity(false, string.Empty);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.MITHRIL:
			uiRewardInfo.SetIcon("LVE", rewardType);
			uiRewardInfo.SetName(LocalizationManager.GetInstance().GetString("LOC_M_Mithril"));
			uiRewardInfo.SetValue(rewardValue);
			uiRewardInfo.SetRarity(false, string.Empty);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.SW_VOID_MATERIAL:
			uiRewardInfo.SetIcon(SwVoidDataManager.GetMaterialIconName(rewardId), rewardType);
			uiRewardInfo.SetName(SwVoidDataManager.GetMaterialName(rewardId));
			uiRewardInfo.SetValue(rewardValue);
			uiRewardInfo.SetRarity(true, SwVoidDataManager.GetMaterialRarityName(rewardId));
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.POTION:
			// If the user has no item with this id, the icon and name are blank, but the value and
			// rarity are still set.
			Item potion = GameApp.GetInstance().GetUserState().GetItemById(rewardId);
			if(potion != null)
			{
				uiRewardInfo.SetIcon(potion.GetIconName(), rewardType);
				uiRewardInfo.SetName(potion.GetItemName());
			}
			else
			{
				uiRewardInfo.SetIcon(string.Empty, rewardType);
				uiRewardInfo.SetName(string.Empty);
			}
			
			uiRewardInfo.SetValue(rewardValue);
			uiRewardInfo.SetRarity(false, string.Empty);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.FLASK:
			Item flask = GameApp.GetInstance().GetUserState().GetItemById(rewardId);
			if(flask != null)
			{
				uiRewardInfo.SetIcon(flask.GetIconName(), rewardType);
				// For example, rewardId 5 gives the key "LOC_QIANDAO_FLASK_5".
				string key = "LOC_QIANDAO_FLASK_" + rewardId.ToString();
				uiRewardInfo.SetName(LocalizationManager.GetInstance().GetString(key));
			}
			else
			{
				uiRewardInfo.SetIcon(string.Empty, rewardType);
				uiRewardInfo.SetName(string.Empty);
			}
			uiRewardInfo.SetValue(rewardValue);
			uiRewardInfo.SetRarity(false, string.Empty);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.SP_SW_VOID_MATERIAL:
			uiRewardInfo.SetIcon(SwVoidDataManager.GetMaterialIconName(rewardId), rewardType);
			uiRewardInfo.SetName(SwVoidDataManager.GetMaterialName(rewardId));
			uiRewardInfo.SetValue(rewardValue);
			uiRewardInfo.SetRarity(true, SwVoidDataManager.GetMaterialRarityName(rewardId));
			break;
		}
	}
	
	/// <summary>
	/// Applies every reward as DAILY_TASK_FINAL, then shows the list if the panel is active.
	/// UIDailyBonus.mInstance must exist because it is dereferenced unconditionally.
	/// </summary>
	public void RecievedQuestFinalRewards(List<SwDailyReward> rewardList)
	{
		this.rewardList = rewardList;
		foreach(SwDailyReward reward in rewardList)
		{
			AddReward(reward.GetRewardType(), reward.GetRewardId(), reward.GetRewardValue(), 
				ERewardSourceType.DAILY_TASK_FINAL);
		}
		
		if(UIDailyBonus.mInstance.gameObject.activeSelf)
		{
			UIDailyBonus.mInstance.ShowRewardInfo(rewardList);
		}
	}
	
	/// <summary>
	/// Applies the rewards first, then updates the UI with the current mLoginDays, and only after
	/// that marks the reward as received.
	/// </summary>
	public void ReceivedLoginReward(List<SwDailyReward> rewardList)
	{
		foreach(SwDailyReward reward in rewardList)
		{
			AddReward(reward.GetRewardType(), reward.GetRewardId(), reward.GetRewardValue(), ERewardSourceType.DAILY_BONUS);
		}
		
		if(UIDailyBonus.mInstance.gameObject.activeSelf)
		{
			UIDailyBonus.mInstance.ShowRewardInfo(rewardList);
			UIDailyBonus.mInstance.ShowLoginRewardReceived(mLoginDays);
		}
		// The flag was just set, so whenever the lobby exists the check below takes the branch
		// that turns DailyBonusAlpha off.
		DailyBonusManager.GetInstance().SetHasRecievedReward(1);
		if (LobbyScript.mInstance != null)
		{
			if(DailyBonusManager.GetInstance().GetHasRecievedReward())
			{
				LobbyScript.mInstance.DailyBonusAlpha.enabled = false;
			}
			else
			{
				LobbyScript.mInstance.DailyBonusAlpha.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Gold and mithril from DAILY_BONUS count toward the bonus counters. DAILY_TASK and
	/// DAILY_TASK_FINAL both count toward the task counters. Both void-material types change
	/// nothing here. Potions and flasks need the item to already be in the user state, because its
	/// count is incremented directly.
	/// </summary>
	public void AddReward(byte rewardType, short rewardId, int rewardValue, ERewardSourceType type)
	{		
		switch(rewardType)
		{
		case (byte)DailyBonusManager.EDailyBonusRewardType.GOLD:
			GameApp.GetInstance().GetUserState().AddCash(rewardValue);
			if(type == ERewardSourceType.DAILY_BONUS)
			{
				GameApp.GetInstance().GetUserState().AnalysisManager.goldInfo.DailyBonusGold += rewardValue;
			}
			else
			{
				GameApp.GetInstance().GetUserState().AnalysisManager.goldInfo.DailyTaskGold += rewardValue;
			}
			// One sync request is sent per currency reward, so a list with two gold entries sends
			// two requests.
			SyncCashRequest csreq = new SyncCashRequest();
			GameApp.GetInstance().GetNetworkManager().SendRequest(csreq);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.MITHRIL:
			GameApp.GetInstance().GetUserState().AddMithril(rewardValue);
			if(type == ERewardSourceType.DAILY_BONUS)
			{
				GameApp.GetInstance().GetUserState().AnalysisManager.mithrilInfo.DailyBonusMithril += rewardValue;
			}
			else
			{
				GameApp.GetInstance().GetUserState().AnalysisManager.mithrilInfo.DailyTaskMithril += rewardValue;
			}
			SyncMithrilRequest msreq = new SyncMithrilRequest();
			GameApp.GetInstance().GetNetworkManager().SendRequest(msreq);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.SW_VOID_MATERIAL:
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.POTION:
			Item potion = GameApp.GetInstance().GetUserState().GetItemById(rewardId);
			potion.AddCount(rewardValue);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.FLASK:
			Item flask = GameApp.GetInstance().GetUserState().GetItemById(rewardId);
			flask.AddCount(rewardValue);
			break;
		case (byte)DailyBonusManager.EDailyBonusRewardType.SP_SW_VOID_MATERIAL:
			break;
		}
	}
	
	/// <summary>
	/// Shows the reward before applying it, with the source DAILY_TASK.
	/// </summary>
	public void ReceivedReward(byte rewardType, short rewardId, int rewardValue)
	{
		if(UIDailyBonus.mInstance.gameObject.activeSelf)
		{
			UIDailyBonus.mInstance.ShowRewardInfo(rewardType, rewardId, rewardValue);
		}
		
		AddReward(rewardType, rewardId, rewardValue, ERewardSourceType.DAILY_TASK);
	}
	
	/// <summary>
	/// Replaces the whole list in server order. SetQuestInfo later uses each quest's index as its
	/// list position.
	/// </summary>
	public void SetQuestList(List<DailyQuestData> dailyQuestDataList)
	{
		dailyQuestList = new List<DailyQuest>();
		for(int i = 0; i < dailyQuestDataList.Count; i++)
		{
			DailyQuest dailyQuest = new DailyQuest(dailyQuestDataList[i]);
			dailyQuestList.Add(dailyQuest);
			Debug.Log("add quest" + dailyQuest.type);
		}
	}
	
	public void SetQuestInfo(DailyQuestData questData)
	{
		// Indices at or past Count are ignored, so this never grows the list.
		if(questData.index < dailyQuestList.Count)
		{
			if(dailyQuestList[questData.index] != null)
			{
				dailyQuestList[questData.index].SetData(questData);
			}
			else
			{
				DailyQuest tempQuest = new DailyQuest(questData);
				dailyQuestList[questData.index] = tempQuest;
			}
		}
	}
	
	public List<DailyQuest> GetQuestList()
	{
		return dailyQuestList;
	}
	
	public void CheckBossQuest(EnemyType bossType, byte isHeroic)
	{
		// Maps the enemy type to a quest id: an EnemyType value of 9 gives 1, and 11 gives 3.
		// Values below 8 wrap around in the unchecked byte cast.
		byte bossTypeByte = (byte)((int)bossType - 9 + 1);
		if(dailyQuestList != null)
		{
			foreach(DailyQuest quest in dailyQuestList)
			{
				// Sends a request for every unfinished quest that matches the boss and heroic
				// flag. hasDone is not changed here, so a repeat call before the server updates
				// the quest sends the request again.
				if(
					quest.type == (byte)DailyQuest.EDailyQuestType.BOSS &&
						quest.hasDone == 0 && 
						quest.questId == bossTypeByte &&
						isHeroic == quest.isHeroic)
				{
					DailyQuestBossCheckRequest dailyQuestBossReq = new DailyQuestBossCheckRequest(quest.index, bossTypeByte, isHeroic);
					GameApp.GetInstance().GetNetworkManager().SendRequest(dailyQuestBossReq);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Always stores the announcement, but returns early when its id equals the last id the user
	/// saw. Otherwise it records the new id and opens the announcement page, but only if the lobby
	/// exists and is not showing extra gold and mithril.
	/// </summary>
	public void SetSwAnnouncement (SwAnnouncement swAnnouncement)
	{
		currentSwAnnouncement = swAnnouncement;
		if(GameApp.GetInstance().GetUserState().lastAnnouncementId == swAnnouncement.GetId())
		{
			return;
		}
		
		HasNewAnnouncement = true;
		GameApp.GetInstance().GetUserState().lastAnnouncementId = swAnnouncement.GetId();
		
		if (LobbyScript.mInstance != null && !LobbyScript.mInstance.IsShowExtraGoldAndMithril)
		{
			AutoShowInUI(UIDailyBonus.EDailyBonusState.ANNOUNCEMENT);
		}
	}

	/// <summary>
	/// Returns an empty string when no announcement has been set.
	/// </summary>
	public string GetAnnouncement()
	{
		if(currentSwAnnouncement == null)
		{
			return string.Empty;
		}
		return currentSwAnnouncement.GetAnnouncement();
	}
	
	/// <summary>
	/// Asks the lobby to open the page, then switches to the requested state only if
	/// UIDailyBonus.mInstance is set. Nothing happens when there is no lobby.
	/// </summary>
	public void AutoShowInUI(UIDailyBonus.EDailyBonusState state)
	{
		if(LobbyScript.mInstance != null)
		{
			LobbyScript.mInstance.OpenDailyBonusPage();
			Debug.Log(UIDailyBonus.mInstance);
			if(UIDailyBonus.mInstance != null)
			{
				UIDailyBonus.mInstance.ChangePage(state);
			}
		}
	}
}
