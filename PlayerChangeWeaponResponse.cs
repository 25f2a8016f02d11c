/*
 * Switches a remote player's weapon to the bag slot sent by the server.
 */
using UnityEngine;

class PlayerChangeWeaponResponse : Response
{

    protected int playerID;
    protected byte bagIndex;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
        bagIndex = buffer.ReadByte();
    }

    public override void ProcessLogic()
    {

        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null)
        {
            return;
        }
        // In VS modes the switch is ignored unless the world is playing.
        if(gameWorld.State != GameState.Playing &&GameApp.GetInstance().GetGameMode().IsVSMode()){
             return;
        }
        RemotePlayer player = gameWorld.GetRemotePlayerByUserID(playerID);
        // The slot change is applied only when the player's game object exists and has at least
        // one child transform; otherwise the message is dropped.
        if (player != null && player.GetObject() != null && player.GetObject().transform.childCount > 0)
        {
            player.ChangeWeaponInBag(bagIndex);
        }
    }

}
