/*
 * A weapon with a bow form and a sword form. The form picks the animation suffix, and only the bow
 * form shoots. Each bow attack spends energy and launches an arrow from the BOW_ROCKET pool toward
 * aimTarget, carrying a ProjectileScript. In multiplayer a fire request is also sent.
 */
using UnityEngine;

public class BowSword : Weapon
{
	public enum EInnerState
	{
		EBow,
		ESword
	}

	protected EInnerState mInnerState = EInnerState.EBow;
	protected GameObject mUIWeapon;

	public override WeaponType GetWeaponType()
	{
		return WeaponType.BowSword;
	}

	public override string GetAnimationSuffix()
	{
		return mInnerState == EInnerState.EBow ? "LaserBow" : "LaserSword";
	}

	public void SetInnerState(EInnerState eInnerState)
	{
		mInnerState = eInnerState;
	}

	public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
	{
		base.UIInit(weaponObj, weaponObjL);
		// Keeps the UI model so UIShowTail can turn on its trails, including those on inactive
		// children.
		mUIWeapon = weaponObj;
	}

	public void UIShowTail()
	{
		if (mUIWeapon != null)
		{
			foreach (MeleeWeaponTrail trail in mUIWeapon.GetComponentsInChildren<MeleeWeaponTrail>(true))
			{
				trail.Emit = true;
			}
		}
	}

	public override void Attack(float deltaTime)
	{
		// The attack time is stamped and attacked is cleared in both forms before the sword form
		// returns.
		lastAttackTime = Time.time;
		attacked = false;
		if (mInnerState != EInnerState.EBow)
		{
			return;
		}
		GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);
		Vector3 dir;
		GetWeaponRay(gunfire, out dir);
		GameObject arrow = gameWorld.GetEffectPool(EffectPoolType.BOW_ROCKET).CreateObject(gunfire.position, dir, Quaternion.identity);
		ProjectileScript script = arrow.GetComponent<ProjectileScript>();
		// The script is added only when the pooled arrow lacks one. Every field is then set again,
		// because a reused arrow keeps its earlier values.
		if (script == null)
		{
			script = arrow.AddComponent<ProjectileScript>();
		}
		script.enabled = true;
		script.isLocal = true;
		script.dir = dir;
		script.flySpeed = bulletSpeed;
		script.explodeRadius = GetBombRange();
		script.hitForce = hitForce;
		script.life = 10;
		script.damage = (int)damage;
		script.GunType = WeaponType.BowSword;
		script.targetPos = aimTarget;
		script.weapon = this;
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerFireRocketRequest(gunID, gunfire.position, dir));
		}
	}
}
