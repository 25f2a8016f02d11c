/// <summary>
/// Forwards start, per-frame update and end to Slasher's StartSlasherWeaponGetDash03,
/// DoSlasherWeaponGetDash03 and EndSlasherWeaponGetDash03; for an enemy that is not a Slasher, each
/// phase does nothing.
/// </summary>
public class SlasherWeaponGetDash03State : EnemyState
{
	public SlasherWeaponGetDash03State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherWeaponGetDash03();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherWeaponGetDash03();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherWeaponGetDash03();
		}
	}

}
