/*
 * Tallies PVE kills per enemy type, counting elite kills separately, and returns the tallies
 * sorted by ascending total kills. Add creates a type's record on its first kill; Reset zeroes
 * counts but keeps every record; GetSortList builds a new list by binary insertion.
 */
using UnityEngine;
using System.Collections.Generic;


public class KillEnemyInfo 
{
	public EnemyType mEnemyType;
	public int mKillCount;
	public int mKillEliteCount;


    public KillEnemyInfo(EnemyType type)
    {
        this.mEnemyType = type;
        this.Reset();
    }

    public void AddKill(bool isElite)
    {
        this.mKillCount++;
        if (isElite)
        {
            this.mKillEliteCount++;
        }
    }

    public void Reset()
    {
        this.mKillCount = 0;
        this.mKillEliteCount = 0;
    }
}

public class PlayerPVEStatistics 
{
	public Dictionary<EnemyType,KillEnemyInfo> KillEnemyInfos = new Dictionary<EnemyType, KillEnemyInfo>();
	public PlayerPVEStatistics()
	{
	}
	
	public void Add(EnemyType type,bool isElite)
	{
		if(!KillEnemyInfos.ContainsKey(type))
		{
			KillEnemyInfo info = new KillEnemyInfo(type);
			KillEnemyInfos.Add(type,info);
		}
		// The record exists here because the check above inserts it on a type's first kill.
		KillEnemyInfos[type].AddKill(isElite);
	}

	public void Reset()
	{
		foreach(var info in KillEnemyInfos.Values)
		{
			info.Reset();
		}
	}

	public List<KillEnemyInfo> GetSortList()
	{
		List<KillEnemyInfo> list = new List<KillEnemyInfo>();
		foreach(var info in KillEnemyInfos.Values)
		{
            Sort(info, list);
		}
		return list;
	}
	
	bool Sort(KillEnemyInfo info,List<KillEnemyInfo> list)
	{
		if(list.Count == 0)
		{
			list.Add(info);
			return true;
		}
		
		int min = 0;
		int max = list.Count -1;
		int index = (min + max) / 2;
		
		// Counts at or below the first entry go to the front and at or above the last go to the
		// end, so the loop only sees values strictly between.
		if(info.mKillCount <= list[min].mKillCount)
		{
			list.Insert(min, info);
			return true;
		}
		else if(info.mKillCount >= list[max].mKillCount)
		{
			list.Insert(max + 1, info);
			return true;
		}
		
		while(max - min > 1)
		{
			float curScore = list[index].mKillCount;
			
			if(info.mKillCount == curScore)
			{
				// On a tie the new record goes after the matching one; with counts [2,5,9],
				// inserting 5 matches index 1, so min becomes 1 and the insert at 2 gives
				// [2,5,5,9].
				min = index;
				break;
			}
			if(info.mKillCount > curScore)
			{
				min = index;
			}
			else
			{
				max = index;
			}
			index = (min + max) / 2;
		}
		list.Insert(min + 1,info);
		return true;
	}
}
