/*
 * Speeds the player up for each use of an item. Each AddStack sets one SPEED_BOOTH skill's data to
 * the stack count times addNumPerStack and re-adds it to PlayerSkill, with no upper limit.
 */
using UnityEngine;

public class PlayerSkillUseItemSpeedUp : PlayerSpecialSkill
{
    AdvancedSkill mAdvancedSkill;
    PlayerSkill mPlayerSkill;
    int currentStack;
    Skill mSkill;
    float addNumPerStack;

    public void Init(AdvancedSkill advancedSkill, PlayerSkill mPlayerSkill, float addNumPerStack)
    {
        mAdvancedSkill = advancedSkill;
        this.mPlayerSkill = mPlayerSkill;
        this.addNumPerStack = addNumPerStack;
        currentStack = 0;
        mSkill = new Skill();
        mSkill.skillType = SkillsType.SPEED_BOOTH;
        // Not added to the player until the first AddStack.
        mSkill.data = 0;
    }

    public void AddStack()
    {
        currentStack++;
        mPlayerSkill.RemoveSkill(mSkill);
        // Worked: addNumPerStack 0.1 after three calls gives about 0.3.
        mSkill.data = currentStack * addNumPerStack;
        mPlayerSkill.AddSkill(mSkill);
    }

    public int GetStackTimes()
    {
        return currentStack;
    }
}
