/*
 * Keeps a player's skill state in two layers: a table of numeric bonuses indexed by SkillsType,
 * and AdvancedSkill objects that switch on and off when game events occur. init rebuilds both from
 * the player's customization by letting armor, items, flasks, perks, kill streaks, prestige skills
 * and the SwVoid attach themselves through TakeOn(this). Each event method looks up the skills
 * filed under the matching on or off trigger type and calls Active or Inactive on them. Loop
 * drives the timed and movement triggers, and many changes are reported to the server when
 * SetPlayer has enabled it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerSkill
{
	/// <summary>
	/// Owner of these skills; stays null until SetPlayer, and the code paths that dereference it
	/// directly assume it has been set.
	/// </summary>
	protected Player player;
	/// <summary>
	/// One entry per slot 0..103, created by CreateSkills; a SkillsType value is used directly as
	/// the list index, so every type passed to AddSkill, RemoveSkill or HasSkill must be below 104.
	/// </summary>
	protected List<Skill> skills;
	/// <summary>
	/// Skills that get their own per-frame Loop call; kept free of duplicates by AddSpecialSkill.
	/// </summary>
	protected List<PlayerSpecialSkill> specialSkillList = new List<PlayerSpecialSkill>();
	/// <summary>
	/// Lightweight bonuses read on demand by the damage queries below; duplicates are refused on
	/// add.
	/// </summary>
	protected List<LiteSpecialSkill> liteSpecialSkillList = new List<LiteSpecialSkill>();
	/// <summary>
	/// Every registered AdvancedSkill; created by Clear, so it is null until Clear or init has run.
	/// </summary>
	protected List<AdvancedSkill> advancedSkillList;
	/// <summary>
	/// Index from on-trigger type to the skills that type can switch on; each skill sits in exactly
	/// one list here, chosen by GetOnTriggerType at the time it was added.
	/// </summary>
	protected Dictionary<AdvancedSkill.EOnTriggerType, List<AdvancedSkill>> OnTriggerCheckList;
	/// <summary>
	/// Same index for off-trigger types; the event methods read from these two dictionaries rather
	/// than scanning advancedSkillList.
	/// </summary>
	protected Dictionary<AdvancedSkill.EOffTriggerType, List<AdvancedSkill>> OffTriggerCheckList;

	private float HpAutoRecoverTime = 0.0f;
	protected Dictionary<int, AdvancedSkill> mOtherPlayerSkillList = new Dictionary<int, AdvancedSkill>();

	/// <summary>
	/// Together with the next two fields, records the most recent skill the player used so
	/// ActiveLastSkill can replay it; lastSkillType says which of the two ids is meaningful.
	/// </summary>
	private int lastActiveSkillId = 0;
	private ESwVoidStateID lastSwVoidState = ESwVoidStateID.IDLE;
	private ELastSkillType lastSkillType = ELastSkillType.NONE;

	/// <summary>
	/// Tells ActiveLastSkill whether to replay an AdvancedSkill by id or a SwVoid state.
	/// </summary>
	public enum ELastSkillType
	{
		NONE,
		SWVOID,
		ACTIVE_SKILL,
	}

	/// <summary>
	/// When true, TrySendPlayerSkillCheck sends a request; SetPlayer sets it only for a local
	/// player in multiplayer, and init clears it again.
	/// </summary>
	public bool needSendServerPlayerSkillCheck = false;
	/// <summary>
	/// Kill total at the moment a KILL_ENEMIES skill last fired; the next firing needs the gap from
	/// this value to reach the threshold.
	/// </summary>
	private int LastTriggerEnemyKills = 0;
	public GameUnit LastTriggerEnemy = null;

	/// <summary>
	/// Selects which network manager TrySendPlayerSkillCheck uses; when true, the NetworkManager
	/// field below must be assigned.
	/// </summary>
	public bool IsRobot;
	public NetworkManager NetworkManager;

	public PlayerSkill()
	{
	}

	/// <summary>
	/// Rebuilds all skill state for a loadout; Clear must come first because it deactivates the old
	/// advanced skills and creates the dictionaries that AddAdvancedSkill writes into.
	/// </summary>
	public void init(OnlineCustomizeData currentCustomize, UserState userState)
	{
		Clear();

		// Fresh zeroed table, so bonuses added after this point do not stack on a previous
		// loadout's values.
		CreateSkills();
		// Only the first four avatar slots are recorded for set and suit detection; later slots
		// still call TakeOn but are left out of both masks.
		byte[] armorSetMask = new byte[4];
		byte[] suitIdMask = new byte[4];
		for (int avatarIndex = 0; avatarIndex < currentCustomize.mAvatarIdArray.Length; avatarIndex++)
		{
			// Customize armour from equipped armour list.
			Armor armor = userState.GetArmor(avatarIndex, (int)currentCustomize.mAvatarIdArray[avatarIndex]);
			armor.TakeOn(this);

			if (avatarIndex < armorSetMask.Length)
			{
				armorSetMask[avatarIndex] = armor.SetElement;
			}

			if (avatarIndex < suitIdMask.Length)
			{
				suitIdMask[avatarIndex] = armor.SuitId;
			}
		}

		short[] itemIdArray = null;
		itemIdArray = currentCustomize.mItemIdArray;
		if (itemIdArray != null)
		{
			for (int itemIndex = 0; itemIndex < itemIdArray.Length; itemIndex++)
			{
				Item item = userState.GetItemById(itemIdArray[itemIndex]);
				// Items with a count of zero are skipped, so an exhausted consumable contributes
				// nothing.
				if (item != null && item.GetCount() > 0)
				{
					item.TakeOn(this);
				}
			}
		}

		// take on flask
		if (GameApp.GetInstance().IsInGameScene())
		{
			List<Item> flaskList = userState.GetFlaskItemList();
			foreach (Item item in flaskList)
			{
				item.TakeOn(this);
			}
		}

		if (currentCustomize.mPvpSkillIdArray != null)
		{
			// currentCustomize.mPvpSkillIdArray might be null in some circumstances
			for (int i = 0; i < currentCustomize.mPvpSkillIdArray.Length; i++)
			{
				PvpSkill perk = userState.GetPvpSkillManager().GetPerkById(currentCustomize.mPvpSkillIdArray[i]);
				
				if (perk != null)
				{
					perk.TakeOn(this);
				}
			}
		}
		
		if (currentCustomize.mAwardSkillIdArray != null)
		{
			// currentCustomize.mAwardSkillIdArray might be null in some circumstances
			for (int i = 0; i < currentCustomize.mAwardSkillIdArray.Length; i++)
			{
				PvpSkill killstreak = userState.GetPvpSkillManager().GetKillStreakById(currentCustomize.mAwardSkillIdArray[i]);
				if (killstreak != null)
				{
					killstreak.TakeOn(this);
				}
			}
		}

		// prestige skills
		if (currentCustomize.IsPvp)
		{
			int prestige = userState.GetOnlinePlayer().GetPrestige();
			// The bound is inclusive: prestige 2 tries prestige skills 0, 1 and 2, and each one
			// attaches only if GetHasSkill reports it.
			for (int i = 0; i <= prestige; i++)
			{
				PrestigeSkill prestigeSkill = userState.GetPvpSkillManager().GetPrestigeSkillById(i);

				if (prestigeSkill != null && prestigeSkill.GetHasSkill())
				{
					prestigeSkill.TakeOn(this);
				}

			}
		}

		// Equip SwVoid skill
		int tempSwVoidId = currentCustomize.mSwVoidId;
		// An id of 0 means no SwVoid is equipped; ids missing from the user's SwVoid list are
		// ignored.
		if (tempSwVoidId != 0 && userState.swVoidList.ContainsKey(tempSwVoidId))
		{
			userState.swVoidList[tempSwVoidId].TakeOn(this);
		}

		// Active element and suit skills
		userState.mCurrentArmorSet.SetElementSets(armorSetMask, suitIdMask);
		userState.mCurrentArmorSet.InitArmorSet(this);
		
		// Reporting stays off after init until SetPlayer turns it on, and the last-used and kill
		// bookkeeping starts from scratch.
		needSendServerPlayerSkillCheck = false;

		lastActiveSkillId = 0;
		lastSwVoidState = ESwVoidStateID.IDLE;
		lastSkillType = ELastSkillType.NONE;
		LastTriggerEnemyKills = 0;

		// Runs last so EQUIPMENT_TRIGGER skills registered by any of the TakeOn calls above can be
		// checked.
		this.PlayerEquipmentTrigger(userState);
	}

	/// <summary>
	/// Deactivates every existing advanced skill before dropping the lists, so their effects are
	/// switched off rather than left behind.
	/// </summary>
	public void Clear()
	{
		if (this.advancedSkillList != null)
		{
			foreach (AdvancedSkill skill in this.advancedSkillList)
			{
				skill.Inactive();
			}
		}
		this.advancedSkillList = new List<AdvancedSkill>();
		this.OnTriggerCheckList = new Dictionary<AdvancedSkill.EOnTriggerType, List<AdvancedSkill>>();
		this.OffTriggerCheckList = new Dictionary<AdvancedSkill.EOffTriggerType, List<AdvancedSkill>>();
	}
	
	/// <summary>
	/// Slot i gets SkillsType i with value 0; the count 104 must match the enum range, because
	/// lookups index by the enum value.
	/// </summary>
	public void CreateSkills()
	{
		skills = new List<Skill>();
		for (int i = 0; i < 104; ++i)
		{
			Skill s = new Skill();
			s.skillType = (SkillsType)i;
			s.data = 0;
			skills.Add(s);
		}
	}

	/// <summary>
	/// Percent-type entries are stored as fractions: a data value of 15 adds 0.15 to the slot,
	/// while other types add the raw value. SKILL_COUNT is ignored.
	/// </summary>
	public void AddSkill(Skill skill)
	{
		if (skill.skillType != SkillsType.SKILL_COUNT)
		{
			if (Skill.isPercent(skill.skillType))
				skills[(int)skill.skillType].data += skill.data / 100;
			else
				skills[(int)skill.skillType].data += skill.data;
			// Lets bonuses that derived values depend on (attack frequency, max HP) be reapplied
			// right away.
			CheckSkillModified(skill, true);
		}
	}
	
	public void AddSkills(List<Skill> skills)
	{
		foreach (Skill skill in skills)
		{
			AddSkill(skill);
		}
	}

	/// <summary>
	/// Exact mirror of AddSkill, so removing the same Skill undoes what adding it did, including
	/// the percent division.
	/// </summary>
	public void RemoveSkill(Skill skill)
	{
		if (skill.skillType != SkillsType.SKILL_COUNT)
		{
			if (Skill.isPercent(skill.skillType))
				skills[(int)skill.skillType].data -= skill.data / 100;
			else
				skills[(int)skill.skillType].data -= skill.data;
			
			//hot fix
			if (skills[(int)skill.skillType].data < 1e-05 && skills[(int)skill.skillType].data > -1e-05)
				skills[(int)skill.skillType].data = 0;		
			CheckSkillModified(skill, false);
		}
	}
	
	public void RemoveSkills(List<Skill> skills)
	{
		foreach (Skill skill in skills)
		{
			RemoveSkill(skill);
		}
	}
	
	/// <summary>
	/// NONE and SKILL_COUNT return 0 without touching the list; any other type must be a valid
	/// index.
	/// </summary>
	public float GetSkill(SkillsType sType)
	{
		if (sType == SkillsType.SKILL_COUNT || sType == SkillsType.NONE)
			return 0;
		return skills[(int)sType].data;
	}
	
	/// <summary>
	/// Unlike GetSkill, this has no guard for NONE or SKILL_COUNT and indexes the list directly.
	/// </summary>
	public bool HasSkill(SkillsType sType)
	{
		return skills[(int)sType].data != 0;
	}

	/// <summary>
	/// Dumps all 104 slots, including zero ones.
	/// </summary>
	public override string ToString()
	{
		string msg = string.Empty;
		for(int i = 0; i < 104; ++i)
		{
			msg += skills[i].skillType + ":" + skills[i].data + "   ";
		}
		return msg;
	}

	/// <summary>
	/// Lists only non-zero slots, then one line per advanced skill.
	/// </summary>
	public string GetInfoString()
	{
		string msg = "player skill : ";
		for(int i = 0; i < 104; ++i) {
			if(skills[i].data != 0) {
				msg += "[ " + skills[i].skillType + " : " + skills[i].data + " ] ";
			}
		}
		msg += "\n";
		foreach(AdvancedSkill skill in this.advancedSkillList) {
			msg += "< ";
			msg += skill.GetInfoString();
			msg += " > \n";
		}
		return msg;
	}

	/// <summary>
	/// Files the skill under both its on-trigger and off-trigger types, creating the list on first
	/// use, so the event methods can find it by either type.
	/// </summary>
	public void AddAdvancedSkill(AdvancedSkill newSkill)
	{
		this.advancedSkillList.Add(newSkill);		
			
		if(OnTriggerCheckList.ContainsKey(newSkill.GetOnTriggerType()))
		{
			OnTriggerCheckList[newSkill.GetOnTriggerType()].Add(newSkill);
		}
		else
		{
			OnTriggerCheckList.Add(newSkill.GetOnTriggerType(), new List<AdvancedSkill>());
			OnTriggerCheckList[newSkill.GetOnTriggerType()].Add(newSkill);
		}
		
		if(OffTriggerCheckList.ContainsKey(newSkill.GetOffTriggerType()))
		{
			OffTriggerCheckList[newSkill.GetOffTriggerType()].Add(newSkill);
		}
		else
		{
			OffTriggerCheckList.Add(newSkill.GetOffTriggerType(), new List<AdvancedSkill>());
			OffTriggerCheckList[newSkill.GetOffTriggerType()].Add(newSkill);
		}
		
		// Skills that are always effective have no event to start them, so they are activated
		// immediately on registration.
		if(newSkill.GetOnTriggerType() == AdvancedSkill.EOnTriggerType.ALWAYS_EFFECTIVE)
		{
			newSkill.Active();
		}
	}

	/// <summary>
	/// Takes the skill out of all three collections using the trigger types it reports now; then
	/// Remove lets the skill clean up after itself.
	/// </summary>
	public void RemoveAdvancedSkill(AdvancedSkill skillToRemove)
	{
		this.advancedSkillList.Remove(skillToRemove);
		
		if(OnTriggerCheckList.ContainsKey(skillToRemove.GetOnTriggerType()))
		{
			if(OnTriggerCheckList[skillToRemove.GetOnTriggerType()].Contains(skillToRemove))
			{
				OnTriggerCheckList[skillToRemove.GetOnTriggerType()].Remove(skillToRemove);
			}
		}
		
		if(OffTriggerCheckList.ContainsKey(skillToRemove.GetOffTriggerType()))
		{
			if(OffTriggerCheckList[skillToRemove.GetOffTriggerType()].Contains(skillToRemove))
			{
				OffTriggerCheckList[skillToRemove.GetOffTriggerType()].Remove(skillToRemove);
			}
		}
		
		skillToRemove.Remove();

    }

	public void AddLiteSpecialSkill(LiteSpecialSkill skill)
	{
		if (!liteSpecialSkillList.Contains(skill))
		{
			liteSpecialSkillList.Add(skill);
		}
	}

	public void RemoveLiteSpecialSkill(LiteSpecialSkill skill)
	{
		if (liteSpecialSkillList.Contains(skill))
		{
			liteSpecialSkillList.Remove(skill);
		}
	}

	/// <summary>
	/// Sums the bonus percent of every matching lite skill and returns it as a fraction. Example:
	/// target at 20 of 100 HP with EXECUTIONER parameter1 25 and parameter2 30 gives 20 &lt;= 25,
	/// so 30 is added and 0.3 is returned.
	/// </summary>
	public float GetDamageBoothDependsOnState(GameUnit unit) 
	{
		float ret = 0.0f;
		foreach(LiteSpecialSkill skill in liteSpecialSkillList)
		{
			switch(skill.type)
			{
			case AdvancedSkill.ESpecialSkillType.EXECUTIONER:
				if((float)unit.Hp/(float)unit.MaxHp*100.0f <= skill.parameter1)
				{
					ret += skill.parameter2;
				}

				break;
			// This case adds parameter2 only when the target is an enemy whose inShield reports
			// true.
			case AdvancedSkill.ESpecialSkillType.MODE_PLAYER_STATE:
				if(unit.GameUnitType == EGameUnitType.ENEMY)
				{
					Enemy enemy = unit as Enemy;
					if(enemy.inShield())
					{
						ret+=skill.parameter2;
						Debug.Log(ret);
					}
				}
				break;
			default:
				break;
			}
		}

		return ret/100.0f;
	}

	/// <summary>
	/// If several lite skills share the type, the last one in the list wins.
	/// </summary>
	public int GetSpecialSkillDamage(AdvancedSkill.ESpecialSkillType type) 
	{
		LiteSpecialSkill sskill = null;
		foreach(LiteSpecialSkill skill in liteSpecialSkillList)
		{
			if(skill.type == type)
			{
				sskill = skill;
			}
		}

		if(sskill != null)
		{
			// The three handled types all scale current DPS by parameter1 and truncate: DPS 120
			// with parameter1 1.5 gives 180. Other types, or no match, return 0.
			switch(sskill.type)
			{
				case AdvancedSkill.ESpecialSkillType.MINE:
					return (int)(player.GetCurrentDps()*sskill.parameter1);
				case AdvancedSkill.ESpecialSkillType.IMPACT_WAVE:
					return (int)(player.GetCurrentDps()*sskill.parameter1);
				case AdvancedSkill.ESpecialSkillType.HOOK:
					return (int)(player.GetCurrentDps()*sskill.parameter1);
				default:
					break;
			}
		}

		return 0;
	}

	/// <summary>
	/// Per-frame update: special skills first, then wait-time on and off checks, then
	/// cooldown-driven triggers, and movement tracking only for the local player.
	/// OnTriggerCheckList must already exist, so init or Clear has to run first.
	/// </summary>
	public void Loop()
	{
		foreach(PlayerSpecialSkill specialSkill in specialSkillList)
		{
			specialSkill.Loop();
		}
		
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.WAIT_TIME))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.WAIT_TIME])
			{
				skill.CheckWaitTimeOnTrigger();
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.WAIT_TIME))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.WAIT_TIME])
			{
				skill.CheckWaitTimeOffTrigger();
			}
		}
		
		CheckAllSkillCoolDown();

		if (player != null && player.IsLocal())
		{
			UpdateIsMoving();
		}
    }
	
	/// <summary>
	/// Binds ACTIVE_SKILL advanced skills to HUD buttons starting at startIndex, in registration
	/// order; skills left over once the buttons run out get no button.
	/// </summary>
	public void InitSkillButton(List<StateSkill> stateSkillList, int startIndex)
	{
		int curIndex = startIndex;
		
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.ACTIVE_SKILL))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.ACTIVE_SKILL])
			{
				if (curIndex < stateSkillList.Count)
				{
					StateSkill stateSkill = stateSkillList[curIndex];
					stateSkill.gameObject.SetActive(true);
					stateSkill.SetAdvancedSkill(skill);
					stateSkill.SetSkillType(StateSkill.EStateSkillType.ADVANCED_SKILL);
					
					// The first on-trigger value is used as the button's cooldown, and the first
					// off-trigger value as its effect time.
					stateSkill.SetCoolDownTime(skill.GetOnTriggerValues()[0]);
					stateSkill.SetEffectTime(skill.GetOffTriggerValues()[0]);

					curIndex++;
				}
			}
		}
	}
	
	/// <summary>
	/// Only hands a matching kill-streak skill to the kill-streak HUD; the match compares the
	/// AdvancedSkill's external id with the PvpSkill's external id.
	/// </summary>
	public void EnableKillStreak(int killStreakId)
	{
		PvpSkill killStreak = GameApp.GetInstance().GetUserState().GetPvpSkillManager().GetKillStreakById(killStreakId);
		if (killStreak != null && OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.KILL_STREAK))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.KILL_STREAK])
			{
				if (skill.GetExternalId() == killStreak.GetExternalID())
				{
					if (null != HUDBase.instance && null != HUDBase.instance.m_KillStreakHUDManager)
					{
						HUDBase.instance.m_KillStreakHUDManager.AddSkill(killStreakId, skill);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Depends on the HUD's skill manager; with no HUD instance nothing happens. The IsActived
	/// checks keep each state change, and its server report, to a single occurrence instead of one
	/// per frame.
	/// </summary>
	public void CheckAllSkillCoolDown()
	{
		if (HUDBase.instance != null)
		{
			bool isAllSkillNotCoolDown = HUDBase.instance.m_SkillHUDManager.IsAllSkillNotCoolDown();
			
			if (isAllSkillNotCoolDown)
			{
				if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.ALL_SKILL_NOT_COOLDOWN))
				{
					foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.ALL_SKILL_NOT_COOLDOWN])
					{
						if (!skill.IsActived())
						{
							skill.Active();
							// The trigger code is passed here as a literal rather than cast from
							// the enum, unlike the other report calls.
							TrySendPlayerSkillCheck(true, 27, skill.GetExternalId());
						}
					}
				}
			}
			else
			{
				if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.SKILL_COOLDOWN))
				{
					foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.SKILL_COOLDOWN])
					{
						if (skill.IsActived())
						{
							skill.Inactive();
							TrySendPlayerSkillCheck(false, 14, skill.GetExternalId());
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turns on the first OTHER_PLAYER skill whose external id matches. If none is registered, a
	/// SkillGroup is built from the id and attached to this player, and its first advanced skill is
	/// activated.
	/// </summary>
	public void TriggerSkillFromOtherPlayer(int skillId)
	{
		bool bFindAdvancedSkill = false;
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.OTHER_PLAYER))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.OTHER_PLAYER])
			{
				if (skill.GetExternalId() == skillId)
				{
                    skill.Active();
					bFindAdvancedSkill = true;
					break;
				}
			}
		}
		
		if (!bFindAdvancedSkill)
		{
			SkillGroup newSkill = new SkillGroup();
			newSkill.source = "Other player: " + skillId;
			newSkill.InitSkillInfo(skillId);
			newSkill.InitToPlayerSkill(this);
            
			if (newSkill.GetAdvancedSkills().Count > 0)
			{
				newSkill.GetFirstAdvancedSkill().Active();
			}
		}
	}
	
	/// <summary>
	/// Switches off the first matching OTHER_PLAYER skill only; a skill created by
	/// TriggerSkillFromOtherPlayer is found here only if it was filed under OTHER_PLAYER.
	/// </summary>
	public void TriggerOffSkillFromOtherPlayer(int skillId)
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.OTHER_PLAYER))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.OTHER_PLAYER])
			{
				if (skill.GetExternalId() == skillId)
				{
					skill.Inactive();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// On-trigger skills fire only when their first value equals the weapon's mSkillType as a
	/// float; the off-trigger lists for AFTER_ATTACK and the attack-and-hit type are switched off
	/// with no condition.
	/// </summary>
	public void PlayerAttack(Weapon weapon)
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.AFTER_ATTACK))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.AFTER_ATTACK])
			{
				if (skill.GetOnTriggerValues()[0].Equals((float)weapon.mSkillType))
				{
					skill.Active();
					TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.AFTER_ATTACK, skill.GetExternalId());
				}
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.AFTER_ATTACK))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.AFTER_ATTACK])
			{
				skill.Inactive();
				TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.AFTER_ATTACK, skill.GetExternalId());
			}			
		}

		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.ATTER_ATTACK_AND_BE_HIT))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.ATTER_ATTACK_AND_BE_HIT])
			{
				skill.Inactive();
				TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.ATTER_ATTACK_AND_BE_HIT, skill.GetExternalId());
			}			
		}
	}
	
	/// <summary>
	/// Returns true after the first skill that fires, so one kill event starts at most one
	/// KILL_ENEMIES skill. VS mode reads the threshold from value index 1, other modes from index
	/// 0.
	/// </summary>
	public bool PlayerKillAmountOfEnemy(GameUnit enemy)
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.KILL_ENEMIES))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.KILL_ENEMIES])
			{
				if(GameApp.GetInstance().GetGameMode().IsVSMode())
				{
					// Example: Kills 7, LastTriggerEnemyKills 4 and threshold 3 gives 7 - 4 >= 3,
					// so the skill fires and the baseline moves to 7.
					if (player.Kills - LastTriggerEnemyKills >= skill.GetOnTriggerValues()[1])
					{
						LastTriggerEnemyKills = player.Kills;

						LastTriggerEnemy = enemy;
						skill.Active();
						TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.KILL_ENEMIES, skill.GetExternalId());
						return true;
					}
				}
				else
				{
					if (player.Kills - LastTriggerEnemyKills >= skill.GetOnTriggerValues()[0])
					{
						LastTriggerEnemyKills = player.Kills;
						LastTriggerEnemy = enemy;
						skill.Active();
						TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.KILL_ENEMIES, skill.GetExternalId());
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the kill total at the last firing, not a count since then.
	/// </summary>
	public int GetLastTriggeredEnemyAmount()
	{
		return LastTriggerEnemyKills;
	}
	
	/// <summary>
	/// A trigger value of 0 matches every damage type; any other value must equal the damage type's
	/// byte value.
	/// </summary>
	public void PlayerHitTheTargetByDamageType(DamageProperty dp)
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.HIT_BY_DAMAGE_TYPE))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.HIT_BY_DAMAGE_TYPE])
			{
				if (((byte)dp.damageType) == skill.GetOnTriggerValues()[0] || skill.GetOnTriggerValues()[0].Equals(0f))
				{
					skill.Active();
				}
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.HIT_BY_DAMAGE_TYPE))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.HIT_BY_DAMAGE_TYPE])
			{
				if (((byte)dp.damageType) == skill.GetOffTriggerValues()[0] || skill.GetOffTriggerValues()[0].Equals(0f))
				{
					skill.Inactive();
				}
			}
		}
	}
	
	/// <summary>
	/// Every AFTER_BE_HIT on-skill fires without a condition, and the off lists for being hit and
	/// for attack-and-hit are switched off.
	/// </summary>
	public void PlayerBeHit()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.AFTER_BE_HIT))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.AFTER_BE_HIT])
			{
				skill.Active();
				TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.AFTER_BE_HIT, skill.GetExternalId());
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.AFTER_BE_HIT))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.AFTER_BE_HIT])
			{
				skill.Inactive();
				TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.AFTER_BE_HIT, skill.GetExternalId());
			}			
		}

		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.ATTER_ATTACK_AND_BE_HIT))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.ATTER_ATTACK_AND_BE_HIT])
			{
				skill.Inactive();
				TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.ATTER_ATTACK_AND_BE_HIT, skill.GetExternalId());
			}			
		}
	}

	/// <summary>
	/// The trigger value is compared with changeType as a float, on each side separately.
	/// </summary>
	public void PlayerInputControllerChange(int changeType)
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.INPUT_CONTROLLER_CHANGE))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.INPUT_CONTROLLER_CHANGE])
			{
				if (skill.GetOnTriggerValues()[0].Equals((float)changeType))
				{
					skill.Active();
					TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.INPUT_CONTROLLER_CHANGE, skill.GetExternalId());
				}
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.INPUT_CONTROLLER_CHANGE))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.INPUT_CONTROLLER_CHANGE])
			{
				if (skill.GetOffTriggerValues()[0].Equals((float)changeType))
				{
					skill.Inactive();
					TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.INPUT_CONTROLLER_CHANGE, skill.GetExternalId());
				}
			}			
		}		
	}
	
	/// <summary>
	/// Activates with no server report, unlike most events here.
	/// </summary>
	public void PlayerUseActiveSkill()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.ACTIVE_SKILL_USED))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.ACTIVE_SKILL_USED])
			{
				skill.Active();
			}
		}
	}

	/// <summary>
	/// Seconds of continuous movement and of standing still; the two are exclusive, because each
	/// resets the other.
	/// </summary>
	private float mMovingTime = 0.0f;
	private float mStandTime = 0.0f;
	/// <summary>
	/// Stays false until the player has a spawned object, so the first recorded position is real
	/// rather than Vector3.zero.
	/// </summary>
	private bool mIsUpdateIsMovingEnable = false;
	private Vector3 mLastPlayerPosition = Vector3.zero;
	private Vector3 mLastStandPlayerPosition = Vector3.zero;
	
	/// <summary>
	/// Called from Loop only for a local player; on the first usable call both positions start at
	/// the current one, so no movement is counted that frame.
	/// </summary>
	public void UpdateIsMoving()
	{
		if (!mIsUpdateIsMovingEnable)
		{
			if (player != null && player.GetObject() != null)
			{
				mLastPlayerPosition = mLastStandPlayerPosition = player.GetPosition();
				mIsUpdateIsMovingEnable = true;
			}
			else
			{
				return;
			}
		}
		
		// Any non-zero displacement counts as moving. Outside the playing state the timers neither
		// grow nor reset, but the triggers below are still checked against their last values.
		if (player.InPlayingState())
		{
			Vector3 delta = player.GetPosition() - mLastPlayerPosition;
			float sqrDistance = delta.sqrMagnitude;
			if (sqrDistance > 0)
			{
				mMovingTime += Time.deltaTime;
				mStandTime = 0.0f;
			}
			else
			{
				mStandTime += Time.deltaTime;
				mMovingTime = 0.0f;
			}
			
			mLastPlayerPosition = player.GetPosition();
		}
		
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.IS_MOVING))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.IS_MOVING])
			{
				// Thresholds are in seconds: a value of 2 means the skill fires once movement has
				// gone on for more than 2 seconds, and only if it is not already active.
				if (!skill.IsActived() && mMovingTime > skill.GetOnTriggerValues()[0])
				{
					skill.Active();
					TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.IS_MOVING, skill.GetExternalId());
				}
			}
		}
		
		// The off side also reads mMovingTime, not the stand timer.
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.IS_MOVING))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.IS_MOVING])
			{
				if (skill.IsActived() && mMovingTime > skill.GetOffTriggerValues()[0])
				{
					skill.Inactive();
					TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.IS_MOVING, skill.GetExternalId());
				}
			}
		}
		
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.IS_STAND))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.IS_STAND])
			{
				if (!skill.IsActived() && mStandTime > skill.GetOnTriggerValues()[0])
				{
					skill.Active();
					TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.IS_STAND, skill.GetExternalId());
				}
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.IS_STAND))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.IS_STAND])				
			{
 				if (skill.IsActived() && mStandTime > skill.GetOffTriggerValues()[0])
				{
					skill.Inactive();
					TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.IS_STAND, skill.GetExternalId());
				}
			}
		}
		
	}

	/// <summary>
	/// Limits the scan for nearby enemies to one pass per 0.2 seconds.
	/// </summary>
	private Timer mEnemyNearTimer = new Timer(0.2f);
	/// <summary>
	/// Counts remote players on another team, in the playing state and within 10 units, then
	/// activates every HAS_ENEMY_AROUND skill whose threshold that count reaches. This runs on
	/// every ready tick while the count holds, since IsActived is not checked.
	/// </summary>
	public void UpdateEnemyNearPerk()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.HAS_ENEMY_AROUND) && mEnemyNearTimer.Ready())
		{
			mEnemyNearTimer.Do();
			int enemyCount = 0;
			
			List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
			if (remotePlayers.Count > 0)
			{
				for (int i = 0; i < remotePlayers.Count; i++)
				{
					RemotePlayer remote = remotePlayers[i];
					if ((!player.IsSameTeam(remote)) && Vector3.Distance(player.GetPosition(), remote.GetPosition()) <= 10 && remote.InPlayingState())
					{
						enemyCount++;
					}
				}
			}
			
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.HAS_ENEMY_AROUND])
			{
				if (enemyCount >= skill.GetOnTriggerValues()[0])
				{
					skill.Active();
					TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.HAS_ENEMY_AROUND, skill.GetExternalId());
				}
			}				
		}
	}
	
	public void PlayerRebirth()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.REBIRTH))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.REBIRTH])
			{
				skill.Active();
				TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.REBIRTH, skill.GetExternalId());
			}
		}		
	}
	
	/// <summary>
	/// Unlike most events, death activation sends no server report.
	/// </summary>
	public void PlayerDead()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.DEATH))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.DEATH])
			{
				skill.Active();
			}
		}
    }
	
	public void AllyDead()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.ALLY_DEAD))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.ALLY_DEAD])
			{
				skill.Active();
				TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.ALLY_DEAD, skill.GetExternalId());
			}
		}		
	}
	
	/// <summary>
	/// Has no on side: killing another player only switches skills off.
	/// </summary>
	public void PlayerKillOthers()
	{
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.KILL_OTHERS))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.KILL_OTHERS])
			{
				skill.Inactive();
				TrySendPlayerSkillCheck(false, (byte)AdvancedSkill.EOffTriggerType.KILL_OTHERS, skill.GetExternalId());
			}			
		}
	}
	
	public void TripleDead()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.TRIPLE_DEAD))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.TRIPLE_DEAD])
			{
				skill.Active();
				TrySendPlayerSkillCheck(true, (byte)AdvancedSkill.EOnTriggerType.TRIPLE_DEAD, skill.GetExternalId());
			}
		}		
	}
	
	/// <summary>
	/// Entering and leaving a point use separate methods, one for each side, and neither sends a
	/// report.
	/// </summary>
	public void PlayerInPoint()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.PLAYER_IN_POINT))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.PLAYER_IN_POINT])
			{
				skill.Active();
			}
		}		
	}
	
	public void PlayerOutPoint()
	{
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.PLAYER_OUT_POINT))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.PLAYER_OUT_POINT])
			{
				skill.Inactive();
			}
		}		
	}
	
	public void PlayerCaptureFlag()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.CAPTURE_FLAG))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.CAPTURE_FLAG])
			{
				skill.Active();
			}
		}			
	}
	
	/// <summary>
	/// Only trigger value 0 is handled: it fires when the battle loadout holds exactly one weapon
	/// and that weapon deals ENERGY damage. Skills with other values are left untouched.
	/// </summary>
	public void PlayerEquipmentTrigger(UserState state)
	{
		bool allPlasma = false;
		
		if (state.GetBattleWeapons().Count == 1 && state.GetBattleWeapons()[0].GetDamageType() == PlayerDamageType.ENERGY)
		{
			allPlasma = true;
		}
		
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.EQUIPMENT_TRIGGER))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.EQUIPMENT_TRIGGER])
			{
				if (skill.GetOnTriggerValues()[0] == 0)
				{
					if (allPlasma)
					{
						skill.Active();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// HpRate is a fraction while value[1] is a percent: value[0] 0 fires below the threshold, 1
	/// fires at or above it. Example: value[1] 30 and HpRate 0.25 gives 0.25 &lt; 0.3, so a mode 0
	/// skill activates.
	/// </summary>
	public void PlayerHpRateTrigger(float HpRate)
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.HP_RATE))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.HP_RATE])
			{
				if (skill.GetOnTriggerValues()[0] == 0 && HpRate < skill.GetOnTriggerValues()[1] / 100)
				{
					skill.Active();
				}
				else if (skill.GetOnTriggerValues()[0] == 1 && HpRate >= skill.GetOnTriggerValues()[1] / 100)
				{
					skill.Active();
				}
			}
		}
		
		if (OffTriggerCheckList.ContainsKey(AdvancedSkill.EOffTriggerType.HP_RATE))
		{
			foreach(AdvancedSkill skill in OffTriggerCheckList[AdvancedSkill.EOffTriggerType.HP_RATE])
			{
				if (skill.GetOffTriggerValues()[0] == 0 && HpRate < skill.GetOffTriggerValues()[1] / 100)
				{
					skill.Inactive();
				}
				else if (skill.GetOffTriggerValues()[0] == 1 && HpRate >= skill.GetOffTriggerValues()[1] / 100)
				{
					skill.Inactive();
				}
			}
		}
	}

	/// <summary>
	/// Activates only skills that are not already active.
	/// </summary>
	public void playerTryOpenSuperShield()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.OPEN_SUPER_SHIELD))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.OPEN_SUPER_SHIELD])
			{
				if (!skill.IsActived())
				{
					skill.Active();
				}
			}
		}
	}

	/// <summary>
	/// The report flag is reset before the check, so switching to a remote or single-player owner
	/// turns reporting off.
	/// </summary>
	public void SetPlayer(Player player)
    {
		needSendServerPlayerSkillCheck = false;
		this.player = player;
		if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			needSendServerPlayerSkillCheck = true;
		}
    }
	
	public Player GetPlayer()
	{
		return player;
	}

	/// <summary>
	/// Only two types have side effects, and both need player set. HP_UP_RATE passes the raw data
	/// divided by 100, the same fraction that AddSkill stores, together with the direction.
	/// </summary>
	private void CheckSkillModified(Skill skill, bool isAdding)
    {
        switch (skill.skillType)
        {			
            case SkillsType.SHOOT_SPEED:
				if (player != null)
				{
					player.ResetAllWeaponAttackFrenquency();
				}
                break;
			case SkillsType.HP_UP_RATE:
				if (player != null)
				{
					player.RecalculateMaxHp(isAdding, skill.data / 100);
				}
				break;
		}
    }

	public void AddSpecialSkill(PlayerSpecialSkill playerSpecialSkill)
    {
		if (!specialSkillList.Contains(playerSpecialSkill))
		{
			specialSkillList.Add(playerSpecialSkill);
		}
    }

	/// <summary>
	/// OnInactive runs before removal, so the special skill can undo its effect while it is still
	/// listed.
	/// </summary>
	public void RemoveSpecialSkill(PlayerSpecialSkill playerSpecialSkill)
    {
		if (specialSkillList.Contains(playerSpecialSkill))
		{
			playerSpecialSkill.OnInactive();
        	specialSkillList.Remove(playerSpecialSkill);
		}
    }

	/// <summary>
	/// Switches off every skill that is not always effective on either side, then clears the
	/// player's battle items and pickups; player must be set.
	/// </summary>
	public void PlayerDeadClear()
	{
		foreach(AdvancedSkill skill in advancedSkillList)
		{
			if (skill.GetOnTriggerType() != AdvancedSkill.EOnTriggerType.ALWAYS_EFFECTIVE && skill.GetOffTriggerType() != AdvancedSkill.EOffTriggerType.ALWAYS_EFFECTIVE)
			{
				skill.Inactive();
			}
		}
		
		player.mBattleItemManager.PlayerDeadClear();
		player.mBattlePickupManager.PlayerDeadClear();
	}
	
	/// <summary>
	/// Each use both activates the skill and adds a stack to it.
	/// </summary>
	public void PlayerUseAItem()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.USE_A_ITEM))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.USE_A_ITEM])
			{
				skill.Active();
				skill.AddStack();
			}
		}
	}
		
	/// <summary>
	/// Does nothing unless SetPlayer enabled reporting. Robots send through their own
	/// NetworkManager field, everyone else through the app-wide one.
	/// </summary>
	public void TrySendPlayerSkillCheck(bool isOnCheck, byte triggerType, int skillId)
	{
		if (needSendServerPlayerSkillCheck)
		{
			PlayerSkillCheckRequest playerSkillCheckRequest = new PlayerSkillCheckRequest(isOnCheck, triggerType, skillId);
			if (IsRobot)
			{
				NetworkManager.SendRequest(playerSkillCheckRequest);
			}
			else
			{
				GameApp.GetInstance().GetNetworkManager().SendRequest(playerSkillCheckRequest);
			}
		}
	}

	/// <summary>
	/// Returns the threshold percent of the first HP_RATE on-skill as a fraction (value 40 gives
	/// 0.4), or 0 when there is none.
	/// </summary>
	public float GetHealValue()
	{
		if (OnTriggerCheckList.ContainsKey(AdvancedSkill.EOnTriggerType.HP_RATE))
		{
			foreach(AdvancedSkill skill in OnTriggerCheckList[AdvancedSkill.EOnTriggerType.HP_RATE])
			{
				return skill.GetOnTriggerValues()[1] / 100.0f;
			}
		}
		return 0;
	}

	/// <summary>
	/// The two overloads record either an AdvancedSkill id or a SwVoid state, and the type field
	/// decides which one ActiveLastSkill replays.
	/// </summary>
	public void SetLastActiveSkill(int Id)
	{
		lastActiveSkillId = Id;
		lastSkillType = ELastSkillType.ACTIVE_SKILL;

	}
	public void SetLastActiveSkill(ESwVoidStateID state)
	{
		lastSwVoidState = state;
		lastSkillType = ELastSkillType.SWVOID;
	}

	public ELastSkillType GetLastActiveSkillType()
	{
		return lastSkillType;
	}

	/// <summary>
	/// Replays the most recent skill. Id 4011 is never replayed, some ids only reset the vehicle
	/// timer, and ids strictly between 5000 and 6000 reuse the item linked to that skill id. Any
	/// other id activates the skill again.
	/// </summary>
	public void ActiveLastSkill()
	{
		if(lastSkillType == ELastSkillType.ACTIVE_SKILL)
		{

			AdvancedSkill skill = GetAdvancedSkill(lastActiveSkillId);
			// GetAdvancedSkill must find the id among this player's registered skills; otherwise
			// nothing is replayed.
			if (skill != null && lastActiveSkillId != 4011)
			{
				Debug.Log("Active Last Skill " + lastActiveSkillId);

				// Reset vehicle time
				if (player.mVehicle != null
					&& (lastActiveSkillId == 4004
						|| lastActiveSkillId == 4008
						|| lastActiveSkillId == 4014
						|| lastActiveSkillId == 4015))
				{
					player.mVehicle.ResetDeadTime();
				}
				else if(lastActiveSkillId > 5000 && lastActiveSkillId < 6000) //try active a item
				{
					Item item = player.GetUserState().GetItemBySkill(lastActiveSkillId);
					if(item != null)
					{
						player.ReuseItem(item.GetItemID());
					}
				}
				else
				{
					skill.Active();

					if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
					{
						TrySendPlayerSkillCheck(true, (byte)skill.GetOnTriggerType(), lastActiveSkillId);
					}

					// A replayed kill streak also reports its use, with the PvpSkill id looked up
					// from the external id.
					if (skill.GetOnTriggerType() == AdvancedSkill.EOnTriggerType.KILL_STREAK)
					{
						UserState userState = GameApp.GetInstance().GetUserState();
						PvpSkill killStreak = userState.GetPvpSkillManager().GetKillStreakByExternalId(lastActiveSkillId);
						KillStreakUsedRequest request = new KillStreakUsedRequest(killStreak.GetId(), false);
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
				}
			}
		}
		else if(lastSkillType == ELastSkillType.SWVOID && player.mSwVoid != null)
		{
			// Only the four listed SwVoid states are replayed, and only when the player has a
			// SwVoid.
			if (lastSwVoidState == ESwVoidStateID.HEAVY_SHIELD || lastSwVoidState == ESwVoidStateID.DEMOMAN_EXPLODE || lastSwVoidState== ESwVoidStateID.SCOUT_DASH||lastSwVoidState==ESwVoidStateID.MEDIC_HEAL) 
				player.mSwVoid.ActiveSkill();
		}
	}

	/// <summary>
	/// Linear search that returns the first skill with the external id, or null.
	/// </summary>
	public AdvancedSkill GetAdvancedSkill(int ID)
	{
		foreach(AdvancedSkill skill in advancedSkillList)
		{
			if(skill.GetExternalId() == ID)
			{
				return skill;
			}
		} 

		return null;
	}

	public List<AdvancedSkill> GetAdvancedSkills()
	{
		return advancedSkillList;
	}

	/// <summary>
	/// Checks lastActiveSkillId no matter which kind of skill was recorded last; returns false when
	/// the id is not registered.
	/// </summary>
	public bool GetLastSkillCanActive()
	{
		AdvancedSkill skill = GetAdvancedSkill(lastActiveSkillId);
		if(skill != null)
		{
			if (!skill.CanActive()) return false;
			else return true;
		}

		return false;
	}
}
