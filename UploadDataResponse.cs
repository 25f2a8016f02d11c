/*
 * Passes the server's registration flag from a save-data upload to whichever main menu is open; if
 * neither menu exists, the response is ignored.
 */
using UnityEngine;
using MainMenu2DScript = MainMenuScript;

public class UploadDataResponse : Response {
    private bool mIsRegist;

    public UploadDataResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        mIsRegist = buffer.ReadBool();
    }

    public override void ProcessLogic() {
        if(MainMenuScript.mInstance != null) {
            MainMenuScript.mInstance.OnUploadDataComplete(mIsRegist);
        }
        else if(MainMenu2DScript.mInstance != null) {
            MainMenu2DScript.mInstance.OnUploadDataComplete(mIsRegist);
        }
    }
    
}
