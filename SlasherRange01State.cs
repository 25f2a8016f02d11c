/// <summary>
/// Routes start, per-frame update and end to Slasher's StartSlasherRange01, DoSlasherRange01 and
/// EndSlasherRange01; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherRange01State : EnemyState
{
	public SlasherRange01State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherRange01();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherRange01();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherRange01();
		}
	}

}
