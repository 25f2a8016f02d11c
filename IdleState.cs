/*
 * Hands idle behaviour to the current weapon. Start tells the weapon to enter its idle state if
 * one exists, and on each frame NextState updates it with the frame time.
 */
using UnityEngine;

public class IdleState : PlayerState
{
    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        if (player.GetWeapon() != null)
        {
            player.GetWeapon().StartIdleState();
        }
    }

    public override void NextState(Player player, float deltaTime)
    {
        player.GetWeapon().UpdateIdleState(deltaTime);
    }
}
