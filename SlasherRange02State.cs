/// <summary>
/// Routes start, per-frame update and end to Slasher's StartSlasherRange02, DoSlasherRange02 and
/// EndSlasherRange02; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherRange02State : EnemyState
{
	public SlasherRange02State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherRange02();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherRange02();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherRange02();
		}
	}

}
