/*
 * Sends request 66, whose body is only the four-byte void id.
 */
using UnityEngine;

public class SwVoidResolveRequest : Request {
    int mSwVoidId;

    public SwVoidResolveRequest(int swVoidId) {
        requestID = 66;
        mSwVoidId = swVoidId;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = new BytesBuffer(4);
        body.AddInt(mSwVoidId);

        return body;
    }
}
