/*
 * Accumulates play statistics for one player: clear times per stage and sub-stage, solo death
 * totals, assault shot and hit counts, and bounded histories of death levels and of medal counts
 * and times. Set methods overwrite a counter and Add methods add to it. The history lists keep the
 * newest entry first and are trimmed to fixed lengths.
 */
using UnityEngine;

public class OperatingInfo : IOperating 
{
	/// <summary>
	/// Indexed as [stage, sub-stage] and sized by the Global totals.
	/// </summary>
	public	int[,]	clearStageTime	= new int[Global.TOTAL_STAGE, Global.TOTAL_SUB_STAGE];
	
	public int totalPlayTime;
	
	public int soloDeathTimes;
	//firstDeathLevelID保存的是前20次死亡的关卡信息
	public System.Collections.Generic.List<LevelID> firstDeathLevelID = new System.Collections.Generic.List<LevelID>();
	//recentlyLevelID保存的是最近20次死亡的关卡信息
	public System.Collections.Generic.List<LevelID> recentlyDeathLevelID = new System.Collections.Generic.List<LevelID>();
	
	public int assualtShootCount;
	public int assualtHitCount;
	
	//最近10次合作模式中获得的勋章的次数以及每次所花的时间
	public System.Collections.Generic.List<int> recentlyNormalBattleGetPieceTime = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> recentlyNormalBattleGetPieceCount = new System.Collections.Generic.List<int>();
	//最近10次超越模式中获得的勋章的次数以及每次所花的时间
	public System.Collections.Generic.List<int> recentlyInfinityBattleGetPieceTime = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> recentlyInfinityBattleGetPieceCount = new System.Collections.Generic.List<int>();	
	
	public OperatingInfo ()
	{
		clearStageTime = clearStageTime = new int[Global.TOTAL_STAGE, Global.TOTAL_SUB_STAGE];
		soloDeathTimes = 0;
		firstDeathLevelID = new System.Collections.Generic.List<LevelID>();
		recentlyDeathLevelID = new System.Collections.Generic.List<LevelID>();
		
		assualtShootCount = 0;
		assualtHitCount = 0;
		
		recentlyNormalBattleGetPieceTime = new System.Collections.Generic.List<int>();
        recentlyNormalBattleGetPieceCount = new System.Collections.Generic.List<int>();
		recentlyInfinityBattleGetPieceTime = new System.Collections.Generic.List<int>();
        recentlyInfinityBattleGetPieceCount = new System.Collections.Generic.List<int>();
	}

    public void WriteToBuffer(BytesBuffer buffer)
    {
    }
	
	//for over ride operation
    public void SetClearStageTime(LevelID levelID, int time)
    {
        // The LevelID's stage and sub-stage enums must cast to in-range indices, or the array
        // access throws.
        clearStageTime[(int)levelID.StageID, (int)levelID.SubStageID] = time;
    }
	
	public void SetSoloDeathTimes(int deathTime)
	{
		soloDeathTimes = deathTime;
	}
	
	public void AddSoloDeathTimes(int deathTime)
	{
		// Adds to the running total, unlike SetSoloDeathTimes, which overwrites it.
		soloDeathTimes += deathTime;
	}
	public void AddFirstDeathLevelID(LevelID levelID)
	{
		// Keeps only the first 20 death levels ever recorded; later calls add nothing.
		if(firstDeathLevelID.Count<20)
			firstDeathLevelID.Add(levelID);
	}
	public void AddRecentlyDeathLevelID(LevelID levelID)
	{
		// The newest level goes to index 0, then anything past index 19 is dropped, so after 25
		// deaths the list holds the latest 20 with the oldest last.
		recentlyDeathLevelID.Insert(0, levelID);
		while(recentlyDeathLevelID.Count > 20)
		{
			recentlyDeathLevelID.RemoveAt(20);
		}
	}
	
	public void SetAssualtShootCount(int shoot)
	{
		assualtShootCount = shoot;
	}
	
	public void AddAssualtShootCount(int shoot)
	{
		assualtShootCount += shoot;
	}
	
	public void SetAssualtHitCount(int hit)
	{
		assualtHitCount = hit;
	}
	
	public void AddAssualtHitCount(int hit)
	{
		assualtHitCount += hit;
	}
	
	public float GetAssualtHitRate()
	{
		// Float division: 30 hits from 40 shots gives 0.75. With no shots recorded the result is
		// NaN or infinity rather than an exception.
		return (float)assualtHitCount / (float)assualtShootCount;
	}
	
	public void AddRecentlyNormalGetPieceTime(int time)
	{
		// Same newest-first scheme as the death history, capped at 10 entries; the matching count
		// list is trimmed separately by its own method.
		recentlyNormalBattleGetPieceTime.Insert(0, time);
		while(recentlyNormalBattleGetPieceTime.Count > 10)
		{
			recentlyNormalBattleGetPieceTime.RemoveAt(10);
		}
	}
	
	public void AddRecentlyNormalGetPieceCount(int count)
	{
		recentlyNormalBattleGetPieceCount.Insert(0, count);
		while(recentlyNormalBattleGetPieceCount.Count > 10)
		{
			recentlyNormalBattleGetPieceCount.RemoveAt(10);
		}
	}
	
	public void AddRecentlyInfinityGetPieceTime(int time)
	{
		recentlyInfinityBattleGetPieceTime.Insert(0, time);
		while(recentlyInfinityBattleGetPieceTime.Count > 10)
		{
			recentlyInfinityBattleGetPieceTime.RemoveAt(10);
		}
	}
	
	public void AddRecentlyInfinityGetPieceCount(int count)
	{
		recentlyInfinityBattleGetPieceCount.Insert(0, count);
		while(recentlyInfinityBattleGetPieceCount.Count > 10)
		{
			recentlyInfinityBattleGetPieceCount.RemoveAt(10);
		}
	}
}
