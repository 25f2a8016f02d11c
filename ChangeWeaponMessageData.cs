/// <summary>
/// Message data that carries only an array of float chances.
/// </summary>
public class ChangeWeaponMessageData:MessageBaseData
{
   public float[] Chances;
}
