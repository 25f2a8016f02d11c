/*
 * Tracks the state of a boss mode, the player acting as boss, and two countdowns stored as
 * absolute game-clock deadlines. It also keeps one skill group per boss buff id. Each call to
 * PlayerBossActiveBuff attaches that group to the given player skill and activates its advanced
 * skills. The remaining boss time is what a joining player receives.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiantBetrayalModeLogic : VsModeLogic
{
    public const int PLAYER_BOSS_SKILL_COUNT = 4;
    public const float PLAYER_BOSS_TIME_TO_WIN = 120.0f;// 秒

    public const float MUTANT_WIN_TIME = 960.0f;// 秒
    public const float MUTANT_SCORE_EXP_RATE = 20.0f;//経験値*この数値

    public enum EGiantBetrayalState
    {
        WAIT_CHOOSE_BOSS = 0,
        WAIT_BOSS_CHOOSE_SKILL,
        FIGHTING_BOSS,
    }
    /// <summary>
    /// Starts at WAIT_CHOOSE_BOSS in Init. This class never moves it to another state.
    /// </summary>
    public EGiantBetrayalState State { get; set; }

    protected Player playerBoss = null;
    protected float playerBossWinTime = 0.0f;
    protected float matchOverTime = 0.0f;
	
	/// <summary>
	/// Created the first time each buff id is used and reused afterwards.
	/// </summary>
	public Dictionary<int, SkillGroup> bossPlayerActiveBufferList = new  Dictionary<int , SkillGroup>();
	
	
    public override void Init()
    {
        State = EGiantBetrayalState.WAIT_CHOOSE_BOSS;
    }

    public Player GetPlayerBoss()
    {
        return playerBoss;
    }

    public void SetPlayerBoss(Player playerBoss)
    {
        this.playerBoss = playerBoss;
    }

    public void SetPlayerBossWinTime(float bossTimeToWin)
    {
        // Stores a deadline, not a duration. Calling it with 120 at game time 30 stores 150, and
        // at game time 100 the remaining time is 50.
        playerBossWinTime = Time.time + bossTimeToWin;
    }

    public float GetPlayerBossWinTime()
    {
        return playerBossWinTime;
    }

    public float GetPlayerBossTimeToWin()
    {
        // Goes negative once the deadline has passed.
        return playerBossWinTime - Time.time;
    }
    public void PlayerBossActiveBuff(int id, PlayerSkill playerSkill)
    {
		if(!bossPlayerActiveBufferList.ContainsKey(id))
		{
			SkillGroup skillGroup = new SkillGroup();
			skillGroup.InitSkillInfo(MutantSkill.GetSkillInfoId(id));
			bossPlayerActiveBufferList.Add(id,skillGroup);
		}
		else
		{
			// Detaches the group from the skill it was last bound to before it is bound again
			// below.
			bossPlayerActiveBufferList[id].UninitFromPlayerSkill();
		}
		
		if(bossPlayerActiveBufferList.ContainsKey(id))
		{
			bossPlayerActiveBufferList[id].InitToPlayerSkill( playerSkill );
		
			foreach ( AdvancedSkill skill in bossPlayerActiveBufferList[id].GetAdvancedSkills() )
	        {
	            skill.Active();
	        }
		}
    }
	
	/// <summary>
	/// Reads the first off-trigger value of the group's first advanced skill. It returns 0 for an
	/// id that was never activated.
	/// </summary>
	public float getActiveBufferEffectTime( int id )
	{
		if(bossPlayerActiveBufferList.ContainsKey(id))
		{
			return bossPlayerActiveBufferList[id].GetFirstAdvancedSkill().GetOffTriggerValues()[0];
		}
		return 0.0f;
	}
    public override void SendBattleInfoToNewPlayer(int newPlayerId)
    {
        MutantInfoRequest request = new MutantInfoRequest(GetPlayerBossTimeToWin(), newPlayerId);
        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
    }

    public void SetMatchRemainingTime(float leftTime)
    {
        matchOverTime = Time.time + leftTime;
    }

    public float GetMatchRemainingTime()
    {
        // A deadline of zero means no remaining time was ever set, so the full mode length of 960
        // seconds is reported.
        if (matchOverTime == 0.0f)
        {
            return GiantBetrayalModeLogic.MUTANT_WIN_TIME;
        }
        return matchOverTime - Time.time;
    }
}
