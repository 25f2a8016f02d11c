/// <summary>
/// Hands the start, per-frame update and end of this state to the enemy's StartGraveBorn,
/// DoGraveBorn and EndGraveBorn, keeping no data of its own.
/// </summary>
public class GraveBornState : EnemyState
{
	public GraveBornState()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		enemy.StartGraveBorn();
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.DoGraveBorn();
	}
	public override void End(Enemy enemy)
	{
		enemy.EndGraveBorn();
	}

}
