/// <summary>
/// Client copy of one daily quest, built from a DailyQuestData and refreshed by copying every field
/// again. GetDes scans the quest-score sheet for the first row whose TYPE and MODE columns equal
/// type and questId, and returns empty if no row matches. Boss quests localize the row's LOC key
/// alone. Survival and PvP quests pass value and a weapon name, which is a fixed localized string
/// when weaponId is 0 and otherwise the user's weapon at that index. Special quests pass value
/// only. Boss and survival quests append a heroic suffix when isHeroic is 1, and any other type
/// gives an empty string.
/// </summary>
public class DailyQuest 
{
	public byte index;
	public byte type;
	public byte questId;
	public byte valueId;
	public byte weaponId;
	public int value;
	public int valueGot;
	public byte hasDone;
	public byte hasRewardReceived;
	public byte isHeroic;
	public short rewardPoint;
	
	public enum EDailyQuestType
	{
		NONE  = 0,
		BOSS = 1,
		SURVIVAL = 2,
		PVP = 3,
		SPECIAL = 4
	}

	
	public DailyQuest(DailyQuestData questData)
	{
		index = questData.index;
		type = questData.type;
		questId = questData.questId;
		valueId = questData.valueId;
		weaponId = questData.weaponId;
		value = questData.value;
		valueGot = questData.valueGot;
		hasDone = questData.hasDone;
		hasRewardReceived = questData.hasRewardReceived;
		isHeroic = questData.isHeroic;
		rewardPoint = questData.rewardPoint;
	}
	
	public void SetData(DailyQuestData questData)
	{
		index = questData.index;
		type = questData.type;
		questId = questData.questId;
		valueId = questData.valueId;
		weaponId = questData.weaponId;
		value = questData.value;
		valueGot = questData.valueGot;
		hasDone = questData.hasDone;
		hasRewardReceived = questData.hasRewardReceived;
		isHeroic = questData.isHeroic;
		rewardPoint = questData.rewardPoint;
	}
	
	public string GetDes()
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.DAILY_BONUS, DataSheetName.DAILY_QUEST_SCORE_WITH_MODE);
		int row = 0;
		for(; row < table.Count; row ++)
		{
			if(type == table.GetInt(row, (int)EDailyQuestScoreWithMode.TYPE) &&
				questId == table.GetInt(row, (int)EDailyQuestScoreWithMode.MODE))
			{
				break;
			}
		}
		if(row == table.Count)
		{
			return string.Empty;
		}
		
		string key = table.GetString(row, (int)EDailyQuestScoreWithMode.LOC);
		string strDes = string.Empty;
		
		switch(type)
		{
		case (byte)EDailyQuestType.BOSS:
			strDes = LocalizationManager.GetInstance().GetString(key);
			if(isHeroic == 1)
			{
				strDes +=  LocalizationManager.GetInstance().GetString("LOC_DAILYBONUS_HEROIC");
			}
			break;
			
		case (byte)EDailyQuestType.SURVIVAL:
			string weaponName = string.Empty;
			if(weaponId == 0)
			{
				weaponName =  LocalizationManager.GetInstance().GetString("LOC_DAILYBONUS_PVE_RWEAPON");
			}
			else
			{
				weaponName = GameApp.GetInstance().GetUserState().GetWeapons()[weaponId].Info;
			}
			
			
			strDes = LocalizationManager.GetInstance().GetString(key, value, weaponName);
			if(isHeroic == 1)
			{
				strDes +=  LocalizationManager.GetInstance().GetString("LOC_DAILYBONUS_HEROIC");
			}
			break;
			
		case (byte)EDailyQuestType.PVP:

			string weaponName1 = string.Empty;
			if(weaponId == 0)
			{
				weaponName1 =  LocalizationManager.GetInstance().GetString("LOC_DAILYBONUS_PVE_RWEAPON");
			}
			else
			{
				weaponName1 = GameApp.GetInstance().GetUserState().GetWeapons()[weaponId].Info;
			}
			
			
			strDes = LocalizationManager.GetInstance().GetString(key, value, weaponName1);
			
			break;
			
		case (byte)EDailyQuestType.SPECIAL:
			
			strDes = LocalizationManager.GetInstance().GetString(key, value);
			
			break;
			
		}
		
		return strDes;
	}
	
	public enum EDailyQuestScoreWithMode
	{
		ID = 0,
		TYPE = 1,
		MODE = 2,
		SCORE = 3,
		LOC = 4
	}
	
	
}
