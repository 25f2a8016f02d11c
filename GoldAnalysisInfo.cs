/*
 * Per-source gold totals; AddReward adds daily bonus and task gold here.
 */
using UnityEngine;

public class GoldAnalysisInfo 
{
	public int DailyBonusGold;
	public int DailyTaskGold;
	public int ADGold;
	public int OfficialGold;
	
	public GoldAnalysisInfo ()
	{
		
	}
}
