/*
 * Manages the unit's NavMeshAgent lifecycle and turning, plus helpers for difficulty, sniper
 * explosions and the SecondAnimation wrapper. The agent is held in db; StopNavMesh disables it,
 * and the second-animation helpers need mSecondAnim to be set.
 */
using UnityEngine;

public partial class GameUnit : GameEntity 
{
	public virtual void CreateNavMeshAgent()
	{
		// Reuses an existing agent unchanged; only a newly added one gets these settings. Either
		// way it ends disabled.
		db = entityObject.GetComponent<NavMeshAgent>();
		if(db == null)
		{
			db                                  = entityObject.AddComponent<NavMeshAgent>();
			db.speed                            = 10.0f;
			db.angularSpeed                     = 720.0f;
			db.acceleration                     = 100000.0f;
			db.baseOffset                       = -0.1f;
			db.walkableMask                     =(1 << NavMeshLayer.NORMAL_GROUND) | (1 << NavMeshLayer.JUMP);
			db.obstacleAvoidanceType            = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
			db.stoppingDistance					= 0.5f;
		}
		
		StopNavMesh();
	}

	public virtual void UpdateNavMeshInCatching(bool force)
	{
	
	}
	
	public virtual void StopNavMesh()
	{
		// Skipped when the agent is missing or already disabled.
		if(null != db && db.enabled)
		{
			db.Stop(true);
			db.enabled = false;
		}
	}
	
	public void DestroyNavMeshAgent()
	{
		if(db != null)
		{
			Object.Destroy(db);
			db = null;
		}
	}

	public void SetCanTurn(bool canTurn)
	{
		mCanTurn = canTurn;
		
		if(null != db)
		{
			// When the unit can turn itself, the agent stops rotating it.
			db.updateRotation = !canTurn;
		}
	}
	
	public bool IsHardMode()
	{
		return GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.HEROIC;
	}
	
	public virtual bool UnitCanBeHitByRay(Vector3 position, float distance)
	{
		return true;
	}
	
	public void UpdateHitBySniper(Player player)
	{
		var weapons = player.GetUserState().GetBattleWeapons();
		var sniper = null as UltraSniper;
		// If several UltraSnipers are equipped, the last one found explodes, one unit above this
		// unit's position.
		foreach(var w in weapons)
		{
			if(w.GetWeaponType() == WeaponType.UltraSniper)
			    sniper = w as UltraSniper;
		}
		if(sniper != null && this.entityTransform != null)
		    sniper.ExplodeAt(this.entityTransform.position + Vector3.up);
	}
	
	public void PlaySecondAnimation( string anim ) 
	{
		mSecondAnim.PlayAnimation(anim);
	}
	
	public void StopSecondAnimation()
	{
		mSecondAnim.Stop();
	}
	
	public Vector3 GetDeltaPosition()
	{
		return mSecondAnim.mDeltaPosition;
	}
}
