using UnityEngine;

public class PlayerWaitRebirthState : PlayerState
{
	public override void NextState(Player player, float deltaTime)
	{
	}
}
