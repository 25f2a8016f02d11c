/// <summary>
/// Message data subclass carrying a StartString text and an integer Num.
/// </summary>
public class DialogMessageData:MessageBaseData
{
   public string StartString;

   public int Num;
}
