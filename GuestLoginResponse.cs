/*
 * Stores the channel ID the server gives a guest login in the lobby, records the current time as
 * the last sync moment, and sends whichever main menu is open to the multiplayer menu.
 */
using UnityEngine;
using MainMenu2DScript = MainMenuScript;

public class GuestLoginResponse : Response {
    private int channelID;

    public GuestLoginResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        channelID = buffer.ReadInt();
    }
    
    public override void ProcessLogic() {
        TimeManager.GetInstance().LastSynTime = Time.time;
        Lobby.GetInstance().SetChannelID(channelID);
        // Only the first menu instance found is used; when only the lobby is open, nothing further
        // happens.
        if(MainMenuScript.mInstance != null) {
            MainMenuScript.mInstance.GotoMultiMenu();
            MainMenuScript.mInstance.CorrectLogin();
        }
        else if(MainMenu2DScript.mInstance != null) {
            MainMenu2DScript.mInstance.GotoMultiMenu();
            MainMenu2DScript.mInstance.CorrectLogin();
        }
        else if(LobbyScript.mInstance != null) {
            
        }
    }

    public override void ProcessRobotLogic(UIRobot robot) {
        
    }

}
