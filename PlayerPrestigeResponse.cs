/*
 * Reads the result of a prestige request. On success it replaces the local player's loadouts with
 * the ones the server sent and passes the new prestige and experience to the player info screen.
 * Any other outcome shows an error box.
 */
using UnityEngine;

public class PlayerPrestigeResponse : Response {
    private int mErrorCode;
    private byte pretige;
    private int exp;
    private byte mCustomizeSize;
    private OnlineCustomizeData[] mCustomizeDataArray;

    public PlayerPrestigeResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        mErrorCode = buffer.ReadInt();
        pretige = buffer.ReadByte();
        exp = buffer.ReadInt();
        // The loadout count and records follow only on success, so mCustomizeDataArray stays null
        // after a failed request.
        if(mErrorCode == SwErrorCode.SUCCESS) {
            mCustomizeSize = buffer.ReadByte();
            mCustomizeDataArray = new OnlineCustomizeData[mCustomizeSize];
            for(int i = 0; i < mCustomizeSize; ++i) {
                mCustomizeDataArray[i] = new OnlineCustomizeData();
                // Each record reader fills the data object it wraps, so the array element is
                // populated by reading from the shared buffer.
                OnlineCustomizeRec100 onlineCustomizeRec = new OnlineCustomizeRec100(mCustomizeDataArray[i]);
                onlineCustomizeRec.ReadData(buffer);
            }
        }
    }

    public override void ProcessLogic() {
        Debug.Log("mErrorCode = " + mErrorCode);
        UIMsgBox.instance.CloseMessage();
        if(PlayerInfoUI.mLocalInstance != null) {
        	if(mErrorCode == SwErrorCode.SUCCESS) {
        	
    			// Builds a new array of objects made with the copy constructor before handing it
    			// to the user state.
    			OnlineCustomizeData[] dataArray = new OnlineCustomizeData[mCustomizeDataArray.Length];
                for(int i = 0; i < dataArray.Length; ++i) {
                	dataArray[i] = new OnlineCustomizeData(mCustomizeDataArray[i]);
				}
				GameApp.GetInstance().GetUserState().GetOnlinePlayer().SetOnlineCustomizeArray(dataArray);
        	
        		PlayerInfoUI.mLocalInstance.PrestigeComplete(pretige, exp);
        	}
        	else {
        		UIMsgBox.instance.ShowErrorCodeMessage(mErrorCode);
        	}
        }
        else {
        	UIMsgBox.instance.ShowErrorCodeMessage(mErrorCode);
        }
    }

    

}
