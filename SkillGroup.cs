/*
 * Groups AdvancedSkills that share one source tag and attaches them to a PlayerSkill together.
 * InitSkillInfo fills the group from the skill table rows whose ID matches. AddStaticSkill puts
 * plain values into an AdvancedSkill that has no triggers. InitToPlayerSkill and
 * UninitFromPlayerSkill pass attaching and detaching on to every member.
 */
using System.Collections.Generic;
using System;

public class SkillGroup
{
    protected PlayerSkill mPlayerSkill;
    protected List<AdvancedSkill> advancedSkills = new List<AdvancedSkill>();
    /// <summary>
    /// Copied to every AdvancedSkill this group creates.
    /// </summary>
    public string source = string.Empty;

    public void InitToPlayerSkill(PlayerSkill playerSkill)
    {
        mPlayerSkill = playerSkill;

        foreach (AdvancedSkill skill in advancedSkills)
        {
            skill.InitToPlayerSkill(playerSkill);       
        }
    }
    
    public void UninitFromPlayerSkill()
    {
        mPlayerSkill = null;

        foreach (AdvancedSkill skill in advancedSkills)
        {
            skill.UninitFromPlayerSkill();            
        }
    }

    public void AddStaticSkill(SkillsType type, float val)
    {
        AdvancedSkill baseSkill = null;
        foreach (AdvancedSkill skill in advancedSkills)
        {
            // Reuses an AdvancedSkill that has neither an on nor an off trigger; if several match,
            // the last one in the list wins.
            if (skill.GetOnTriggerType() == AdvancedSkill.EOnTriggerType.NULL
                && skill.GetOffTriggerType() == AdvancedSkill.EOffTriggerType.NULL)
            {
                baseSkill = skill;
            }
        }
        if (baseSkill == null)
        {
            // The untriggered skill is created on first use and tagged with the group's source.
            baseSkill = new AdvancedSkill();
            baseSkill.source = this.source;
            advancedSkills.Add(baseSkill);
        }
        baseSkill.AddSkill(type, val);
    }

    public List<Skill> GetSkills()
    {
        // Reads only the first AdvancedSkill. An empty group throws ArgumentOutOfRangeException
        // here and in GetFirstAdvancedSkill.
        return advancedSkills[0].GetSkills();
    }

    public AdvancedSkill GetFirstAdvancedSkill()
    {
        return advancedSkills[0];
    }

    public List<AdvancedSkill> GetAdvancedSkills()
    {
        // Returns the live list, so changes made by the caller change the group.
        return advancedSkills;
    }

    public void InitSkillInfo(int externalId)
    {
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SKILL, DataSheetName.SKILL_ALL);
        for (int i = 0; i < table.Count - 1; ++i)
        {
            // Every row with a matching ID adds its own AdvancedSkill, so one ID can yield
            // several.
            if(table.GetInt(i, (int)ESkillInfoColumn.ID) == externalId)
            {
                AdvancedSkill skill = new AdvancedSkill();
                skill.source = source;
                
                skill.SetExternalId(externalId);

                skill.SetIconName(table.GetString(i, (int)ESkillInfoColumn.ICON_NAME));
                skill.SetBuffDesc(table.GetString(i, (int)ESkillInfoColumn.BUFF_DESC));
                // The IS_DEBUFF column value is cast straight to EBuffState.
                skill.SetBuffState((AdvancedSkill.EBuffState)table.GetInt(i, (int)ESkillInfoColumn.IS_DEBUFF));

                skill.SetOnTriggerType(table.GetInt(i, (int)ESkillInfoColumn.ON_TRIGGER_TYPE));
                skill.SetOffTriggerType(table.GetInt(i, (int)ESkillInfoColumn.OFF_TRIGGER_TYPE));
                skill.SetOnTriggerValues(
                    table.GetString(i, (int)ESkillInfoColumn.ON_TRIGGER_KEY),
                    table.GetString(i, (int)ESkillInfoColumn.ON_TRIGGER_VALUE));
                skill.SetOffTriggerValues(
                    table.GetString(i, (int)ESkillInfoColumn.OFF_TRIGGER_KEY),
                    table.GetString(i, (int)ESkillInfoColumn.OFF_TRIGGER_VALUE));

                skill.SetSpecialSkillType(
                    table.GetString(i, (int)ESkillInfoColumn.SKILL_CLASS_IN_LOGIC));
                skill.SetSpecialSkillValue(
                    table.GetString(i, (int)ESkillInfoColumn.SKILL_VALUE_IN_LOGIC));

                // Stat columns run from ADD_MOVE_SPEED_PERCENT up to but not including FIRE. Empty
                // cells and zero values are skipped.
                for (int j = (int)ESkillInfoColumn.ADD_MOVE_SPEED_PERCENT; j < (int)ESkillInfoColumn.FIRE; ++j)
                {
                    if (table.GetString(i, j) != string.Empty)
                    {
                        float val = table.GetFloat(i, j);
                        if (val != 0)
                        {
                            // The column's enum name is parsed as a SkillsType. Every column name
                            // in this range must therefore match a SkillsType member exactly, or
                            // Enum.Parse throws ArgumentException.
                            SkillsType type = (SkillsType)System.Enum.Parse(typeof(SkillsType), ((ESkillInfoColumn)j).ToString());
                            skill.AddSkill(type, val);
                        }
                    }
                }

                advancedSkills.Add(skill);
            }            
        }
    }
}
