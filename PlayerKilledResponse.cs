/*
 * Credits a kill in a versus match on every client: ReadData decodes the killed player's ID, then
 * the killer's, and ProcessLogic counts the kill in the killer's statistics with its combo (a double
 * kill at 2, a multi kill at 3 or more), the match's first blood and the score, the FFA score in
 * free-for-all, and shows the local player's own kill and medals as private info.
 */
using UnityEngine;

internal class PlayerKilledResponse : Response
{
	protected int killedID;
	protected int killerID;
	public PlayerKilledResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		// The victim's ID comes first on the wire, then the killer's.
		this.killedID = bytesBuffer.ReadInt();
		this.killerID = bytesBuffer.ReadInt();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null || gameWorld.GetLocalPlayer() == null)
		{
			return;
		}
		Player killer = gameWorld.GetPlayerByUserID(this.killerID);
		Player killed = gameWorld.GetPlayerByUserID(this.killedID);
		if (killer == null || killed == null)
		{
			return;
		}
		// The match's first kill is the one made while nobody has a kill yet.
		bool firstBlood = gameWorld.GetLocalPlayer().VSStatistics.Kills == 0;
		foreach (RemotePlayer remotePlayer in gameWorld.GetRemotePlayers())
		{
			if (remotePlayer != null && remotePlayer.VSStatistics.Kills > 0)
			{
				firstBlood = false;
			}
		}
		PlayerVSStatistics statistics = killer.VSStatistics;
		UserStateHUD.InfoBoxHUD infoBox = UserStateHUD.GetInstance().InfoBox;
		bool isLocal = killer.IsLocal();
		statistics.MakeKill(killed);
		if (isLocal)
		{
			statistics.ShowPrivateInfo(infoBox, PlayerVSStatistics.EExpType.KILLS);
		}
		statistics.CheckComboInLocal();
		if (statistics.Combo == 2)
		{
			statistics.MakeDoubleKill();
			if (isLocal)
			{
				statistics.ShowPrivateInfo(infoBox, PlayerVSStatistics.EExpType.DOUBLE_KILL);
			}
		}
		else if (statistics.Combo >= 3)
		{
			statistics.MakeMultiKill(statistics.Combo);
			if (isLocal)
			{
				statistics.ShowPrivateInfo(infoBox, PlayerVSStatistics.EExpType.MULTI_KILL);
			}
		}
		if (firstBlood)
		{
			statistics.MakeFirstBlood();
			if (isLocal)
			{
				statistics.ShowPrivateInfo(infoBox, PlayerVSStatistics.EExpType.FIRST_BLOOD);
			}
		}
		statistics.UpdataScore();
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_FFA)
		{
			statistics.FfaScore++;
		}
	}
}
