/*
 * Plain data holders with public fields: team skill bonuses, mithril drop settings, PVP cash
 * rewards, radar markers, and two visual-effect slots.
 */
using UnityEngine;

public class TeamSkill{
	public float		teamHpRecovery;			//회복
	public float		teamAttackBooth;		//공격력
	public float		teamDamageReduce;		//데미지 감소
}

public class MithrilDropInfo{
	public float 		dropRate;	//몬스터 밀릴 드랍률
	public int 			minDrop;	//몬스터 밀릴 최소
	public int 			maxDrop;	//몬스터 밀릴 최대
	public float		dropRateAttenuation;
}

public class PVPRewardInfo{
	public int	 		cashPerKill;
	public int 			cashPerAssist;
}

public class RadarPoint
{
	public Transform Transform { get; set; }
	public string Tag { get; set; }
	public string Key { get; set; }
	public bool NeedArrow = false;
}

public class VFXInfo
{
	/// <summary>
	/// Each of the two slots pairs an integer position, a time and an effect name; an empty name is
	/// the default.
	/// </summary>
	public int vfx1Position = 0;
	public int vfx2Position = 0;
	public float vfx1time = 0;
	public float vfx2time = 0;
	
	public string vfx1 = string.Empty;
	public string vfx2 = string.Empty;
}
