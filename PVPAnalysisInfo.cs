/*
 * Counters for PvP play time, rebirths and mithril used.
 */
using UnityEngine;

public class PVPAnalysisInfo
{
	public int playTime;	//游戏时间
	public int rebirthTime;	//复活时间
	public int mithrilUsed; //秘银使用数量
	
	public PVPAnalysisInfo ()
	{
		
	}
}
