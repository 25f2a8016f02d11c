/*
 * Uploads two flags, Twitter first and then Facebook, each written with AddBool into a two-byte
 * buffer.
 */
using UnityEngine;

public class UploadTFRequest : Request
{
    private bool bTwitter;
    private bool bFacebook;

    public UploadTFRequest(bool twitter, bool facebook)
        : base()
    {
        requestID = (short)OnlinePacketID.C_UPLOAD_TF;
        this.bTwitter = twitter;
        this.bFacebook = facebook;
    }

    public override BytesBuffer GetBody()
    {
        byte bodyLength = 2;
        BytesBuffer buffer = new BytesBuffer(bodyLength);
        buffer.AddBool(bTwitter);
        buffer.AddBool(bFacebook);
        return buffer;
    }
}
