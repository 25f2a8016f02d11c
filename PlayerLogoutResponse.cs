/*
 * Closes the connection on a server-forced logout, then tells the player.
 */
using UnityEngine;

class PlayerLogoutResponse : Response {

    public PlayerLogoutResponse() {

    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
    }

    public override void ProcessLogic() {
        GameApp.GetInstance().GetNetworkManager().CloseConnection();
        // During a match, when a GameUI object has an InGameUIScript, a localized message is shown
        // through that script and the generic force-logout box is skipped.
        GameObject gameui = GameObject.Find("GameUI");
        if(gameui != null) {
            InGameUIScript script = gameui.GetComponent<InGameUIScript>();
            if(script != null) {
                UIMsgBox.instance.ShowMessage(script, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_39"), 1, 39);
                return;
            }
        }
        UIMsgBox.instance.ShowForceLogoutMessage();
    }

}
