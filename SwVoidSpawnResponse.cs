/*
 * Handles a message that spawns the local player's SwVoid. ReadData unpacks the owner, type and
 * level, plus two attribute IDs, two attribute values and two passive skill IDs in that fixed
 * order. ProcessLogic calls SpawnLocalSwVoid only when the owner matches the local player.
 */
using System;
using UnityEngine;

public class SwVoidSpawnResponse : Response
{
    private int swVoidOwnerId;
    protected Byte swVoidType;
    protected Byte swVoidLevel;
    protected Byte[] swVoidAttributeId;
    protected Int16[] swVoidAttributeValue;
    protected Int16[] swVoidPassiveSkillId;

    public SwVoidSpawnResponse() : base () {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        Debug.Log("No this Response Anymore!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        this.swVoidOwnerId = buffer.ReadInt();
        swVoidType = buffer.ReadByte();
        swVoidLevel = buffer.ReadByte();
        swVoidAttributeId = new byte[2];
        swVoidAttributeId[0] = buffer.ReadByte();
        swVoidAttributeId[1] = buffer.ReadByte();
        swVoidAttributeValue = new Int16[2];
        swVoidAttributeValue[0] = buffer.ReadShort();
        swVoidAttributeValue[1] = buffer.ReadShort();
        swVoidPassiveSkillId = new Int16[2];
        swVoidPassiveSkillId[0] = buffer.ReadShort();
        swVoidPassiveSkillId[1] = buffer.ReadShort();
    }

    public override void ProcessLogic() {
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null) {
			return;
		}
        // In VS modes the message is ignored outside battle; in other modes it is processed in any
        // world state.
        if (world.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode()) {
            return;
        }
        // The owner ID is compared with the channel ID, not a user ID, and a match for any other
        // player does nothing.
        if (world.GetLocalPlayer().GetChannelID() == this.swVoidOwnerId) {
            world.SpawnLocalSwVoid();
        }
    }
}
