/*
 * Holds one creature's condition states: three named states, lookups by GameUnitState and by
 * string tag, and a list of all states, plus a byte id that starts at 1.
 */
using System.Collections.Generic;

public class CreatureConditionInfo
{
   public ConditionState mInitState;

   public ConditionState mMoveState;

   public ConditionState mMindState;

   public byte mCurrentId=1;

   public Dictionary<GameUnitState,ConditionState> mStateDic=new Dictionary<GameUnitState,ConditionState>();

   public Dictionary<string,ConditionState> mStateTag=new Dictionary<string,ConditionState>();

   public List<ConditionState> mAllConditionState=new List<ConditionState>();
}
