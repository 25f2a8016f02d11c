/*
 * Uploads store data. A recordset built from the app's current UserState writes its global block
 * and then its equipment block into one 512-byte buffer, in that order.
 */
using UnityEngine;

public class UploadStoreDataRequest : Request
{
    protected UserState userState;

    public UploadStoreDataRequest(UserState userState)
        : base()
    {
        requestID = (short)OnlinePacketID.C_UPLOAD_STORE_DATA;

        this.userState = userState;
    }

    public override BytesBuffer GetBody()
    {
        UserState userState = GameApp.GetInstance().GetUserState();
        IRecordset recordset = RecordFactory.CreateRecord("120", userState);
        BytesBuffer buffer = new BytesBuffer(512);
        recordset.SaveGlobalBuffer(buffer);  //150
        recordset.SaveEquipBuffer(buffer);   //30*2
        return buffer;
    }
}
