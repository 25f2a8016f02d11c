/*
 * Holds the state and behaviour shared by units in play: cached physics components, movement
 * through a CharacterController, positional sound through AudioManager, and melee hit detection
 * timed against the current animation. SetObject caches the collider and CharacterController, and
 * the movement, ground and second-animation helpers use that cache without null checks.
 * CurrentAnimTime and LastAnimTime are compared against skill time windows by IsAnimationTriggered
 * and the hit checks. CheckHit2 and CheckColliderHit walk mCheckHitList, a per-target table of
 * cooldown timers and hit counts, and report each hit through the virtual OnHitTarget.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameUnit : GameEntity
{
	public bool NeedUpdateTargetPosition = true;
	
	public Dictionary<BaseCompareCondition, BaseCompareData> CompareData = new Dictionary<BaseCompareCondition, BaseCompareData>();
	
	public Dictionary<GameUnitState, GameUnitStateData> StateData = new Dictionary<GameUnitState, GameUnitStateData>();
	
	public EGameUnitType 					GameUnitType { get; set; }

	protected Rigidbody            			rigidbody;
	protected Collider             			collider;
	protected CharacterController  			cc;
	protected Vector3                       characterControllerCenter;
	protected string						mDisplayName;
	
	protected float 						BasicSpeed;
	protected int 							BasicMaxHp;
	
	public virtual float       				Speed { get; set; }
	public virtual int         				Hp { get; set; }
	public virtual int         				MaxHp { get; set; }
	public virtual int         				ItemShield { get; set; }
	public virtual int         				MaxItemShield { get; set; }
	
	protected bool              			isSpeedDownEffectAdded;
	
	public float                			StateStartTime;
	public bool                 			IsStateRotateFinish;
	
	protected GameUnit          			mTarget;
	protected Vector3        				mTargetPosition;
	
	protected NavMeshAgent       			db;
	protected float             			mLastUpdateNavMeshTime;
	
	/// <summary>
	/// Written by SetCanTurn, which also sets the nav agent's updateRotation to the opposite value.
	/// </summary>
	protected bool							mCanTurn;
	
	/// <summary>
	/// Previous and current playback times of the current animation; both are reset to -1 when the
	/// animation name changes.
	/// </summary>
	public float                			LastAnimTime;
	public float                			CurrentAnimTime;
	
	private string              			mCurrentAnimationName;
	public string							CurrentAnimationName
	{
		get
		{
			return mCurrentAnimationName;
		}
		set
		{
			// Only a real name change resets the times, so reassigning the same name keeps
			// progress; because -1 is below any time of 0 or more, IsAnimationTriggered can fire
			// at time 0 once a new time is recorded.
			if(mCurrentAnimationName != value)
			{
				CurrentAnimTime = -1.0f;
				LastAnimTime = -1.0f;
			}
			mCurrentAnimationName = value;
		}
	}
	
	public GameObject       				Shadow;
		
	/// <summary>
	/// Keyed by target unit, each entry with its own cooldown Timer and hit count; read by
	/// CheckHit2, CheckColliderHit and HasHitEnemy.
	/// </summary>
	protected Dictionary<GameUnit, CountTimer> mCheckHitList = new Dictionary<GameUnit, CountTimer>();
	public float ShadowHeight = 0.2f;
	
	public SecondAnimation mSecondAnim;
	
	/// <summary>
	/// Count starts at 0 and rises by one per registered hit, so OnHitTarget receives 0 for the
	/// first hit on that target.
	/// </summary>
	public class CountTimer
	{
		public Timer Timer;
		public int Count;
		
		public CountTimer(float interval)
		{
			Timer = new Timer(interval, true);
			Count = 0;
		}
	}

	public bool IsMasterPlayer
	{
		get
		{
			// True when the lobby reports this client as master, or in single mode, where there is
			// no lobby master.
			return Lobby.GetInstance().IsMasterPlayer || GameApp.GetInstance().GetGameMode().IsSingle();
		}
	}
	
	public virtual bool InPlayingState ()
	{
		return false;	
	}
	
	public void SetDisplayName(string name)
	{
		mDisplayName = name;
	}
	
	public string GetDisplayName()
	{
		return mDisplayName;
	}

	public virtual Collider GetCollider()
	{
		return collider;	
	}
	
	public CharacterController GetCharacterController()
	{
		return cc;
	}
	
	public Vector3 GetCharacterControllerCenter()
	{
		return characterControllerCenter;
	}
	
	public virtual float GetHitColliderRadius()
	{
		return 0.0f;
	}
	
	public GameUnit GetTarget ()
	{
		return mTarget;
	}
	
	public Vector3 GetTargetPosition ()
	{
		return mTargetPosition;
	}
	
	public void SetTargetPosition (Vector3 pos)
	{
		mTargetPosition = pos;
	}
	
	public override void SetObject(GameObject obj)
	{
		base.SetObject (obj);
		
		// Reads entityObject after the base call; cc and characterControllerCenter stay unset when
		// the object has no CharacterController.
		collider = entityObject.collider;
		
		if(entityObject.GetComponent<CharacterController>() != null)
		{
			cc = entityObject.GetComponent<CharacterController>();
			characterControllerCenter = cc.center;
		}
	}
	
	public virtual void PlaySound(string name)
	{
		// Linear rolloff with 50 as the last argument; the Logarithmic variants use logarithmic
		// rolloff and 1000 instead.
		AudioManager.GetInstance().PlaySoundAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 50.0f);
	}
	
	public virtual void PlaySoundSingle(string name)
	{
		AudioManager.GetInstance().PlaySoundSingleAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 50.0f);	
	}
	
	public virtual void PlaySoundLoop(string name)
	{
		AudioManager.GetInstance().PlaySoundLoop(name, entityObject, entityTransform);
	}
	
	public virtual void PlaySoundLoopSingle(string name)
	{
		AudioManager.GetInstance().PlaySoundSingleLoop(name, entityObject);	
	}
	
	public virtual void PlayLogarithmicSound(string name)
	{
		AudioManager.GetInstance().PlaySoundAt(name, entityObject, entityTransform.position, AudioRolloffMode.Logarithmic, 1000.0f);
	}
	
	public virtual void PlayLogarithmicSingleSound(string name)
	{
		AudioManager.GetInstance().PlaySoundSingleAt(name, entityObject, entityTransform.position, AudioRolloffMode.Logarithmic, 1000.0f);
	}
	
	public virtual void StopSound(string name)
	{
		AudioManager.GetInstance().StopSound(name, entityObject);	
	}
	
	public virtual bool HandleMessage(EConditionMessage message)
	{
		// The base only acts on EStopMove, by disabling the nav agent, and returns false for every
		// message.
		if( message == EConditionMessage.EStopMove )
		{
			StopNavMesh();
		}
		
		return false;
	}
	
	public virtual void OnHit(DamageProperty dp)
	{
	}

	public virtual void OnHitTarget(GameUnit target, CreatureSkill skill, int Count)
	{
	}
	
	public bool IsAnimationFinish()
	{
		return AnimationPlayed(CurrentAnimationName, 1.0f);
	}
	
	public bool IsAnimationPlayed(float time)
	{
		return AnimationPlayed(CurrentAnimationName, time);
	}
	
	public bool IsAnimationTriggered(float time)
	{
		// Fires once when playback crosses time between two updates. Forward: Last 0.3, Current
		// 0.6, time 0.5. After a wrap: Last 0.9, Current 0.1 triggers for time 0.95 (third case)
		// and for 0.05 (second case), but not for 0.5.
		if(LastAnimTime < time && CurrentAnimTime >= time)
			return true;
		else if(time <= CurrentAnimTime && CurrentAnimTime < LastAnimTime)
			return true;
		else if(CurrentAnimTime < LastAnimTime && LastAnimTime <= time)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Cone test: a target counts if it is inside HitRadiusSqr in any direction, or inside
	/// RadiusSqr and in front of this unit at an angle of more than AngleRad from its sideways
	/// axis. Each target is checked only while its Timer is ready and CurrentAnimTime lies in
	/// CheckTime, inclusive at both ends.
	/// </summary>
	public virtual void CheckHit2(CreatureMeleeAttackSkill skill)
	{
		foreach(var item in mCheckHitList)
		{
			var target = item.Key;
			
			if(target == null)
				continue;
			
			if(!target.InPlayingState())
				continue;

			if(!item.Value.Timer.Ready())
				continue;

			if(skill.CheckTime.x > CurrentAnimTime || CurrentAnimTime > skill.CheckTime.y)
				continue;

			var distance = (target.GetTransform().position - entityTransform.position);
			// Shortens the offset by the target's hit radius, so a larger target is reached from
			// farther away.
			distance -= distance.normalized * target.GetHitColliderRadius();
			
			var localDistance = entityTransform.InverseTransformDirection(distance);
			var localDSQR = localDistance.sqrMagnitude;
			// InverseTransformDirection applies only rotation. With AngleRad of a quarter turn,
			// whose tangent is 1, a target at local (1,0,2) gives |2/1| = 2 > 1 and is hit, while
			// (2,0,1) gives 0.5 and is not; with x = 0 and z > 0 the ratio is infinite and passes.
			if(localDSQR <= skill.HitRadiusSqr || (localDSQR <= skill.RadiusSqr && localDistance.z > 0.0f && Mathf.Abs(localDistance.z / localDistance.x) > Mathf.Tan(skill.AngleRad)))
			{
				// Knockdown needs a positive speed and its own time window, and runs before
				// OnHitTarget.
				if(skill.KnockDownSpeed > 0.0f && skill.KnockDownCheckTime.x <= CurrentAnimTime && CurrentAnimTime <= skill.KnockDownCheckTime.y)
            	{
            		CheckKnocked(skill.KnockDownSpeed, target);
            	}
				
				OnHitTarget(target, skill, item.Value.Count);
				
				// Counting and restarting the timer after OnHitTarget means the same target can be
				// hit again only once its Timer is ready.
				++item.Value.Count;
				item.Value.Timer.Do();
			}
		}
	}
	
	/// <summary>
	/// Same gating as CheckHit2, but a hit is any overlap between one of the skill's colliders and
	/// the target's collider.
	/// </summary>
	public virtual void CheckColliderHit(CreatureMeleeAttackSkill skill)
	{
		foreach(var item in mCheckHitList)
		{
			var target = item.Key;
			
			if(target == null)
				continue;
			
			if(!target.InPlayingState())
				continue;

			if(!item.Value.Timer.Ready())
				continue;

			if(skill.CheckTime.x > CurrentAnimTime || CurrentAnimTime > skill.CheckTime.y)
				continue;
			
			bool hit = false;
			foreach(var col in skill.Colliders)
			{
				// Bounds are world-space axis-aligned boxes, so rotated colliders overlap more
				// often than their true shapes.
				if(col.bounds.Intersects(target.GetCollider().bounds))
				{
					hit = true;
					break;
				}
			}
			
			if(hit)
			{
				if(skill.KnockDownSpeed > 0.0f && skill.KnockDownCheckTime.x <= CurrentAnimTime && CurrentAnimTime <= skill.KnockDownCheckTime.y)
				{
					CheckKnocked(skill.KnockDownSpeed, target);
				}
				
				OnHitTarget(target, skill, item.Value.Count);
				
				++item.Value.Count;
				item.Value.Timer.Do();
			}
		}
	}
	
	public virtual void CheckKnocked(float speed) {}
	public virtual void CheckKnocked(float speed, GameUnit target) {}
	
	/// <summary>
	/// True once any target in mCheckHitList has at least one registered hit.
	/// </summary>
	public bool HasHitEnemy()
	{
		foreach(var timer in mCheckHitList.Values)
		{
			if(timer.Count >= 1)
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Requires a CharacterController, as do every one of the Move helpers below.
	/// </summary>
	public bool IsOnGround()
	{
		return cc.isGrounded;
	}
	
	protected virtual void CreateShadow(float size)
	{
	    // Loads the shadow prefab, scales it evenly by size, and sets its local position after
	    // parenting so it sits ShadowHeight above the unit's origin.
	    var shadowResource = Resources.Load("_Old/_Effect/Shadow") as GameObject;
    	Shadow = GameObject.Instantiate(shadowResource) as GameObject;
	    Shadow.transform.localScale = new Vector3(size, size, size);
    
		Shadow.transform.parent = entityObject.transform;
		Shadow.transform.localPosition = new Vector3(0, ShadowHeight, 0);
	}

	public virtual void ResetAttack(CreatureSkill skill)
	{
	
	}
	
	/// <summary>
	/// motion is scaled by Speed and frame time; SimpleMove uses frame time only, and MoveDelta
	/// applies a raw displacement.
	/// </summary>
	public void Move(Vector3 motion)
	{
		cc.Move(motion * Speed * Time.deltaTime);
	}
	
	public void SimpleMove(Vector3 speed)
	{
		cc.Move(speed * Time.deltaTime);
	}
	
	public void SimpleMoveWithGravity(Vector3 speed)
	{
		// Adds a constant downward speed of 15 per second, not an accumulating acceleration.
		cc.Move((speed + Vector3.down * 15.0f) * Time.deltaTime);
	}
	
	public void SimpleMoveWithGravity(Vector3 speed, float gravity)
	{
		cc.Move((speed + Vector3.down * gravity) * Time.deltaTime);
	}
	
	public void MoveDelta(Vector3 delta)
	{
		cc.Move(delta);
	}
	
	/// <summary>
	/// Drives the owner from a separate animated object: each Update turns that object's local
	/// movement since the last call into a CharacterController move for the owner, until the clip
	/// reaches its end.
	/// </summary>
	public class SecondAnimation
	{
		private GameUnit mOwner;
		
		public bool mEnable = false;
		public GameObject mSecondAnimation;
		public Vector3 mLastLocalPosition;
		public Vector3 mLastLocalRotation;
		public Vector3 mDeltaPosition;
		
		/// <summary>
		/// Added on every Update call without frame-time scaling, pressing the owner toward the
		/// ground.
		/// </summary>
		public static Vector3 Down = new Vector3(0, -0.1f, 0);
		
		private string mCurrentAnim;
		
		public void Init(GameUnit owner, GameObject animationGameObject)
		{
			mOwner = owner;
			mSecondAnimation = animationGameObject;
		}
		
		public void Update()
		{
			if(mEnable)
			{
				// The delta is in the animated object's local space and is converted to world
				// direction through the owner's transform before moving.
				mDeltaPosition = mSecondAnimation.transform.localPosition - mLastLocalPosition;
				mLastLocalPosition = mSecondAnimation.transform.localPosition;
				
				var move = mOwner.GetTransform().TransformDirection(mDeltaPosition + Down);
				
				mOwner.MoveDelta(move);
				
				// ClampForever holds the last frame, so normalizedTime reaches 1 and stays there,
				// ending the motion.
				if(mSecondAnimation.animation[mCurrentAnim].normalizedTime >= 1.0f)
				{
					mEnable = false;
					Stop();
				}
			}
		}
		
		/// <summary>
		/// Does nothing if Init gave no animated object; Stop has no such check.
		/// </summary>
		public void PlayAnimation(string anim)
		{
			if(mSecondAnimation != null)
			{
				mCurrentAnim = anim;
				mEnable = true;
				mSecondAnimation.animation.Play(anim);
				mSecondAnimation.animation[anim].wrapMode = WrapMode.ClampForever;
				// Rewinds and samples before recording the start position, so the first Update's
				// delta measures from the clip's first frame.
				mSecondAnimation.animation[anim].time = 0;
				mSecondAnimation.animation.Sample();
				mLastLocalPosition = mSecondAnimation.transform.localPosition;
			}
		}
		
		public void Stop()
		{
			mEnable = false;
			mSecondAnimation.animation.Stop();
		}
	}
}
