/*
 * Loads one kill streak skill from a row of the PvP skill table and builds its localized
 * description from the kill target and streak type.
 */
using System.Text;
using UnityEngine;
public class KillStreak : PvpSkill
{
	/// <summary>
	/// Column indices into the kill streak sheet, in table order; LoadConfig casts each one to int,
	/// so reordering these changes which column is read.
	/// </summary>
	public enum EKillStreakColumn
	{
		ID,
		UNLOCK,
		NAME,
		TYPE,
		KILL_AMOUNT,
		SKILL_INFO_ID,
		ICON_NAME,
		DESCRIPTION,
		MESSAGE
	};
	/// <summary>
	/// Read from the TYPE column as an int: 0 is COMBO, 1 is ACCUMULATE.
	/// </summary>
	public enum EKillStreakType
	{
		COMBO,
		ACCUMULATE
	};
	
	private EKillStreakType mKillStreakType;
	/// <summary>
	/// the number of ememies to kill
	/// </summary>
	private int mKillAmountTarget;
	/// <summary>
	/// Message to be displayed when using this killstreak
	/// </summary>
	private string mMessage;

	/// <summary>
	/// 解析logic表;解释数据库;
	/// </summary>
	public override void LoadConfig(int row)
	{
		// When the table lookup returns null, no field is set.
		GameDataTable killStreakTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_KILL_STREAK);
		if(killStreakTable != null)
		{
			mId = killStreakTable.GetInt(row, (int)EKillStreakColumn.ID);
			// Labels the skill group by ID, for example "Kill Streak 4" for ID 4.
			mSkillGroup.source = "Kill Streak " + mId;
			mUnlockLevel = killStreakTable.GetInt(row, (int)EKillStreakColumn.UNLOCK);
            mName = killStreakTable.GetString(row, (int)EKillStreakColumn.NAME);
			mKillStreakType = (EKillStreakType)killStreakTable.GetInt(row, (int)EKillStreakColumn.TYPE);
			mKillAmountTarget = killStreakTable.GetInt(row, (int)EKillStreakColumn.KILL_AMOUNT);
			mIconName = killStreakTable.GetString(row, (int)EKillStreakColumn.ICON_NAME);
			mDescription = killStreakTable.GetString(row, (int)EKillStreakColumn.DESCRIPTION);
			mMessage = killStreakTable.GetString(row, (int)EKillStreakColumn.MESSAGE);
			
			// The column is read as a string first so an empty cell leaves mExternalId unset; an
			// ID of 0 also skips InitSkillInfo.
			if (killStreakTable.GetString(row, (int)EKillStreakColumn.SKILL_INFO_ID) != string.Empty)
            {
				mExternalId = killStreakTable.GetInt(row, (int)EKillStreakColumn.SKILL_INFO_ID);
				if (mExternalId != 0)
				{
                    mSkillGroup.InitSkillInfo(mExternalId);
				}
            }
		}
	}

	public override EPvpSkillType GetPvpSkillType()
	{
		return EPvpSkillType.KILL_STREAK;
	}

	public override string GetDescription()
	{
		// Appends a kill-count tip to the localized description: COMBO uses LOC_KILLSTREAK_TIPS_2
		// and any other type LOC_KILLSTREAK_TIPS_3, each formatted with mKillAmountTarget.
		if (mKillStreakType == EKillStreakType.COMBO)
		{
            return LocalizationManager.GetInstance().GetString(mDescription)
              + " " 
              + LocalizationManager.GetInstance().GetString("LOC_KILLSTREAK_TIPS_2",mKillAmountTarget);
        }
		else
		{
            return LocalizationManager.GetInstance().GetString(mDescription)
              + " "
              + LocalizationManager.GetInstance().GetString("LOC_KILLSTREAK_TIPS_3", mKillAmountTarget);
        }
	}

	/// <summary>
	/// Returns the raw MESSAGE cell; it is not localized here.
	/// </summary>
	public override string GetMessage()
	{
		return mMessage;
	}
}
