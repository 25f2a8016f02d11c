/*
 * Builds the condition states of a unit: one ConditionState for each unit state the unit's class
 * holds, tagged with the field's name and numbered from 1 in field order, and sets the unit's start states.
 */
using System.Collections.Generic;
using System.Reflection;

public class ConditionStateManager
{
    private static ConditionStateManager mInstance;

    public static ConditionStateManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new ConditionStateManager();
        }
        return mInstance;
    }

    public CreatureConditionInfo CreateConditionInfo(GameUnit gameUnit)
    {
        CreatureConditionInfo info = new CreatureConditionInfo();
        FieldInfo[] fields = gameUnit.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
        for (int i = 0; i < fields.Length; i++)
        {
            if (!typeof(GameUnitState).IsAssignableFrom(fields[i].FieldType))
            {
                continue;
            }
            GameUnitState state = fields[i].GetValue(fields[i].IsStatic ? null : gameUnit) as GameUnitState;
            if (state == null || info.mStateDic.ContainsKey(state))
            {
                continue;
            }
            ConditionState conditionState = new ConditionState();
            conditionState.ID = info.mCurrentId++;
            conditionState.mTag = fields[i].Name;
            conditionState.mState = state;
            info.mStateDic.Add(state, conditionState);
            info.mStateTag[fields[i].Name] = conditionState;
            info.mAllConditionState.Add(conditionState);
        }
        return info;
    }

    public void InitConditionState(GameUnit gameUnit)
    {
        CreatureConditionInfo info = CreateConditionInfo(gameUnit);
        Enemy enemy = gameUnit as Enemy;
        Robot robot = gameUnit as Robot;
        if (enemy != null)
        {
            enemy.mStateSwitchDic = info.mStateDic;
            enemy.mStateTag = info.mStateTag;
            enemy.mAllConditionState = info.mAllConditionState;
            GameUnitState state = enemy.GetState() != null ? enemy.GetState() : Enemy.IDLE_STATE;
            if (info.mStateDic.ContainsKey(state))
            {
                enemy.ChangeToConditionState(info.mStateDic[state]);
            }
        }
        else if (robot != null)
        {
            robot.mStateSwitchDic = info.mStateDic;
            robot.mStateTag = info.mStateTag;
            robot.mAllConditionState = info.mAllConditionState;
            robot.SetState(Robot.RobotMoveIdleState, 0);
            robot.SetState(Robot.RobotIdleState, 1);
            robot.SetState(Robot.RobotMindState, 2);
        }
    }
}
