/*
 * Fails the mission once a local player's rebirth timer is ready, unless coop rebirth blocks that
 * timer.
 */
using UnityEngine;

public class PlayerWaitRebirthState : PlayerState
{
	public override void NextState(Player player, float deltaTime)
	{
		LocalPlayer localPlayer = player as LocalPlayer;
		if (localPlayer != null && !localPlayer.IsCoopRebirthTimerBlock && player.GetRebirthTimer().Ready())
		{
			player.OnMissionFail();
		}
	}
}
