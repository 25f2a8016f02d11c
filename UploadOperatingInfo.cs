/*
 * Uploads spending figures and a device id: two ints, then the udid string.
 */
using UnityEngine;

public class UploadOperatingInfo : Request 
{
    private int mithrilRebirthTime;	//重生里程碑兑换勋章值
	
	private int expendDollar;	//玩家每次购买里程碑勋章支付荣誉值的总消费
    private string udid;

    public UploadOperatingInfo(int rebirthTime, int expendDols, string udid)
    {
        this.requestID = (short)OnlinePacketID.C_UPLOAD_OPERATINGINFO;
        mithrilRebirthTime = rebirthTime;
        expendDollar = expendDols;
        this.udid = udid;
    }

    public override BytesBuffer GetBody()
    {
        // Capacity is eight bytes for the ints plus udid.Length plus one, cast to byte; a null
        // udid throws here.
        byte bodyLength = (byte)(2 * 4 + udid.Length + 1);
        BytesBuffer buffer = new BytesBuffer(bodyLength);
        buffer.AddInt(mithrilRebirthTime);
        buffer.AddInt(expendDollar);
        buffer.AddString(udid);
        return buffer;
    }
}
