/// <summary>
/// Forwards start, per-frame update and end to Slasher's StartSlasherWeaponAttack02,
/// DoSlasherWeaponAttack02 and EndSlasherWeaponAttack02; for an enemy that is not a Slasher, each
/// phase does nothing.
/// </summary>
public class SlasherWeaponAttack02State : EnemyState
{
	public SlasherWeaponAttack02State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherWeaponAttack02();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherWeaponAttack02();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherWeaponAttack02();
		}
	}

}
