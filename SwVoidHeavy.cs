/*
 * Runs the heavy void's shield skill. Activation records the player's position, tells other
 * clients in multiplayer, and enters SHIELD_STATE. StartShield prepares each cast and DoShield
 * flies the void to a point shieldRadius above that position, then opens a shield that grows to
 * full size. The shield lasts until its timer ends, its HP runs out or the player stops playing.
 * EndShield undoes StartShield's changes and, for high-level voids, sets off an explosion. One
 * shield object per void is created in init, kept in the world's shield list and reused on every
 * cast.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidHeavy : SwVoid
{
	public static SwVoidState SHIELD_STATE = new SwVoidShieldState();
	
	private Timer skillTimer;
	private Timer shieldTimer;
	
	public Vector3 shieldPosition;
	
	private GameObject shieldEntity;
	
	private int damageToDefend;
	private float currentShieldRadius;
	private float shieldRadius;
	private ShieldScript shieldScript;
	
	private int explodeDamage;
	protected PlayerDamageType mDamageType;
	public override void init(GameObject gObject, Player player)
	{
		base.init(gObject, player);
		mType = ESwVoidType.HEAVY;
		
		skillTimer = new Timer(SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.CD), true);
		// VALUE4 is the shield duration and VALUE3 is its radius. The timer stays paused until
		// DoShield opens the shield.
		shieldTimer = new Timer(SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE4), false);
		shieldTimer.Pause();
		
		shieldRadius = SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE3);

		Object p = Resources.Load(EffectName.VD6_SHIELD);
		shieldEntity = MonoBehaviour.Instantiate (p) as GameObject;
		shieldEntity.name = "Shield" + mPlayer.GetChannelID();
		shieldScript = shieldEntity.GetComponent<ShieldScript>();
		shieldScript.ownedPlayer = player;
		shieldScript.ownedSwVoid = this;

        // Registered once here and removed only in Destroy, so between casts the object is hidden,
        // not destroyed.
        GameApp.GetInstance().GetGameWorld().GetCurrentShields().Add(shieldScript);
		shieldEntity.SetActive(false);
		shieldScript.GetComponent<NavMeshObstacle>().enabled = true;
		
	}
	
	public void ActiveShieldSkill()
	{
		shieldPosition = mPlayerTransform.position;
		if (mPlayer.IsLocal() && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			SwVoidStateRequest stateReq = new SwVoidStateRequest(ESwVoidStateID.HEAVY_SHIELD, 0, 0, shieldPosition);
			GameApp.GetInstance().GetNetworkManager().SendRequest(stateReq);
		}

		SetState(SHIELD_STATE);
	}
	
	public void StartShield()
	{
		PlayAnimation(AnimationString.SWVOID_ATTACK, WrapMode.Loop);
		
		// The agent and collider are off for the whole shield so the manual flight in DoShield
		// moves the void; EndShield turns both back on.
		mNavMeshAgent.enabled = false;
		entityObject.GetComponent<Collider>().enabled = false;
		
		skillTimer.Do();
		
		// Paused again until DoShield restarts it when the shield opens.
		shieldTimer.Pause();
		
		currentShieldRadius = 0f;
		if (IsHighLevel()) 
		{
			mDamageType = (PlayerDamageType)SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE1);
			// Integer math multiplies before dividing: VALUE6 = 20 with MaxHp 1234 gives 24680 /
			// 100 = 246.
			explodeDamage = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE6) * mPlayer.MaxHp/100;
		}
		// Shield HP is VALUE2 percent of max HP, worked out per cast so it follows the current
		// MaxHp.
		damageToDefend = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE2) * mPlayer.MaxHp/100;

		// Both flags are cleared so DoShield waits for shieldInited again and creates the shield
		// only once.
		shieldScript.shieldInited = false;
		shieldScript.shieldStarted = false;
		// Single player passes the full HP budget; other modes pass 0.
		if (GameApp.GetInstance().GetGameMode().IsSingle())
		{
			shieldScript.InitShield(damageToDefend, shieldRadius, shieldTimer.GetInterval());
		}
		else
		{
			shieldScript.InitShield(0, shieldRadius, shieldTimer.GetInterval());
		}
	}
	
	public void DoShield()
	{
		// Three ways out: the duration is over, a started shield reaches zero HP, or the player
		// leaves the playing state.
		if (shieldTimer.Ready() || (shieldScript.shieldStarted && shieldScript.shieldCurrentHP <= 0) || !mPlayer.InPlayingState())
		{
			SetState(FLOATING_STATE);
			return;
		}

		// Speed is proportional to the remaining distance, so the approach slows as the void nears
		// the hover point. At 10 units away it moves 10 × HEAVE_VOID_DASH_RATE units per second.
		float dashRate = Vector3.Distance(shieldPosition + Vector3.up * shieldRadius, entityTransform.position) * SwVoidParameter.HEAVE_VOID_DASH_RATE;
		entityTransform.position += (shieldPosition + Vector3.up * shieldRadius - entityTransform.position).normalized * dashRate * Time.deltaTime;

		// The shield opens within 3 units of the hover point once the script is initialised;
		// shieldStarted keeps CreateShield and the timer start to once per cast.
		if (Vector3.Distance(entityTransform.position, shieldPosition + Vector3.up * shieldRadius) <= 3f && shieldScript.shieldInited)
		{
			if (!shieldScript.shieldStarted)
			{
				CreateShield();
				shieldTimer.Do();
				shieldScript.StartShield();
			}
			if (currentShieldRadius < shieldRadius)
			{
				currentShieldRadius += Time.deltaTime * SwVoidParameter.SHIELD_ENLARGE_RATE;
				// Scale is relative to SHIELD_DEFAULT_RADIUS, so a radius of 10 with a default of
				// 5 gives scale 2.
				shieldEntity.transform.localScale = Vector3.one * (currentShieldRadius / SwVoidParameter.SHIELD_DEFAULT_RADIUS);
			}
		}
	}
	
	public void EndShield()
	{
		if (IsHighLevel()) 
		{
			ExplodeAttack();
			Vector3 explodePosition = entityTransform.position;
			// The void hovers shieldRadius above the shield centre, so subtracting it puts the
			// blast back at the shield's base.
			explodePosition.y -= shieldRadius;
			gameWorld.GetEffectPool(EffectPoolType.VOID_SHIELD_EXP).CreateObject(explodePosition + Vector3.up * 0.5f, Vector3.zero, Quaternion.identity);
			AudioManager.GetInstance().PlaySoundAt(AudioName.VOID1_EXPLODE_END, explodePosition);
		}
		mNavMeshAgent.enabled = true;
		entityObject.GetComponent<Collider>().enabled = true;
		shieldScript.shieldStarted = false;

		shieldEntity.SetActive(false);
	}
	
	public void CreateShield()
	{
		shieldEntity.transform.position = shieldPosition;
		// Starts at zero scale and DoShield grows it.
		shieldEntity.transform.localScale = Vector3.zero;
		shieldEntity.SetActive(true);
	}
	
	public override void InitSkillButton(StateSkill stateSkill)
	{
		stateSkill.gameObject.SetActive(true);
		stateSkill.SetSwVoid(this);
		stateSkill.SetSkillType(StateSkill.EStateSkillType.SW_VOID);
		stateSkill.SetCoolDownTime(GetTimer(0).GetInterval());
		stateSkill.SetEffectTime(GetTimer(1).GetInterval());
	}

	public override void ActiveSkill()
	{
		base.ActiveSkill(); 
		ActiveShieldSkill();
		
		if (isLocal) {
			if (mPlayer != null) {
				mPlayer.GetSkills().SetLastActiveSkill(ESwVoidStateID.HEAVY_SHIELD);
			}
		}
	}

	public override bool IsCoolDown()
	{
		return base.IsCoolDown() && skillTimer.Ready();
	}
	
	public override Timer GetTimer(int id)
	{
		if (id == 0) return skillTimer;
		
		return shieldTimer;
	}

	public bool IsShieldOn()
	{
		// True only once the shield has reached full size during SHIELD_STATE, not while it is
		// still growing.
		if (mState == SHIELD_STATE && currentShieldRadius >= shieldRadius)
			return true;
		else
			return false;
	}

	public override string GetCenter()
	{
		return SwVoidParameter.HeavyCenterBone;
	}

    public override void Destroy()
    {
        base.Destroy();

        // Guarded because the world or the shield may already be gone.
        if(GameApp.GetInstance().GetGameWorld() != null && shieldEntity != null)
        {
            GameApp.GetInstance().GetGameWorld().GetCurrentShields().Remove(shieldEntity.GetComponent<ShieldScript>());
            Object.Destroy(shieldEntity);
        }
    }

	private void ExplodeAttack()
	{
		if (isLocal)
		{
			DamageProperty damageProperty = new DamageProperty(this,explodeDamage);
			damageProperty.criticalAttack = true;
			damageProperty.isLocal = isLocal;
			damageProperty.wType = WeaponType.NoGun;
			damageProperty.damageType = mDamageType;
			damageProperty.mAttackerType = AttackerType.SW_VOID;
			damageProperty.isActiveSkill = true;
		
			damageProperty.buff += mPlayer.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
			
			if (damageProperty.damageType != PlayerDamageType.PHYSICAL)
			{
				SkillsType skill = (SkillsType) ((int) damageProperty.damageType - 1 + (int) SkillsType.BULLET_DAMAGE);
				damageProperty.buff += mPlayer.GetSkills().GetSkill(skill);
			}

			BulletProjectile bullet = BulletScript.CreateBullet(BulletType.Projectile, this) as BulletProjectile;

			Vector3 explodePosition = entityTransform.position;
			explodePosition.y -= shieldRadius;

			if (bullet != null)
			{
				// A new hit set is made for each blast, centred on the shield base with
				// SHIELD_EXPLODE_RADIUS.
				bullet.ExplosionDetect(damageProperty, null, false, 80, new HashSet<PenerateHitInfo>(), explodePosition, SwVoidParameter.SHIELD_EXPLODE_RADIUS, false, true);
			} 
		}
	}
}
