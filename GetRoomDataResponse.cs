/*
 * The server's description of the room this client is in, sent after a create, join or quick join
 * and again whenever a player comes, goes, changes seat or the master starts the game. A failed
 * join carries only a false flag. The lobby takes the room, its master and its rules; when the room
 * turns started the match clock starts and the room's level loads: the VS map of its map id, or the
 * co-op stage of that id at the boss or survival sub-stage of its mode.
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
			UserState userState = GameApp.GetInstance().GetUserState();
			userState.SetSelectedNetIndex((byte)(room.mapID - 1));
			userState.SetSelectedDifficultMode(lobby.DifficultMode);
			GameMode gameMode = GameApp.GetInstance().GetGameMode();
			LevelConfig config = gameMode.IsVSMode() ? userState.GetVSLevelConfig(0, userState.GetSelectedNetIndex())
				: userState.GetLevelConfig(userState.GetSelectedNetIndex(), gameMode.ModePlay == Mode.Boss ? Global.BOSS_SUB_STAGE_ID : Global.SURVIVAL_SUB_STAGE_ID);
			GameWorld.LoadLevel(config.levelName, ELevelType.GAME);
		}
	}
}
