/*
 * Sends request 169 with a void state, a position packed as three shorts, a target id and an enemy
 * id. The body is always 13 bytes.
 */
using UnityEngine;

public class SwVoidStateRequest : Request {
    protected byte state;
    protected short x;
    protected short y;
    protected short z;
    protected int targetID;
    protected short enemyID;

    public SwVoidStateRequest(ESwVoidStateID state, short enemyID, int targetID, Vector3 pos) {
        requestID = 169;
        this.state = (byte)state;
        this.targetID = targetID;
        this.enemyID = enemyID;
        // Each coordinate is multiplied by 10 and truncated, so 12.34 becomes 123. Coordinates
        // must stay within about ±3276 to fit a short.
        this.x = (short)(pos.x * 10.0f);
        this.y = (short)(pos.y * 10.0f);
        this.z = (short)(pos.z * 10.0f);
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = null;

        body = new BytesBuffer(1 + 2 + 2 + 2 + 4 + 2);
        body.AddByte(state);
        body.AddShort(x);
        body.AddShort(y);
        body.AddShort(z);
        body.AddInt(targetID);
        body.AddShort(enemyID);

        return body;
    }
}
