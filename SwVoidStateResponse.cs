/*
 * Applies a SwVoid state change for another player. ReadData takes the owner's user ID, a state
 * byte, a position as three shorts in tenths, a target ID and an enemy ID, and ProcessLogic passes
 * them all to the owner's SwVoid.
 */
using System;
using UnityEngine;

public class SwVoidStateResponse : Response
{
    protected int swVoidOwnerPlayerId;
    protected Byte state;
    protected Int16 x, y, z;
    protected int targetID;
    protected Int16 enemyID;

	public SwVoidStateResponse() : base () {
	}

	public override void ReadData(byte[] data) {
		BytesBuffer buffer = new BytesBuffer(data);
        swVoidOwnerPlayerId = buffer.ReadInt();
		state  = buffer.ReadByte();
		x = buffer.ReadShort();
		y = buffer.ReadShort();
        z = buffer.ReadShort();
        targetID = buffer.ReadInt();
        enemyID = buffer.ReadShort();
	}

    public override void ProcessLogic()
    {
		GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null)
        {
            return;
        }
		if(world.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode()) {
			return;
		}

        Player owner = world.GetPlayerByUserID(this.swVoidOwnerPlayerId);
		// Messages about the local player's SwVoid are ignored; only other players' SwVoids change
		// state here.
		if (owner == world.GetLocalPlayer())
            return;

		if(owner == null)
		{
			return;
		}

        ESwVoidStateID svState = (ESwVoidStateID)state;
        if (owner.mSwVoid != null) {
            // The position is rescaled from tenths, so (105, 0, -32) becomes (10.5, 0, -3.2).
            owner.mSwVoid.ChangeStateFromResponse(svState, new Vector3(x / 10f, y / 10f, z / 10f), this.targetID, this.enemyID);
        }
    }
}
