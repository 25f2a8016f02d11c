/*
 * Runs the medic void's two healing behaviours. While floating idle, a high-level local void
 * checks twice a second and, if the player is hurt, enters AUTO_HEAL_STATE. It then follows the
 * player and restores a fixed amount each second until HP is full. The active skill heals once. In
 * single player it targets the owner directly. In multiplayer it sends the IDs of nearby friendly
 * players, and HealOthers sets the target and enters HEAL_STATE. StartHeal, DoHeal and EndHeal
 * cover the dash, the single heal and the return to floating.
 */
using UnityEngine;

public class SwVoidMedic : SwVoid
{
	public static SwVoidState HEAL_STATE = new SwVoidHealState();
	public static SwVoidState AUTO_HEAL_STATE = new SwVoidAutoHealState();
	private float beginHealTime;
	protected int restoreAmount;
	protected int skillRestoreAmount;
	private Timer skillTimer;
	private Timer autoHealCheckTimer;
	private Timer healStateTimer;
	
	private float secondTimer;

	private bool hasHealed;
	private Player healedPlayer;

	private GameObject AutohealVFX;
	private GameObject HealVFX;

	public override void init(GameObject gObject, Player player)
	{
		base.init(gObject, player);
		// mType must be set before LoadMedicInfo reads the table with it.
		mType = ESwVoidType.MEDIC;
		LoadMedicInfo();

		Object p = Resources.Load (EffectName.VD4_HEAL);
		HealVFX = MonoBehaviour.Instantiate (p) as GameObject;
		HealVFX.transform.parent = entityTransform.FindChild("VoidEntity");
		HealVFX.transform.localPosition = Vector3.zero;
		HealVFX.SetActive (false);

		// VALUE3 is the active heal as a percentage of max HP.
		skillRestoreAmount = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE3);
		
		skillTimer = new Timer();
		float skillCD = 	SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.CD);
		skillTimer.SetTimer(skillCD, true);
		
		healStateTimer = new Timer();
		// A half-second delay before each active heal can land; GetTimer reports it as the effect
		// time.
		healStateTimer.SetTimer(0.5f, true);
		
		// AutohealVFX exists only after HighLevelInit, which matches TryAutoHeal entering auto
		// heal only for high-level voids.
		if (IsHighLevel())
			HighLevelInit();
	}

	public override void DoIdleFloating(float deltaTime)
	{
		base.DoIdleFloating(deltaTime);
		
		// Polls twice a second, not every frame.
		if (autoHealCheckTimer.Ready())
		{
			autoHealCheckTimer.Do();
			TryAutoHeal(deltaTime);
		}
	}
	
	public override void Loop(float deltaTime)
	{
		base.Loop(deltaTime);
	}
	
	private void TryAutoHeal(float deltaTime)
	{
		if (!isLocal) return;
		if (!IsHighLevel()) {
			return;
		}

		if (mPlayer.InPlayingState()  && mPlayer.Hp < mPlayer.MaxHp)
		{
			SetState(AUTO_HEAL_STATE);
		}
		
	}
	
	public void StartAutoHeal()
	{
		secondTimer = 0f;
		PlayAnimation(AnimationString.SWVOID_ATTACK, WrapMode.Loop);
		AutohealVFX.SetActive (true);
	}
	
	public void DoAutoHeal(float deltaTime)
	{
		if (!isLocal) return;
		
		catchPlayerWithoutAnimation();
		// auto heal every second
		secondTimer += deltaTime;
		// Whole seconds are taken from the accumulator so leftover time carries over: frames
		// adding up to 1.3 s heal once and keep 0.3 s.
		if (secondTimer > 1.0f)
		{
			if (mPlayer.Hp < mPlayer.MaxHp && mPlayer.InPlayingState())
			{
				int healValue = restoreAmount;
				// In VS mode the amount goes through VSMath.GetAutoRecoverInVS first.
				if (GameApp.GetInstance().GetGameMode().IsVSMode())
					healValue = (int) VSMath.GetAutoRecoverInVS(healValue);
				mPlayer.RecoverHP(healValue);
			}
			
			secondTimer-= 1.0f;
		}
		
			// Checked every frame, so auto heal stops as soon as HP is exactly full.
			if (mPlayer.Hp == mPlayer.MaxHp)
			SetState(FLOATING_STATE);
	}
	
	public void EndAutoHeal()
	{
		AutohealVFX.SetActive (false);
	}

	
	private void catchPlayerWithoutAnimation()
	{
		if(mPlayerSwVoidTransform == null)
		{
			return;
		}
		
		Vector3 distanceVec = mPlayerSwVoidTransform.position - GetTransform().position;
		// Horizontal distance only; height is ignored.
		distanceVec.y = 0f;
		float distance = distanceVec.magnitude;

		// The tiers give hysteresis. Beyond DISTANCE_FAR the void dashes at farSpeed and keeps
		// dashing until it is inside DISTANCE_MIDDLE, where isDash is cleared.
		if (distance < DISTANCE_CLOSE)
		{
			StartNavMesh(mPlayerSwVoidTransform.position, Speed);
		}
		else if (distance < DISTANCE_MIDDLE)
		{
			StartNavMesh(mPlayerSwVoidTransform.position, Speed);
			isDash = false;
		}
		else if (distance < DISTANCE_FAR && !isDash)
		{
			StartNavMesh(mPlayerSwVoidTransform.position, Speed);
		}
		else
		{
			StartNavMesh(mPlayerSwVoidTransform.position, farSpeed);
			isDash = true;
		}
	}
	
	private void TryToHeal()
	{
		// The target defaults to the owner, and HealOthers may replace it.
		healedPlayer = mPlayer;
		if (mPlayer.InPlayingState() && GameApp.GetInstance().GetGameMode().IsSingle())
		{
			SetState(HEAL_STATE);
			skillTimer.Do();
		}
		else if (isLocal && mPlayer.InPlayingState()) 
		{
			System.Collections.Generic.List<RemotePlayer> temp = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
			System.Collections.Generic.List<int> neighborPlayerIDList = new System.Collections.Generic.List<int>();
			foreach (RemotePlayer player in temp) 
			{
				// Lists friendly remote players in the playing state within HEAL_RADIUS of the
				// void. The list may be empty and is still sent.
				if (player != null && player.InPlayingState() && player.IsFriendForce(mPlayer) && Vector3.Distance(player.GetPosition(), entityTransform.position) <= SwVoidParameter.HEAL_RADIUS)
					neighborPlayerIDList.Add(player.GetChannelID());
			}
			NeighborPlayerRequest neiPlayerReq = new NeighborPlayerRequest(neighborPlayerIDList);
			GameApp.GetInstance().GetNetworkManager().SendRequest(neiPlayerReq);
		}
		
	}

	public void StartHeal()
	{
		hasHealed = false;
		healStateTimer.Do();
	}

	public void DoHeal()
	{
		if (hasHealed && AnimationPlayed(AnimationString.SWVOID_ATTACK_SP, 1f))
		{
			SetState(FLOATING_STATE);
			return;
		}

		// While not yet healed and more than 3 units away, it chases the target at twice farSpeed.
		if (!hasHealed && Vector3.Distance(healedPlayer.GetPosition(), GetTransform().position) > 3f)
		{
			StartNavMesh(healedPlayer.GetPosition(), farSpeed * 2f);
			PlayAnimation(AnimationString.SWVOID_DASH, WrapMode.Loop);
		}

		// The heal lands once, within 3 units and after the half-second start timer; hasHealed
		// blocks repeats.
		if (!hasHealed && Vector3.Distance(healedPlayer.GetPosition(), GetTransform().position) <= 3f && healStateTimer.Ready())
		{
			Heal();
			PlayAnimation(AnimationString.SWVOID_ATTACK_SP, WrapMode.ClampForever);
			AudioManager.GetInstance().PlaySoundAt(AudioName.VOID2_HEAL, entityTransform.position);
			HealVFX.SetActive(true);
			hasHealed = true;
		}
	}

	public void EndHeal()
	{
		hasHealed = false;
		HealVFX.SetActive (false);
	}

	private void Heal()
	{
		// Single player heals directly: VALUE3 = 25 with MaxHp 800 restores 0.25 × 800 = 200 HP,
		// using float division. A local multiplayer copy only sends a MEDIC_HEAL request with the
		// target's channel ID.
		if (GameApp.GetInstance().GetGameMode().IsSingle())
		{
			// actual heal
			mPlayer.RecoverHP(skillRestoreAmount/100f * mPlayer.MaxHp);
			gameWorld.PlayVFXOnPlayer(mPlayer, (int) HIT_ANIMATION_TYPE.HEAL);
		}
		else if (isLocal)
		{
			SwVoidStateRequest stateReq = new SwVoidStateRequest(ESwVoidStateID.MEDIC_HEAL, 0, healedPlayer.GetChannelID(), entityTransform.position);
			GameApp.GetInstance().GetNetworkManager().SendRequest(stateReq);
		}
	}
	
	private void LoadMedicInfo()
	{
		autoHealCheckTimer = new Timer();
		autoHealCheckTimer.SetTimer(0.5f, true);
		
		restoreAmount = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE1);
		// The auto heal per second is VALUE1 plus VALUE2 times max HP, fixed at init: 10 +
		// (int)(0.02 × 1000) = 30.
		restoreAmount += (int) (SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE2) * mPlayer.MaxHp);

		secondTimer = 0f;
	}

	public override void HighLevelInit()
	{
		Object p = Resources.Load (EffectName.VD4_IDLE);
		AutohealVFX = MonoBehaviour.Instantiate (p) as GameObject;
		AutohealVFX.transform.parent = entityTransform.FindChild("VoidEntity");
		AutohealVFX.transform.localPosition = Vector3.zero;
		AutohealVFX.SetActive (false);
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
		TryToHeal();
		
		if (isLocal) {
			if (mPlayer != null) {
				mPlayer.GetSkills().SetLastActiveSkill(ESwVoidStateID.MEDIC_HEAL);
			}
		}
	}

	public override Timer GetTimer(int id)
	{
		if (id == 0) return skillTimer;
		// Id 0 is the cooldown; any other id returns the 0.5 s heal start timer.
		return healStateTimer;
	}

	public override bool IsCoolDown()
	{
		return base.IsCoolDown() && skillTimer.Ready();
	}

	public void HealOthers(Player player)
	{
		healedPlayer = player;
		SetState(HEAL_STATE);
		// In multiplayer the cooldown starts here; in single player TryToHeal starts it.
		skillTimer.Do();
	}

	public override string GetCenter()
	{
		return SwVoidParameter.MedicCenterBone;
	}

}
