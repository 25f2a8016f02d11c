/*
 * Keeps two lists of skill values indexed by SkillsType: equipedSkills is the baseline loaded from
 * the user state, and skills holds working totals used to preview equipment changes.
 * ChangeEquipment first resets the working list to the baseline. It then removes each changed
 * piece's static skills and adds the new piece's, and when any of slots 0 to 3 changes, it swaps
 * the armor-set bonus. Percentage skills are stored divided by 100.
 */
using UnityEngine;
using System.Collections.Generic;


public class TempPlayerSkill
{
    protected List<Skill> skills;
    protected List<Skill> equipedSkills;
    /// <summary>
    /// Set by the constructor, so it always refers to the most recently created instance.
    /// </summary>
    public static TempPlayerSkill instance = null;

	public TempPlayerSkill()
	{
      instance = this;
      CreateSkills();
    }

    /// <summary>
    /// Fills both lists with one zeroed entry per type from 0 to SKILL_COUNT - 1, so a list index
    /// always equals (int)skillType; every lookup relies on this.
    /// </summary>
    public void CreateSkills()
    {
      skills = new List<Skill>();
      for (int i = 0; i < (int)SkillsType.SKILL_COUNT; i++)
      {
        Skill skill = new Skill();
        skill.skillType = (SkillsType) i;
        skill.data = 0;
        skills.Add(skill);
      }

      equipedSkills = new List<Skill>();
      for (int i = 0; i < (int)SkillsType.SKILL_COUNT; i++)
      {
        Skill skill = new Skill();
        skill.skillType = (SkillsType) i;
        skill.data = 0;
        equipedSkills.Add(skill);
      }
    }

    public void AddSkill(Skill skill)
    {
      if ( skill.skillType != SkillsType.SKILL_COUNT )
      {
        if ( Skill.isPercent(skill.skillType))
        {
          // A percentage value of 15 is stored as 0.15. Entries of type SKILL_COUNT are ignored.
          skills[(int)skill.skillType].data += skill.data / 100;
        }
        else
        {
          skills[(int)skill.skillType].data += skill.data;
        }
      }
    }

    public void AddSkills(List<Skill> skills)
    {
      foreach ( Skill skill in skills)
      {
        AddSkill(skill);
      }
    }

    public void RemoveSkill(Skill skill)
    {
      if ( skill.skillType != SkillsType.SKILL_COUNT )
      {
        if (Skill.isPercent(skill.skillType))
        {
          skills[(int)skill.skillType].data -= skill.data / 100;
        }
        else
        {
          skills[(int)skill.skillType].data -= skill.data;
        }

        // Values within ±0.00001 snap to 0, so float rounding after matching adds and removes does
        // not leave a tiny nonzero value that HasSkill would count.
        if ( skills[(int)skill.skillType].data < 0.00001 && skills[(int)skill.skillType].data > -0.00001 )
        {
          skills[(int)skill.skillType].data = 0;
        }
      }
    }

    public void RemoveSkills(List<Skill> skills)
    {
      foreach (Skill skill in skills)
      {
        RemoveSkill(skill);
      }
    }

    public float GetSkill(SkillsType sType)
    {
      // Returns 0 for NONE and SKILL_COUNT instead of indexing the list.
      if ( SkillsType.SKILL_COUNT != sType && SkillsType.NONE != sType)
      {
        return skills[(int)sType].data;
      }

      return 0;
    }

    public bool HasSkill(SkillsType sType)
    {
        // No guard here: sType must be a valid list index.
        return skills[(int)sType].data != 0 ? true : false;
    }

    public void SetSkillFromUserState(UserState userState)
    {
        // Rebuilds both lists and then loads the same values into each, so the working totals
        // start equal to the baseline.
        CreateSkills();
        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].data = userState.playerSkill.GetSkill((SkillsType)i);
            equipedSkills[i].data = userState.playerSkill.GetSkill((SkillsType)i);
        }
    }

    private void CopySkillList()
    {
        for ( int i = 0; i < skills.Count; i++ )
        {
            skills[i].data = equipedSkills[i].data;
        }
    }

    /// <summary>
    /// The two arrays are slot-aligned, and newStatus must be at least as long as currentStatus.
    /// Only slots 0 to 4 are applied, and only slots 0 to 3 affect the set bonus. For example, a
    /// change in slot 4 alone skips ChangeArmorSet.
    /// </summary>
    public void ChangeEquipment(short[] currentStatus, short[] newStatus, UserState userState)
    {
        CopySkillList();

        bool themeChanged = false;
        for ( int i = 0 ; i < currentStatus.Length ; i++ )
        {
            if (currentStatus[i] != newStatus[i] && i <= 4)
            {
                ChangeEquipment(i, currentStatus[i], newStatus[i], userState);
                if ( i <= 3 )
                {
                    themeChanged = true;
                }
            }
        }

        if ( themeChanged )
        {
            ChangeArmorSet(currentStatus, newStatus, userState);
        }
    }

    public void ChangeEquipment(int i, short oldId, short newId, UserState userState)
    {
            // A missing old or new armor is skipped, so equipping into an empty slot only adds and
            // unequipping only removes.
            Armor armor = userState.GetArmor(i, oldId);
            if (armor != null)
            {
                foreach (AdvancedSkill advancedSkill in armor.GetSkillGroup().GetAdvancedSkills())
                {
                    if (advancedSkill.IsStaticForTempSkillUI())
                    {
                        RemoveSkills(advancedSkill.GetSkills());
                    }
                }
            }

            armor = userState.GetArmor(i, newId);
            if (armor != null)
            {
                foreach (AdvancedSkill advancedSkill in armor.GetSkillGroup().GetAdvancedSkills())
                {
                    if (advancedSkill.IsStaticForTempSkillUI())
                    {
                        AddSkills(advancedSkill.GetSkills());
                    }
                }
            }
    }

    public void ChangeArmorSet(short[] currentStatus, short[] newStatus, UserState userState)
    {
            ArmorSet armorSet = userState.mCurrentArmorSet;
            // Both the old and new set bonuses are looked up from the same mCurrentArmorSet, using
            // an id and suit flag derived from each status array.
            short id = ArmorSetId(currentStatus, userState);
            bool isSuitID = isSuitSet(currentStatus, userState);
            SkillGroup oldGroup = armorSet.GetSkillGropById(id, isSuitID);
            if (oldGroup != null)
            {
                foreach (AdvancedSkill advancedSkill in oldGroup.GetAdvancedSkills())
                {
                    if (advancedSkill.IsStaticForTempSkillUI())
                    {
                        RemoveSkills(advancedSkill.GetSkills());
                    }
                }
            }

            id = ArmorSetId(newStatus, userState);
            isSuitID = isSuitSet(newStatus, userState);
            SkillGroup newGroup = armorSet.GetSkillGropById(id, isSuitID);
            if (newGroup != null)
            {
                foreach (AdvancedSkill advancedSkill in newGroup.GetAdvancedSkills())
                {
                    if (advancedSkill.IsStaticForTempSkillUI())
                    {
                        AddSkills(advancedSkill.GetSkills());
                    }
                }
            }
    }

    /// <summary>
    /// If slots 0 to 3 all hold the same id, returns that id. Otherwise it packs each slot's
    /// SetElement as one decimal digit: elements 1, 2, 0, 3 give 1203, and missing armor counts as
    /// 0. An element of 10 or more carries into the next place.
    /// </summary>
    private short ArmorSetId(short[] status, UserState userState)
    {
        byte[] armorSet = new byte[4];
        bool isSuit = true;
        short first = status[0];

        for (int i = 0; i < armorSet.Length; i++)
        {
            Armor armor = userState.GetArmor(i, status[i]);
            if (armor != null)
            {
                armorSet[i] = armor.SetElement;
            }
            if (first != status[i])
            {
                isSuit = false;
            }
        }
        short id = 0;
        id += (short)(armorSet[0] * 1000);
        id += (short)(armorSet[1] * 100);
        id += (short)(armorSet[2] * 10);
        id += (short)(armorSet[3] * 1);

        if (isSuit)
        {
            return first;
        }
        else
        {
            return id;
        }
    }

    /// <summary>
    /// True when slots 0 to 3 share one id, matching the suit case in ArmorSetId.
    /// </summary>
    private bool isSuitSet(short[] status, UserState userState)
    {
        bool isSuit = true;

        short first = status[0];
        for (int i = 0; i < 4; i++)
        {
            Armor tmp = userState.GetArmor(i, status[i]);
            if (first != status[i])
            {
                isSuit = false;
            }
        }

        return isSuit;
    }

    /// <summary>
    /// Logs only nonzero working values, not the baseline.
    /// </summary>
    public void DebugLog()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            if ( skills[i].data != 0f )
            {
                Debug.Log(skills[i].skillType + " : " + skills[i].data);
            }
        }
    }
}
