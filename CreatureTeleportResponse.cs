/*
 * Reads an enemy id and a position scaled by ten. It then stores the position in that enemy's
 * teleport state data, creating that entry if needed.
 */
using UnityEngine;

public class CreatureTeleportResponse : Response {
    private int mEnemyID;
    private Vector3 position;
    public CreatureTeleportResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        // The id arrives as a short and is looked up under the key "E_" plus the number.
        mEnemyID = buffer.ReadShort();
        // The shorts are tenths of a unit, so 123 becomes 12.3.
        position.x = buffer.ReadShort() / 10.0f;
        position.y = buffer.ReadShort() / 10.0f;
        position.z = buffer.ReadShort() / 10.0f;
    }

    public override void ProcessLogic() {
        Enemy enemy = GameApp.GetInstance().GetGameWorld().GetEnemyByID("E_" + mEnemyID);
        if (enemy != null) {
            // The entry is created on first use, so the cast below has data to read.
            if (!enemy.StateData.ContainsKey(Myth370.TELEPORT_STATE)) {
                enemy.StateData.Add(Myth370.TELEPORT_STATE, new TeleportState.MyData());
            }

            TeleportState.MyData _data = enemy.StateData[Myth370.TELEPORT_STATE] as TeleportState.MyData;
            _data.Postition = position;
        }
    }
}
