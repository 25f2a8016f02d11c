/*
 * The player controlled on this device. Each frame, Loop reads input, steps the boss or normal
 * state machine, moves the character by input relative to its facing and eases the vertical aim.
 * In multiplayer it then sends only the input, aim and transform values that changed since the
 * last send. The class also handles respawning with a chosen loadout and casting boss skills and
 * buffs.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalPlayer : Player
{
	public bool InCutscene;
	public bool InEnemyPoint;
	public bool IsCoopRebirthTimerBlock;
	public Transform InstructionObject;
	public Transform InstructionTarget;
	public CameraVibrateController CameraVibrateController = new CameraVibrateController();

	protected Player mNeighborLongSwordRider;
	protected int mRevengePlayerId = -1;
	/// <summary>
	/// Last values sent to the server; SendTransform compares against them to skip unchanged
	/// updates.
	/// </summary>
	protected Vector3 mLastSendPosition;
	protected short mLastSendEulerAnglesY;
	protected short mLastSendAngleV;

	public LocalPlayer()
	{
		GameUnitType = EGameUnitType.LOCAL_PLAYER;
	}

	public override void Init()
	{
		userState = GameApp.GetInstance().GetUserState();
		InitSkills();
		base.Init();
		entityObject.name = "LocalPlayer";
		entityObject.layer = PhysicsLayer.PLAYER;
		entityObject.tag = TagName.PLAYER_ROOT;
		// This runs after base.Init, so the skill value raises whatever maximum that call leaves.
		// HP then starts full at the new maximum.
		MaxHp += (int)playerSkill.GetSkill(SkillsType.HP_BOOTH);
		Hp = MaxHp;
		inputController.ResetSensitivity(userState.TouchInputSensitivity);
	}

	public override bool IsLocal()
	{
		return true;
	}

	public override void Loop(float deltaTime)
	{
		base.Loop(deltaTime);
		// Input is read before the state update, so the state sees this frame's input, including
		// any idle-to-attack switch made by ProcessInput.
		inputController.ProcessInput(deltaTime, this);
		if (IsBoss)
		{
			if (mBossState != null)
			{
				mBossState.Update(this);
			}
		}
		else if (State != null)
		{
			State.NextState(this, deltaTime);
		}
		if (InPlayingState() && !IsInVehicleState() && State != Player.KNOCKED_STATE)
		{
			Vector3 move = inputController.inputInfo.moveDirection;
			if (move != Vector3.zero && cc != null)
			{
				// TransformDirection turns the input into world space using the player's facing.
				// Forward plus Right gives a diagonal of length Speed.
				SimpleMoveWithGravity(entityTransform.TransformDirection(move) * Speed);
			}
		}
		// At deltaTime 0.02, the angle moves 20% of the way to TargetAngleV each frame.
		AngleV = Mathf.LerpAngle(AngleV, TargetAngleV, deltaTime * 10);
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			SendTransform();
		}
	}

	public void SendTransform()
	{
		NetworkManager networkMgr = GameApp.GetInstance().GetNetworkManager();
		InputInfo input = inputController.inputInfo;
		InputInfo previous = inputController.previousInputInfo;
		// Input is sent only when firing or moving starts or stops.
		if (input.fire != previous.fire || input.IsMoving() != previous.IsMoving())
		{
			networkMgr.SendRequest(new SendPlayerInputRequest(input.fire, input.IsMoving()));
		}
		short angleV = (short)-GameApp.GetInstance().GetGameWorld().GetCamera().AngelV;
		// The aim angle is sent when firing starts, or when it changes while firing.
		if (input.fire && (!previous.fire || angleV != mLastSendAngleV))
		{
			mLastSendAngleV = angleV;
			networkMgr.SendRequest(new SendPlayerShootAngleVRequest(angleV));
		}
		// The yaw is truncated to whole degrees, so a smaller turn on its own sends nothing.
		short eulerAnglesY = (short)entityTransform.eulerAngles.y;
		if (entityTransform.position != mLastSendPosition || eulerAnglesY != mLastSendEulerAnglesY)
		{
			mLastSendPosition = entityTransform.position;
			mLastSendEulerAnglesY = eulerAnglesY;
			networkMgr.SendRequest(new SendPlayerTransformRequest(mLastSendPosition, eulerAnglesY, (int)TimeManager.GetInstance().NetworkTime));
		}
	}

	public bool CanJump()
	{
		return InPlayingState() && IsOnGround();
	}

	public Player GetNeighborLongSwordRider()
	{
		return mNeighborLongSwordRider;
	}

	public void SetNeighborLongSwordRider(Player rider)
	{
		mNeighborLongSwordRider = rider;
	}

	public int GetKillsByAllPlayers()
	{
		return mKillsByAllPlayers;
	}

	public int GetRevengePlayerId()
	{
		return mRevengePlayerId;
	}

	public void SetLastHitTarget(GameUnit enemy)
	{
		LastHitTarget = enemy;
		LastHitTargetTime = Time.time;
	}

	public void SetBossMithril(int mithril)
	{
		mBossMithril = mithril;
	}

	public void SendRebirthRequest()
	{
		if (GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			SendOnlineRebirthRequest(userState.GetCurrentCustomizeDataID());
		}
		else
		{
			ReSpawnPVE();
		}
	}

	public void SendOnlineRebirthRequest(int loadoutID)
	{
		// Loadout, skills and weapons are rebuilt before respawning at the seat, and the server is
		// told last.
		userState.SetCurrentCustomizeDataID(loadoutID);
		userState.LoadCurrentCustomize(false, ECharacter.NONE);
		InitSkills();
		InitWeapons();
		ReSpawnAtPointVS(GetSeatID());
		GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerRebirthRequest());
	}

	public void SendWaitVSRebirthRequest()
	{
		GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerWaitVSRebirthRequest());
	}

	public void OnQuitOnline()
	{
		if (GameApp.GetInstance().IsConnectedToServer())
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new LeaveRoomRequest());
		}
	}

	public void OnCastBossSkill(int skillId)
	{
		// The id is cast to byte to index the state table. The as-cast yields null for an entry
		// that is not a PlayerBossState.
		PlayerBossState state = PlayerBossState.States[(byte)skillId] as PlayerBossState;
		SetState(state);
		if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerBossStateRequest(state));
		}
	}

	public void TryCastBossActiveBuffer(int skillId)
	{
		OnCastBossActiveBuffer((short)skillId);
	}

	public void OnCastBossActiveBuffer(short skillId)
	{
		GiantBetrayalModeLogic logic = GameApp.GetInstance().GetGameWorld().VsBattleLogic as GiantBetrayalModeLogic;
		if (logic == null)
		{
			return;
		}
		logic.PlayerBossActiveBuff(skillId, playerSkill);
		foreach (GameObject joystick in HUDBase.instance.m_BossStickmanager.m_SkillJoysticks)
		{
			SkillStick stick = joystick.GetComponent<SkillStick>();
			// Every stick with this id gets the timer and the effect time; the loop does not stop
			// at the first match.
			if (stick.ID == skillId)
			{
				stick.SetTimer((byte)BossIndex);
				stick.mEffectTime = logic.getActiveBufferEffectTime(skillId);
			}
		}
	}
}
