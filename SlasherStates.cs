/*
 * Runs the Slasher boss's attack states when a player controls the boss: two melee swings, a fan
 * of blade-wind projectiles, a multi-phase dash, a thorn rain and a ground wave. Each state
 * instance registers itself in a static byte-keyed table when it is constructed. Start plays the
 * sound and animation and resets per-unit data, which is kept in gameUnit.StateData under the
 * state instance itself. Update runs timed phases off CurrentAnimTime, and StartIdleWhenAnimFinish
 * switches to idle once that reaches 1. In boss-versus-player mode the local player makes the
 * random and movement decisions and sends requests, and remote copies follow through those packets
 * and ChangeInnerState.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBossState : GameUnitState
{
	/// <summary>
	/// Shared counter across all subclasses: each new state takes the current value as its ID and
	/// increments it, so IDs follow construction order; past 255 the byte wraps to 0 and the Add in
	/// the constructor would throw on the duplicate key.
	/// </summary>
	public static byte Index = 0;
	public byte ID;

	public PlayerBossState()
	{
		// The ID is assigned before the Add so that the registry key and the instance's own ID are
		// always the same value.
		ID = Index++;
		States.Add(ID, this);
	}

	/// <summary>
	/// Static field initializers run before any instance constructor, so this table already exists
	/// when the constructor above adds to it, even though it is declared below.
	/// </summary>
	public static Dictionary<byte, GameUnitState> States = new Dictionary<byte, GameUnitState>();

	/// <summary>
	/// Does nothing by default; in this file only the dash state overrides it, to apply a phase
	/// change that arrives from the network.
	/// </summary>
	public virtual void ChangeInnerState(Player player, int innerState)
	{
	}

	/// <summary>
	/// Every copy switches itself to idle locally; only the local player also sends the idle
	/// request in boss-versus-player mode, so the other clients learn of the change.
	/// </summary>
	protected void StartIdleWhenAnimFinish(Player player)
	{
		if (player.CurrentAnimTime >= 1f)
		{
			player.SetState(Player.BOSS_IDLE_STATE);
			if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer() && player.IsLocal())
			{
				PlayerBossStateRequest pkt = new PlayerBossStateRequest(Player.BOSS_IDLE_STATE);
				GameApp.GetInstance().GetNetworkManager().SendRequest(pkt);
			}
		}
	}

	/// <summary>
	/// Caps each axis of camera-rotation input to raidanSpeed radians per second. The cast assumes
	/// that any local player is a LocalPlayer.
	/// </summary>
	protected void RestrictRotationSpeed(Player player, float raidanSpeed)
	{
		if (player.IsLocal())
		{
			LocalPlayer localPlayer = player as LocalPlayer;
			InputController inputController = localPlayer.inputController;
			ThirdPersonStandardCameraScript cameraScript = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();

			// Converts the rate into degrees for this frame, e.g. 3.14 rad/s at 0.02 s per frame
			// gives about 3.6, so each axis is clamped to [-3.6, 3.6].
			float deltaDegreeSpeed = raidanSpeed * Time.deltaTime * Mathf.Rad2Deg;
			float x = Mathf.Clamp(inputController.CameraRotation.x, -deltaDegreeSpeed, deltaDegreeSpeed);
			float y = Mathf.Clamp(inputController.CameraRotation.y, -deltaDegreeSpeed, deltaDegreeSpeed);
			inputController.CameraRotation = new Vector2(x, y);
		}
	}
}

#region PlayerSlasherWeaponAttackState01
/// <summary>
/// First melee swing: plays once at animation speed slot 0, checks hits against
/// WeaponMeleeAttackSkill1 every frame, and returns to idle when the clip ends.
/// </summary>
public class PlayerSlasherWeaponAttackState01 : PlayerBossState
{
	public override void Start(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.PlaySound(AudioName.SLASHER_WEAPON_ATTACK01);
		player.PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK01, WrapMode.ClampForever);
		player.GetAnimationObject().animation[AnimationString.SLASHER_WEAPON_ATTACK01].speed = SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[0];
		player.ResetAttack(player.SlasherSkill.WeaponMeleeAttackSkill1);
	}

	public override void Update(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.CheckHit2(player.SlasherSkill.WeaponMeleeAttackSkill1);
		StartIdleWhenAnimFinish(player);
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.StopSound(AudioName.SLASHER_WEAPON_ATTACK01);
	}
}
#endregion

#region PlayerSlasherWeaponAttackState02
/// <summary>
/// Second melee swing; it has the same flow as the first but uses the attack02 clip, speed slot 1
/// and WeaponMeleeAttackSkill2.
/// </summary>
public class PlayerSlasherWeaponAttackState02 : PlayerBossState
{
	public override void Start(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.PlaySound(AudioName.SLASHER_WEAPON_ATTACK02);
		player.PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK02, WrapMode.ClampForever);
		player.GetAnimationObject().animation[AnimationString.SLASHER_WEAPON_ATTACK02].speed = SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[1];
		player.ResetAttack(player.SlasherSkill.WeaponMeleeAttackSkill2);
	}

	public override void Update(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.CheckHit2(player.SlasherSkill.WeaponMeleeAttackSkill2);
		StartIdleWhenAnimFinish(player);
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.StopSound(AudioName.SLASHER_WEAPON_ATTACK02);
	}
}
#endregion

#region PlayerSlasherWeaponBladeState
/// <summary>
/// Reuses the attack02 clip at speed slot 5 and, halfway through, launches a symmetric fan of
/// sword-wind projectiles whose count is rolled by the local player.
/// </summary>
public class PlayerSlasherWeaponBladeState : PlayerBossState
{
	public override void Start(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;

		player.PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK02, WrapMode.ClampForever);
		player.GetAnimationObject().animation[AnimationString.SLASHER_WEAPON_ATTACK02].speed = SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[5];

		// The data object is created on the first entry for each unit and reused afterwards, so
		// Start must reset every field it depends on.
		if (!gameUnit.StateData.ContainsKey(this))
		{
			gameUnit.StateData.Add(this, new MyData());
		}

		MyData stateData = gameUnit.StateData[this] as MyData;
		stateData.InnerState = 0;
		if (player.IsLocal())
		{
			// Random.Range(int, int) excludes its upper bound, so the roll is 0..99 and each count
			// has an even chance. Non-local copies do not set the count here and keep whatever the
			// data already holds.
			stateData.BladeWindNumber = Random.Range(0, 100) >= 50 ? SlasherParameter.WEAPON_BLADE_WIND_NUMBER2 : SlasherParameter.WEAPON_BLADE_WIND_NUMBER1;
			if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
			{
				// The count is cast to a byte for the packet, so only values 0..255 survive the
				// trip.
				SlasherBladeWindRequest pkt = new SlasherBladeWindRequest(player.GetChannelID(), (byte)stateData.BladeWindNumber);
				GameApp.GetInstance().GetNetworkManager().SendRequest(pkt);
			}
		}
	}

	public override void Update(GameUnit gameUnit)
	{
		MyData stateData = gameUnit.StateData[this] as MyData;
		Player player = gameUnit as Player;

		// The InnerState gate makes the spawn happen once per entry, even though Update runs every
		// frame after the 0.5 mark.
		if (stateData.InnerState == 0 && player.CurrentAnimTime >= 0.5f)
		{
			stateData.InnerState++;

			GameObject resource = Resources.Load(EffectName.SLASHER_SWORD_WIND) as GameObject;

			GameObject[] blade = new GameObject[stateData.BladeWindNumber];
			for (int i = 0; i < stateData.BladeWindNumber; i++)
			{
				// Each blade starts 3 units ahead of the player and 0.5 up, facing the player's
				// forward direction.
				blade[i] = Object.Instantiate(resource, player.GetPosition() + player.GetTransform().forward * 3 + Vector3.up * 0.5f, Quaternion.LookRotation(player.GetTransform().forward)) as GameObject;
				// Spreads the blades evenly around forward: with 3 blades the multipliers are 1, 0
				// and -1, with 4 they are 1.5, 0.5, -0.5 and -1.5, each times WEAPON_BLADE_ANGLE.
				blade[i].transform.RotateAround(blade[i].transform.position, Vector3.up, (stateData.BladeWindNumber / 2.0f - 0.5f - i) * SlasherParameter.WEAPON_BLADE_ANGLE);
				SlasherBladeScript bladeScript = blade[i].GetComponent<SlasherBladeScript>();
				bladeScript.SpeedValue = SlasherParameter.WEAPON_BLADE_SPEED;
				bladeScript.Speed = blade[i].transform.forward * SlasherParameter.WEAPON_BLADE_SPEED;
				bladeScript.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WEAPON_BLADE);
				bladeScript.Attacker = gameUnit;
			}
		}

		StartIdleWhenAnimFinish(player);
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.StopSound(AudioName.SLASHER_WEAPON_ATTACK02);
	}

	public class MyData : GameUnitStateData
	{
		public int InnerState;

		public int BladeWindNumber;
	}
}
#endregion

#region PlayerSlasherWeaponDashState
/// <summary>
/// Dash in four phases: 0 winds up and starts moving at 0.65, 1 loops the dash until the lock
/// distance, 2 continues to 20 units, and 3 plays the closing clip and then goes idle.
/// </summary>
public class PlayerSlasherWeaponDashState : PlayerBossState
{
	public override void Start(GameUnit gameUnit)
	{
		if (!gameUnit.StateData.ContainsKey(this))
		{
			gameUnit.StateData.Add(this, new MyData());
		}
		MyData stateData = gameUnit.StateData[this] as MyData;
		stateData.InnerState = 0;
		stateData.MoveDistance = 0;

		Player player = gameUnit as Player;

		player.SlasherSkill.PlayEyeEffect();
		player.PlayAnimation(AnimationString.SLASHER_WEAPON_DASH01, WrapMode.ClampForever);
		player.GetAnimationObject().animation[AnimationString.SLASHER_WEAPON_DASH01].speed = SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[3];
		player.ResetAttack(player.SlasherSkill.WeaponDashSkill);
	}

	public override void Update(GameUnit gameUnit)
	{
		MyData stateData = gameUnit.StateData[this] as MyData;

		Player player = gameUnit as Player;

		if (stateData.InnerState == 0)
		{
			if (player.CurrentAnimTime >= 0.65f)
			{
				player.SimpleMoveWithGravity(player.GetTransform().forward * SlasherParameter.DASH_SPEED[0]);
				// Distance is counted from speed times frame time, not measured from the actual
				// position, so a blocked move still counts toward the 20-unit total.
				stateData.MoveDistance += SlasherParameter.DASH_SPEED[0] * Time.deltaTime;
			}
			if (player.CurrentAnimTime >= 1f)
			{
				stateData.InnerState++;
				player.PlayAnimation(AnimationString.SLASHER_WEAPON_DASH02, WrapMode.Loop);
				player.PlaySoundLoop(AudioName.SLASHER_WEAPON_DASH02);
			}
		}
		else if (stateData.InnerState == 1)
		{
			player.CheckHit2(player.SlasherSkill.WeaponDashSkill);

			// Only the local player moves and counts distance in phases 1 and 2. A remote copy
			// moves past phase 1 only if its phase-0 distance already met the threshold; otherwise
			// it waits for ChangeInnerState.
			if (player.IsLocal())
			{
				player.SimpleMoveWithGravity(player.GetTransform().forward * SlasherParameter.DASH_SPEED[0]);
				stateData.MoveDistance += SlasherParameter.DASH_SPEED[0] * Time.deltaTime;
			}

			// Phase 2 begins DASH_LOCK_DISTANCE short of the 20-unit total, e.g. at 15 if that
			// distance is 5.
			if (stateData.MoveDistance >= 20f - SlasherParameter.DASH_LOCK_DISTANCE)
			{
				stateData.InnerState++;
			}
		}
		else if (stateData.InnerState == 2)
		{
			player.CheckHit2(player.SlasherSkill.WeaponDashSkill);
			if (player.IsLocal())
			{
				player.SimpleMoveWithGravity(player.GetTransform().forward * SlasherParameter.DASH_SPEED[0]);
				stateData.MoveDistance += SlasherParameter.DASH_SPEED[0] * Time.deltaTime;

				if (stateData.MoveDistance >= 20f)
				{
					stateData.InnerState++;
					player.StopSound(AudioName.SLASHER_WEAPON_DASH02);
					player.PlayAnimation(AnimationString.SLASHER_WEAPON_DASH03, WrapMode.ClampForever);

					if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
					{
						// Tells the other clients that phase 3 has started, and they apply it
						// through ChangeInnerState.
						PlayerBossStateInnerStateRequest pkt = new PlayerBossStateInnerStateRequest(this, stateData.InnerState);
						GameApp.GetInstance().GetNetworkManager().SendRequest(pkt);
					}
				}
			}
		}
		else if (stateData.InnerState == 3)
		{
			player.CheckHit2(player.SlasherSkill.WeaponDashSkill);

			if (player.IsLocal())
			{
				// Forward movement continues only through the first 60% of the closing clip.
				if (player.CurrentAnimTime <= 0.6f)
				{
					player.SimpleMoveWithGravity(player.GetTransform().forward * SlasherParameter.DASH_SPEED[0]);
				}
			}

			StartIdleWhenAnimFinish(player);
		}
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.StopSound(AudioName.SLASHER_WEAPON_DASH02);
	}

	/// <summary>
	/// Only phase 3 is applied; other values are ignored, as is any unit that has never entered
	/// this state and so has no data.
	/// </summary>
	public override void ChangeInnerState(Player player, int innerState)
	{
		if (player.StateData.ContainsKey(this))
		{
			MyData stateData = player.StateData[this] as MyData;
			if (innerState == 3)
			{
				player.StopSound(AudioName.SLASHER_WEAPON_DASH02);
				player.PlayAnimation(AnimationString.SLASHER_WEAPON_DASH03, WrapMode.ClampForever);
				stateData.InnerState = 3;
			}
		}
	}

	public class MyData : GameUnitStateData
	{
		public int InnerState;

		public float MoveDistance;
	}
}
#endregion

#region PlayerSlasherWeaponRangeState
public class PlayerSlasherWeaponRangeState : PlayerBossState
{
	/// <summary>
	/// This component belongs to the state instance, so every unit that uses this instance shares
	/// it.
	/// </summary>
	public GameUnitStateComponent component = new GameUnitStateComponent();

	public override void Start(GameUnit gameUnit)
	{
		if (!gameUnit.StateData.ContainsKey(this))
		{
			gameUnit.StateData.Add(this, new MyData());
		}
		MyData stateData = gameUnit.StateData[this] as MyData;
		// The mouth bone is looked up once per unit and cached in that unit's data for later
		// entries.
		if (stateData.mMouthTransform == null) {
			stateData.mMouthTransform = gameUnit.GetTransform().FindChild(BoneName.SLASHER_MOUTH);
		}
		// The interval is divided by the animation speed so the shots keep pace with the clip,
		// e.g. 0.1 at speed 2 becomes 0.05.
		stateData.mRainTimer.SetTimer(SlasherParameter.RAIN_INTERVAL / SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[2], true);

		Player player = gameUnit as Player;
		player.PlaySound(AudioName.SLASHER_RANGE01);
		player.PlayAnimation(AnimationString.SLASHER_WEAPON_RANGE01, WrapMode.ClampForever);
		player.GetAnimationObject().animation[AnimationString.SLASHER_WEAPON_RANGE01].speed = SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[2];
		component.UpdateTargetPositionOnGround(player, 20, true, true);
	}

	public override void Update(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		MyData stateData = gameUnit.StateData[this] as MyData;
		component.UpdateTargetPositionOnGround(player, 20, false, true);
		// Shots fire only while the clip is between 0.45 and 0.66 and the timer reports ready.
		if (stateData.mRainTimer.Ready()
			&& player.CurrentAnimTime > 0.45f
			&& player.CurrentAnimTime < 0.66f) {
			stateData.mRainTimer.Do();
			// Random.Range(int, int) returns -100..99, so each angle spans from -range to 0.99 ×
			// range.
			float hAngle = Random.Range(-100, 100) * SlasherParameter.RAIN_HORIZONTAL_RANGE / 100f;
			float vAngle = Random.Range(-100, 100) * SlasherParameter.RAIN_VERTICAL_UP_RANGE / 100f;

			ShotThornRain(player, stateData.mMouthTransform, hAngle, vAngle);
		}

		StartIdleWhenAnimFinish(player);
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.StopSound(AudioName.SLASHER_RANGE01);
	}

	/// <summary>
	/// Aims a thorn from the mouth so that its ballistic arc lands on the target position, then
	/// turns it by the given random offsets.
	/// </summary>
	public void ShotThornRain(Player player, Transform mMouthTransform, float angleH, float angleV)
	{
		GameObject resource = Resources.Load(EffectName.SLASHER_ARROW) as GameObject;
		GameObject thorn = Object.Instantiate(resource, mMouthTransform.position, Quaternion.identity) as GameObject;

		// Only the horizontal offset is kept, giving a flat direction t and ground distance m to
		// the target.
		Vector3 D = player.GetTargetPosition() - mMouthTransform.position;
		D.y = 0;
		Vector3 t = D.normalized;
		float m = D.magnitude;

		// T is the flight time at a constant horizontal RAIN_SPEED. If m is 0, T is 0 and v0
		// becomes infinite, or NaN when hS is also 0.
		float T = m / SlasherParameter.RAIN_SPEED;
		float hS = mMouthTransform.position.y - player.GetPosition().y;
		// v0 is the downward launch speed that drops hS over T under Physics.gravity: with hS 4, m
		// 20, speed 10 and gravity -9.81, T is 2 and v0 is -7.81, which is a 7.81 upward launch.
		float v0 = hS / T + 0.5f * Physics.gravity.y * T;
		Vector3 v0i = v0 * Vector3.down;
		Vector3 v = v0i + SlasherParameter.RAIN_SPEED * t;

		// LookAt a point along v sets forward to v's direction; the two rotations then offset it
		// sideways about up and vertically about right.
		thorn.transform.LookAt(mMouthTransform.position + v * 10f);
		thorn.transform.RotateAround(mMouthTransform.position, thorn.transform.up, angleH);
		thorn.transform.RotateAround(mMouthTransform.position, thorn.transform.right, -angleV);

		SlasherThornScript script = thorn.GetComponent<SlasherThornScript>();
		// The thorn keeps the launch speed's magnitude but travels along its rotated forward
		// direction, so the spread shots do not land exactly on target.
		script.Speed = thorn.transform.forward * v.magnitude;
		script.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.RAIN_EXPLODE);
		script.ExplodeRadius = SlasherParameter.RAIN_EXPLODE_RADIUS;
		script.ExplosionTime = SlasherParameter.RAIN_EXPLODE_TIME;
		script.SetSlasher(player);
	}

	public class MyData : GameUnitStateData
	{
		public Transform mMouthTransform;
		/// <summary>
		/// The timer is built with the base interval and then re-set in Start with the speed-scaled
		/// value.
		/// </summary>
		public Timer mRainTimer = new Timer(SlasherParameter.RAIN_INTERVAL);
	}
}
#endregion

#region PlayerSlasherWeaponWaveState
/// <summary>
/// Swing that, at 0.42 of the attack01 clip (speed slot 4), spawns a single wave WAVE_OFFSET ahead
/// of the player, facing forward.
/// </summary>
public class PlayerSlasherWeaponWaveState : PlayerBossState
{
	public override void Start(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		if (!gameUnit.StateData.ContainsKey(this))
		{
			gameUnit.StateData.Add(this, new MyData());
		}

		MyData stateData = gameUnit.StateData[this] as MyData;
		stateData.InnerState = 0;
		player.SlasherSkill.PlayEyeEffect();
		player.PlayAnimation(AnimationString.SLASHER_WEAPON_ATTACK01, WrapMode.ClampForever);
		player.GetAnimationObject().animation[AnimationString.SLASHER_WEAPON_ATTACK01].speed = SlasherParameter.SLASHER_PLAYER_BOSS_ANIMATION_SPEED[4];
		player.PlaySound(AudioName.SLASHER_ATTACK03);
	}

	public override void Update(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		MyData stateData = gameUnit.StateData[this] as MyData;

		if (stateData.InnerState == 0 && player.CurrentAnimTime >= 0.42f)
		{
			stateData.InnerState++;

			GameObject resource = Resources.Load(EffectName.SLASHER_WAVE_DIRECT) as GameObject;
			GameObject wave = Object.Instantiate(resource, player.GetPosition() + player.GetTransform().forward * SlasherParameter.WAVE_OFFSET, Quaternion.LookRotation(player.GetTransform().forward)) as GameObject;

			SlasherWaveRootScript waveScript = wave.GetComponent<SlasherWaveRootScript>();
			// If the prefab lacks the wave script, the wave still spawns but gets no damage, knock
			// speed or attacker.
			if (null != waveScript)
			{
				waveScript.SetDamageInfo(SlasherParameter.GetInstance(), (int)SlasherParameter.EDamageType.WAVE_DIRECT);
				waveScript.KnockSpeed = SlasherParameter.WAVE_LIGHT_KNOCK_SPEED;
				waveScript.Attacker = gameUnit;
			}
		}

		StartIdleWhenAnimFinish(player);
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		player.StopSound(AudioName.SLASHER_ATTACK03);
	}

	public class MyData : GameUnitStateData
	{
		public int InnerState;
	}
}
#endregion

/// <summary>
/// Plain holder pairing a floor height with its surface normal.
/// </summary>
public class FloorInfo
{
	public float height;
	public Vector3 normal;
}
