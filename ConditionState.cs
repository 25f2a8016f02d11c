/*
 * A state node of a condition state graph: the unit state it runs, its one-based ID, the messages
 * sent when it starts and ends, and the conditions leading out of it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConditionState : GraphNode
{
    public byte ID;
    public string mTag;
    public GameUnitState mState;
    public List<EConditionMessage> mStartMessageList = new List<EConditionMessage>();
    public List<EConditionMessage> mEndMessageList = new List<EConditionMessage>();
    public List<Condition> mConditionList = new List<Condition>();

    public ConditionState()
    {
        Type = EGraphNodeType.CONDITION_STATE;
    }

    public void Update(GameUnit gameUnit)
    {
        Enemy enemy = gameUnit as Enemy;
        EnemyState enemyState = mState as EnemyState;
        if (enemy != null && enemyState != null)
        {
            enemyState.Update(enemy, Time.deltaTime);
        }
        else if (mState != null)
        {
            mState.Update(gameUnit);
        }

        for (int i = 0; i < mConditionList.Count; i++)
        {
            if (mConditionList[i].Check(gameUnit))
            {
                break;
            }
        }
    }
}
