/*
 * Applies an inner-state change to a remote boss player. ReadData parses the user id, state id and
 * inner state byte. ProcessLogic looks up the state in PlayerBossState.States by its id and calls
 * ChangeInnerState for that player. An unknown player only produces a log line.
 */
using UnityEngine;

public class PlayerBossStateInnerStateResponse : Response
{

    protected int playerID;
    protected byte stateID;
    protected byte InnerState;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
        stateID = buffer.ReadByte();
        InnerState = buffer.ReadByte();

    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        RemotePlayer player = gameWorld.GetRemotePlayerByUserID(playerID);
        if (player != null)
        {
            PlayerBossState State = PlayerBossState.States[stateID] as PlayerBossState;

            State.ChangeInnerState(player, InnerState);
        }
        else
        {
            Debug.Log("player is null");
        }
    }
}
