/*
 * Builds request 160 from saved void data. The constructor copies the type, level, two attribute
 * id/value pairs and two passive skill ids into arrays. GetBody writes them in a fixed 12-byte
 * layout.
 */
using UnityEngine;

public class SwVoidSpawnRequest : Request {
    protected byte swVoidType;
    protected byte swVoidLevel;
    protected byte[] swVoidAttributeId;
    protected short[] swVoidAttributeValue;
    protected short[] swVoidPassiveSkillId;

    public SwVoidSpawnRequest(SwVoidSavedata swVoidToSpawn) {
        requestID = 160;
        Debug.Log("No this request Anymore!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        swVoidType = (byte)swVoidToSpawn.GetType();
        swVoidLevel = swVoidToSpawn.GetLevel();

        // Only slots 0 and 1 are read, and the loops in GetBody also assume exactly two entries.
        swVoidAttributeId = new byte[2] { swVoidToSpawn.GetAttributeId(0), swVoidToSpawn.GetAttributeId(1) };
        swVoidAttributeValue = new short[2] { swVoidToSpawn.GetAttributeValue(0), swVoidToSpawn.GetAttributeValue(1) };

        swVoidPassiveSkillId = new short[2] { swVoidToSpawn.GetPassiveSkillId(0), swVoidToSpawn.GetPassiveSkillId(1) };

    }

    public override BytesBuffer GetBody() {
        // The size is 1+1+2+4+4: type, level, two id bytes, two value shorts and two skill shorts.
        BytesBuffer body = new BytesBuffer(1 + 1 + 1 * 2 + 2 * 2 + 2 * 2);
        body.AddByte(swVoidType);
        body.AddByte(swVoidLevel);
        // The two attribute ids are written back to back, before any of the shorts.
        body.AddBytes(swVoidAttributeId);
        for (int i = 0; i < 2; ++i) {
            body.AddShort(swVoidAttributeValue[i]);
        }

        for (int j = 0; j < 2; ++j) {
            body.AddShort(swVoidPassiveSkillId[j]);
        }

        return body;
    }
}
