/*
 * Triggers when its delegate returns true for the unit and stored float.
 */
using UnityEngine;

public class FloatCompareCondition : BaseCompareCondition
{
    public FloatConditionDelegate mDelegate;
    public float mValue;

    public override bool IsTriggered(GameUnit creature){
        return mDelegate(creature, mValue);
    }
}
