/*
 * Builds the condition states of a unit: one ConditionState for each unit state the unit's class
 * holds, tagged with the field's name and numbered from 1 in field order, and sets the unit's start states.
 * A robot's states send it the messages its HandleMessage answers: a finished move pause or move asks
 * where to go next, and a finished attack pause or burst, or a lost target, tries the next attack.
 * A boss on condition states decides in idle (on the master's client), and a state whose animation
 * has played or that is finished goes back to idle, or on to the next of a numbered run of states
 * when one of the two only plays an animation.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class ConditionStateManager
{
    private static ConditionStateManager mInstance;

    /// <summary>
    /// Created lazily on first use; the manager holds no per-unit state, so one instance serves
    /// every unit.
    /// </summary>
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
        // FlattenHierarchy with Static includes the base classes' public and protected static
        // states, such as Enemy.IDLE_STATE, alongside the unit's own fields.
        FieldInfo[] fields = gameUnit.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
        for (int i = 0; i < fields.Length; i++)
        {
            if (!typeof(GameUnitState).IsAssignableFrom(fields[i].FieldType))
            {
                continue;
            }
            // Static fields are read with a null target and instance fields from this unit.
            GameUnitState state = fields[i].GetValue(fields[i].IsStatic ? null : gameUnit) as GameUnitState;
            // A state object held by two fields gets only one node, tagged with the first field
            // found; null fields are skipped.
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
            // A unit with no state yet starts from idle. If its state has no node, no current
            // condition state is set.
            GameUnitState state = enemy.GetState() != null ? enemy.GetState() : Enemy.IDLE_STATE;
            if (info.mStateDic.ContainsKey(state))
            {
                enemy.ChangeToConditionState(info.mStateDic[state]);
            }
            if (enemy is EnemyBoss && enemy.IsNewState)
            {
                // Only bosses on the new state system get the automatic idle decision and
                // state-end edges.
                AddBossEdges(info);
            }
        }
        else if (robot != null)
        {
            robot.mStateSwitchDic = info.mStateDic;
            robot.mStateTag = info.mStateTag;
            robot.mAllConditionState = info.mAllConditionState;
            // These lookups throw if the robot class does not hold these four states. In
            // Condition.Check, conditions run in list order and the first that returns true stops
            // the loop.
            AddMessage(info, Robot.RobotMoveIdleState, MoveIdleDone, EConditionMessage.EDecideMoveOrIdle);
            AddMessage(info, Robot.RobotMoveCatchState, MoveDone, EConditionMessage.EDecideMoveOrIdle);
            AddMessage(info, Robot.RobotIdleState, AttackIdleDone, EConditionMessage.ETryAttack);
            AddMessage(info, Robot.RobotFireState, AttackDone, EConditionMessage.ETryAttack);
            // Sets the robot's movement, attack and mind states, passed as slots 0, 1 and 2.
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

    private static void AddBossEdges(CreatureConditionInfo info)
    {
        // Added to idle before any other edge, so the idle decision is tried first each update.
        AddMessage(info, Enemy.IDLE_STATE, IsMaster, EConditionMessage.EMakeDecisionInIdle);
        ConditionState idle = info.mStateDic[Enemy.IDLE_STATE];
        foreach (ConditionState node in info.mAllConditionState)
        {
            // Core states, such as being hit, dying or chasing, get no automatic end edge and
            // leave by other means.
            if (!(node.mState is EnemyState) || node.mState == Enemy.IDLE_STATE || node.mState == Enemy.CATCHING_STATE || node.mState == Enemy.GOTHIT_STATE
                || node.mState == Enemy.DEAD_STATE || node.mState == Enemy.FADE_OUT_STATE || node.mState == Enemy.GRAVEBORN_STATE || node.mState == Enemy.ROUTE_STATE)
            {
                continue;
            }
            string tag = node.mTag;
            int last = tag.Length - 1;
            // The next tag raises the last character by one: "ATTACK_STATE01" gives
            // "ATTACK_STATE02". A tag ending in 9 gives ':', which no field name can hold, so that
            // state returns to idle.
            string nextTag = tag.Substring(0, last) + (char)(tag[last] + 1);
            ConditionState next = idle;
            // Chains to the next numbered state only when the tag ends in a digit, that state
            // exists, and one of the two plays only an animation. Otherwise the edge goes back to
            // idle.
            if (char.IsDigit(tag[last]) && info.mStateTag.ContainsKey(nextTag)
                && (node.mState is EnemyPlayAnimState || info.mStateTag[nextTag].mState is EnemyPlayAnimState))
            {
                next = info.mStateTag[nextTag];
            }
            VoidCompareCondition compare = new VoidCompareCondition();
            compare.mDelegate = StateDone;
            Condition condition = new Condition();
            condition.mCompare = compare;
            condition.mNext = next;
            node.mConditionList.Add(condition);
        }
    }

    /// <summary>
    /// Only added to boss idle states, so the cast to Enemy holds.
    /// </summary>
    private static bool IsMaster(GameUnit gameUnit)
    {
        return ((Enemy)gameUnit).IsMasterPlayer;
    }

    private static bool StateDone(GameUnit gameUnit)
    {
        Enemy enemy = (Enemy)gameUnit;
        // Done when the state reports itself finished, or when the current animation has played
        // through once.
        return enemy.GetState().IsFinish(enemy) || (enemy.CurrentAnimationName != null && enemy.AnimationPlayed(enemy.CurrentAnimationName, 1f));
    }

    private static bool MoveIdleDone(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        // True once the move pause has lasted longer than the robot's MoveIdleDuration.
        return Time.time - robot.MoveStateStartTime > robot.MoveIdleDuration;
    }

    private static bool MoveDone(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        Vector3 offset = robot.GetTargetPosition() - robot.GetPosition();
        // Height is ignored. An offset of (0.6, 5, 0.7) gives 0.36 + 0.49 = 0.85, under 1, so the
        // move is done; otherwise it ends after ROBOT_STOP_TIME.y seconds.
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
        // The attack ends early when there is no target or the target is no longer playing, and
        // otherwise ends after AttackDuration.
        return robot.GetTarget() == null || !robot.GetTarget().InPlayingState() || Time.time - robot.StateStartTime > robot.AttackDuration;
    }
}
