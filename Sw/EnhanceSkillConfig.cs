/*
 * Re-exposes one skill id and three global SkillsType values under the Sw namespace, as constants
 * equal to the global ones.
 */
namespace Sw
{
	public class EnhanceSkillConfig
	{
		public enum SkillId
		{
			SKILL_FOZEN_AURA = 4011
		}

		public class SkillsType
		{
			public const global::SkillsType COOL_DOWN_SPEEDUP = global::SkillsType.COOL_DOWN_SPEEDUP;
			public const global::SkillsType SILENCE = global::SkillsType.SILENCE;
			public const global::SkillsType CHOOSE_SPAWN_POINT = global::SkillsType.CHOOSE_SPAWN_POINT;
		}
	}
}
