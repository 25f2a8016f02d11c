/*
 * Sends request 72 with the user's mithril. The value is read when GetBody runs, not at
 * construction.
 */
using UnityEngine;

public class SyncMithrilRequest : Request
{
    public SyncMithrilRequest() {
        requestID = 72;
        Debug.Log("Sync Mithril");
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body = new BytesBuffer(4);
        body.AddInt(GameApp.GetInstance().GetUserState().GetMithril());

        return body;
    }
}
