/// <summary>
/// Passes start, per-frame update and end to Slasher's StartSlasherDash02, DoSlasherDash02 and
/// EndSlasherDash02; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherDash02State : EnemyState
{
	public SlasherDash02State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherDash02();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherDash02();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherDash02();
		}
	}

}
