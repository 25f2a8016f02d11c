/*
 * Turns a player boss back into a normal player. The packet is one int channel id, and
 * ProcessLogic branches on whether that id is this client's own.
 */
using System;
using UnityEngine;

public class PlayerBossChangeToPlayerResponse : Response
{
    protected int playerID;

    public PlayerBossChangeToPlayerResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        this.playerID = new BytesBuffer(data).ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null)
            return;
        // This check comes first, so a missing local player also stops the remote branch.
        LocalPlayer localPlayer = gameWorld.GetLocalPlayer();
        if (localPlayer == null)
            return;
        // The local branch restores the saved customization and skills, clears IsBoss, and resets
        // touch sensitivity and the camera's vertical angle. It then respawns at the seat's VS
        // point and, in VS mode, recreates the player sign.
        if (this.playerID == Lobby.GetInstance().GetChannelID())
        {
            localPlayer.GetUserState().LoadCurrentCustomize(true, ECharacter.NONE);
            localPlayer.InitSkills();
            localPlayer.IsBoss = false;
            if (localPlayer.inputController != null)
                localPlayer.inputController.ResetSensitivity(localPlayer.GetUserState().TouchInputSensitivity, false);
            ThirdPersonStandardCameraScript cameraScript = ((Component)Camera.mainCamera).GetComponent<ThirdPersonStandardCameraScript>();
            if ((UnityEngine.Object)null != (UnityEngine.Object)cameraScript)
                cameraScript.ResetAngleV();
            localPlayer.ReSpawnAtPointVS((int)localPlayer.GetSeatID());
            if (GameApp.GetInstance().GetGameMode().IsVSMode())
                localPlayer.CreatePlayerSign();
        }
        else
        {
            RemotePlayer playerByUserId = gameWorld.GetRemotePlayerByUserID(this.playerID);
            if (playerByUserId == null)
                return;
            playerByUserId.IsBoss = false;
            // Remote players respawn at their seat point in VS mode and through ReSpawnPVE
            // otherwise; only VS mode adds a player sign.
            if (GameApp.GetInstance().GetGameMode().IsVSMode())
                playerByUserId.ReSpawnAtPointVS((int)playerByUserId.GetSeatID());
            else
                playerByUserId.ReSpawnPVE();
            if (!GameApp.GetInstance().GetGameMode().IsVSMode())
                return;
            playerByUserId.CreatePlayerSign();
        }
    }
}
