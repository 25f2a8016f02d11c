/// <summary>
/// Hands the start, per-frame update and end of this state to the enemy's StartGotHit, DoGotHit and
/// EndGotHit, keeping no data of its own.
/// </summary>
public class GotHitState : EnemyState
{
	public GotHitState()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		enemy.StartGotHit();
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		enemy.DoGotHit();
	}
	public override void End(Enemy enemy)
	{
		enemy.EndGotHit();
	}

}
