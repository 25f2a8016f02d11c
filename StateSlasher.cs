/// <summary>
/// Each class is a stateless adapter for one Slasher weapon action. Its Start, Update and End cast
/// the enemy to Slasher and call that Slasher's Start…, Do… and End… method for the action. The
/// state machine sets the order: Start on entry, Update each tick and End on exit. All timing and
/// per-unit data therefore live in Slasher, and one instance of each state can serve many enemies.
/// If the enemy is not a Slasher, the as-cast yields null and the call is skipped instead of
/// throwing.
/// </summary>
public class SlasherWeaponAttackedState : EnemyState
{
	/// <summary>
	/// Runs once when the state is entered; the Slasher method sets up the action.
	/// </summary>
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponAttacked ();
	}
	
	/// <summary>
	/// Called every tick while the state is active; deltaTime is not forwarded, so the Slasher
	/// method must get timing by other means.
	/// </summary>
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponAttacked ();
	}
	
	/// <summary>
	/// Runs on exit, so the Slasher method can undo whatever its Start set up.
	/// </summary>
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponAttacked ();
	}
}
/// <summary>
/// Same forwarding pattern, bound to the blade methods.
/// </summary>
public class SlasherWeaponBladeState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponBlade ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponBlade ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponBlade ();
	}
}
/// <summary>
/// Each dash stage is its own state with its own Start and End. Moving from one stage to the next
/// therefore runs the previous stage's End.
/// </summary>
public class SlasherWeaponDash01State : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponDash01 ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponDash01 ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponDash01 ();
	}
}
/// <summary>
/// Second dash stage; forwards to the Dash02 methods.
/// </summary>
public class SlasherWeaponDash02State : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponDash02 ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponDash02 ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponDash02 ();
	}
}
/// <summary>
/// Third dash stage; forwards to the Dash03 methods.
/// </summary>
public class SlasherWeaponDash03State : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponDash03 ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponDash03 ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponDash03 ();
	}
}
/// <summary>
/// Forwards to the weapon-drop methods.
/// </summary>
public class SlasherWeaponDropState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponDrop ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponDrop ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponDrop ();
	}
}
/// <summary>
/// Forwards to the weapon-get methods.
/// </summary>
public class SlasherWeaponGetState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponGet ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponGet ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponGet ();
	}
}
/// <summary>
/// Forwards to the weapon idle methods.
/// </summary>
public class SlasherWeaponIdleState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponIdle ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponIdle ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponIdle ();
	}
}
/// <summary>
/// Forwards to the Range01 methods.
/// </summary>
public class SlasherWeaponRange01State : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponRange01 ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponRange01 ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponRange01 ();
	}
}
/// <summary>
/// Forwards to the weapon run methods.
/// </summary>
public class SlasherWeaponRunState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponRun ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponRun ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponRun ();
	}
}
/// <summary>
/// Forwards to SlasherWeaponStepback methods on Slasher, separate from SpecialSlasher's own
/// stepback state.
/// </summary>
public class SlasherWeaponStepbackState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponStepback ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponStepback ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponStepback ();
	}
}
/// <summary>
/// Forwards to the wave methods.
/// </summary>
public class SlasherWeaponWaveState : EnemyState
{
	public override void Start (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.StartSlasherWeaponWave ();
	}
	
	public override void Update (Enemy enemy, float deltaTime)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.DoSlasherWeaponWave ();
	}
	
	public override void End (Enemy enemy)
	{
		Slasher slasher = enemy as Slasher;
		if (slasher != null)
			slasher.EndSlasherWeaponWave ();
	}
}
