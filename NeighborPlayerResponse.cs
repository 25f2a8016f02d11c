/*
 * Has a medic heal a nearby teammate. The packet gives the healer's id, then the healed player's
 * id. ProcessLogic, only during Gaming, looks both up and calls HealOthers through the healer's
 * mSwVoid cast to SwVoidMedic.
 */
using UnityEngine;

public class NeighborPlayerResponse : Response
{
    private int OwnerID;
    private int ID;

    public NeighborPlayerResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.OwnerID = bytesBuffer.ReadInt();
        this.ID = bytesBuffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        Debug.Log((object)("Heal Player: " + (object)this.ID));
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null || gameWorld.State != GameState.Playing)
            return;
        Player playerByUserId1 = gameWorld.GetPlayerByUserID(this.ID);
        Player playerByUserId2 = gameWorld.GetPlayerByUserID(this.OwnerID);
        // If either player is missing or the healer has no mSwVoid, processing ends with no heal.
        if (playerByUserId1 == null || playerByUserId2 == null || playerByUserId2.mSwVoid == null)
            return;
        ((SwVoidMedic)playerByUserId2.mSwVoid).HealOthers(playerByUserId1);
    }
}
