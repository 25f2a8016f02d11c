/*
 * Spawns a pickup when the server says so. ReadData takes a short sequence id, then a point byte
 * and a pickup byte, and ProcessLogic forwards them to the RandomPickUpManagerScript singleton.
 */
using System;
using UnityEngine;

public class ItemSpawnInRandomResponse : Response
{
    protected short m_sequenceID;
    protected byte pointID;
    protected byte pickupID;

    public ItemSpawnInRandomResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.m_sequenceID = bytesBuffer.ReadShort();
        this.pointID = bytesBuffer.ReadByte();
        this.pickupID = bytesBuffer.ReadByte();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        // Packets that arrive outside the Gaming state are dropped, not queued.
        if (gameWorld == null || gameWorld.State != GameState.Playing)
            return;
        if ((UnityEngine.Object)RandomPickUpManagerScript.instance != (UnityEngine.Object)null)
            RandomPickUpManagerScript.instance.SpawnItemWithPointPickUpID(this.m_sequenceID, this.pointID, this.pickupID, false);
    }
}
