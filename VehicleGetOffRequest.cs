/*
 * Sends request 153 for leaving a vehicle, with a one-byte flag.
 */
using UnityEngine;

public class VehicleGetOffRequest : Request {
    private byte mChangeState;

    public VehicleGetOffRequest(bool changeState) {
        Debug.Log("Send VGO Request");
        requestID = 153;
        // True is sent as 1 and false as 0.
        mChangeState = (!changeState) ? (byte)0 : (byte)1;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = null;

        body = new BytesBuffer(1);
        body.AddByte(mChangeState);

        return body;
    }
}
