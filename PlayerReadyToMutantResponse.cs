/// <summary>
/// Moves the local player into mutant skill choice: ReadData reads a score and a type byte, and
/// ProcessLogic calls OpenScorePage(false) on the HUD, shows a localized mutant notice, rebuilds
/// the avatar with the type cast to EnemyType, sets the boss choose-skill state and stores the
/// score as BossSkillScore.
/// </summary>
public class PlayerReadyToMutantResponse : Response
{
	protected int score;
	protected byte type;
	public PlayerReadyToMutantResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.score = bytesBuffer.ReadInt();
		this.type = bytesBuffer.ReadByte();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		LocalPlayer localPlayer = (gameWorld != null) ? gameWorld.GetLocalPlayer() : null;
		if (gameWorld != null && localPlayer != null)
		{
			if (HUDBase.instance != null)
			{
				((HUDOnline)HUDBase.instance).OpenScorePage(false);
			}
			UserStateHUD.InfoBoxHUD infoBox = UserStateHUD.GetInstance().InfoBox;
			if (infoBox != null)
			{
				infoBox.SetMutantInfo(LocalizationManager.GetInstance().GetString("LOC_MUTANT_HUD6"));
			}
			localPlayer.RefreshAvatar((EnemyType)this.type);
			localPlayer.SetState(Player.BOSS_CHOOSE_SKILL_STATE);
			localPlayer.BossSkillScore = this.score;
		}
	}
}
