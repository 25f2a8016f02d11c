/*
 * Applies a remote player's fire and moving flags to that player's input controller, and turns a
 * change in fire state into a press or release event for the skills.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
internal class SendPlayerInputResponse : Response
{
	public int playerID;
	public bool fire;
	public bool isMoving;
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
		this.fire = bytesBuffer.ReadBool();
		this.isMoving = bytesBuffer.ReadBool();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		if (gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			return;
		}
		RemotePlayer remotePlayerByUserID = gameWorld.GetRemotePlayerByUserID(this.playerID);
		if (remotePlayerByUserID == null)
		{
			return;
		}
		InputInfo previousInputInfo = remotePlayerByUserID.inputController.previousInputInfo;
		// Skills are notified only on a transition, and previousInputInfo.fire is updated
		// afterwards, so repeated packets with the same fire value raise no second event.
		if (this.fire != previousInputInfo.fire)
		{
			InputInfo.InputEventType controllerNotify = (!this.fire) ? InputInfo.InputEventType.Fire_Shut : InputInfo.InputEventType.Fire_Press;
			remotePlayerByUserID.GetSkills().PlayerInputControllerChange((int)controllerNotify);
			previousInputInfo.fire = this.fire;
		}
		remotePlayerByUserID.inputController.inputInfo.fire = this.fire;
		// Movement arrives only as a bool, so any movement becomes the fixed direction (1, 0, 1)
		// rather than a real heading.
		if (this.isMoving)
		{
			remotePlayerByUserID.inputController.inputInfo.moveDirection = new Vector3(1f, 0f, 1f);
		}
		else
		{
			remotePlayerByUserID.inputController.inputInfo.moveDirection = Vector3.zero;
		}
	}
}
