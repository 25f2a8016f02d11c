/// <summary>
/// Forwards start, per-frame update and end to Slasher's StartSlasherWeaponGetDash01,
/// DoSlasherWeaponGetDash01 and EndSlasherWeaponGetDash01; for an enemy that is not a Slasher, each
/// phase does nothing.
/// </summary>
public class SlasherWeaponGetDash01State : EnemyState
{
	public SlasherWeaponGetDash01State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherWeaponGetDash01();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherWeaponGetDash01();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherWeaponGetDash01();
		}
	}

}
