/// <summary>
/// When mTimer is null or Ready2 returns true, passes the unit, mValue1 and that unit's stored
/// trigger count to mDelegate, and increments the count when it returns true; the count starts from
/// a fresh PerKillCompareDate.
/// </summary>
public class PerKillCompareCondition:CDCompareCondition
{
   public Int2ConditionDelegate mDelegate;

   public int mValue1;

   public override bool IsTriggered(GameUnit gameUnit)
   {
      if(!gameUnit.CompareData.ContainsKey(this))
      {
         gameUnit.CompareData.Add(this,new PerKillCompareDate());
      }
      int times=((PerKillCompareDate)gameUnit.CompareData[this]).Times;
      if(this.mTimer==null||this.mTimer.Ready2())
      {
         if(this.mDelegate(gameUnit,this.mValue1,times))
         {
            ((PerKillCompareDate)gameUnit.CompareData[this]).Times++;
            return true;
         }
      }
      return false;
   }
}
