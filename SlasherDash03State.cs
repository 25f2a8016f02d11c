/// <summary>
/// Passes start, per-frame update and end to Slasher's StartSlasherDash03, DoSlasherDash03 and
/// EndSlasherDash03; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherDash03State : EnemyState
{
	public SlasherDash03State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherDash03();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherDash03();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherDash03();
		}
	}

}
