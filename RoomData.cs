/*
 * One room as the game server describes it: id, mode, map, win rule, difficulty, master and its
 * seats. An empty seat is null; a taken seat holds the RoomPlayer sitting there.
 */
using UnityEngine;

public class RoomData
{
	public short roomID;
	public byte gameMode;
	public byte mapID;
	public byte winCondition;
	public short winValue;
	public byte diffMode;
	public int masterChannelID;
	public bool started;
	public RoomPlayer[] seats;

	public RoomData()
	{
	}

	public void ReadData(BytesBuffer buffer)
	{
		roomID = buffer.ReadShort();
		gameMode = buffer.ReadByte();
		mapID = buffer.ReadByte();
		winCondition = buffer.ReadByte();
		winValue = buffer.ReadShort();
		diffMode = buffer.ReadByte();
		masterChannelID = buffer.ReadInt();
		started = buffer.ReadBool();
		seats = new RoomPlayer[buffer.ReadByte()];
		for (int i = 0; i < seats.Length; i++)
		{
			if (buffer.ReadBool())
			{
				RoomPlayer player = new RoomPlayer();
				player.ChannelId = buffer.ReadInt();
				player.setPlayerName(buffer.ReadString());
				player.EXP = buffer.ReadInt();
				player.SetPrestige(buffer.ReadByte());
				player.AccountId = buffer.ReadInt();
				player.SetIsRegisted(buffer.ReadBool());
				seats[i] = player;
			}
		}
	}
}
