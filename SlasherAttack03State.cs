/// <summary>
/// Routes start, per-frame update and end to Slasher's StartSlasherAttack03, DoSlasherAttack03 and
/// EndSlasherAttack03; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherAttack03State : EnemyState
{
	public SlasherAttack03State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherAttack03();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherAttack03();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherAttack03();
		}
	}

}
