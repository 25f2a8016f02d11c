/*
 * The rooms the server lists for a room list or a search: a count byte, then each room. The lobby
 * keeps them for the room pages.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetRoomListResponse : Response
{
	public List<RoomData> rooms;

	public GetRoomListResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		byte count = buffer.ReadByte();
		rooms = new List<RoomData>();
		for (int i = 0; i < count; i++)
		{
			RoomData room = new RoomData();
			room.ReadData(buffer);
			rooms.Add(room);
		}
	}

	public override void ProcessLogic()
	{
		Lobby.GetInstance().RoomList = rooms;
	}
}
