/*
 * Sends request 73 with the user's cash. The amount is read when GetBody runs, not when the
 * request is built.
 */
using UnityEngine;

public class SyncCashRequest : Request
{
    public SyncCashRequest() {
        requestID = 73;
        Debug.Log("Sync Cash");
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = new BytesBuffer(4);
        body.AddInt(GameApp.GetInstance().GetUserState().GetCash());

        return body;
    }
}
