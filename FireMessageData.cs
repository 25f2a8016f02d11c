/// <summary>
/// Message data subclass carrying a single float value named Time.
/// </summary>
public class FireMessageData:MessageBaseData
{
   public float Time;
}
