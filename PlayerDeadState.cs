/*
 * Decides what follows death once the death animation has finished. In VS mode the local player
 * asks the server to wait for a VS rebirth and hides itself. Outside VS mode it waits for rebirth
 * if StartWaitRebirth allows, and otherwise fails the mission. Remote players are only hidden, and
 * only in VS mode.
 */
using UnityEngine;

public class PlayerDeadState : PlayerState
{
    public override void NextState(Player player, float deltaTime)
    {
        if (player.IsLocal())
        {
            if (player.DeadAnimationCompleted())
            {
                if (GameApp.GetInstance().GetGameMode().IsVSMode())
                {                   
                    LocalPlayer localPlayer = player as LocalPlayer;
                    if (localPlayer != null)
                    {
                        localPlayer.SendWaitVSRebirthRequest();
                    }
                    player.GetObject().SetActive(false);
                }
                else
                {
                    if (player.StartWaitRebirth())
                    {
                        player.SetState(Player.WAIT_REBIRTH_STATE);
                    }
                    else
                    {
                        player.OnMissionFail();
                    }
                }
            }
        }
        else //remote target
        {
            if (player.DeadAnimationCompleted() && GameApp.GetInstance().GetGameMode().IsVSMode())
            {
                player.GetObject().SetActive(false);
            }
        }
    }
}
