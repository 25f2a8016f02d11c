/*
 * Condition that never triggers: IsTriggered always returns false.
 */
using UnityEngine;

public class SkillFinishCondition : BaseCompareCondition{

    public override bool IsTriggered(GameUnit creature)
    {
        return false;
    }
}
