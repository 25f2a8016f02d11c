/// <summary>
/// Forwards start, per-frame update and end to Slasher's StartSlasherWeaponAttack01,
/// DoSlasherWeaponAttack01 and EndSlasherWeaponAttack01; for an enemy that is not a Slasher, each
/// phase does nothing.
/// </summary>
public class SlasherWeaponAttack01State : EnemyState
{
	public SlasherWeaponAttack01State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherWeaponAttack01();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherWeaponAttack01();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherWeaponAttack01();
		}
	}

}
