/*
 * Turns one fist attack into a burst of four exploding projectiles spread over several frames.
 * Attack only resets the burst counter. Loop, run every frame, then fires one projectile each time
 * more than 0.1 s has passed since the previous one, until four are out, and in multiplayer sends
 * a fire request for each. LoadConfig multiplies the loaded attack frequency by four, and
 * CheatCheck compares it and the movement speed with the data table, then reports mismatches.
 */
using UnityEngine;
using System;

public class QuadrupleFist : Fist 
{
	/// <summary>
	/// Projectiles per burst, and also the factor applied to the table attack frequency in
	/// LoadConfig and CheatCheck.
	/// </summary>
	private const int MAX_BULLET_COUNT = 4;
	private const float BULLET_INTERVAL = 0.1f;
	private int mCurrentBulletCount;
	private float mLastBulletTime;

	public QuadrupleFist()
	{
	}

	public override WeaponType GetWeaponType()
	{
		return WeaponType.QuadrupleFist;
	}

	public override void Init(Player player)
	{
        base.Init(player);
	}
	
	public override void GunOn()
	{
        base.GunOn();
        // Marks the burst as finished, so equipping the weapon fires nothing until Attack resets
        // the count.
        mCurrentBulletCount = MAX_BULLET_COUNT;
	}

	public override void Loop(float deltaTime)
	{
		base.Loop(deltaTime);

		// At most one shot per frame, and only after more than BULLET_INTERVAL since the previous
		// shot, so the four shots span at least about 0.3 s after the first.
		if (mCurrentBulletCount < MAX_BULLET_COUNT
		    && Time.time - mLastBulletTime > BULLET_INTERVAL) 
		{
			mCurrentBulletCount++;
			mLastBulletTime = Time.time;

			//fire the bullet directly
			AudioManager.GetInstance().PlaySound(FireSoundName);
			
			Vector3 localRayDir;
			Ray ray = GetWeaponRay(gunfire, out localRayDir);
			
			//display bullet effect
			GameObject effect = gameWorld.GetEffectPool(GetFistVFX()).CreateObject(gunfire.position, localRayDir, Quaternion.identity);
            effect.GetComponent<AutoDestroyScript>().enabled = false;
            effect.GetComponent<FireLineScript>().enabled = false;
            ProjectileScript script = effect.GetComponent<ProjectileScript>();
			script.enabled = true;
			script.isLocal = true;
			script.dir = localRayDir;
			script.flySpeed = bulletSpeed;
            script.explodeRadius = GetBombRange();
            script.hitForce = hitForce;
            script.life = 8;
			script.damage = (int)damage;
			script.GunType = WeaponType.QuadrupleFist;
			script.targetPos = aimTarget;
            script.weapon = this;
			
			//均匀发送
			if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				PlayerFireRocketRequest request = new PlayerFireRocketRequest(gunID, gunfire.position, localRayDir);

				//通知服务器fire
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
		}
	}
	
	public override void Attack(float deltaTime)
	{	
		lastAttackTime = Time.time;

		// Setting the count to zero is what starts the burst; Loop spawns the projectiles
		// afterwards.
		mCurrentBulletCount = 0;
		
        if (aas != null) aas.StartAnimation();
	}

    public override void LoadConfig(byte ownedState)
    {
        base.LoadConfig(ownedState);
        // Scales the loaded value by four and keeps the scaled value as the initial frequency too,
        // so 0.5 becomes 2.0; CheatCheck uses the same factor.
        attackFrenquencyInit = attackFrenquency *= MAX_BULLET_COUNT;
    }

    public override EffectPoolType GetFistVFX()
    {
        return EffectPoolType.W8_FIST_EXP;
    }

    //攻速精度
    //每档超过另一档的1.05倍以上的容差
    public override void CheatCheck()
    {
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
        float frequency = table.GetFloat(rowID, 3);//table原始攻速

        frequency *= MAX_BULLET_COUNT;
        // The bits add up, so failing both the base check and the final check reports 5.
        byte cheatValue = 0;//bit0 原始速度超标, bit1 技能buff超标, bit2 最终速度超标

        if (AttackFrenquencyInit < frequency)
        {
            cheatValue += 1;
        }

        if (this.player != null &&
            this.player.GetSkills() != null)
        {
            float buff = GetAccBuff();//处理过的buff
            if (buff > 2.2f + 0.05f)
            {
                cheatValue += 2;
            }
        }

        if (this.player != null)
        {
            // With a table value of 0.5 (2.0 after scaling) and a buff of 1.0, the bound is 2.0 /
            // 2 = 1.0, so only a current frequency below about 0.95 adds 4.
            if (attackFrenquency * 1.05f < frequency / (GetAccBuff() + 1))
            {
                cheatValue += 4;
            }
        }
        else if (attackFrenquency < frequency)
        {
            cheatValue += 4;//暂时无法buff的触发条件
        }

        if (cheatValue != 0 && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            CheatCheckRequest request = new CheatCheckRequest(CheatType.WEAPON_SPEED_RATE, attackFrenquency, cheatValue, (byte)this.gunID);
            NetworkManager network = GameApp.GetInstance().GetNetworkManager();
            network.SendRequest(request);
        }

        float speed = table.GetFloat(rowID, 11);//table移动速度
        // Sends the current movement value whenever it differs at all from table column 11,
        // whatever cheatValue holds.
        if (!GetSpeedDrag().Equals(speed) &&//检查了临时buff(滚动气球)和永久buff(移动速度技能)
            GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            CheatCheckRequest request = new CheatCheckRequest(CheatType.PLAYER_SPEED, GetSpeedDrag(), 0, (byte)this.gunID);
            NetworkManager network = GameApp.GetInstance().GetNetworkManager();
            network.SendRequest(request);
        }
    }
}
