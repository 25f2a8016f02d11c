/*
 * Describes one weapon in two roles: as a shop item built from a weapon data table row (owned
 * level, per-level damage, price, buy version), and as an equipped gun in battle. LoadConfig must
 * run first to fill in the table values and the level. Init then builds the gun model under the
 * player's weapon bone, and GunOn and GunOff switch it in and out. In battle the player's states
 * call UpdateIdleState and UpdateAttackState, which gate shots through CoolDown and aim with
 * GetWeaponRay. PlayerSkill values scale damage, fire interval and blast radius, and subclasses
 * fill the empty virtual hooks.
 */
using UnityEngine;

public class Weapon
{
	/// <summary>
	/// A marker level rather than a real one. IsOwned, the Level setter and GetDamageByLevel treat
	/// a weapon at this level as not owned, and no buy version is recorded for it.
	/// </summary>
	public const int UNLOCKED_LEVEL = 15;

	/// <summary>
	/// Upgrade tables shared by every weapon, created and loaded on first use by GetWeaponUpgrade.
	/// </summary>
	protected static WeaponUpgrade sWeaponUpgrade;

	protected int gunID;
	protected int rowID;
	protected int mLevel;
	/// <summary>
	/// Sized so that every level from 0 up to both UNLOCKED_LEVEL and Global.MAX_LEVEL_WEAPONW is a
	/// valid index into mBuyVersion.
	/// </summary>
	public static int BUY_VERSION_NUM = Mathf.Max(UNLOCKED_LEVEL, Global.MAX_LEVEL_WEAPONW) + 1;

	/// <summary>
	/// Buy version kept per level and indexed by the level itself. Slot 0 and the UNLOCKED_LEVEL
	/// slot are never written by this class.
	/// </summary>
	protected string[] mBuyVersion = new string[BUY_VERSION_NUM];

	protected WeaponType mWeaponType;
	protected PlayerDamageType mDamageType;
	protected string mName;
	protected string mDescription;
	protected string mInfo;
	protected float mDamage;
	protected float mDisplayOrder;
	protected int mUnlockPVPLevel;
	protected LevelID mUnlockLevel;
	/// <summary>
	/// Price and Mithril are held only in the string form returned by AntiCracking.CryptBufferStr.
	/// The properties below convert on every get and set.
	/// </summary>
	protected string _mPrice;
	protected string _mMithril;

	public float damage;
	/// <summary>
	/// Seconds that must pass between shots, since CoolDown compares it with elapsed time.
	/// SetWeaponShootSpeed lowers it from attackFrenquencyInit by the shooting-speed skills.
	/// </summary>
	public float attackFrenquency;
	public float attackFrenquencyInit;
	public int mSkillType;

	public Weapon()
	{
	}

	public int GunID
	{
		get { return gunID; }
		set { gunID = value; }
	}

	/// <summary>
	/// The getter casts to byte, so row indexes above 255 wrap.
	/// </summary>
	public byte RowID
	{
		get { return (byte)rowID; }
		set { rowID = value; }
	}

	public int Level
	{
		get { return mLevel; }
		set
		{
			mLevel = value;
			// The first time an owned level is reached, the current Record120.mVersion is stored
			// for it. Later sets of the same level keep that first value.
			if (value > 0 && value != UNLOCKED_LEVEL && mBuyVersion[value] == null)
			{
				mBuyVersion[value] = Record120.mVersion;
			}
		}
	}

	public int Price
	{
		get { return AntiCracking.DecryptBufferStr(_mPrice, "wuqijiage"); }
		set { _mPrice = AntiCracking.CryptBufferStr(value, "wuqijiage"); }
	}

	public int Mithril
	{
		get { return AntiCracking.DecryptBufferStr(_mMithril, "wuqijiage"); }
		set { _mMithril = AntiCracking.CryptBufferStr(value, "wuqijiage"); }
	}

	public string Name
	{
		get { return mName; }
	}

	public string Description
	{
		get { return mDescription; }
	}

	public string Info
	{
		get { return mInfo; }
	}

	public float DisplayOrder
	{
		get { return mDisplayOrder; }
	}

	public LevelID UnlockLevel
	{
		get { return mUnlockLevel; }
	}

	public int UnlockPVPLevel
	{
		get { return mUnlockPVPLevel; }
	}

	public float AttackFrenquencyInit
	{
		get { return attackFrenquencyInit; }
	}

	public float AttackFrequency
	{
		get { return attackFrenquency; }
		set { attackFrenquency = value; }
	}

	public float Damage
	{
		get { return damage; }
		set { damage = value; }
	}

	/// <summary>
	/// Damage per second, because attackFrenquency is the interval: damage 30 with a 0.5 s interval
	/// gives 60. A zero or negative interval falls back to plain damage. The setter inverts this,
	/// so setting 60 at 0.5 s stores damage 30.
	/// </summary>
	public float Dps
	{
		get { return attackFrenquency > 0 ? damage / attackFrenquency : damage; }
		set { damage = attackFrenquency > 0 ? value * attackFrenquency : value; }
	}

	public int GetGunID()
	{
		return gunID;
	}

	public virtual WeaponType GetWeaponType()
	{
		return mWeaponType;
	}

	public PlayerDamageType GetDamageType()
	{
		return mDamageType;
	}

	/// <summary>
	/// Level 0 means never bought and UNLOCKED_LEVEL is the marker level. Every other positive
	/// level is an owned weapon.
	/// </summary>
	public bool IsOwned()
	{
		return mLevel > 0 && mLevel != UNLOCKED_LEVEL;
	}

	/// <summary>
	/// Reads the row at rowID column by column. ownedState becomes the level without going through
	/// the Level setter, so no buy version is recorded here.
	/// </summary>
	public virtual void LoadConfig(byte ownedState)
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
		mName = table.GetString(rowID, 0);
		gunID = table.GetInt(rowID, 1);
		mDamage = table.GetFloat(rowID, 2);
		attackFrenquency = table.GetFloat(rowID, 3);
		attackFrenquencyInit = attackFrenquency;
		Price = table.GetInt(rowID, 4);
		Mithril = table.GetInt(rowID, 5);
		mUnlockLevel.Difficult = (EDifficultMode)table.GetInt(rowID, 6);
		mUnlockLevel.StageID = (byte)table.GetInt(rowID, 7);
		mUnlockLevel.SubStageID = (byte)table.GetInt(rowID, 8);
		mUnlockPVPLevel = table.GetInt(rowID, 9);
		mDescription = table.GetString(rowID, 10);
		mDisplayOrder = table.GetFloat(rowID, 12);
		mInfo = table.GetString(rowID, 13);
		mDamageType = (PlayerDamageType)table.GetInt(rowID, 14);
		mWeaponType = (WeaponType)table.GetInt(rowID, 15);
		// Must come after the read of column 14, because LoadBattleConfig derives damageType from
		// mDamageType.
		LoadBattleConfig(table);
		mLevel = ownedState;
		// Done last, because SimpleDamage needs both the base damage and the level set above.
		damage = SimpleDamage();
	}

	protected static WeaponUpgrade GetWeaponUpgrade()
	{
		if (sWeaponUpgrade == null)
		{
			sWeaponUpgrade = new WeaponUpgrade();
			sWeaponUpgrade.LoadConfig();
		}
		return sWeaponUpgrade;
	}

	public float GetDamageByLevel(int level)
	{
		// Levels of 0 or below and the marker level use the level 1 upgrade values.
		if (level <= 0 || level == UNLOCKED_LEVEL)
		{
			level = 1;
		}
		// The upgrade value acts as a percentage bonus on the table damage: base 100 with a bonus
		// of 20 gives 100 * 120 / 100 = 120.
		return mDamage * (100 + GetWeaponUpgrade().GetDamage(level)) / 100.0f;
	}

	public virtual float SimpleDamage()
	{
		return GetDamageByLevel(mLevel);
	}

	/// <summary>
	/// Sums the price of each step from oldLevel up to, but not including, newLevel. Going from 2
	/// to 5 adds GetPrice(2), GetPrice(3) and GetPrice(4). The result is 0 when newLevel is not
	/// above oldLevel.
	/// </summary>
	public int GetUpgradePriceToLevel(int oldLevel, int newLevel)
	{
		int price = 0;
		for (int i = oldLevel; i < newLevel; i++)
		{
			price += GetWeaponUpgrade().GetPrice(i);
		}
		return price;
	}

	/// <summary>
	/// Raises the level by at most one per call, so reaching a planned level needs repeated calls.
	/// It acts only on an owned weapon below both newLevel and the weapon cap, and stops if the
	/// next level would be the marker level.
	/// </summary>
	public void UpgradeByPlan(int newLevel)
	{
		if (IsOwned() && mLevel < newLevel && mLevel < Global.MAX_LEVEL_WEAPONW && mLevel + 1 != UNLOCKED_LEVEL)
		{
			// Goes through the Level setter so the new level records its buy version.
			Level = mLevel + 1;
			damage = SimpleDamage();
		}
	}

	/// <summary>
	/// Sets the level directly and overwrites that level's buy version with the one given, whereas
	/// the setter keeps the first version. Damage is refreshed afterwards.
	/// </summary>
	public void IrregularSetLevel(int level, string version)
	{
		mLevel = level;
		if (level > 0 && level != UNLOCKED_LEVEL)
		{
			mBuyVersion[level] = version;
		}
		damage = SimpleDamage();
	}

	public string[] GetBuyVersion()
	{
		return mBuyVersion;
	}

	public SkillsType AccType
	{
		get { return GetWeaponSkillType(true); }
	}

	public SkillsType BoothType
	{
		get { return GetWeaponSkillType(false); }
	}

	/// <summary>
	/// Groups weapon types into skill families. With acc set it returns the family skill that
	/// GetAccBuff adds; otherwise it returns the one GetDamageBuff adds. Types not listed, such as
	/// NoGun, get SkillsType.NONE.
	/// </summary>
	protected SkillsType GetWeaponSkillType(bool acc)
	{
		switch (GetWeaponType())
		{
			case WeaponType.AssaultRifle:
			case WeaponType.MachineGun:
			case WeaponType.LaserRifle:
				return acc ? SkillsType.ASSAULT_ACC : SkillsType.ASSAULT_BOOTH;
			case WeaponType.ShotGun:
			case WeaponType.LaserShotGun:
				return acc ? SkillsType.SHOTGUN_ACC : SkillsType.SHOTGUN_BOOTH;
			case WeaponType.RPG:
			case WeaponType.TwinRPG:
			case WeaponType.TrackingRPG:
			case WeaponType.SplitRPG:
				return acc ? SkillsType.RPG_ACC : SkillsType.RPG_BOOTH;
			case WeaponType.BowSword:
			case WeaponType.Sword:
			case WeaponType.Fist:
			case WeaponType.QuadrupleFist:
			case WeaponType.Myth370Fist:
				return acc ? SkillsType.SWORD_ACC : SkillsType.SWORD_BOOTH;
			case WeaponType.Sniper:
			case WeaponType.UltraSniper:
			case WeaponType.RailGun:
				return acc ? SkillsType.SNIPER_ACC : SkillsType.SNIPER_BOOTH;
			case WeaponType.DoublePistol:
			case WeaponType.ChargeDoublePistol:
				return acc ? SkillsType.PISTOL_ACC : SkillsType.PISTOL_BOOTH;
		}
		return SkillsType.NONE;
	}

	protected SkillsType GetDamageSkillType()
	{
		switch (mDamageType)
		{
			case PlayerDamageType.BULLET:
				return SkillsType.BULLET_DAMAGE;
			case PlayerDamageType.ENERGY:
				return SkillsType.ENERGY_DAMAGE;
			case PlayerDamageType.EXPLOSION:
				return SkillsType.EXPLOSION_DAMAGE;
			case PlayerDamageType.MELEE:
				return SkillsType.MELEE_DAMAGE;
		}
		return SkillsType.NONE;
	}

	public float GetFinalDamageInUI(PlayerSkill playerSkill)
	{
		return SimpleDamage() * (1 + GetDamageBuff(playerSkill));
	}

	/// <summary>
	/// The skill bonuses are added together before multiplying. All-damage 0.1, damage-kind 0.2 and
	/// weapon-family 0.05 make GetFinalDamageInUI return SimpleDamage() * 1.35.
	/// </summary>
	protected float GetDamageBuff(PlayerSkill playerSkill)
	{
		return playerSkill.GetSkill(SkillsType.ALL_DAMAGE) + playerSkill.GetSkill(GetDamageSkillType()) + playerSkill.GetSkill(BoothType);
	}

	public float GetFinalDamageInUI(TempPlayerSkill playerSkill)
	{
		return SimpleDamage() * (1 + playerSkill.GetSkill(SkillsType.ALL_DAMAGE) + playerSkill.GetSkill(GetDamageSkillType()) + playerSkill.GetSkill(BoothType));
	}

	public const float SHOTGUN_SPREAD = 5.0f;
	/// <summary>
	/// Layer mask for aim raycasts: enemies, bosses, remote players, floor, and both walls that
	/// stop bullets and transparent walls.
	/// </summary>
	public const int AIM_LAYERS = (1 << PhysicsLayer.ENEMY) | (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.TRANSPARENT_WALL) | (1 << PhysicsLayer.FLOOR) | (1 << PhysicsLayer.REMOTE_PLAYER) | (1 << PhysicsLayer.BOSS);

	/// <summary>
	/// Battle settings per gun ID, built from the weapon table on the first call to
	/// sGetWeaponConfigById.
	/// </summary>
	protected static System.Collections.Generic.Dictionary<int, WeaponConfig> sWeaponConfigs;

	public Player player;
	public string FireSoundName;
	public string ExplodeSoundName;
	protected float lastAttackTime;
	protected GameWorld gameWorld;
	protected ThirdPersonStandardCameraScript gameCamera;
	protected Camera cameraComponent;
	protected Transform cameraTransform;
	protected GameObject gun;
	protected Transform gunfire;
	protected GameObject gunfireObj;
	protected Transform weaponBoneTrans;
	protected Transform mRotatePivot;
	protected Transform mRotatePivotL;
	protected Renderer[] gunRenderers;
	protected AudioSource shootAudio;
	protected Timer playSoundTimer = new Timer();
	protected Vector3 aimTarget;
	protected float hitForce;
	protected float enegyConsume;
	protected float bulletSpeed;
	protected float range;
	protected float mExplodeRadius;
	protected float mSpeedDrag;
	protected int maxCapacity;
	protected int bulletCount;
	protected bool attacked;
	protected GunDamageType damageType;

	public bool IsSelectedForBattle { get; set; }

	/// <summary>
	/// Must run after LoadConfig, because it uses gunID for the prefab and attackFrenquencyInit for
	/// the interval. It ends with GunOff, so the new gun starts hidden and silent.
	/// </summary>
	public virtual void Init(Player player)
	{
		gameWorld = GameApp.GetInstance().GetGameWorld();
		// Without a main camera the camera fields stay null, and GetWeaponRay aims from the
		// player's transform instead.
		gameCamera = Camera.main != null ? Camera.main.GetComponent<ThirdPersonStandardCameraScript>() : null;
		if (gameCamera != null)
		{
			cameraComponent = gameCamera.camera;
			cameraTransform = gameCamera.CameraTransform;
		}
		this.player = player;
		hitForce = 0.0f;
		// Resets the interval to the table value when one was loaded, dropping any earlier skill
		// scaling.
		attackFrenquency = attackFrenquencyInit > 0 ? attackFrenquencyInit : attackFrenquency;
		weaponBoneTrans = player.GetTransform().Find(BoneName.Weapon);
		CreateGun();
		// Falls back to the player's root transform when the model has no weapon bone.
		gun.transform.parent = weaponBoneTrans != null ? weaponBoneTrans : player.GetTransform();
		gun.transform.localPosition = Vector3.zero;
		gun.transform.localRotation = Quaternion.identity;
		shootAudio = gun.audio;
		gunfire = GetGunFire();
		mRotatePivot = new GameObject("RotatePivot").transform;
		mRotatePivot.parent = gunfire;
		// The pivot sits on the muzzle, set back along its local z axis by Adjuster.mOffsetStand.
		mRotatePivot.localPosition = new Vector3(0, 0, -Adjuster.mOffsetStand);
		mRotatePivot.localRotation = Quaternion.identity;
		playSoundTimer.SetTimer(attackFrenquency, true);
		GunOff();
	}

	protected virtual void CreateGun()
	{
		// Builds the Resources path from the quality folder and the gun ID padded to two digits,
		// so gun 7 loads the prefix followed by 07.
		string resName = Global.WEAPON_PATH + "/" + GetPrefabLevel() + "/" + Global.WEAPON_PREFIX + string.Format("{0:D2}", gunID);
		gun = (GameObject)Instantiate(Resources.Load(resName));
		GetRenderers();
	}

	protected virtual void GetRenderers()
	{
		gunRenderers = gun.GetComponentsInChildren<Renderer>();
	}

	protected string GetPrefabLevel()
	{
		return Global.QUALITY_LEVEL_1;
	}

	protected static Object Instantiate(Object original)
	{
		return Object.Instantiate(original);
	}

	protected static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(original, position, rotation);
	}

	public Transform GetGunFire(GameObject gunObj = null)
	{
		GameObject obj = gunObj != null ? gunObj : gun;
		if (obj == null)
		{
			return null;
		}
		// Uses the child named Point01 as the muzzle when the model has one, otherwise the model's
		// root.
		Transform fire = obj.transform.Find("Point01");
		return fire != null ? fire : obj.transform;
	}

	/// <summary>
	/// Aims at whatever the view ray hits, then returns a ray from the muzzle toward that point, so
	/// shots from an offset muzzle still meet the aimed spot. It also sets aimTarget.
	/// </summary>
	public Ray GetWeaponRay(Transform fire, out Vector3 dir)
	{
		Ray viewRay;
		// The local player aims along the camera, starting 1.8 units ahead of it. Everyone else
		// aims from the muzzle along the body's forward, pitched by AngleV around the body's right
		// axis.
		if (cameraTransform != null && player.GameUnitType == EGameUnitType.LOCAL_PLAYER)
		{
			viewRay = new Ray(cameraTransform.position + cameraTransform.forward * 1.8f, cameraTransform.forward);
		}
		else
		{
			Transform t = player.GetTransform();
			viewRay = new Ray(fire.position, Quaternion.AngleAxis(player.AngleV, -t.right) * t.forward);
		}
		RaycastHit hit;
		if (Physics.Raycast(viewRay, out hit, 1000.0f, AIM_LAYERS))
		{
			aimTarget = hit.point;
		}
		else
		{
			// On a miss it aims at a point 1000 units along the view ray, the same distance as the
			// raycast.
			aimTarget = viewRay.origin + viewRay.direction * 1000.0f;
		}
		dir = (aimTarget - fire.position).normalized;
		return new Ray(fire.position, dir);
	}

	public Ray GetShotGunRay(Transform fire)
	{
		Vector3 dir;
		Ray ray = GetWeaponRay(fire, out dir);
		// Turns the aim direction by a random pitch and a random yaw, each within plus or minus
		// SHOTGUN_SPREAD degrees.
		dir = Quaternion.Euler(Random.Range(-SHOTGUN_SPREAD, SHOTGUN_SPREAD), Random.Range(-SHOTGUN_SPREAD, SHOTGUN_SPREAD), 0) * dir;
		return new Ray(ray.origin, dir);
	}

	/// <summary>
	/// Applies the percent skill first, then the flat one: radius 4 with 0.25 and 1 gives 4 * 1.25
	/// + 1 = 6. Without a player it returns the table radius.
	/// </summary>
	public float GetBombRange()
	{
		if (player == null)
		{
			return mExplodeRadius;
		}
		PlayerSkill skills = player.GetSkills();
		return mExplodeRadius * (1 + skills.GetSkill(SkillsType.RPG_RADIUS_PERCENT_INCREASE)) + skills.GetSkill(SkillsType.RPG_RADIUS_INCREASE);
	}

	/// <summary>
	/// Sums the general shooting-speed skill and the weapon family's skill. Returns 0 when there is
	/// no player or no skills.
	/// </summary>
	public float GetAccBuff()
	{
		if (player == null || player.GetSkills() == null)
		{
			return 0;
		}
		return player.GetSkills().GetSkill(SkillsType.SHOOT_SPEED) + player.GetSkills().GetSkill(AccType);
	}

	public float GetSpeedDrag()
	{
		return mSpeedDrag;
	}

	public void SetWeaponShootSpeed()
	{
		// Shortens the interval by the total buff: 0.5 s with a buff of 0.25 gives 0.4 s. The
		// sound timer is reset to the same interval.
		attackFrenquency = attackFrenquencyInit / (1 + GetAccBuff());
		playSoundTimer.SetTimer(attackFrenquency, true);
	}

	public bool GetWaitForAttackAnimationStop()
	{
		return true;
	}

	public void PlayIdleAnimGunOn()
	{
		if (gun != null && gun.animation != null && gun.animation["idle"] != null)
		{
			gun.animation.Play("idle");
		}
	}

	public static string GetAnimationName(WeaponType type)
	{
		switch (type)
		{
			case WeaponType.AssaultRifle:
			case WeaponType.LaserRifle:
				return "assault";
			case WeaponType.MachineGun:
				return "jiatelin";
			case WeaponType.ShotGun:
			case WeaponType.LaserShotGun:
				return "shotgun";
			case WeaponType.RPG:
			case WeaponType.TwinRPG:
			case WeaponType.TrackingRPG:
			case WeaponType.SplitRPG:
				return "RPG";
			case WeaponType.DoublePistol:
			case WeaponType.ChargeDoublePistol:
				return "DoubleP";
			case WeaponType.Fist:
			case WeaponType.QuadrupleFist:
			case WeaponType.Myth370Fist:
				return "fist";
			case WeaponType.Sword:
				return "LaserSword";
			case WeaponType.BowSword:
				return "LaserBow";
			case WeaponType.RailGun:
				return AnimationString.RailGun;
			case WeaponType.Sniper:
			case WeaponType.UltraSniper:
				return "sniper";
		}
		return string.Empty;
	}

	public static WeaponConfig sGetWeaponConfigById(byte weaponId)
	{
		if (sWeaponConfigs == null)
		{
			sWeaponConfigs = new System.Collections.Generic.Dictionary<int, WeaponConfig>();
			GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
			// Stops at the end of the table or at a row whose first column reads END.
			for (int i = 0; i < table.RowList.Count && table.GetString(i, 0) != "END"; i++)
			{
				WeaponConfig config = new WeaponConfig();
				config.mWeaponType = (WeaponType)table.GetInt(i, 15);
				config.mBulletSpeed = table.GetFloat(i, 16);
				config.mExplodeRadius = table.GetFloat(i, 17);
				// Keyed by the gun ID in column 1, so a later row with the same ID replaces the
				// earlier one.
				sWeaponConfigs[table.GetInt(i, 1)] = config;
			}
		}
		WeaponConfig result;
		// An unknown ID gets a fresh default WeaponConfig, which is not cached.
		return sWeaponConfigs.TryGetValue(weaponId, out result) ? result : new WeaponConfig();
	}

	protected void LoadBattleConfig(GameDataTable table)
	{
		mSpeedDrag = table.GetFloat(rowID, 11);
		bulletSpeed = table.GetFloat(rowID, 16);
		mExplodeRadius = table.GetFloat(rowID, 17);
		range = table.GetFloat(rowID, 18);
		enegyConsume = table.GetFloat(rowID, 19);
		bulletCount = table.GetInt(rowID, 20);
		// Only bullet damage maps to GunDamageType.BULLET; every other damage kind uses BELLE.
		damageType = mDamageType == PlayerDamageType.BULLET ? GunDamageType.BULLET : GunDamageType.BELLE;
	}

	public virtual void GunOn()
	{
		EnableRenderers(true);
		// Recomputed on every draw, so skill changes made since the last draw take effect.
		SetWeaponShootSpeed();
		attacked = false;
		PlayIdleAnim();
	}

	public virtual void GunOff()
	{
		EnableRenderers(false);
		StopFire();
		StopSound();
	}

	/// <summary>
	/// Null entries are skipped, so renderers destroyed in the meantime are passed over.
	/// </summary>
	protected void EnableRenderers(bool enable)
	{
		if (gunRenderers != null)
		{
			foreach (Renderer r in gunRenderers)
			{
				if (r != null)
				{
					r.enabled = enable;
				}
			}
		}
	}

	public virtual string GetAnimationSuffix()
	{
		return GetAnimationName(GetWeaponType());
	}

	public virtual EAimType GetIdleAimType()
	{
		return EAimType.NONE;
	}

	/// <summary>
	/// Returns true at most once per attackFrenquency seconds of game time, and restarts the wait
	/// whenever it does.
	/// </summary>
	public virtual bool CoolDown()
	{
		if (Time.time - lastAttackTime >= attackFrenquency)
		{
			lastAttackTime = Time.time;
			return true;
		}
		return false;
	}

	public virtual void Attack(float deltaTime)
	{
	}

	public virtual void StopFire()
	{
		if (gunfireObj != null)
		{
			gunfireObj.SetActive(false);
		}
	}

	public virtual void StartIdleState()
	{
	}

	public virtual void UpdateIdleState(float deltaTime)
	{
		if (player.inputController.inputInfo.fire)
		{
			player.SetState(Player.ATTACK_STATE);
		}
	}

	public virtual void StartAttackState()
	{
		attacked = false;
	}

	public virtual void UpdateAttackState(float deltaTime)
	{
		if (CoolDown())
		{
			// Only the local player runs the full attack; remote players only draw the trajectory.
			if (player.IsLocal())
			{
				player.Attack();
			}
			else
			{
				CreateTrajectory();
			}
		}
		// Checked after the cool-down, so a shot due this frame still fires before the switch back
		// to idle.
		if (!player.inputController.inputInfo.fire)
		{
			StopFire();
			player.ChangeToIdleState();
		}
	}

	public virtual void EndAttackState()
	{
		StopFire();
	}

	public string AimSpriteString = "aim_normal";

	/// <summary>
	/// Differs from GetWeaponSkillType: LaserRifle gets its own mission type, UltraSniper_Exp is
	/// mapped, and types not listed here, such as the pistols, fall through to SPECIAL_GUN.
	/// </summary>
	public static MissionWeaponType GetMissionWeaponType(WeaponType type)
	{
		switch (type)
		{
		case WeaponType.NoGun:
			return MissionWeaponType.NO_GUN;
		case WeaponType.AssaultRifle:
		case WeaponType.MachineGun:
			return MissionWeaponType.ASSAULT_RIFLE;
		case WeaponType.ShotGun:
		case WeaponType.LaserShotGun:
			return MissionWeaponType.SHOTGUN;
		case WeaponType.RPG:
		case WeaponType.TwinRPG:
		case WeaponType.TrackingRPG:
		case WeaponType.SplitRPG:
			return MissionWeaponType.RPG;
		case WeaponType.LaserRifle:
			return MissionWeaponType.LASER_RIFLE;
		case WeaponType.BowSword:
		case WeaponType.Sword:
			return MissionWeaponType.BOW_SWORD;
		case WeaponType.Fist:
		case WeaponType.QuadrupleFist:
		case WeaponType.Myth370Fist:
			return MissionWeaponType.FIST;
		case WeaponType.Sniper:
		case WeaponType.UltraSniper:
		case WeaponType.UltraSniper_Exp:
			return MissionWeaponType.SNIPER;
		case WeaponType.RailGun:
			return MissionWeaponType.RAIL_BLASTER;
		case WeaponType.NONE:
			return MissionWeaponType.NO_MISSION;
		}
		return MissionWeaponType.SPECIAL_GUN;
	}

	public virtual void Loop(float deltaTime)
	{
	}

	public virtual EAimType GetAttackAimType()
	{
		return GetIdleAimType();
	}

	public virtual void PlaySound()
	{
	}

	public virtual void StopSound()
	{
	}

	public virtual void PlayIdleAnim()
	{
	}

	public virtual void PlayFireAnim()
	{
	}

	public virtual void StopGunAnim()
	{
	}

	public virtual void AutoDestructEffect()
	{
	}

	public virtual bool GetInputFireStatus()
	{
		return true;
	}

	public virtual int GetHitTriggeredSkillToSelf()
	{
		return 0;
	}

	public virtual string GetAnimationSuffixAlter()
	{
		return GetAnimationSuffix();
	}

	public virtual bool IsTypeOfLoopShootingWeapon()
	{
		return false;
	}

	public virtual int BulletCount
	{
		get { return 0; }
		set { }
	}

	public virtual void IdleZoom(float deltaTime)
	{
	}

	public virtual void AttackZoom(float deltaTime)
	{
	}

	public virtual void UIInit(GameObject weaponObj, GameObject weaponObjL)
	{
		gunfire = GetGunFire(weaponObj);
	}

	public virtual void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
	{
	}

	public virtual void CreateTrajectory()
	{
		// The base version only resets lastAttackTime, the clock that CoolDown reads.
		lastAttackTime = Time.time;
	}

	public virtual void StopSoundForUI(GameObject avatar)
	{
	}

	public virtual void PlayBlankShootSound()
	{
	}

	/// <summary>
	/// Compares live speed values with the table row and adds flag bits. Bit 1 is set when the
	/// stored base interval is below the table value. Bit 2 is set when the shooting-speed buff
	/// exceeds 2.25. Bit 4 is set when the current interval times 1.05 is still below the table
	/// interval divided by one plus the buff. For example, a table interval of 0.5 and a buff of
	/// 0.25 give 0.4, so bit 4 is set below about 0.381. A non-zero result is sent only in
	/// multiplayer.
	/// </summary>
	public virtual void CheatCheck()
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
		float frequency = table.GetFloat(rowID, 3);
		byte cheatValue = 0;
		if (attackFrenquencyInit < frequency)
		{
			cheatValue += 1;
		}
		if (GetAccBuff() > 2.2f + 0.05f)
		{
			cheatValue += 2;
		}
		if (attackFrenquency * 1.05f < frequency / (GetAccBuff() + 1))
		{
			cheatValue += 4;
		}
		if (cheatValue != 0 && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new CheatCheckRequest(CheatType.WEAPON_SPEED_RATE, attackFrenquency, cheatValue, (byte)gunID));
		}
	}

	public virtual DamageProperty CreateDamageProperty()
	{
		// Damage is truncated to an int. The same skill sum as in GetFinalDamageInUI is added to
		// the buff field rather than multiplied in here.
		DamageProperty dp = new DamageProperty(player, (int)damage);
		dp.criticalAttack = false;
		dp.isLocal = player.IsLocal();
		dp.wType = GetWeaponType();
		dp.damageType = GetDamageType();
		dp.weaponid = gunID;
		dp.buff += GetDamageBuff(player.GetSkills());
		return dp;
	}

	public virtual void EnableGunObject(bool bEnable)
	{
		if (gun != null)
		{
			gun.SetActive(bEnable);
		}
	}
}
