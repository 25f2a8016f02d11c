/*
 * Puts a remote player into the boss state that the message's id selects from
 * PlayerBossState.States. Players that are not the boss are left unchanged, and an unknown player
 * id only logs a message.
 */
using UnityEngine;

public class PlayerBossStateResponse : Response
{
    protected int playerID;
    protected byte stateID;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
        stateID = buffer.ReadByte();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        RemotePlayer player = gameWorld.GetRemotePlayerByUserID(playerID);
        if (player != null)
        {
            if (player.IsBoss)
            {
                
                GameUnitState state = PlayerBossState.States[stateID];
         
                player.SetState(state);
            }
        }
        else
        {
            Debug.Log("player is null");
        }

    }
}
