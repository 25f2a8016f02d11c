/*
 * Handles a player who has lost. Start stops firing. Once DoVSLose returns true for the local
 * player, NextState shows the game-over screen and plays the lose music.
 */
using UnityEngine;

public class PlayerLoseState : PlayerState
{

    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        Weapon currentWeapon = player.GetWeapon();
        if (currentWeapon != null)
        {
            currentWeapon.StopFire();
        }
    }

    public override void NextState(Player player, float deltaTime)
    {
        if (player.DoVSLose() && player.IsLocal())
        {
            // In single-player, the respawn and portal-off effects play once and the player is
            // hidden, unless the player came here from death. PortalEndPlayed stops this from
            // repeating on later frames.
            if (GameApp.GetInstance().GetGameMode().IsSingle() && !player.IsFromDead && !player.PortalEndPlayed)
            {
                EffectPool.GetInstance().GetEffectPool(EffectPoolType.RESPAWN_1).CreateObject(
                    player.GetPosition(), player.GetTransform().forward, Quaternion.identity);
                EffectPool.GetInstance().GetEffectPool(EffectPoolType.PORTAL_OFF).CreateObject(
                    player.GetPosition(), player.GetTransform().forward, Quaternion.identity);

                player.PlayerInvisible();
                player.PortalEndPlayed = true;
            }

            if (MissionDetailsHUD.m_Instance != null)
            {
                MissionDetailsHUD.m_Instance.ClearMessage();
            }

            GameApp.GetInstance().GetGameWorld().SetGameState(GameState.GameOverUILose);
            // This runs on every frame, so the music is started only when it is not already
            // playing.
            if (!AudioManager.GetInstance().IsPlayingMusic(AudioName.BGM_LOSE))
            {
                AudioManager.GetInstance().PlayMusic(AudioName.BGM_LOSE);
            }
        }
    }


}
