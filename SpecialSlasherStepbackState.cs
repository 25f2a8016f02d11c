/// <summary>
/// Forwards each lifecycle call of this state to the matching SpecialSlasher method; for any other
/// enemy type, the as-cast gives null and every call does nothing.
/// </summary>
public class SpecialSlasherStepbackState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		SpecialSlasher slasher = enemy as SpecialSlasher;
		if (slasher != null)
			slasher.StartSpecialSlasherStepback ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		SpecialSlasher slasher = enemy as SpecialSlasher;
		if (slasher != null)
			slasher.DoSpecialSlasherStepback ();
	}
	
	public override void End (Enemy enemy)
	{
		SpecialSlasher slasher = enemy as SpecialSlasher;
		if (slasher != null)
			slasher.EndSpecialSlasherStepback ();
	}
}
