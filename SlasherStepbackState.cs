/// <summary>
/// Routes start, per-frame update and end to Slasher's StartSlasherStepback, DoSlasherStepback and
/// EndSlasherStepback; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherStepbackState : EnemyState
{
	public SlasherStepbackState()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherStepback();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherStepback();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherStepback();
		}
	}

}
