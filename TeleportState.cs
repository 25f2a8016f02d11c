/*
 * Teleports the enemy to a point near its target partway through an animation. Start plays the
 * animation and a flash, hides the "Myth370" child, and plays the shield tween forward. On the
 * master, Start then picks a destination and, in multiplayer, sends it. Non-master copies switch
 * off remote movement until the jump. Update moves the enemy and flashes again at animation time
 * 0.75, and End restores the renderer, remote movement and shield.
 */
using UnityEngine;

public class TeleportState : EnemyState
{
	public class MyData : GameUnitStateData
    {
        public Vector3 Postition;
    }
	
	public TeleportState()
        : base()
    {
	}
	
	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation("attack_sp", WrapMode.ClampForever);
        GameObject hit = EffectPool.GetInstance().GetEffectPool(EffectPoolType.VD5_FLASH).CreateObject(enemy.GetTransform().position + Vector3.up * 1.2f,enemy.GetTransform().forward,enemy.GetTransform().rotation);
        hit.transform.localScale = Vector3.one;
		
		if (enemy.GetTransform().FindChild("Myth370") != null)
		{
			enemy.GetTransform().FindChild("Myth370").gameObject.renderer.enabled = false;
		}
		enemy.GetTransform().FindChild(EffectName.E5_Shield).gameObject.GetComponent<TweenScale>().PlayForward();
		
		
		if (!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this,new MyData());
		}
		MyData data = enemy.StateData[this] as MyData;
		if (enemy.IsMasterPlayer)
		{
			// A zero vector means no valid point was found, and Update then leaves the position
			// unchanged.
			data.Postition = Vector3.zero;
			float startAngle = Random.Range(0,360.0f);
			// One radius is shared by four candidates spaced 90 degrees apart; a start angle of 30
			// tries 30, 120, 210 and 300 degrees, and the first that passes both checks wins.
			float randDelta = Random.Range(Myth370Parameter.TeleportDistance.x,Myth370Parameter.TeleportDistance.y);
			for(int i=0;i<4;i++)
			{
				float angle = (startAngle + 90.0f * i) * Mathf.Deg2Rad;
				Vector3 p = enemy.GetTargetPosition() + randDelta * (new Vector3(Mathf.Cos(angle),0,Mathf.Sin(angle)));

				// The floor must lie within two units above or below the candidate, since the ray
				// starts two units up and is four units long.
				Ray ray = new Ray(p + Vector3.up * 2,Vector3.down);
				int layM = 1 << PhysicsLayer.FLOOR;
				RaycastHit raycasthit = new RaycastHit();
				if(Physics.Raycast(ray, out raycasthit,4.0f,layM))
				{
					Vector3 hitPosition = (raycasthit.point + new Vector3(0,0.2f,0));
					// Rejects the candidate if a wall, floor or destructible object lies between
					// the target and the lifted landing point.
					ray = new Ray(enemy.GetTargetPosition() + new Vector3(0, 0.5f, 0), hitPosition - enemy.GetTargetPosition());
					layM = (1 << PhysicsLayer.WALL_AGAINST_PALYER) | ( 1 << PhysicsLayer.FLOOR) | (1 << PhysicsLayer.DESTRUCTIBLE);
					float rayCastLength = (hitPosition - enemy.GetTargetPosition()).magnitude;
					if(!Physics.Raycast(ray,rayCastLength,layM))
					{
						data.Postition = hitPosition;
						break;
					}
				}
			}
			
			if (data.Postition != Vector3.zero && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				CreatureTeleportRequest request = new CreatureTeleportRequest(enemy.EnemyID, data.Postition);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
		}
		else
		{
			// Remote movement stays off until the jump in Update.
			enemy.SetRemoteEnemyMove(false);
		}
	}
	
	public override void Update(Enemy enemy, float deltaTime)
	{
		//动作播放到一定时瞬移
		if (enemy.IsAnimationTriggered(0.75f))
		{
			MyData data = enemy.StateData[this] as MyData;
			if (data.Postition != Vector3.zero)
			{
				// On non-master copies this uses whatever Postition their own data holds, since
				// Start assigns it only on the master.
				enemy.GetTransform().position = data.Postition;
			}
			if (!enemy.IsMasterPlayer)
			{
				enemy.SetRemoteEnemyMove(true);
			}
			
			
	        GameObject hit = EffectPool.GetInstance().GetEffectPool(EffectPoolType.VD5_FLASH).CreateObject(enemy.GetTransform().position + Vector3.up * 1.2f,enemy.GetTransform().forward,enemy.GetTransform().rotation);
        	hit.transform.localScale = Vector3.one;
		}	
	}
	
	public override void End(Enemy enemy)
	{
		// Remote movement is switched back on here too, in case the state ends before the trigger
		// time.
		if (!enemy.IsMasterPlayer)
		{
			enemy.SetRemoteEnemyMove(true);
		}
		if (enemy.GetTransform().FindChild("Myth370") != null)
		{
			enemy.GetTransform().FindChild("Myth370").gameObject.renderer.enabled = true;
		}
		enemy.GetTransform().FindChild(EffectName.E5_Shield).gameObject.GetComponent<TweenScale>().PlayReverse();
    }

}
