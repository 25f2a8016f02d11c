/*
 * Sends request 68 to confirm an upgrade. Its body is only the four-byte void id.
 */
using UnityEngine;

public class SwVoidUpgradeConfirmRequest : Request {
    int mSwVoidId;

    public SwVoidUpgradeConfirmRequest(int swVoidId) {
        requestID = 68;
        mSwVoidId = swVoidId;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = new BytesBuffer(4);
        body.AddInt(mSwVoidId);

        return body;
    }
}
