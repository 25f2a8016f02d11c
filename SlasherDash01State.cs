/// <summary>
/// Passes start, per-frame update and end to Slasher's StartSlasherDash01, DoSlasherDash01 and
/// EndSlasherDash01; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherDash01State : EnemyState
{
	public SlasherDash01State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherDash01();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherDash01();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherDash01();
		}
	}

}
