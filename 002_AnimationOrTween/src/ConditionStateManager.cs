/*
 * Builds the condition states of a unit: one ConditionState for each unit state the unit's class
 * holds, tagged with the field's name and numbered from 1 in field order, and sets the unit's start states.
 * A robot's states send it the messages its HandleMessage answers: a finished move pause or move asks
 * where to go next, and a finished attack pause or burst, or a lost target, tries the next attack.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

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
            AddMessage(info, Robot.RobotMoveIdleState, MoveIdleDone, EConditionMessage.EDecideMoveOrIdle);
            AddMessage(info, Robot.RobotMoveCatchState, MoveDone, EConditionMessage.EDecideMoveOrIdle);
            AddMessage(info, Robot.RobotIdleState, AttackIdleDone, EConditionMessage.ETryAttack);
            AddMessage(info, Robot.RobotFireState, AttackDone, EConditionMessage.ETryAttack);
            robot.SetState(Robot.RobotMoveIdleState, 0);
            robot.SetState(Robot.RobotIdleState, 1);
            robot.SetState(Robot.RobotMindState, 2);
        }
    }

    private static void AddMessage(CreatureConditionInfo info, GameUnitState state, ConditionDelegate check, EConditionMessage message)
    {
        VoidCompareCondition compare = new VoidCompareCondition();
        compare.mDelegate = check;
        Condition condition = new Condition();
        condition.mCompare = compare;
        condition.mNext = message;
        info.mStateDic[state].mConditionList.Add(condition);
    }

    private static bool MoveIdleDone(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        return Time.time - robot.MoveStateStartTime > robot.MoveIdleDuration;
    }

    private static bool MoveDone(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        Vector3 offset = robot.GetTargetPosition() - robot.GetPosition();
        offset.y = 0;
        return offset.sqrMagnitude < 1f || Time.time - robot.MoveStateStartTime > Robot.ROBOT_STOP_TIME.y;
    }

    private static bool AttackIdleDone(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        return Time.time - robot.StateStartTime > robot.AttackIdleDuration;
    }

    private static bool AttackDone(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        return robot.GetTarget() == null || !robot.GetTarget().InPlayingState() || Time.time - robot.StateStartTime > robot.AttackDuration;
    }
}
