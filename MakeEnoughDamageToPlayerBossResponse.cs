/// <summary>
/// Carries no payload. On receipt, the local player's VS statistics record that enough damage was
/// dealt to the player boss and show the matching experience notice in the HUD info box.
/// </summary>
public class MakeEnoughDamageToPlayerBossResponse : Response
{
    public MakeEnoughDamageToPlayerBossResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        new BytesBuffer(data);
    }

    public override void ProcessLogic()
    {
        Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        if (localPlayer == null)
            return;
        localPlayer.VSStatistics.MakeEnoughDamageToPlayerBoss();
        UserStateHUD.InfoBoxHUD infoBox = UserStateHUD.GetInstance().InfoBox;
        localPlayer.VSStatistics.ShowPrivateInfo(infoBox, PlayerVSStatistics.EExpType.TO_PLAYER_BOSS_ENOUGH_DAMAGE);
    }
}
