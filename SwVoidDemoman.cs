/*
 * Runs the demoman void's active skill: a dash toward a point in front of the camera reticle, a
 * fuse, then one area hit around the void. Activation calls SetState(Explode_STATE). StartExplode
 * must run before DoExplode, because it fixes the target, the dash velocity and the timers.
 * DoExplode then moves the phase from DASH_TO_EXPLODE to WAIT_EXPLODE to EXPLODE_END each frame
 * and finally hands back to FLOATING_STATE, and EndExplode hides the line effect and the
 * attraction. The local copy picks the target and sends it in multiplayer, a remote copy receives
 * it through GetExplodeResponse, and only the local copy deals damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidDemoman : SwVoid
{
	/// <summary>
	/// Phases of one explosion. EXPLODE_END is also the idle value set in init, so DoExplode in
	/// that phase just returns the void to floating.
	/// </summary>
	public enum EExplodeState : int
	{
		DASH_TO_EXPLODE,
		WAIT_EXPLODE,
		EXPLODE_END,
	};

	public static SwVoidState Explode_STATE = new SwVoidExplodeState();

	private Timer skillTimer;
	private Timer explodeTimer;
	private Timer readyExplodeTimer;

	private Vector3 explodePosition;
	private int damage;

	protected ThirdPersonStandardCameraScript gameCamera;
	protected Camera cameraComponent;

	protected Vector3 beginPosition;

	protected EExplodeState mExplodeState;

	protected Vector3 dashSpeed;
	protected Vector3 baseDashSpeed;

	protected float explodeRadius;

	protected SwVoidExplodeCollider mExplodeCollider;
	protected PlayerDamageType mDamageType;
	private bool isFloatUp;
	private AttractiveForce mforce;
	private GameObject explodeLine;
	/// <summary>
	/// Kept across explosions and passed to ExplosionDetect on every blast, not recreated per
	/// blast.
	/// </summary>
	protected HashSet<PenerateHitInfo> penetratingTargets = new HashSet<PenerateHitInfo>();

	public override void init(GameObject gObject, Player player)
	{
		base.init(gObject, player);
		mType = ESwVoidType.DEMOMAN;

		skillTimer = new Timer();
		skillTimer.SetTimer(SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.CD), true);

		readyExplodeTimer = new Timer();
		readyExplodeTimer.SetTimer(SwVoidParameter.EXPLODE_READY_TIME, false);

		explodeTimer = new Timer();
		explodeTimer.SetTimer(SwVoidParameter.EXPLODE_TIME, false);

		explodeRadius = 7f;

		// VALUE1 is read as an integer and cast straight to PlayerDamageType, so the table values
		// must match that enum.
		mDamageType = (PlayerDamageType)SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE1);

		// Damage is fixed here once: VALUE2 plus the player's current DPS times VALUE3, truncated,
		// e.g. 100 + (int)(55.5 × 2) = 211. Later DPS changes take effect only if init runs again.
		float avgDps = mPlayer.GetCurrentDps();
		damage = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE2);
		damage += (int)(avgDps * SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE3));

		gameCamera = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
		cameraComponent = gameCamera.camera;

		mExplodeState = EExplodeState.EXPLODE_END;

		// StartExplode enables mExplodeCollider with no null check, so the entity is expected to
		// carry this component.
		if (entityObject.GetComponent<SwVoidExplodeCollider>() != null)
		{
			mExplodeCollider = entityObject.GetComponent<SwVoidExplodeCollider>();
			mExplodeCollider.enabled =false;
			mExplodeCollider.mSwVoid = this;
			mExplodeCollider.isLocal = isLocal;
		}

		// The line effect sits under the VoidEntity child and stays hidden until StartExplode
		// shows it.
		Object temp = Resources.Load(EffectName.WB_EXPLODELINE);
		explodeLine = MonoBehaviour.Instantiate(temp) as GameObject;
		explodeLine.transform.parent = entityTransform.FindChild("VoidEntity");
		explodeLine.transform.localPosition = Vector3.zero;
		explodeLine.SetActive (false);
		if (IsHighLevel())
			HighLevelInit();
	}



	public void StartExplode()
	{
		if (isLocal)
		{
			// The reticle y is flipped against Screen.height so it counts from the bottom, as
			// ScreenToWorldPoint expects; z = 15 puts the target 15 units in front of the camera.
			explodePosition = cameraComponent.ScreenToWorldPoint(new Vector3(gameCamera.ReticlePosition.x, Screen.height - gameCamera.ReticlePosition.y, 15));
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				SwVoidStateRequest stateReq = new SwVoidStateRequest(ESwVoidStateID.DEMOMAN_EXPLODE, 0, 0, explodePosition);
				GameApp.GetInstance().GetNetworkManager().SendRequest(stateReq);
			}
			// The cooldown starts only on the local copy.
			skillTimer.Do();
		}

		beginPosition = entityTransform.position;

		// baseDashSpeed is the whole offset to the target. Starting at twice that speed and losing
		// 2 × base per second gives position 2Bt − Bt², which reaches the target at zero speed at
		// t = 1 s. For example, a 10-unit offset is 7.5 units done after half a second.
		baseDashSpeed = explodePosition - beginPosition;
		dashSpeed = baseDashSpeed * 2f;

		explodeLine.SetActive (true);

		// Navigation stops before the manual per-frame movement in DoExplode begins.
		StopNavMesh();

		mExplodeState = EExplodeState.DASH_TO_EXPLODE;

		entityTransform.LookAt(explodePosition);
		PlayAnimation(AnimationString.SWVOID_DASH, WrapMode.Loop);
		// The fuse bounds the dash; if nothing is touched first, the blast sequence starts when it
		// runs out.
		readyExplodeTimer.Do();
		mExplodeCollider.enabled = true;
		if (mforce != null)
			mforce.enabled = true;
	}

	public void DoExplode()
	{
		switch (mExplodeState)
		{
			// Position moves by the current dashSpeed, then the speed drops. After t = 1 s the
			// speed turns negative and the void drifts back toward beginPosition, so the fuse
			// length decides where it stops.
			case EExplodeState.DASH_TO_EXPLODE :
				// fly to position
				entityObject.transform.position += dashSpeed * Time.deltaTime;

				// decrease dash speed
				dashSpeed -= baseDashSpeed * Time.deltaTime * 2f;

				// Same transition as ColliderTouched, reached when the fuse runs out with no
				// touch.
				if (readyExplodeTimer.Ready())
				{
					ActiveExplode();

					PlayExplodeAnimation();

					mExplodeState = EExplodeState.WAIT_EXPLODE;

					explodeTimer.Do();
					PlayAnimation(AnimationString.SWVOID_ATTACK, WrapMode.Once);
					AudioManager.GetInstance().PlaySoundAt(AudioName.VOID1_EXPLODE,entityObject, entityTransform.position);
				}
				break;

			case EExplodeState.WAIT_EXPLODE :
				// Attraction runs each frame only while waiting, and only when HighLevelInit added
				// the component.
				if (mforce != null)
					mforce.Attract();
				// Damage is dealt once when the blast timer expires; the EXPLODE_END case on the
				// next frame switches to floating.
				if (explodeTimer.Ready())
				{
					mExplodeState = EExplodeState.EXPLODE_END;
					AudioManager.GetInstance().PlaySoundAt(AudioName.VOID1_EXPLODE_END,entityObject, entityTransform.position);
					ExplodeAttack();
				}
				break;
		case EExplodeState.EXPLODE_END :
				this.SetState(SwVoid.FLOATING_STATE);
				break;
			default :
				break;
		}
	}

	public void EndExplode()
	{
		if (mforce != null)
			mforce.enabled = false;
		explodeLine.SetActive (false);
	}

	private void ActiveExplode()
	{
	}


	private void Explode()
	{
		SetState(Explode_STATE);
	}

	private void ExplodeAttack()
	{
		if (isLocal)
		{
			DamageProperty damageProperty = new DamageProperty(this,damage);
			damageProperty.criticalAttack = true;
			damageProperty.isLocal = isLocal;
			damageProperty.wType = WeaponType.NoGun;
			damageProperty.damageType = mDamageType;
			damageProperty.mAttackerType = AttackerType.SW_VOID;
			damageProperty.isActiveSkill = true;
		
			// Buffs add up: the ALL_DAMAGE skill always, plus one type-specific skill for
			// non-physical damage.
			damageProperty.buff += mPlayer.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
			
			if (damageProperty.damageType != PlayerDamageType.PHYSICAL)
			{
				// Non-physical damage types map onto consecutive SkillsType entries starting at
				// BULLET_DAMAGE. Damage type value 1 gives BULLET_DAMAGE itself, and value 2 gives
				// the entry after it.
				SkillsType skill = (SkillsType) ((int) damageProperty.damageType - 1 + (int) SkillsType.BULLET_DAMAGE);
				damageProperty.buff += mPlayer.GetSkills().GetSkill(skill);
			}

			BulletProjectile bullet = BulletScript.CreateBullet(BulletType.Projectile, this) as BulletProjectile;  
			if (bullet != null)
			{
				// The blast is centred on the void's current position with explodeRadius 7, not on
				// explodePosition, so a dash cut short explodes where it stopped.
				bullet.ExplosionDetect(damageProperty, null, false, 80, penetratingTargets, entityTransform.position, explodeRadius, false, true);
			} 
		}
	}


	
	public override void ActiveSkill()
	{
		base.ActiveSkill(); 
		Explode();

		if (isLocal){
			if (mPlayer != null){
				mPlayer.GetSkills().SetLastActiveSkill(ESwVoidStateID.DEMOMAN_EXPLODE);
			}
		}
	}

	public void PlayExplodeAnimation()
	{
		GameObject go = gameWorld.GetEffectPool(EffectPoolType.WB_VOIDGRENADE).CreateObject(entityTransform.position, Vector3.zero, Quaternion.identity);
		// When the last touch was the floor, both the void and the spawned effect rise 2.5 units
		// from the effect's spawn point.
		if (go != null && isFloatUp)
		{
			VoidExplodeScript script = entityTransform.GetComponent<VoidExplodeScript>();
			script.beginPos = go.transform.position;
			script.endPos = script.beginPos + new Vector3(0f, 2.5f, 0f);
			script.StartFloat();	
			
			script = go.GetComponent<VoidExplodeScript>();
			script.beginPos = go.transform.position;
			script.endPos = script.beginPos + new Vector3(0f, 2.5f, 0f);
			script.StartFloat();
		}
	}

	public override Timer GetTimer(int id)
	{
		// Id 0 is the cooldown; every other id returns the blast timer, which InitSkillButton
		// shows as the effect time.
		if (id == 0) return skillTimer;
		
		return explodeTimer;
	}
	
	public override void InitSkillButton(StateSkill stateSkill)
	{
		stateSkill.gameObject.SetActive(true);
		stateSkill.SetSwVoid(this);
		stateSkill.SetSkillType(StateSkill.EStateSkillType.SW_VOID);
		stateSkill.SetCoolDownTime(GetTimer(0).GetInterval());
		stateSkill.SetEffectTime(GetTimer(1).GetInterval());
	}
	
	public override bool IsCoolDown()
	{
		return base.IsCoolDown() && skillTimer.Ready();
	}

	public void ColliderTouched(GameObject go)
	{
		// Set on every touch, so the most recent collision decides whether PlayExplodeAnimation
		// floats upward.
		if (go.layer == PhysicsLayer.FLOOR)
			isFloatUp = true;
		else
			isFloatUp = false;
		// During the dash, any touch except a void shield cuts the fuse short. Later touches are
		// ignored because the phase has changed.
		if (mExplodeState == EExplodeState.DASH_TO_EXPLODE && go.layer != PhysicsLayer.VOID_SHIELD)
		{
			ActiveExplode();
			PlayExplodeAnimation();
			
			mExplodeState = EExplodeState.WAIT_EXPLODE;
			PlayAnimation(AnimationString.SWVOID_ATTACK, WrapMode.Once);
			AudioManager.GetInstance().PlaySoundAt(AudioName.VOID1_EXPLODE,entityObject, entityTransform.position);
			explodeTimer.Do();
		}
	}

	public void GetExplodeResponse(Vector3 position)
	{
		// Remote copies take the target from the network message; StartExplode skips the reticle
		// step because isLocal is false.
		explodePosition = position;
		this.SetState(Explode_STATE);
	}

	public override void HighLevelInit()
	{
		// The force is added only if the entity has none. If one already exists, mforce stays null
		// and the attraction steps are skipped.
		if (entityObject.GetComponent<AttractiveForce> () == null) {
			mforce = entityObject.AddComponent<AttractiveForce> ();
			mforce.radius = 10f;
			mforce.enemySpeed = 10f;
			mforce.playerSpeed = 6f;
			mforce.owner = mPlayer;
		}
	}

	public override string GetCenter()
	{
		return SwVoidParameter.DemomanCenterBone;
	}
}
