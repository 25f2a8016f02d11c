/// <summary>
/// Routes start, per-frame update and end to Slasher's StartSlasherAttack02, DoSlasherAttack02 and
/// EndSlasherAttack02; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherAttack02State : EnemyState
{
	public SlasherAttack02State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherAttack02();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherAttack02();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherAttack02();
		}
	}

}
