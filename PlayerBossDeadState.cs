/*
 * Dead state for a boss player. Start and End do nothing, and Update only tests whether a local
 * player's death animation has completed.
 */
using UnityEngine;

public class PlayerBossDeadState : PlayerBossState
{
    public PlayerBossDeadState() 
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
	}

	public override void Update(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;

        if (player.IsLocal() && player.DeadAnimationCompleted())
        {

        }
    }

    public override void End(GameUnit gameUnit)
    { }
}
