/*
 * Passes the player's attack state start, per-frame update and end on to the equipped weapon, and
 * does nothing when there is no weapon.
 */
using UnityEngine;

public class AttackState : PlayerState
{
	public override void Start(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		if (player.GetWeapon() != null)
		{
			player.GetWeapon().StartAttackState();
		}
	}

	public override void NextState(Player player, float deltaTime)
	{
		if (player.GetWeapon() != null)
		{
			player.GetWeapon().UpdateAttackState(deltaTime);
		}
	}

	public override void End(GameUnit gameUnit)
	{
		Player player = gameUnit as Player;
		if (player.GetWeapon() != null)
		{
			player.GetWeapon().EndAttackState();
		}
	}
}
