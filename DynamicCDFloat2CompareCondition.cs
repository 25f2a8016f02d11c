/*
 * Fires once a random per-unit cooldown, drawn between mValue1 and mValue2, has passed since that
 * unit's last trigger.
 */
using UnityEngine;

public class DynamicCDFloat2CompareCondition:CDCompareCondition
{
   public float mValue1;

   public float mValue2;

   public class MyData:CDCompareDate
   {
      public float DynamicCD;
   }

   public override bool IsTriggered(GameUnit gameUnit)
   {
      MyData myData;
      // On a unit's first check its timer starts now, so even the first trigger waits a full
      // cooldown.
      if(!gameUnit.CompareData.ContainsKey(this))
      {
         gameUnit.CompareData.Add(this,new MyData());
         myData=gameUnit.CompareData[this] as MyData;
         myData.LastTriggerTime=Time.time;
         myData.DynamicCD=Random.Range(this.mValue1,this.mValue2);
      }
      myData=gameUnit.CompareData[this] as MyData;
      if(Time.time-myData.LastTriggerTime>=myData.DynamicCD)
      {
         myData.LastTriggerTime=Time.time;
         // Each trigger draws a fresh cooldown, e.g. bounds 2 and 5 might give 3.4 seconds until
         // the next.
         myData.DynamicCD=Random.Range(this.mValue1,this.mValue2);
         return true;
      }
      return false;
   }
}
