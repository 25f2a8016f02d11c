/*
 * On each frame, applies the knocked behaviour to the player and, for the local player, zooms the
 * camera to the knocked view.
 */
using UnityEngine;

public class PlayerKnockedState : PlayerState {

	public override void NextState(Player player, float deltaTime)
	{
        player.GetKnocked();
        if (player.IsLocal())
        {
            GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToKnockedView(deltaTime);            
        }
	}
}
