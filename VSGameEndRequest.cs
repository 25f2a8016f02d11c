/*
 * Sends request 128 with an empty body.
 */
using UnityEngine;

public class VSGameEndRequest : Request {
    public VSGameEndRequest() {
        requestID = 128;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = new BytesBuffer(0);

        return body;
    }
}
