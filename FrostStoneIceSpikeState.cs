/*
 * When the state starts, this places ice spikes in a spread ring around the target, snaps them to
 * the floor and, in multiplayer, sends the positions so DoResponse on peers reads one vector per
 * offset entry. At one animation time it shows warning effects at each spot, and at a later one it
 * spawns the damaging spikes there.
 */
using System;
using UnityEngine;
//冰刺地刺
public class FrostStoneIceSpikeState : EnemyState
{
	public class MyData:GameUnitStateData
	{
		public int InnerState;
		/// <summary>
		/// Holds one position per entry of ICE_SPIKE_RANDOM_OFFSET, and peers size the array the
		/// same way.
		/// </summary>
		public Vector3 []Positions;

	}
    public static int Index = 0;
	public FrostStoneIceSpikeState()
	{
	}
    public override void Start(Enemy enemy)
    {
		MyData data = this.GetData<MyData>(enemy);
		data.InnerState = 0;
        enemy.PlayAnimation("icespik", WrapMode.ClampForever);
        enemy.LookAtTargetHorizontal();
		//随机位置
		Vector3 dir = new Vector3(UnityEngine.Random.value,0,UnityEngine.Random.value);
		// Both components come from Random.value, so the base direction lies between +X and +Z
		// before the per-spike rotation.
		dir = dir.normalized;
		data.Positions = new Vector3[FrostStoneParameter.ICE_SPIKE_RANDOM_OFFSET.Length];
        for (int i = 0; i < FrostStoneParameter.ICE_SPIKE_RANDOM_OFFSET.Length; i++)
        {
			float dist = UnityEngine.Random.Range(
				i==0?0:FrostStoneParameter.ICE_SPIKE_RANDOM_OFFSET[i-1],
				FrostStoneParameter.ICE_SPIKE_RANDOM_OFFSET[i]);
			// Spike i is turned i/N of a full circle and placed in the band between offsets i-1
			// and i. With offsets 1, 2 and 3, spike 0 is 0 to 1 away at 0°, spike 1 is 1 to 2 away
			// at 120°, and spike 2 is 2 to 3 away at 240°.
			Vector3 offset = Quaternion.Euler(0,i*360f/FrostStoneParameter.ICE_SPIKE_RANDOM_OFFSET.Length,0)*dir*dist;
            data.Positions[i] = enemy.GetTargetPosition()+offset;
			Ray ray = new Ray(data.Positions[i]+Vector3.up,Vector3.down);
			RaycastHit hit;
			// The ray is cast down 10 units from 1 above the point onto the floor layer, and
			// without a hit the point stays at the target's height.
			if (Physics.Raycast(ray, out hit, 10, 1 << PhysicsLayer.FLOOR))
			{
				data.Positions[i] = hit.point;
			}
            else
            {
                UnityEngine.Debug.Log("No floor: " + data.Positions[i]);
            }
		}

		if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			EnemyStateDataRequest request = new EnemyStateDataRequest((int)enemy.EnemyID,enemy.GetConditionStateId(this),12*data.Positions.Length);
			for(int i=0;i<data.Positions.Length;i++)
			{
				request.Data.AddVector3(data.Positions[i]);
			}
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		}

		enemy.PlaySound(AudioName.FROSTSTONE_SPIKE);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
		MyData data = enemy.StateData[this] as MyData;
        if(enemy.IsAnimationTriggered(FrostStoneParameter.ICE_SPIKE_VFX_APPEAR_TIME))
        {
			for(int i=0;i<data.Positions.Length;i++)
            {
                var effect = Pool.sAllocate("SW2_Effect/B3_Icespike_show",data.Positions[i]);
                GameWorld.GetComponent<AutoDestroyScript>(effect).life = FrostStoneParameter.ICE_SPIKE_VFX_DURATION;
            }
        }
        if (enemy.IsAnimationTriggered(FrostStoneParameter.ICE_SPIKE_APPEAR_TIME))
        {
            for (int i = 0; i < data.Positions.Length; i++)
            {
                GameObject iceSpike = Pool.sAllocate("SW2_Effect/B3_spike", data.Positions[i],
                    new Vector3(UnityEngine.Random.value,0,UnityEngine.Random.value));
                DestructibleObjectScript destructible = iceSpike.GetComponent<DestructibleObjectScript>();
                // The static counter gives each spike a distinct name across every instance of
                // this state.
                iceSpike.name = "IceSpike" + (Index++);


                // Each spike is registered with the game world as a destructible. Its damage
                // script in a child then gets the duration, damage entries, end sound and attacker
                // before Reset.
                GameApp.GetInstance().GetGameWorld().AddDestructible(iceSpike);
                FrostStoneIceSpikeScript iceSpike2 = iceSpike.GetComponentInChildren<FrostStoneIceSpikeScript>();
                iceSpike2.Duration = FrostStoneParameter.ICE_SPIKE_DURATION;
                iceSpike2.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.EDamageType.ICE_SPIKE);
                iceSpike2.SetDamageInfo2(FrostStoneParameter.GetInstance(), 6);
                iceSpike2.VFXSound = AudioName.FROSTSTONE_SPIKE_END;
                iceSpike2.Attacker = enemy;
                iceSpike2.Reset();
            }
        }
    }

    public override void End(Enemy enemy)
    {
     
    }

    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
		MyData data = this.GetData<MyData>(gameUnit);
		data.Positions = new Vector3[FrostStoneParameter.ICE_SPIKE_RANDOM_OFFSET.Length];
		for(int i=0;i<data.Positions.Length;i++)
		{
			data.Positions[i] = buffer.ReadVector3();
		}
    }


}
