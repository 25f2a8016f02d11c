/*
 * The server's description of the room this client is in, sent after a create, join or quick join
 * and again whenever a player comes, goes, changes seat or the master starts the game. A failed
 * join carries only a false flag. The lobby takes the room, its master and its rules, and the
 * match clock starts when the room turns started.
 */
using UnityEngine;

public class GetRoomDataResponse : Response
{
	public bool success;
	public RoomData room;

	public GetRoomDataResponse()
	{
	}

	//Body( bool ) 															- success
	//Body( RoomData ) 														- the room, on success
	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		success = buffer.ReadBool();
		if (success)
		{
			room = new RoomData();
			room.ReadData(buffer);
		}
	}

	public override void ProcessLogic()
	{
		Lobby lobby = Lobby.GetInstance();
		if (!success)
		{
			Debug.Log("join room failed");
			return;
		}
		bool starting = room.started && (lobby.CurrentRoom == null || !lobby.CurrentRoom.started);
		lobby.SetCurrentRoomID(room.roomID);
		lobby.CurrentRoom = room;
		lobby.MasterChannelID = room.masterChannelID;
		lobby.IsMasterPlayer = room.masterChannelID == lobby.GetChannelID();
		lobby.IsScoreWinCondition = room.winCondition;
		lobby.WinValue = room.winValue;
		lobby.DifficultMode = (EDifficultMode)room.diffMode;
		GameApp.GetInstance().GetGameMode().ModePlay = (Mode)room.gameMode;
		if (starting)
		{
			lobby.GetVSClock().Restart();
		}
	}
}
