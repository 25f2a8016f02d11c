/*
 * Runs a spinning dash for a Demster. Start plays the wind-up, resets the melee attack, sets the
 * defend time and shows an E6_Wind child if there is one. Update starts the looping dash once the
 * wind-up finishes, then checks dash hits every frame. The first hit makes IsFinish return true.
 * In multiplayer a non-master client reports its hit to the master, and the master takes it in
 * DoResponse.
 */
using UnityEngine;

public class DemsterRotateAttackState : EnemyState
{
	#region MyData
	public class MyData : GameUnitStateData
	{
		public int InnerState = 0;
		public bool HasHitEnemy = false;
	}
	#endregion
	
    public override void Start(Enemy enemy)
    {
        MyData data = GetData<MyData>(enemy);
        data.InnerState = 0;
		data.HasHitEnemy = false;
		
        enemy.PlayAnimation("attack_sp2_01", WrapMode.ClampForever);
        
        enemy.ResetAttack(enemy.MeleeAttackSkill);

        // The enemy must be a Demster. For any other type this cast yields null and the next line
        // throws.
        Demster demster = enemy as Demster;
        demster.mBossDefend.SetDefendTimeNow();

        if (enemy.GetTransform().FindChild("E6_Wind") != null)
            enemy.GetTransform().FindChild("E6_Wind").gameObject.SetActive(true);		
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        MyData data = enemy.StateData[this] as MyData;

        Demster demster = enemy as Demster;

        if (data.InnerState == 0 && enemy.IsAnimationFinish())
        {
            data.InnerState = 1;
            enemy.PlayAnimation("attack_sp2_02", WrapMode.Loop);
            // The navmesh dash is called with true only on the frame the dash begins; later frames
            // pass false.
            enemy.UpdateNavMeshInDash(true, 6f);
        }
        else if (data.InnerState == 1)
        {
            enemy.CheckHit2(demster.DashAttackSkill);
            enemy.UpdateNavMeshInDash(false, 6f);

            if (enemy.HasHitEnemy())
            {
                // Phase 2 keeps dashing and hitting but does not send the request again, so each
                // client reports at most one hit per run.
                data.InnerState++;
				data.HasHitEnemy = true;

                // Only a non-master client sends the report, because the master sets the flag
                // directly on the line above.
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && !enemy.IsMasterPlayer)
                {
                    EnemyStateDataRequest req = new EnemyStateDataRequest(enemy.EnemyID, enemy.GetConditionStateId(this), 0);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(req);
                }
            }
        }
        else if (data.InnerState == 2)
        {
            enemy.CheckHit2(demster.DashAttackSkill);
            enemy.UpdateNavMeshInDash(false, 6f);
        }
    }

    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
		
        if (enemy.GetTransform().FindChild("E6_Wind") != null)
            enemy.GetTransform().FindChild("E6_Wind").gameObject.SetActive(false);
    }
	
	public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
	{
		// Only the master takes a reported hit; other receivers leave their flag unchanged.
		if (gameUnit.IsMasterPlayer)
		{
			MyData data = gameUnit.StateData[this] as MyData;
			
			data.HasHitEnemy = true;
		}
	}
	
	public override bool IsFinish(GameUnit gameUnit)
	{
		MyData data = gameUnit.StateData[this] as MyData;
		
		return data.HasHitEnemy;
	}
}
