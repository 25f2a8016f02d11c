/*
 * A plain holder of a pickup point's online id, info id and item id.
 */
using UnityEngine;

public class pickUpPointInfo
{
	public byte idInOnline;
	public byte pickUpInfoId;
	public short itemId;

	public pickUpPointInfo(byte point_num, byte type, short spawnDelay)
	{
		idInOnline = point_num;
		pickUpInfoId = type;
		itemId = spawnDelay;
	}
}
