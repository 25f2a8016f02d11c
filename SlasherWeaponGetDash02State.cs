/// <summary>
/// Forwards start, per-frame update and end to Slasher's StartSlasherWeaponGetDash02,
/// DoSlasherWeaponGetDash02 and EndSlasherWeaponGetDash02; for an enemy that is not a Slasher, each
/// phase does nothing.
/// </summary>
public class SlasherWeaponGetDash02State : EnemyState
{
	public SlasherWeaponGetDash02State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherWeaponGetDash02();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherWeaponGetDash02();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherWeaponGetDash02();
		}
	}

}
