/*
 * A machine gun that switches between two muzzle points on every shot, plays looping attack and
 * idle animations for standing and flying players, and adds a damage bonus that builds up over
 * repeated hits. Init (or UIInit for the menu model) stores both muzzle transforms and resets the
 * shot counter. GunOn clears the hit stack. SetHitTarget grows the stack on each reported hit, and
 * CreateDamageProperty turns the stack into a percentage boost. UpdateAttackState takes a frame
 * delta; it fires whenever CoolDown allows and sends the player back to idle once fire input is
 * released.
 */
using UnityEngine;

public class MachineGun : AssaultRifle {
	/// <summary>
	/// Hit stack, capped at Global.MACHINEGUN_MAX_STACK_NUM; each stack adds one percent to the
	/// damage built in CreateDamageProperty.
	/// </summary>
	private int stackNum = 0;
	private GameUnit lastHitTarget = null;
	/// <summary>
	/// Shot counter whose parity picks the muzzle: even values use gunfire2 and odd values use
	/// gunfire1.
	/// </summary>
	protected int mCurrentGunPoint = 0;
	protected Transform gunfire2 = null;
	protected Transform gunfire1 = null;
	public override void Init(Player player)
    {
        base.Init(player);
		// The muzzle set up by the base class becomes the first point, and the child named Point02
		// of the gun model becomes the second.
		gunfire1 = gunfire;
		gunfire2 = gun.transform.Find("Point02");
		mCurrentGunPoint = 0;
    }
	
	public override void GunOn()
    {
		base.GunOn ();
		// Clearing here means a freshly drawn gun starts with no stacks and no remembered target.
		stackNum = 0;
		lastHitTarget = null;
    }
	
	public override void UIInit (GameObject weaponObj, GameObject weaponObjL)
    {
		base.UIInit (weaponObj, weaponObjL);
		gunfire1 = gunfire;
		gunfire2 = weaponObj.transform.Find("Point02");
		mCurrentGunPoint = 0;
    }
	
    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
		AudioManager.GetInstance().PlaySoundAt(AudioName.MACHINE_GUN, avatar, avatar.transform.position);
		
		// Example: counter 0 picks gunfire2, 1 picks gunfire1, 2 picks gunfire2 again; the flash
		// is reparented and zeroed so it sits exactly on the chosen muzzle.
		gunfire = mCurrentGunPoint%2 != 1 ? gunfire2 : gunfire1;
		gunfireObj.transform.parent = gunfire;
		gunfireObj.transform.localPosition = Vector3.zero;
		mCurrentGunPoint ++;
		
        Vector3 dir = gunfire.transform.forward.normalized;
        GameObject obj = EffectPool.GetInstance().GetEffectPool(GetBulletEffectPoolType()).
            CreateObject(gunfire.transform.position, dir, Quaternion.identity);
		
        if (obj != null)
        {
            FireLineScript script = obj.GetComponent<FireLineScript>();
            script.beginPos = gunfire.position;
			// The tracer travels 100 units along the muzzle's forward axis at speed 75.
			script.endPos = gunfire.position + dir*100;
            script.speed = 75.0f;
        }
		if (gunfireObj != null) {
			gunfireObj.SetActive(true);
		}
    }
	
    public override WeaponType GetWeaponType()
    {
        return WeaponType.MachineGun;
    }
	
	public override string GetAnimationSuffix()
	{
		return "jiatelin";
	}
	
	public override string GetAnimationSuffixAlter()
	{
		return "jiatelin";
	}
	
	public override void UpdateAttackState(float deltaTime)
	{
		bool isFly = player.GetSkills().GetSkill(SkillsType.FLY) > 0 ? true : false;
		 
		//武器动画
		InputController inputController = player.inputController;
		// The gun model's own attack clip is set to loop and cross-faded in on every call, even
		// when CoolDown blocks the shot.
		gun.animation["attack"].wrapMode = WrapMode.Loop;
		gun.animation.CrossFade("attack",0.1f);
		
		if (CoolDown()) {
			gunfire = mCurrentGunPoint%2 != 1 ? gunfire2 : gunfire1;
			gunfireObj.transform.parent = gunfire;
			gunfireObj.transform.localPosition = Vector3.zero;
			mCurrentGunPoint ++;
			
			// Only the local player goes through player.Attack; remote players just draw a tracer
			// on this client.
			if (player.IsLocal()) {
				player.Attack();
			}
			else {
				CreateTrajectory();
			}
			
		    // Standing while moving uses separate lower- and upper-body run-attack clips; standing
		    // still plays one attack clip on all layers.
		    if (inputController.inputInfo.IsMoving())
		    {
				if (isFly)
				{
					player.PlayAnimation(AnimationString.GetFlyAniString(inputController.inputInfo.dir),WrapMode.Loop);
					player.PlayAnimation(AnimationString.Fly+"_"+GetAnimationSuffix()+"_"+AnimationString.RunAttack,WrapMode.Loop);
				}
				else
				{
					player.PlayAnimation(AnimationString.Stand+"_"+GetAnimationSuffix()+"_"+AnimationString.RunAttackDown,WrapMode.Loop);
			        player.PlayAnimation(AnimationString.Stand+"_"+GetAnimationSuffix()+"_"+AnimationString.RunAttackUp,WrapMode.Loop); 					
				}
		    }
		    else
		    {			
				if (isFly)
				{
					player.PlayAnimation(AnimationString.FlyIdle,WrapMode.Loop);
					player.PlayAnimation(AnimationString.Fly+"_"+GetAnimationSuffix()+"_"+AnimationString.Attack,WrapMode.Loop); 	
				}
				else
				{
			        player.PlayAnimationAllLayers(AnimationString.Stand+"_"+GetAnimationSuffix()+"_"+AnimationString.Attack,WrapMode.Loop);
				}
		    }
		}
		
		if (!inputController.inputInfo.fire)
		{		  
		    // While any of these four attack clips is still unfinished, the early return leaves
		    // the player attacking, so the check runs again on the next call.
		    if (GetWaitForAttackAnimationStop())
		    {
				if (player.IsPlayingAnimationNotFinished(AnimationString.Stand+"_"+GetAnimationSuffix()+"_"+AnimationString.Attack)
					|| player.IsPlayingAnimationNotFinished(AnimationString.Stand+"_"+GetAnimationSuffix()+"_"+AnimationString.RunAttackUp)
					|| player.IsPlayingAnimationNotFinished(AnimationString.Fly+"_"+GetAnimationSuffix()+"_"+AnimationString.RunAttack)
					|| player.IsPlayingAnimationNotFinished(AnimationString.Fly+"_"+GetAnimationSuffix()+"_"+AnimationString.Attack)
					)
					return ;
		    }		
			
			player.ChangeToIdleState();
			
			//武器动画
			gun.animation.Stop("attack");
			if (isFly)
			{
				player.PlayAnimation(AnimationString.FlyIdle,WrapMode.Loop);   
				player.PlayAnimation(AnimationString.Fly+"_"+GetAnimationSuffix()+"_"+AnimationString.Idle,WrapMode.Loop); 
			}
			else
			{
			    player.PlayAnimationAllLayers(AnimationString.Stand+"_"+GetAnimationSuffix()+"_"+AnimationString.Idle,WrapMode.Loop);
			}
		}
	}
	
	/// <summary>
	/// Switching target halves the stack with integer division, then adds one up to the cap.
	/// Example: 7 stacks on A, then a hit on B gives 3 and then 4; another hit on B gives 5; at the
	/// cap the value stays put.
	/// </summary>
	public void SetHitTarget(GameUnit target) {
		if (target != lastHitTarget) {
			stackNum /= 2;
		}
		if (stackNum < Global.MACHINEGUN_MAX_STACK_NUM) {
			stackNum ++;
		}
		lastHitTarget = target;
	}
	
	public int GetStackNum() {
		return stackNum;
	}
	
	public override DamageProperty CreateDamageProperty()
	{		
		DamageProperty tmpDamageProperty = new DamageProperty(player,(int)damage);
		tmpDamageProperty.criticalAttack = false;//是否致命攻击,true为是
		if (player.IsLocal()) 
		{
			tmpDamageProperty.isLocal = true;
		}
		else 
		{
			tmpDamageProperty.isLocal = false;
		}
		tmpDamageProperty.wType = GetWeaponType();
		tmpDamageProperty.damageType = GetDamageType();
		
		tmpDamageProperty.buff += player.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
		if (damageType != 0)
        tmpDamageProperty.buff += player.GetSkills().GetSkill((SkillsType)((int)damageType - 1 + (int)SkillsType.W_REDUCE_ENEMY_BLOOD_SKILL));
		if (BoothType != 0) 
		{
			tmpDamageProperty.buff += player.GetSkills().GetSkill(BoothType);
		}

		// The stack scales the base damage and is truncated. Example: 200 damage with 5 stacks
		// gives 200 + (int)(200 * 0.05) = 210. The stack count is also sent as damageFactor.
		tmpDamageProperty.damage += (int)(tmpDamageProperty.damage * (stackNum * 0.01f));
		tmpDamageProperty.damageFactor = (byte)(stackNum);
        tmpDamageProperty.weaponid = this.gunID;

		return tmpDamageProperty;
	}
	
    protected override EffectPoolType GetBulletEffectPoolType()
    {
		return EffectPoolType.W30_TRAJECTORY;
    }
	
	public override void PlaySound ()
    {
        // The fire sound plays as one looping instance tied to the player object, and StopSound
        // ends it.
        AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.MACHINE_GUN, player.GetObject(), player.GetTransform());
    }
	
	public override void StopSound ()
    {
        AudioManager.GetInstance().StopSound(AudioName.MACHINE_GUN, player.GetObject());
    }

    public override void StopSoundForUI(GameObject avatar)
    {
        AudioManager.GetInstance().StopSound(AudioName.MACHINE_GUN, avatar);
    }
}
