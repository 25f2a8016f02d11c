/// <summary>
/// Announces that a player used a kill streak. ReadData reads the user's channel id and the streak
/// id as two ints. ProcessLogic, only in the Gaming state, takes the name from the local player
/// when the channel id is its own, else from the remote player with that id. It looks the streak up
/// in the user state's PvP skill manager and broadcasts the streak's localized message, with that
/// name filled in, through the HUD info box. An unknown remote player, unknown streak or missing
/// info box ends processing with nothing shown.
/// </summary>
internal class KillStreakUsedResponse : Response
{
    private int mChannelId;
    private int mKillStreakId;

    public KillStreakUsedResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.mChannelId = bytesBuffer.ReadInt();
        this.mKillStreakId = bytesBuffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null || gameWorld.State != GameState.Playing)
            return;
        if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetChannelID() == this.mChannelId)
        {
            PvpSkill killStreakById = GameApp.GetInstance().GetUserState().GetPvpSkillManager().GetKillStreakById(this.mKillStreakId);
            if (killStreakById == null)
                return;
            UserStateHUD.InfoBoxHUD infoBox = UserStateHUD.GetInstance().InfoBox;
            if (infoBox == null)
                return;
            infoBox.SetBroadcasting(LocalizationManager.GetInstance().GetString(killStreakById.GetMessage(), GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetName()));
        }
        else
        {
            RemotePlayer remotePlayerByUserId = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(this.mChannelId);
            if (remotePlayerByUserId == null)
                return;
            PvpSkill killStreakById = GameApp.GetInstance().GetUserState().GetPvpSkillManager().GetKillStreakById(this.mKillStreakId);
            if (killStreakById == null)
                return;
            UserStateHUD.InfoBoxHUD infoBox = UserStateHUD.GetInstance().InfoBox;
            if (infoBox == null)
                return;
            infoBox.SetBroadcasting(LocalizationManager.GetInstance().GetString(killStreakById.GetMessage(), remotePlayerByUserId.GetName()));
        }
    }
}
