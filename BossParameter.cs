/*
 * The base of every boss's tuning: the damage and damage type of each of its attacks, by the
 * attack's index, as the data table's BossDamage sheets give them; bosses on the hard mode have
 * BOSS_HARD_MODE_HP_SCALE times their hp.
 */
public class BossParameter
{
	public enum DamageParameterIndex
	{
		X_RAY_DAMAGE = (int)DeadEyeParameter.EDamageType.X_RAY,
		BIG_SNOW_BALL_DAMAGE = (int)FrostStoneParameter.EDamageType.BIG_SNOW_BALL,
	}

	public static float BOSS_HARD_MODE_HP_SCALE = 1.5f;

	public static FrostStoneParameter.EDamageType SMALL_SNOW_BALL_DAMAGE_TYPE = FrostStoneParameter.EDamageType.SMALL_SNOW_BALL;
	public static FrostStoneParameter.EDamageType ICEGROUND_DAMAGE_TYPE = FrostStoneParameter.EDamageType.ICE_GROUND;

	public int[] DAMAGES = new int[0];
	public PlayerDamageType[] DAMAGE_TYPES = new PlayerDamageType[0];

	public int GetDamage(int damageIndex)
	{
		return DAMAGES[damageIndex];
	}

	public PlayerDamageType GetDamageType(int damageIndex)
	{
		return DAMAGE_TYPES[damageIndex];
	}
}
