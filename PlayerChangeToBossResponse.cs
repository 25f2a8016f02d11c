/*
 * Turns a player into the boss. The matching remote or local player gets its avatar refreshed to
 * the sent enemy type and is dropped at a VS spawn point; the local player also enters the boss
 * idle state. When the battle logic is a GiantBetrayalModeLogic, the mode records the boss, enters
 * the fighting phase, resets the mutant HUD and closes the score page.
 */
using UnityEngine;

public class PlayerChangeToBossResponse : Response
{

    protected int playerID;
    protected byte type;
    /// <summary>
    /// When true, the boss win time is set to 120 seconds below; when false, SetPlayerBossWinTime
    /// is not called.
    /// </summary>
    protected bool newSpawn;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
        type = buffer.ReadByte();
        newSpawn = buffer.ReadBool();
    }

    public override void ProcessLogic()
    {

        int localPlayerID = Lobby.GetInstance().GetChannelID();
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        Player BossPlayer = null;
        if (gameWorld != null)
        {
            if (playerID != localPlayerID)
            {
                RemotePlayer player = gameWorld.GetRemotePlayerByUserID(playerID);
                if (player != null)
                {
                    player.RefreshAvatar((EnemyType)type);
                    BossPlayer = player;
                    player.DropAtSpawnPositionVS();
                }
                else
                {
                    Debug.Log("player is null");
                }
            }
            else
            {
                Player localPlayer = gameWorld.GetLocalPlayer();
                if (localPlayer != null)
                {
                    localPlayer.RefreshAvatar((EnemyType)type);
                    BossPlayer = localPlayer;

                    localPlayer.DropAtSpawnPositionVS();
                    localPlayer.SetState(Player.BOSS_IDLE_STATE);
                }
            }
        }

        // BossPlayer stays null when the world or the player is missing, and SetPlayerBoss then
        // receives null.
        GiantBetrayalModeLogic giantBetrayalModeLogic = gameWorld != null ? gameWorld.VsBattleLogic as GiantBetrayalModeLogic : null;
        if (giantBetrayalModeLogic != null)
        {

            if(newSpawn == true)
            giantBetrayalModeLogic.SetPlayerBossWinTime(120.0f);

            giantBetrayalModeLogic.SetPlayerBoss(BossPlayer);
            giantBetrayalModeLogic.State = GiantBetrayalModeLogic.EGiantBetrayalState.FIGHTING_BOSS;
            if (MutantHUD.mInstance != null)
            {
                MutantHUD.mInstance.Reset();
            }


            if (HUDBase.instance != null)
            {
                ((HUDOnline)HUDBase.instance).OpenScorePage(false);
            }

        }

    }

}
