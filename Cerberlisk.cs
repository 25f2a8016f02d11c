/*
 * The Cerberlisk boss. Its nested Skill builds the melee, mouth, dash and three-hit attack skills
 * from the model's bones and sets up pooled effects. The boss class decides what to do while it
 * sits in idle. On the master client, idle waits IDLE_TIME for the current mind state and then
 * picks the first case that holds: a co-op death defence, a step back after enough melee hits or
 * uses, a random melee attack inside the melee radius, a push inside the range radius, or else a
 * chase. DoLogic ends finished attack states; the three-hit preparation leads into the second
 * melee attack, and the others return to idle.
 */
using UnityEngine;

public class Cerberlisk : EnemyBoss
{
	/// <summary>
	/// Holds the boss's attack skills, fire points and effect objects, all built once by Init from
	/// the loaded model.
	/// </summary>
	public class Skill : BossSkill
	{
		public CreatureMeleeAttackSkill MeleeAttackSkill1;
		public CreatureMeleeAttackSkill MeleeAttackSkill2;
		public CreatureMeleeAttackSkill MouthAttackSkill2;
		public CreatureMeleeAttackSkill DashAttackSkill;
		public CreatureMeleeAttackSkill ThreeHitAttack1;
		public CreatureMeleeAttackSkill ThreeHitAttack2;
		public CreatureMeleeAttackSkill ThreeHitAttack3;

		public Transform FirePosition;
		public Transform LeftHeadTransform;

		public GameObject PreFireVfx;
		public GameObject PreWindVfx;
		public GameObject BreatheInVfx;
		public GameObject BreatheOutVfx;

		public Skill()
		{
		}

		/// <summary>
		/// Each bone path must exist under the model, because the results of FindChild are
		/// dereferenced without a null check. Melee attack 1 hits with both hands, melee attack 2
		/// with all three heads, and the mouth attack with the middle head only. The dash has no
		/// colliders and uses a hit radius instead.
		/// </summary>
		public void Init(GameObject go)
		{
			LeftHeadTransform = go.transform.FindChild("Bip01/Head_L");
			Transform middleHead = go.transform.FindChild("Bip01/Head_M");
			Transform rightHead = go.transform.FindChild("Bip01/Head_R");
			Collider leftHand = go.transform.FindChild("Bip01/Hand_L").gameObject.collider;
			Collider rightHand = go.transform.FindChild("Bip01/Hand_R").gameObject.collider;
			FirePosition = middleHead.FindChild("FirePosition");

			MeleeAttackSkill1 = new CreatureMeleeAttackSkill();
			MeleeAttackSkill1.CheckTime = CerberliskParameter.MELEE_ATTACK_CHECK_TIME1;
			MeleeAttackSkill1.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.MELEE_ATTACK01);
			MeleeAttackSkill1.Colliders = new Collider[2] { leftHand, rightHand };
			MeleeAttackSkill1.KnockDownSpeed = CerberliskParameter.MELEE_ATTACK_KNOCK_SPEED1;

			MeleeAttackSkill2 = new CreatureMeleeAttackSkill();
			MeleeAttackSkill2.CheckTime = CerberliskParameter.MELEE_ATTACK_CHECK_TIME2;
			MeleeAttackSkill2.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.MELEE_ATTACK02);
			MeleeAttackSkill2.Colliders = new Collider[3] { LeftHeadTransform.gameObject.collider, middleHead.gameObject.collider, rightHead.gameObject.collider };
			MeleeAttackSkill2.KnockDownSpeed = CerberliskParameter.MELEE_ATTACK_KNOCK_SPEED2;

			MouthAttackSkill2 = new CreatureMeleeAttackSkill();
			MouthAttackSkill2.CheckTime = CerberliskParameter.MOUTH_ATTACK_CHECK_TIME;
			MouthAttackSkill2.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.MOUTH_ATTACK);
			MouthAttackSkill2.Colliders = new Collider[1] { middleHead.gameObject.collider };

			DashAttackSkill = new CreatureMeleeAttackSkill();
			// The dash checks for hits over the whole range (0, 1), not a window taken from the
			// parameters.
			DashAttackSkill.CheckTime = new Vector2(0f, 1f);
			DashAttackSkill.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.DASH);
			DashAttackSkill.HitRadius = CerberliskParameter.DASH_ATTACK.DASH_HIT_RADIUS;
			DashAttackSkill.KnockDownSpeed = CerberliskParameter.DASH_ATTACK.DASH_KNOCK_SPEED;

			ThreeHitAttack1 = CreateThreeHitAttack(0);
			ThreeHitAttack2 = CreateThreeHitAttack(1);
			ThreeHitAttack3 = CreateThreeHitAttack(2);

			PreFireVfx = CreateVfx("SW2_Effect/B4_prefire", FirePosition);
			PreWindVfx = CreateVfx("SW2_Effect/B4_prewind", FirePosition);
			BreatheInVfx = CreateVfx("SW2_Effect/B4_breathein", FirePosition);
			BreatheOutVfx = CreateVfx("SW2_Effect/B4_breatheout", LeftHeadTransform);

			MoveAudioName = AudioName.CERBERLISK_RUN;
		}

		/// <summary>
		/// Builds one hit of the three-hit combo: index 0 to 2 picks that hit's check-time window,
		/// and all three share the damage type, the melee radius and the knock speed.
		/// </summary>
		private CreatureMeleeAttackSkill CreateThreeHitAttack(int index)
		{
			CreatureMeleeAttackSkill skill = new CreatureMeleeAttackSkill();
			skill.CheckTime = CerberliskParameter.THREE_ATTACK_CHECK_TIME[index];
			skill.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.THREE_HIT_ATTACK);
			skill.HitRadius = CerberliskParameter.MELEE_ATTACK_RADIUS;
			skill.KnockDownSpeed = CerberliskParameter.THREE_ATTACK_KNOCK_SPEED;
			return skill;
		}

		/// <summary>
		/// Takes an effect from the pool, attaches it at the parent's local origin with no rotation
		/// so it follows that bone, and leaves it inactive.
		/// </summary>
		private GameObject CreateVfx(string name, Transform parent)
		{
			GameObject vfx = Pool.sAllocate(name);
			vfx.transform.parent = parent;
			vfx.transform.localPosition = Vector3.zero;
			vfx.transform.localRotation = Quaternion.identity;
			vfx.SetActive(false);
			return vfx;
		}
	}

	/// <summary>
	/// Shared state objects. DoLogic compares mState against these same instances to tell when an
	/// attack has ended.
	/// </summary>
	public static EnemyState CERBERLISK_INIT_STATE = new BossInitState();
	public static EnemyState CERBERLISK_MELEE_ATTACK_STATE01 = new CerberliskMeleeAttack1();
	public static EnemyState CERBERLISK_MELEE_ATTACK_STATE02 = new CerberliskMeleeAttack2();
	public static EnemyState CERBERLISK_THREE_ATTACK_PRE_STATE = new CerberliskThreeAttackPre();
	public static EnemyState CERBERLISK_PUSH_STATE = new CerberliskPushState();

	public Skill mSkill = new Skill();

	/// <summary>
	/// Squared radii, [0] melee and [1] range, so distances can be compared without a square root:
	/// 8 and 20 give 64 and 400.
	/// </summary>
	private float[] mAttackRadiusSqr = new float[2];
	/// <summary>
	/// Row i holds the chances of melee attack 1, melee attack 2 and the three-hit combo for mind
	/// state i, built in Init from CHANCE1[i], CHANCE2[i] and CHANCE3[i].
	/// </summary>
	private float[][] mMeleeAttackChances = new float[3][];

	public Cerberlisk()
	{
		GameUnitType = EGameUnitType.ENEMY;
		EnemyType = global::EnemyType.CERBERLISK;
	}

	public override void Init(GameObject gObject)
	{
		base.Init(gObject);

		RageSoundName = AudioName.CERBERLISK_RAGE;
		bipObject = entityTransform.FindChild("Bip01").gameObject;

		attackRange = CerberliskParameter.MELEE_ATTACK_RADIUS;
		mAttackRadiusSqr[0] = CerberliskParameter.MELEE_ATTACK_RADIUS * CerberliskParameter.MELEE_ATTACK_RADIUS;
		mAttackRadiusSqr[1] = CerberliskParameter.RANGE_ATTACK_RADIUS * CerberliskParameter.RANGE_ATTACK_RADIUS;

		mHpPercetageToRage = CerberliskParameter.HP_PERCENTAGE_TO_RAGE;
		mHpPercentagePerHit = CerberliskParameter.HP_PERCENTAGE_PER_HIT;
		mTurnSpeed = CerberliskParameter.TURN_SPEED;
		// Starts at the run speed of the first mind state.
		mRunSpeed = CerberliskParameter.RUN_SPEED[0];

		CreateShadow(1f);

		for (int i = 0; i < 3; i++)
		{
			mMeleeAttackChances[i] = new float[]
			{
				CerberliskParameter.MELEE_ATTACK_CHANCE1[i],
				CerberliskParameter.MELEE_ATTACK_CHANCE2[i],
				CerberliskParameter.MELEE_ATTACK_CHANCE3[i],
			};
		}

		mBossTouch.Init(this, mLocalPlayer, CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.TOUCH, CerberliskParameter.TOUCH_RADIUS, CerberliskParameter.TOUCH_KNOCK_SPEED);
		mBossDefend.Init(this);
		mSkill.Init(entityObject);

		CreateNavMeshAgent();
		db.radius = 3f;

		StepBack = CerberliskParameter.STEP_BACK;
		DashAttackParameter = CerberliskParameter.DASH_ATTACK;
	}

	/// <summary>
	/// Push speed for the current mind state, for example 10 in mind state 1.
	/// </summary>
	public float GetPushSpeed()
	{
		return CerberliskParameter.PUSH_SPEED[(int)mMindState];
	}

	public override void StartBossInit()
	{
		PlayAnimation(AnimationString.ENEMY_RAGE, WrapMode.ClampForever);
		PlaySound(AudioName.CERBERLISK_RAGE);
	}

	/// <summary>
	/// Stays in the rage intro until its animation has played through once, then goes to idle.
	/// </summary>
	public override void DoBossInit()
	{
		if (AnimationPlayed(AnimationString.ENEMY_RAGE, 1.0f))
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}

	protected override void MakeDecisionInEnemyIdle()
	{
		// Picks a target if there is none; with still no target, the boss stays idle and makes no
		// decision.
		if (mTarget == null)
		{
			ChooseTargetPlayer(true);
		}
		if (mTarget == null)
		{
			return;
		}
		// Waits in idle for the mind state's idle time, for example 0.8 s in state 0, before
		// choosing again.
		if (Time.time - StateStartTime <= CerberliskParameter.IDLE_TIME[(int)mMindState])
		{
			return;
		}

		if (mNextAction == ENextAction.CoopDead)
		{
			SetInDefend();
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				// In multiplayer the death command is also sent to the server with this enemy's
				// ID.
				BossCoopRequest req = new BossCoopRequest(6, (int)EnemyCoopCmd.Dead);
				req.Data.AddInt(EnemyID);
				GameApp.GetInstance().GetNetworkManager().SendRequest(req);
			}
		}
		else if ((!IsHardMode() && mMeleeAttackHasHitPlayer >= StepBack.TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM) || MeleeAttackHasUsedNum >= StepBack.TRIGGER_STEP_BACK_MELEE_ATTACK_NUM)
		{
			// Both counters are reset so that the next idle decision does not step back again
			// right away. With the STEP_BACK values, that is 2 melee hits outside hard mode, or 4
			// melee attacks used.
			mMeleeAttackHasHitPlayer = 0;
			MeleeAttackHasUsedNum = 0;
			SetState(EnemyBoss.BOSS_STEP_BACK_STATE, true);
		}
		else if (SqrDistanceFromPlayer < mAttackRadiusSqr[0])
		{
			// Every melee choice counts toward the step-back limit, whether it hits or not.
			MeleeAttackHasUsedNum++;
			// The random index picks the attack: 0 is melee attack 1, 1 is melee attack 2, and any
			// other index starts the three-hit preparation.
			int attackType = GameWorld.GetRandomIndex(mMeleeAttackChances[(int)mMindState]);
			if (attackType == 0)
			{
				SetState(CERBERLISK_MELEE_ATTACK_STATE01, true);
			}
			else if (attackType == 1)
			{
				SetState(CERBERLISK_MELEE_ATTACK_STATE02, true);
			}
			else
			{
				SetState(CERBERLISK_THREE_ATTACK_PRE_STATE, true);
			}
		}
		else if (SqrDistanceFromPlayer < mAttackRadiusSqr[1] && Random.value < CerberliskParameter.PUSH_CHANCE[(int)mMindState])
		{
			SetState(CERBERLISK_PUSH_STATE, true);
		}
		else
		{
			SetState(Enemy.CATCHING_STATE, true);
		}
	}

	protected override void MakeDecisionInCatching()
	{
		// A chase ends as soon as the target is inside the melee radius, and the next decision is
		// made from idle.
		if (SqrDistanceFromPlayer < mAttackRadiusSqr[0])
		{
			SetState(Enemy.IDLE_STATE, true);
		}
	}

	public override void DoLogic(float deltaTime)
	{
		base.DoLogic(deltaTime);

		// Only the master client ends states for a living boss; other clients follow the master.
		if (hp <= 0 || !IsMasterPlayer)
		{
			return;
		}

		if (mState == CERBERLISK_MELEE_ATTACK_STATE01 || mState == CERBERLISK_MELEE_ATTACK_STATE02 || mState == CERBERLISK_PUSH_STATE || mState == CERBERLISK_THREE_ATTACK_PRE_STATE)
		{
			if (AnimationPlayed(CurrentAnimationName, 1.0f))
			{
				// A finished three-hit preparation goes on into melee attack 2, and when that ends
				// too, the boss returns to idle.
				SetState(mState == CERBERLISK_THREE_ATTACK_PRE_STATE ? CERBERLISK_MELEE_ATTACK_STATE02 : Enemy.IDLE_STATE, true);
			}
		}
	}

	public override void OnHitTarget(GameUnit target, CreatureSkill skill, int Count)
	{
		base.OnHitTarget(target, skill, Count);
		// Counts each hit the boss lands toward the step-back check in MakeDecisionInEnemyIdle.
		mMeleeAttackHasHitPlayer++;
	}

	public override void StartGotHit()
	{
		base.StartGotHit();
		PlaySound(AudioName.CERBERLISK_ATTACKED);
	}

	public override void StartDead()
	{
		base.StartDead();

		mDeadTimer.Do();
		// Moved to the default layer, so the corpse no longer sits in its previous physics layer.
		entityObject.layer = PhysicsLayer.DEFAULT;
		PlayAnimation(AnimationString.ENEMY_DEAD, WrapMode.ClampForever);

		// Cash and experience are granted here only in single-player.
		if (GameApp.GetInstance().GetGameMode().IsSingle())
		{
			AddCashAndExpToPlayer();
		}

		PlaySound(AudioName.CERBERLISK_DEAD);
	}

	public override Vector3 GetColliderCenterPosition()
	{
		// Three units above the boss's base position.
		return GetPosition() + Vector3.up * 3;
	}
}
