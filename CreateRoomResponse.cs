/*
 * Handles the server's reply to creating a room. ReadData parses the result, ProcessLogic updates
 * the lobby and UI for a real client, and ProcessRobotLogic drives a UIRobot through the same
 * outcome.
 */
using UnityEngine;

internal class CreateRoomResponse : Response 
{
	public bool success;
    public short roomID;
	public byte gameMode;
	public byte winCondition;
	public short winValue;
    public byte diffMode;
	
	public CreateRoomResponse() : base()
	{
		
	}
	
	//Body( bool ) 															- success
	//Body( short ) 														- room id
	//Body( byte ) 															- game mode
	//Body( byte ) 															- win condition
	//Body( short ) 														- win value
    //Body( byte ) 															- diff mode
    public override void ReadData( byte[] data )
    {
        BytesBuffer responseBuffer = new BytesBuffer( data );
		
		success = responseBuffer.ReadBool();
		// Room fields are read only on success; otherwise they keep their defaults, so roomID
		// stays 0.
		if ( success )
		{
	        roomID = responseBuffer.ReadShort();
			gameMode = responseBuffer.ReadByte();
			winCondition = responseBuffer.ReadByte();
			winValue = responseBuffer.ReadShort();
            diffMode = responseBuffer.ReadByte();
		}
    }

    public override void ProcessLogic()
    {
        // Failure is either a false flag or a room id of -1. The UI is notified only if its
        // instance exists.
        if ( success == false || roomID == -1 )
        {
            if ( VSRoomUIScript.mInstance != null )
            {
                VSRoomUIScript.mInstance.OnCreateRoomFail();
            }
        }
        else
        {
            Lobby lobby = Lobby.GetInstance();
            lobby.SetCurrentRoomID( roomID );
			
			Mode mode = (Mode) gameMode;
			GameApp.GetInstance().GetGameMode().ModePlay = mode;
			lobby.IsScoreWinCondition = winCondition;
			lobby.WinValue = winValue;
			lobby.IsMasterPlayer = true;
            lobby.DifficultMode = (EDifficultMode)diffMode;

            // The creator becomes master, and its own channel id is recorded as the master
            // channel.
            lobby.MasterChannelID = Lobby.GetInstance().GetChannelID();
			
            Debug.Log( "set current room ID as:" + roomID );
			
			// Only coop modes with the room UI open fetch room data at once and switch to the
			// wait-partner page.
			if (GameApp.GetInstance().GetGameMode().IsCoopMode((Mode)gameMode) && VSRoomUIScript.mInstance != null)
			{	
				GetRoomDataRequest getRoomDataReq = new GetRoomDataRequest( lobby.GetCurrentRoomID() );
				GameApp.GetInstance().GetNetworkManager().SendRequest( getRoomDataReq );
				VSRoomUIScript.mInstance.ChangePage( RoomPage.WaitParnterPage );
			}
        }
    }
	
	public override void ProcessRobotLogic( UIRobot robot )
	{
		// The robot path treats a false flag or a room id of -1 as failure. Failure while idle clears the sending flag; any
		// other state is logged as an error.
		if ( success == false || roomID == -1 )
		{
			if ( robot.State == robot.IdleState )
			{
				robot.sendingCreatingRoomRequest = false;
			}
			else
			{
				Debug.LogError( "..." + robot.State );
			}
		}
		else
		{
	        robot.lobby.SetCurrentRoomID( roomID );
			robot.lobby.IsMasterPlayer = true;
			robot.sendingCreatingRoomRequest = false;
			// Success puts the robot in the master-in-room state and registers an idle RobotRoom
			// with its UI.
			robot.SetState( robot.MasterInRoomState );
			
			RobotRoom room = new RobotRoom();
			room.roomID = roomID;
			room.rrState = RobotRoomState.Idle;
			robot.uiScript.AddRoom( room );
		}
	}
}
