/*
 * Runs a boss charge in phases kept in InnerState. Phase 0 waits out the wind-up animation, phase
 * 1 chases the target on the nav mesh until it is inside DASH_LOCK_DISTANCE, phase 2 runs straight
 * to a fixed end point, and phase 3 waits for the recovery animation. Only the master player picks
 * the end point, which lies past the target and short of walls, and in multiplayer it sends that
 * point so DoResponse on the other peers can apply it. End releases the smoke and the dash sound
 * from any phase.
 */
using UnityEngine;

public class FrostStoneDashAttackState:EnemyState
{
	/// <summary>
	/// Per-enemy data stored in enemy.StateData under this state object, so each enemy keeps its
	/// own phase, dash target, smoke object and last ice-drop position.
	/// </summary>
	public class MyData:GameUnitStateData
	{
		public int InnerState;
		public Vector3 DashTarget;
		public GameObject DashSmoke2;
		public Vector3 LastPosition;
	}
	public FrostStoneDashAttackState()
	{
	}
	public override void Start(Enemy enemy)
    {
		// Creating the entry here lets Update and IsFinish index StateData[this] directly.
		if(!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this,new FrostStoneDashAttackState.MyData());
		}
        MyData data = enemy.StateData[this] as MyData;
		data.InnerState = 0;
		data.DashSmoke2 = null;
		// Ice-ground patches are spaced from this point, so the first one appears only after the
		// boss has moved the full spacing from where the dash began.
		data.LastPosition = enemy.GetPosition();
        enemy.PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.ClampForever);
        enemy.LookAtTargetHorizontal();
      
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
		MyData data = enemy.StateData[this] as MyData;


        FrostStone boss = enemy as FrostStone;
		sDashAttack parameter = boss.DashAttackParameter;
        if (data.InnerState == 0)
        {
            if (enemy.IsAnimationFinish())
            {
                data.InnerState = 1;
                enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
				// The speed tables are indexed by the mind state cast to int, so that value must
				// be a valid index into DASH_SPEED and DASH_SPEED1.
				enemy.MoveToward(enemy.GetTargetPosition(), parameter.DASH_SPEED[(int)boss.GetMindState()]);
                boss.ResetAttack(boss.mSkill.DashAttackSkill);
				Pool.sAllocate("SW2_Effect/B3_Dash01_smoke",enemy.GetPosition(),4);
				data.DashSmoke2 = Pool.sGetInstance().Allocate("SW2_Effect/B3_Dash02_smoke");
				data.DashSmoke2.transform.parent = enemy.GetTransform();
				data.DashSmoke2.transform.localPosition = Vector3.zero;
                boss.PlaySoundLoop(AudioName.FROSTSTONE_DASH);
            }
        }
        else if (data.InnerState == 1)
        {
            enemy.CheckHit2(boss.mSkill.DashAttackSkill);
			// Comparing squared horizontal distances avoids a square root, and while outside the
			// lock distance the boss keeps steering after the moving target.
			if(enemy.GetHorizontalSqrDistanceFromTarget() >= parameter.DASH_LOCK_DISTANCE*parameter.DASH_LOCK_DISTANCE)
			{
				enemy.UpdateNavMeshInDash(false, parameter.DASH_SPEED[(int)boss.GetMindState()]);
			}
			else if( enemy.IsMasterPlayer)
			{
				// Non-master peers inside the lock distance do nothing here and stay in phase 1
				// until DoResponse delivers the master's target.
				Vector3 direction = enemy.GetTargetPosition()-enemy.GetPosition();
				float distance = direction.magnitude;
				direction = direction.normalized;
				Ray checkRay = new Ray(enemy.GetPosition()+new Vector3(0,0.5f,0),direction);
				int mask  = (1 << PhysicsLayer.WALL_AGAINST_PALYER);
				RaycastHit info = new RaycastHit();
                // The ray starts 0.5 above the boss and reaches past the target by the overshoot
                // plus the wall margin. For a target 6 away, overshoot 3 and margin 1, a wall hit
                // 5 away gives max(0, 5 - 1) = 4, and no hit gives 6 + 3 = 9.
                if (Physics.Raycast(checkRay, out info, distance + parameter.DASH_OVER_DISTANCE + FrostStoneParameter.MINIMUM_DISTANCE_BEFORE_WALL, mask))
                {
                    Vector3 vec = enemy.GetPosition() + new Vector3(0, 0.5f, 0) - info.point;
                    distance = Mathf.Max(0f, vec.magnitude - FrostStoneParameter.MINIMUM_DISTANCE_BEFORE_WALL);
                }
				else
				{
                    distance += parameter.DASH_OVER_DISTANCE;
				}

                data.DashTarget = enemy.GetPosition() + direction * distance;
				float speed = parameter.DASH_SPEED1[(int)boss.GetMindState()];
				enemy.MoveToward(data.DashTarget,speed);
                
                data.InnerState ++;
				if(GameApp.GetInstance().GetGameMode().IsMultiPlayer() && enemy.IsMasterPlayer)
				{
					EnemyStateDataRequest request = new EnemyStateDataRequest((int)enemy.EnemyID,enemy.GetConditionStateId(this),13);
					request.Data.AddByte((byte)data.InnerState);
					request.Data.AddVector3(data.DashTarget);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
			}
			// While ice armour is up, a 5-second damaging ice patch is dropped whenever the
			// squared distance moved since the last drop reaches ICE_GROUND_VFX_DISTANCE_SQR.
			if(boss.HasIceArmor && Vector3.SqrMagnitude(enemy.GetPosition()-data.LastPosition)>= FrostStoneParameter.ICE_GROUND_VFX_DISTANCE_SQR)
			{
				data.LastPosition = enemy.GetPosition();
				GameObject iceGround = Pool.sAllocate("SW2_Effect/B3_IceGround",enemy.GetPosition()+new Vector3(0,0.4f,0));
				FrostStoneIceGroundScript iceGround2 = iceGround.GetComponent<FrostStoneIceGroundScript>();
                iceGround2.Duration = 5f;
				iceGround2.SetDamageInfo(FrostStoneParameter.GetInstance(),(int)FrostStoneParameter.EDamageType.ICE_GROUND);
				iceGround2.Attacker = enemy;
				iceGround2.Reset();
			}

			
		}
		else if (data.InnerState == 2)
        {
            enemy.CheckHit2(boss.mSkill.DashAttackSkill);
            // Arrival uses the full 3D distance against DASH_STOP_DISTANCE. On arrival the
            // recovery animation plays and the loop sound stops.
            if ((enemy.GetPosition() - data.DashTarget).sqrMagnitude < parameter.DASH_STOP_DISTANCE * parameter.DASH_STOP_DISTANCE)
            {
                data.InnerState ++;
                enemy.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
                enemy.StopSound(AudioName.FROSTSTONE_DASH);
            }

			if(boss.HasIceArmor && Vector3.SqrMagnitude(enemy.GetPosition()-data.LastPosition)>=FrostStoneParameter.ICE_GROUND_VFX_DISTANCE_SQR)
			{
				data.LastPosition = enemy.GetPosition();
				GameObject iceGround = Pool.sAllocate("SW2_Effect/B3_IceGround",enemy.GetPosition()+new Vector3(0,0.4f,0));
				FrostStoneIceGroundScript iceGround2 = iceGround.GetComponent<FrostStoneIceGroundScript>();
				iceGround2.Duration = 5f;
				iceGround2.SetDamageInfo(FrostStoneParameter.GetInstance(),(int)FrostStoneParameter.EDamageType.ICE_GROUND);
				iceGround2.Attacker = enemy;
				iceGround2.Reset();
			}
        }
		else if (data.InnerState == 3)
        {
        }
   
    }

    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
		MyData data = this.GetData<MyData>(enemy);
		// Smoke is null if the state ends during the wind-up, before any was allocated.
		if(data.DashSmoke2!=null)
		{
			Pool.sGetInstance().Deallocate(data.DashSmoke2);
		}
        // The sound is stopped here too because leaving before arrival skips the stop in phase 2.
        enemy.StopSound(AudioName.FROSTSTONE_DASH);
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        MyData data = gameUnit.StateData[this] as MyData;
        // Phase 3 has no per-frame work, so the state ends when the recovery animation finishes.
        return data.InnerState == 3 && gameUnit.IsAnimationFinish();
    }
    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
		MyData data = this.GetData<MyData>(gameUnit);
		byte innerState = buffer.ReadByte();
		// Only a phase ahead of the local one is applied, so repeated or late messages are
		// ignored, and the vector is read only in that case.
		if(innerState>data.InnerState)
		{
			data.DashTarget = buffer.ReadVector3();
			FrostStone boss = gameUnit as FrostStone;
			sDashAttack parameter = boss.DashAttackParameter;
			float speed = parameter.DASH_SPEED1[(int)boss.GetMindState()];
			boss.MoveToward(data.DashTarget,speed);
			data.InnerState ++;

			
		}
    }
}
