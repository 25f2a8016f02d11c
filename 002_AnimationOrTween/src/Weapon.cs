using UnityEngine;

public class Weapon
{
	public const int UNLOCKED_LEVEL = 15;

	protected static WeaponUpgrade sWeaponUpgrade;

	protected int gunID;
	protected int rowID;
	protected int mLevel;
	public static int BUY_VERSION_NUM = Mathf.Max(UNLOCKED_LEVEL, Global.MAX_LEVEL_WEAPONW) + 1;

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
	protected string _mPrice;
	protected string _mMithril;

	public float damage;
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

	public bool IsOwned()
	{
		return mLevel > 0 && mLevel != UNLOCKED_LEVEL;
	}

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
		mLevel = ownedState;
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
		if (level <= 0 || level == UNLOCKED_LEVEL)
		{
			level = 1;
		}
		return mDamage * (100 + GetWeaponUpgrade().GetDamage(level)) / 100.0f;
	}

	public virtual float SimpleDamage()
	{
		return GetDamageByLevel(mLevel);
	}

	public int GetUpgradePriceToLevel(int oldLevel, int newLevel)
	{
		int price = 0;
		for (int i = oldLevel; i < newLevel; i++)
		{
			price += GetWeaponUpgrade().GetPrice(i);
		}
		return price;
	}

	public void UpgradeByPlan(int newLevel)
	{
		if (IsOwned() && mLevel < newLevel && mLevel < Global.MAX_LEVEL_WEAPONW && mLevel + 1 != UNLOCKED_LEVEL)
		{
			Level = mLevel + 1;
			damage = SimpleDamage();
		}
	}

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
		return SimpleDamage() * (1 + playerSkill.GetSkill(SkillsType.ALL_DAMAGE) + playerSkill.GetSkill(GetDamageSkillType()) + playerSkill.GetSkill(BoothType));
	}

	public float GetFinalDamageInUI(TempPlayerSkill playerSkill)
	{
		return SimpleDamage() * (1 + playerSkill.GetSkill(SkillsType.ALL_DAMAGE) + playerSkill.GetSkill(GetDamageSkillType()) + playerSkill.GetSkill(BoothType));
	}

	protected Player player;
	protected float lastAttackTime;

	public virtual void Init(Player player)
	{
		this.player = player;
		attackFrenquency = attackFrenquencyInit > 0 ? attackFrenquencyInit : attackFrenquency;
	}

	public virtual void GunOn()
	{
	}

	public virtual void GunOff()
	{
	}

	public virtual string GetAnimationSuffix()
	{
		return string.Empty;
	}

	public virtual EAimType GetIdleAimType()
	{
		return EAimType.NONE;
	}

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
	}

	public virtual void StartIdleState()
	{
	}

	public virtual void UpdateIdleState(float deltaTime)
	{
	}

	public virtual void StartAttackState()
	{
	}

	public virtual void UpdateAttackState(float deltaTime)
	{
		if (CoolDown() && player.IsLocal())
		{
			player.Attack();
		}
		if (!player.inputController.inputInfo.fire)
		{
			StopFire();
			player.ChangeToIdleState();
		}
	}

	public virtual void EndAttackState()
	{
	}

	public string AimSpriteString = "aim_normal";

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
}
