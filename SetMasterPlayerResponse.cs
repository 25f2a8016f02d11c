/*
 * Records which player the server chose as room host, marking the local client as host when that
 * ID equals its own channel ID.
 */
using UnityEngine;

class SetMasterPlayerResponse : Response {

    public int playerID;
    
    public SetMasterPlayerResponse() {
        
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
    }

    public override void ProcessLogic() {
        if(playerID == Lobby.GetInstance().GetChannelID()) {
            Lobby.GetInstance().IsMasterPlayer = true;
        }
        else {
            Lobby.GetInstance().IsMasterPlayer = false;
        }
        // Stored for every player so non-host clients also know the host's channel; the robot path
        // sets only the flag.
        Lobby.GetInstance().MasterChannelID = playerID;
    }

    public override void ProcessRobotLogic(UIRobot robot) {
        if(playerID == robot.lobby.GetChannelID()) {
            robot.lobby.IsMasterPlayer = true;
        }
        else {
            robot.lobby.IsMasterPlayer = false;
        }
    }

}
