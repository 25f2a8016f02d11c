/*
 * Per-source mithril totals and costs; AddReward adds bonus and task mithril here.
 */
using UnityEngine;

public class MithrilAnalysisInfo 
{
	public int DailyBonusMithril;
	public int DailyTaskMithril;
	public int ADMithril;
	public int OfficialMithril;
	public int RenameCost;
	public int SwVoidSlotCost;
	
	public MithrilAnalysisInfo ()
	{
		
	}
}
