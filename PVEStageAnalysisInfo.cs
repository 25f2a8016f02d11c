/*
 * Counters for one PvE stage's play time, collection and mithril use.
 */
using UnityEngine;

public class PVEStageAnalysisInfo 
{
	public int playTime;		//游戏时间
	public int passTime;		//通关时间
	public int goldCollect;		//金币收集
	public int mithrilCollect;	//秘银收集
	public int normalVoidMatCollect;	//SW材料收集（白绿蓝）
	public int uncommonVoidMatCollect;
	public int rareVoidMatCollect;
	public int RebirthTime;		//复活使用秘银数量
	public int MithrilUsed;		//其他使用秘银
	
	public PVEStageAnalysisInfo ()
	{
		
	}

	/// <summary>
	/// Sorts a material into a counter by its id range: id 150 counts as uncommon, 350 as rare, and
	/// any id up to 100 as normal.
	/// </summary>
	public void AddSwVoidMat(int id)
	{
		if(id <= 100)
		{
			normalVoidMatCollect ++;
		}
		else if (id <= 200)
		{
			uncommonVoidMatCollect ++;
		}
		else if (id <= 300)
		{
			normalVoidMatCollect ++;
		}
		else
		{
			rareVoidMatCollect ++;
		}
	}
}
