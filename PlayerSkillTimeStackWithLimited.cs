/*
 * Grows a set of skill values in steps over time, up to a cap. Init copies each skill's type and
 * starting data, and that copy serves as the per-stack amount. Each time the stack timer is ready,
 * Loop adds the amount again to every matching skill and swaps the skills out of and back into
 * PlayerSkill. Uninit writes the starting values back into the skills.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkillTimeStackWithLimited : PlayerSpecialSkill
{
    AdvancedSkill mAdvancedSkill;
    List<Skill> skillsBackUp;
    Timer addStackTimer;
    int limitedTimes;
    int hasStackTimes;

    PlayerSkill mPlayerSkill;

    public void Init(AdvancedSkill advancedSkill, PlayerSkill playerSkill, float timeToStack, int limited)
    {
        this.mAdvancedSkill = advancedSkill;
        this.mPlayerSkill = playerSkill;
        skillsBackUp = new List<Skill>();

        foreach (Skill skill in mAdvancedSkill.GetSkills())
        {
            Skill tempSkill = new Skill();
            tempSkill.data = skill.data;
            tempSkill.skillType = skill.skillType;
            skillsBackUp.Add(tempSkill);
        }

        this.addStackTimer = new Timer(timeToStack, false);

        this.limitedTimes = limited;
        // Starts at 1 because the values as given count as the first stack.
        this.hasStackTimes = 1;
    }

    public override void Loop()
    {
        // Worked: base data 10 with limited 3 gives 10, then 20 at the next tick, then 30, after
        // which no further stacks are added.
        if (hasStackTimes < limitedTimes && this.addStackTimer.Ready())
        {
            addStackTimer.Do();
            // The skills are removed before their data changes and added back afterwards, so each
            // removal matches the values that were added.
            mPlayerSkill.RemoveSkills(mAdvancedSkill.GetSkills());

            int index = 0;
            foreach (Skill skill in mAdvancedSkill.GetSkills())
            {
                // A skill gains one base amount from the backup taken from it in Init.
                Skill nowSkill = skillsBackUp[index];
                if (skill.skillType == nowSkill.skillType)
                {
                    skill.data += nowSkill.data;
                }
                index++;
            }

            mPlayerSkill.AddSkills(mAdvancedSkill.GetSkills());

            hasStackTimes++;
        }
    }

    public void Uninit()
    {
        int index = 0;
        foreach (Skill skill in mAdvancedSkill.GetSkills())
        {
            Skill nowSkill = skillsBackUp[index];
            if (skill.skillType == nowSkill.skillType)
            {
                skill.data = nowSkill.data;
            }
            index++;
        }
    }

    public int GetStackTimes()
    {
        return hasStackTimes;
    }
}
