/*
 * Reads the loadout records the server confirms after an upload and replaces the online player's
 * loadouts with copies of them.
 */
using UnityEngine;

public class UploadLoadoutResponse : Response {
    private byte mCustomizeSize;
    private OnlineCustomizeData[] mCustomizeDataArray;

    public UploadLoadoutResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        // A count byte limits the list to 0–255 records, and a zero count gives an empty array
        // that still replaces the stored loadouts.
        mCustomizeSize = buffer.ReadByte();
        mCustomizeDataArray = new OnlineCustomizeData[mCustomizeSize];
        for(int i = 0; i < mCustomizeSize; ++i) {
    		mCustomizeDataArray[i] = new OnlineCustomizeData();
            OnlineCustomizeRec100 onlineCustomizeRec = new OnlineCustomizeRec100(mCustomizeDataArray[i]);
            onlineCustomizeRec.ReadData(buffer);
		}
    }

    public override void ProcessLogic() {
    
		OnlineCustomizeData[] dataArray = new OnlineCustomizeData[mCustomizeDataArray.Length];
        for(int i = 0; i < dataArray.Length; ++i) {
        	dataArray[i] = new OnlineCustomizeData(mCustomizeDataArray[i]);
		}
		GameApp.GetInstance().GetUserState().GetOnlinePlayer().SetOnlineCustomizeArray(dataArray);
    }
    
}
