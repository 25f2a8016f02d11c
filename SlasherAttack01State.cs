/// <summary>
/// Routes start, per-frame update and end to Slasher's StartSlasherAttack01, DoSlasherAttack01 and
/// EndSlasherAttack01; for an enemy that is not a Slasher, each phase does nothing.
/// </summary>
public class SlasherAttack01State : EnemyState
{
	public SlasherAttack01State()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.StartSlasherAttack01();
		}
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.DoSlasherAttack01();
		}
	}
	public override void End(Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		
		if (slasher != null) {
			slasher.EndSlasherAttack01();
		}
	}

}
