/*
 * Parses a count-prefixed list of pickup points, each a point number, a type and a 16-bit spawn
 * delay, then a count-prefixed queue of bytes. Both lists go to the pickup manager's first-time
 * spawn once the world exists.
 */
using System.Collections.Generic;
using UnityEngine;
public class SendPickUpInfoResponse : Response
{
	protected List<pickUpPointInfo> pickUpInfoList;
	protected byte listSize;
	protected List<byte> randomPickUpQueue;
	protected byte queueSize;
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.listSize = bytesBuffer.ReadByte();
		this.pickUpInfoList = new List<pickUpPointInfo>();
		// Each count is a single byte, so a list holds at most 255 entries; a zero count gives an
		// empty list rather than null.
		for (int i = 0; i < (int)this.listSize; i++)
		{
			byte point_num = bytesBuffer.ReadByte();
			byte type = bytesBuffer.ReadByte();
			short spawnDelay = bytesBuffer.ReadShort();
			this.pickUpInfoList.Add(new pickUpPointInfo(point_num, type, spawnDelay));
		}
		this.queueSize = bytesBuffer.ReadByte();
		this.randomPickUpQueue = new List<byte>();
		for (int j = 0; j < (int)this.queueSize; j++)
		{
			this.randomPickUpQueue.Add(bytesBuffer.ReadByte());
		}
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		// In versus modes, updates that arrive outside the play state are dropped; other modes
		// spawn whatever the state.
		if (gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			return;
		}
		RandomPickUpManagerScript.instance.SpawnItemFromOnlineForTheFirstTime(this.pickUpInfoList, this.randomPickUpQueue);
	}
}
