/*
 * Sends request 67 to upgrade a void. Its body is only the four-byte void id.
 */
using UnityEngine;

public class SwVoidUpgradeRequest : Request {
    int mSwVoidId;

    public SwVoidUpgradeRequest(int swVoidId) {
        requestID = 67;
        mSwVoidId = swVoidId;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = new BytesBuffer(4);
        body.AddInt(mSwVoidId);

        return body;
    }
}
