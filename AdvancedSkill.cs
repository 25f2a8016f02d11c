/*
 * One conditional bonus made of plain skill values plus an optional special skill, attached to a
 * PlayerSkill and switched on and off by trigger rules loaded from data. InitToPlayerSkill
 * registers it and activates it at once when there is no on-trigger. Otherwise outside code uses
 * CanActive or the wait-time checks to call Active and Inactive. Active pushes mSkills into the
 * PlayerSkill and, depending on the special type, creates a speed-up, a time-stack or a lite
 * special skill. Inactive removes what Active added. Stack counts come from the special skill when
 * it keeps one, else from mStackTimes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AdvancedSkill
{
	public enum EOnTriggerType
	{
		NULL = 0,
		ALWAYS_EFFECTIVE,
		ACTIVE_SKILL,
		WAIT_TIME,
		AFTER_ATTACK,
		AFTER_BE_HIT,
		HIT_BY_DAMAGE_TYPE,
		HP_RATE,
		IS_MOVING,
		IS_STAND,
		KILL_ENEMIES,
		KILL_STREAK,
		OTHER_PLAYER,
		INPUT_CONTROLLER_CHANGE,
		HAS_ENEMY_AROUND,
		REBIRTH,
		DEATH,
		ALLY_DEAD,
		TRIPLE_DEAD,
		PLAYER_IN_POINT,
		CAPTURE_FLAG,
		EQUIPMENT_TRIGGER,
		USE_A_ITEM,
		ACTIVE_SKILL_USED,
		OPEN_SUPER_SHIELD,
		/// <summary>
		/// Set to 27, so 25 and 26 name no member. SetOnTriggerType casts data ints straight to
		/// this enum, so the data must use these numbers.
		/// </summary>
		ALL_SKILL_NOT_COOLDOWN = 27
	}

	public enum EOffTriggerType
	{
		NULL = 0,
		ALWAYS_EFFECTIVE,
		WAIT_TIME,
		AFTER_ATTACK,
		AFTER_BE_HIT,
		ATTER_ATTACK_AND_BE_HIT,
		HIT_BY_DAMAGE_TYPE,
		HP_RATE,
		IS_MOVING,
		IS_STAND,
		KILL_OTHERS,
		INPUT_CONTROLLER_CHANGE,
		PLAYER_OUT_POINT,
		/// <summary>
		/// Set to 14, so 13 names no member; SetOffTriggerType casts data ints straight to this
		/// enum.
		/// </summary>
		SKILL_COOLDOWN = 14
	}

	public enum ESpecialSkillType
	{
		NONE = 0,
		EXECUTIONER,
		MODE_PLAYER_STATE,
		MINE,
		IMPACT_WAVE,
		HOOK,
		USE_ITEM_SPEED_UP,
		TIME_STACK_WITH_LIMITED
	}

	public enum EMissleType
	{
		MISSLE = 0,
		SLOW_MISSLE,
		RANDOM_MISSLE,
		TRIPLE_MISSLE
	}

	public enum EBuffState
	{
		NONE = 0,
		BUFF,
		DEBUFF
	}

	public string source = string.Empty;

	protected PlayerSkill mPlayerSkill;
	protected List<Skill> mSkills = new List<Skill>();
	protected int mExternalId;
	protected string mIconName = string.Empty;
	protected string mBuffDesc = string.Empty;
	protected EBuffState mBuffState = EBuffState.NONE;
	protected EOnTriggerType mOnTriggerType = EOnTriggerType.NULL;
	protected EOffTriggerType mOffTriggerType = EOffTriggerType.NULL;
	/// <summary>
	/// Two numeric parameters per trigger. For ACTIVE_SKILL and WAIT_TIME the first is a duration
	/// in seconds compared against Time.time.
	/// </summary>
	protected float[] mOnTriggerValues = new float[2];
	protected float[] mOffTriggerValues = new float[2];
	protected ESpecialSkillType mSpecialSkillType = ESpecialSkillType.NONE;
	protected float[] mSpecialSkillValues = new float[2];
	protected PlayerSpecialSkill mSpecialSkill;
	protected LiteSpecialSkill mLiteSpecialSkill;
	protected bool mIsActived = false;
	/// <summary>
	/// Starts far in the past so an ACTIVE_SKILL cooldown check passes on the first use.
	/// </summary>
	protected float mActiveTime = -1000000f;
	protected float mInactiveTime = 0f;
	/// <summary>
	/// Stack count used only when no special skill keeps its own.
	/// </summary>
	protected int mStackTimes = 0;

	public void AddSkill(SkillsType type, float val)
	{
		Skill skill = new Skill();
		skill.skillType = type;
		skill.data = val;
		mSkills.Add(skill);
	}

	public List<Skill> GetSkills()
	{
		return mSkills;
	}

	public void InitToPlayerSkill(PlayerSkill playerSkill)
	{
		mPlayerSkill = playerSkill;
		// Starting the inactive clock here makes a WAIT_TIME on-trigger wait its full time after
		// attaching.
		mInactiveTime = Time.time;
		playerSkill.AddAdvancedSkill(this);
		if (mOnTriggerType == EOnTriggerType.NULL)
		{
			Active();
		}
	}

	public void UninitFromPlayerSkill()
	{
		if (mPlayerSkill != null)
		{
			mPlayerSkill.RemoveAdvancedSkill(this);
		}
		mPlayerSkill = null;
	}

	public void Remove()
	{
		Inactive();
	}

	public bool IsActived()
	{
		return mIsActived;
	}

	/// <summary>
	/// False when detached or already active. An ACTIVE_SKILL trigger also needs the first on-value
	/// to have passed since the last activation: with 10, activated at 5, it becomes true at 15.
	/// </summary>
	public bool CanActive()
	{
		if (mPlayerSkill == null || mIsActived)
		{
			return false;
		}
		if (mOnTriggerType == EOnTriggerType.ACTIVE_SKILL)
		{
			return Time.time - mActiveTime >= mOnTriggerValues[0];
		}
		return true;
	}

	public void Active()
	{
		if (mPlayerSkill == null || mIsActived)
		{
			return;
		}
		mIsActived = true;
		mActiveTime = Time.time;
		// Each activation starts its stacks from zero.
		mStackTimes = 0;
		mPlayerSkill.AddSkills(mSkills);
		switch (mSpecialSkillType)
		{
			case ESpecialSkillType.NONE:
				break;
			case ESpecialSkillType.USE_ITEM_SPEED_UP:
				PlayerSkillUseItemSpeedUp speedUp = new PlayerSkillUseItemSpeedUp();
				speedUp.Init(this, mPlayerSkill, mSpecialSkillValues[0]);
				mSpecialSkill = speedUp;
				mPlayerSkill.AddSpecialSkill(mSpecialSkill);
				break;
			case ESpecialSkillType.TIME_STACK_WITH_LIMITED:
				PlayerSkillTimeStackWithLimited timeStack = new PlayerSkillTimeStackWithLimited();
				timeStack.Init(this, mPlayerSkill, mSpecialSkillValues[0], (int)mSpecialSkillValues[1]);
				mSpecialSkill = timeStack;
				mPlayerSkill.AddSpecialSkill(mSpecialSkill);
				break;
			// Covers every other non-NONE type, passing both special values as plain parameters to
			// the PlayerSkill.
			default:
				mLiteSpecialSkill = new LiteSpecialSkill();
				mLiteSpecialSkill.type = mSpecialSkillType;
				mLiteSpecialSkill.parameter1 = mSpecialSkillValues[0];
				mLiteSpecialSkill.parameter2 = mSpecialSkillValues[1];
				mPlayerSkill.AddLiteSpecialSkill(mLiteSpecialSkill);
				break;
		}
	}

	public void Inactive()
	{
		if (!mIsActived)
		{
			return;
		}
		mIsActived = false;
		mInactiveTime = Time.time;
		mStackTimes = 0;
		// Without a PlayerSkill only the local state is reset and nothing is removed.
		if (mPlayerSkill == null)
		{
			return;
		}
		if (mSpecialSkill != null)
		{
			// Cast before the special skill is cleared, so the time-stack can be uninitialised
			// after the plain skills are removed.
			PlayerSkillTimeStackWithLimited timeStack = mSpecialSkill as PlayerSkillTimeStackWithLimited;
			mPlayerSkill.RemoveSpecialSkill(mSpecialSkill);
			PlayerSkillUseItemSpeedUp speedUp = mSpecialSkill as PlayerSkillUseItemSpeedUp;
			// Builds a SPEED_BOOTH skill worth the stack count times the first special value, e.g.
			// 3 stacks with 0.1 gives 0.3, and asks the PlayerSkill to remove it.
			if (speedUp != null && speedUp.GetStackTimes() > 0)
			{
				Skill speed = new Skill();
				speed.skillType = SkillsType.SPEED_BOOTH;
				speed.data = speedUp.GetStackTimes() * mSpecialSkillValues[0];
				mPlayerSkill.RemoveSkill(speed);
			}
			mSpecialSkill = null;
			mPlayerSkill.RemoveSkills(mSkills);
			if (timeStack != null)
			{
				timeStack.Uninit();
			}
		}
		else
		{
			mPlayerSkill.RemoveSkills(mSkills);
		}
		if (mLiteSpecialSkill != null)
		{
			mPlayerSkill.RemoveLiteSpecialSkill(mLiteSpecialSkill);
			mLiteSpecialSkill = null;
		}
	}

	/// <summary>
	/// A speed-up special skill keeps its own stacks. Otherwise stacks grow only while active.
	/// </summary>
	public void AddStack()
	{
		PlayerSkillUseItemSpeedUp speedUp = mSpecialSkill as PlayerSkillUseItemSpeedUp;
		if (speedUp != null)
		{
			speedUp.AddStack();
		}
		else if (mIsActived)
		{
			mStackTimes++;
		}
	}

	public int GetStackTimes()
	{
		PlayerSkillUseItemSpeedUp speedUp = mSpecialSkill as PlayerSkillUseItemSpeedUp;
		if (speedUp != null)
		{
			return speedUp.GetStackTimes();
		}
		PlayerSkillTimeStackWithLimited timeStack = mSpecialSkill as PlayerSkillTimeStackWithLimited;
		if (timeStack != null)
		{
			return timeStack.GetStackTimes();
		}
		return mStackTimes;
	}

	/// <summary>
	/// Activates once at least the first on-value seconds have passed since the last deactivation
	/// or the attach.
	/// </summary>
	public void CheckWaitTimeOnTrigger()
	{
		if (!mIsActived && Time.time - mInactiveTime >= mOnTriggerValues[0])
		{
			Active();
		}
	}

	/// <summary>
	/// Deactivates once at least the first off-value seconds have passed since activation.
	/// </summary>
	public void CheckWaitTimeOffTrigger()
	{
		if (mIsActived && Time.time - mActiveTime >= mOffTriggerValues[0])
		{
			Inactive();
		}
	}

	/// <summary>
	/// Share of a WAIT_TIME active period still left, going from 1 down to 0: a 10 s duration with
	/// 4 s elapsed gives 0.6. Any other state, or a non-positive duration, gives 0.
	/// </summary>
	public float ActivedTimePercentage()
	{
		if (!mIsActived || mOffTriggerType != EOffTriggerType.WAIT_TIME || mOffTriggerValues[0] <= 0)
		{
			return 0f;
		}
		return Mathf.Clamp01(1f - (Time.time - mActiveTime) / mOffTriggerValues[0]);
	}

	public bool IsStaticForTempSkillUI()
	{
		return mOnTriggerType == EOnTriggerType.NULL || mOnTriggerType == EOnTriggerType.ALWAYS_EFFECTIVE;
	}

	public int GetExternalId()
	{
		return mExternalId;
	}

	public void SetExternalId(int externalId)
	{
		mExternalId = externalId;
	}

	public string GetIconName()
	{
		return mIconName;
	}

	public void SetIconName(string iconName)
	{
		mIconName = iconName;
	}

	public string GetBuffDesc()
	{
		return mBuffDesc;
	}

	public void SetBuffDesc(string buffDesc)
	{
		mBuffDesc = buffDesc;
	}

	public EBuffState GetBuffState()
	{
		return mBuffState;
	}

	public void SetBuffState(EBuffState eBuffState)
	{
		mBuffState = eBuffState;
	}

	public EOnTriggerType GetOnTriggerType()
	{
		return mOnTriggerType;
	}

	public void SetOnTriggerType(int type)
	{
		mOnTriggerType = (EOnTriggerType)type;
	}

	public EOffTriggerType GetOffTriggerType()
	{
		return mOffTriggerType;
	}

	public void SetOffTriggerType(int type)
	{
		mOffTriggerType = (EOffTriggerType)type;
	}

	public float[] GetOnTriggerValues()
	{
		return mOnTriggerValues;
	}

	public void SetOnTriggerValues(string value1, string value2)
	{
		mOnTriggerValues[0] = ParseFloat(value1);
		mOnTriggerValues[1] = ParseFloat(value2);
	}

	public float[] GetOffTriggerValues()
	{
		return mOffTriggerValues;
	}

	public void SetOffTriggerValues(string value1, string value2)
	{
		mOffTriggerValues[0] = ParseFloat(value1);
		mOffTriggerValues[1] = ParseFloat(value2);
	}

	public void SetSpecialSkillType(string type)
	{
		mSpecialSkillType = ESpecialSkillType.NONE;
		// Accepts only an exact member name after trimming. Anything else, including null, leaves
		// NONE.
		if (type != null && Enum.IsDefined(typeof(ESpecialSkillType), type.Trim()))
		{
			mSpecialSkillType = (ESpecialSkillType)Enum.Parse(typeof(ESpecialSkillType), type.Trim());
		}
	}

	public void SetSpecialSkillValue(string value)
	{
		// A fresh array each call, so values from an earlier call never survive. Missing or
		// unparsable parts stay 0: "2.5|3" gives 2.5 and 3, and "4" gives 4 and 0.
		mSpecialSkillValues = new float[2];
		if (value == null)
		{
			return;
		}
		string[] values = value.Split(new char[] { ',', '|', ';' });
		for (int i = 0; i < values.Length && i < mSpecialSkillValues.Length; i++)
		{
			mSpecialSkillValues[i] = ParseFloat(values[i]);
		}
	}

	public string GetInfoString()
	{
		string msg = source + " id:" + mExternalId + " on:" + mOnTriggerType + " off:" + mOffTriggerType + " actived:" + mIsActived;
		foreach (Skill skill in mSkills)
		{
			msg += " " + skill.skillType + ":" + skill.data;
		}
		return msg;
	}

	/// <summary>
	/// Parses with the invariant culture so '.' is the decimal point on any device; null or bad
	/// text gives 0.
	/// </summary>
	private static float ParseFloat(string value)
	{
		float result = 0f;
		if (value != null)
		{
			float.TryParse(value.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
		}
		return result;
	}
}
