/*
 * Shows one daily quest row: its description, a done star, progress and an action button whose
 * behaviour follows the quest's derived state. Init stores the quest and refreshes the visuals.
 * Clicking an unfinished quest closes the daily bonus panel and, in the lobby, opens room creation
 * for the matching mode; clicking a finished quest sends a gold reward request.
 */
using UnityEngine;

public class UIDailyQuestInfo : MonoBehaviour
{
	public enum EDailyQuestState
	{
		NO_QUEST = 0,
		NOT_FINISH = 1,
		FINISHED_NOT_RECIEVED_REWARD = 2,
		RECIEVED_REWARD = 3
	}
	
	public					GameObject					button;
	public					UILabel						buttonLable;
	
	public					UILabel						questLable;
	public					UISprite					hasDone;
	public					UILabel						hasGotValue;
	
	public					UISprite					goldIcon;
	public					UILabel						goldText;
	
	private					DailyQuest					mQuest;
	/// <summary>
	/// Derived from the stored quest each time it is read. A received reward takes precedence over
	/// hasDone, so a quest with both flags set reads RECIEVED_REWARD, and any hasDone other than 1
	/// reads NOT_FINISH.
	/// </summary>
	public EDailyQuestState mQuestState
	{
		get
		{
			if(mQuest == null)
				return EDailyQuestState.NO_QUEST;
			
			if(mQuest.hasRewardReceived == 1)
				return EDailyQuestState.RECIEVED_REWARD;
			
			if(mQuest.hasDone == 1)
				return EDailyQuestState.FINISHED_NOT_RECIEVED_REWARD;
			
			return EDailyQuestState.NOT_FINISH;
		}
	}
	
	void Awake()
	{
		UIEventListener.Get(button).onClick							+=	OnButtonClick;
	}
	
	public 		void				Init(DailyQuest	quest)
	{
		mQuest														=	quest;
		
		questLable.text												=	quest.GetDes();
		
		if(quest.hasDone == 0)
		{
			hasDone.spriteName										=	"star_n";
		}
		else
		{
			hasDone.spriteName										=	"star_u";
		}
		
		// A zero target hides the progress label; otherwise it reads valueGot/value, such as 3/5.
		if(quest.value == 0)
		{
			hasGotValue.gameObject.SetActive(false);
		}
		else
		{
			hasGotValue.gameObject.SetActive(true);
			hasGotValue.text										=	quest.valueGot + "/" + quest.value;
		}
		
		RefreshButton();
	}
	
	public 		void				OnButtonClick(GameObject	go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		
		if(go == button)
		{
			// In the NO_QUEST and RECIEVED_REWARD states a click only plays the sound.
			switch(mQuestState)
			{
				case EDailyQuestState.NOT_FINISH:
				
				UIDailyBonus.mInstance.gameObject.SetActive(false);
				
				if(LobbyScript.mInstance !=	null)
				{
					AutoCreateRoom();
				}
				break;
				
				case EDailyQuestState.FINISHED_NOT_RECIEVED_REWARD:
				
				GetQuestGoldReward();
				
				break;
			}
		}
	}
	
	public 		void				RefreshButton()
	{
		switch(mQuestState)
		{
			case EDailyQuestState.NO_QUEST:
			
			buttonLable.gameObject.SetActive(false);
			
			goldIcon.gameObject.SetActive(false);
			goldText.gameObject.SetActive(false);
			
			break;
			
			case EDailyQuestState.NOT_FINISH:
			
			buttonLable.gameObject.SetActive(true);
			
			button.GetComponent<Collider>().enabled						=	true;
			
			buttonLable.text											=	LocalizationManager.GetInstance().GetString("LOC_ICON_24");
			
			goldIcon.gameObject.SetActive(false);
			goldText.gameObject.SetActive(false);
			
			break;
			
			case EDailyQuestState.FINISHED_NOT_RECIEVED_REWARD:
			
			buttonLable.gameObject.SetActive(true);
			
			button.GetComponent<Collider>().enabled						=	true;
			
			buttonLable.text											=	LocalizationManager.GetInstance().GetString("LOC_QIANDAO_BUTTON_1");
			
			goldIcon.gameObject.SetActive(true);
			goldText.gameObject.SetActive(true);
			
			// The gold shown is rewardPoint times 500, so rewardPoint 2 shows 1000.
			goldText.text												=	(mQuest.rewardPoint * 500).ToString();
			
			break;
			
			case EDailyQuestState.RECIEVED_REWARD:

			buttonLable.gameObject.SetActive(true);
			
			// A received reward disables the collider so the button cannot be clicked again.
			button.GetComponent<Collider>().enabled						=	false;
			
			buttonLable.text											=	LocalizationManager.GetInstance().GetString("LOC_QIANDAO_BUTTON_2");
			
			goldIcon.gameObject.SetActive(false);
			goldText.gameObject.SetActive(false);
			
			break;
		}
	}
	
	/// <summary>
	/// Types 1 and 2 open co-op room creation and focus the map found by GetCoopMapIndex; type 3
	/// opens PVP room creation; any other type does nothing.
	/// </summary>
	public			void		AutoCreateRoom()
	{
		if(mQuest.type == 1 || mQuest.type == 2)
		{
			VSSelectionScript	targetModeSelection							=	LobbyScript.mInstance.PVE;
			
			targetModeSelection.OnButtonClick(targetModeSelection.CreateGameButton);
			
			targetModeSelection.RoomUI.InitMapsFocusOn(GetCoopMapIndex());
		}
		else if(mQuest.type == 3)
		{
			VSSelectionScript	targetModeSelection							=	LobbyScript.mInstance.PVP;
			
			targetModeSelection.OnButtonClick(targetModeSelection.CreateGameButton);
		}
	}
	
	public 		void		GetQuestGoldReward()
	{
		TryGetQuestGoldRequest	request					=	new TryGetQuestGoldRequest(mQuest.index);
		GameApp.GetInstance().GetNetworkManager().SendRequest(request);
	}
	
	/// <summary>
	/// Searches the co-op level table for the row whose column 1 equals isHeroic, column 3 equals
	/// questId and column 2 equals the mode (Boss for type 1, Survival otherwise). It returns that
	/// row's column 0, or 0 when no row matches.
	/// </summary>
	private		int			GetCoopMapIndex()
	{
		Mode				mode					=	Mode.Boss;
		
		int					stageId					=	mQuest.questId;
		byte				isnightmare				=	mQuest.isHeroic;
		
		if(mQuest.type == 1)
		{
			mode									=	Mode.Boss;	
		}
		else
		{
			mode									=	Mode.Survival;
		}
		
		GameDataTable		table					=	GameDataManager.GetInstance().GetGameDataTable(DataFileName.LEVEL, DataSheetName.COOP_LEVEL_NAME);
		
		for(int i = 0; i < table.Count; i++)
		{
			if(	table.GetInt(i, 1) == isnightmare
				&& table.GetInt(i, 3) == stageId
				&& table.GetInt(i, 2) == (int)mode)
			{
				return table.GetInt(i, 0);		
			}
		}

		return 0;
	}
}
