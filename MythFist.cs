/*
 * A fist variant that launches a gravity-affected projectile angled upward, with a speed bonus
 * based on how the player's movement direction lines up with the way they face. Attack records the
 * time, plays the sound, spends energy, spawns the projectile from the W31_ROCKET pool and, in
 * multiplayer, sends the shot with its final speed.
 */
using System;
using UnityEngine;
public class MythFist : Fist
{
	public override WeaponType GetWeaponType()
    {
        return WeaponType.Myth370Fist;
    }
	
	public override void Attack(float deltaTime)
    {
        lastAttackTime = Time.time;

        AudioManager.GetInstance().PlaySound(FireSoundName);
        GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);
        if (aas != null)
            aas.StartAnimation();

        Vector3 forward;
        Ray ray = GetWeaponRay(gunfire, out forward);
        
		// Adding an up vector scaled by MYTH_FIST_ANGLEV_FACTOR before normalizing tilts the throw
		// upward.
		forward = (forward + Vector3.up * Global.MYTH_FIST_ANGLEV_FACTOR).normalized;
		//计算速度加成		
		Vector3 movedir = player.InputController.inputInfo.moveDirection;
        movedir.y = 0;
        Vector3 viewdir = player.GetTransform().forward;
        viewdir.y = 0;
        // The bonus is the cosine of the angle between the flattened move and view directions:
        // moving straight ahead adds the full MYTH_FIST_ACC_BY_MOVE, sideways adds nothing, and
        // backwards subtracts it. At 60 degrees it adds half, rounded to one decimal.
        double acc = Mathf.Cos(Vector3.Angle(movedir, viewdir) * Mathf.Deg2Rad) * Global.MYTH_FIST_ACC_BY_MOVE;
        acc = System.Math.Round(acc, 1);
		GameObject obj = gameWorld.GetEffectPool(GetFistVFX()).CreateObject(gunfire.position, forward, Quaternion.identity);
        obj.transform.localScale = Vector3.one;

        AutoDestroyScript autoScript = obj.GetComponent<AutoDestroyScript>();
        // The pooled object's auto-destroy and fire-line scripts are disabled so only
        // ProjectileScript drives it.
        autoScript.enabled = false;
        FireLineScript fireScript = obj.GetComponent<FireLineScript>();
        fireScript.enabled = false;

        ProjectileScript script = obj.GetComponent<ProjectileScript>();
        script.enabled = true;
        script.isLocal = true;
		script.isUseGravity = true;

        script.dir = forward;
        script.flySpeed = bulletSpeed + (float)acc;
        script.explodeRadius = GetBombRange();

        script.hitForce = hitForce;
        script.life = 10.0f;
        script.damage = (int)damage;
        script.GunType = WeaponType.Myth370Fist;
		script.targetPos = aimTarget;
        script.weapon = this;

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            // The request includes the boosted speed so remote copies fly the same way.
            PlayerFireRocketRequest request = new PlayerFireRocketRequest(gunID, gunfire.position, forward, script.flySpeed);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }

		//动画
		if(mAnimation)
			mAnimation.CrossFade("attack",0.1f);
    }
	
	public override EffectPoolType GetFistVFX()
	{
		return EffectPoolType.W31_ROCKET;
	}
}
