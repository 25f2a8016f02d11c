public class GlobalConfig
{
	public int startMoney;
	public int enemyLimit;
	public float resolution;
}

public class PlayerConfig
{
	public float hp;
	public float walkSpeed;
	public int upgradeArmorPrice;
	public float upPriceFactor;
	public int maxArmorLevel;
}

//怪物配置文件
public class MonsterConfig
{
    public float walkSpeed;		// the moving speed of NPC
	public bool canAccelerate;	// can it accelerate it's moving speed
	public int hp;
	public int exp;		// experience to player when it is killed
	public int lootCash;	// cash to player when it is killed
	public float AttackFrequency;	// the frequency of attacking per second
	public int[] AttackDamages = new int[3];
	
	public class Attack
	{
		public int damage;
		public float attackRate;
		public float range;
		public float bombRange;
		public float splashDamage;
		public float splashDuration;
		public float splashRange;
		public float moveSpeed;
	}
	
	public float pickupRate;
	public int pickupLower;
	public int pickupUpper;
}

public class LootConfig
{
	public int giveAtWave;
	public int fromWave;
	public int toWave;
	public float rate;
	public float increaseRate;
}

public class AvatarConfig
{
	public int price;
}

//升级配置文件
public class UpgradeConfig
{
	//1级属性
	public float baseData;
	//属性升级系数
	public float upFactor;
	//1级价格
	public float basePrice;
	//价格升级系数
	public float upPriceFactor;
	//最高等级
	public float maxLevel;
}

public class EquipConfig
{
	public float effectValue;
	public LootConfig lootConf;
}

public class LevelConfig
{
	public string levelName;
	public int spawnPointId;
	public int enemySpawnDoorId;
	public int enemySpawnGraveId;
	public string mapName;
	public UnityEngine.Vector3 topLeft;
	public UnityEngine.Vector3 bottomRight;
	public string locId;
}
