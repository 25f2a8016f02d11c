/// <summary>
/// Enables one kill streak for the local player. ReadData reads a single int id, and ProcessLogic,
/// only while the world is in the Gaming state and a local player exists, enables that streak and
/// then runs the no-kill-streak achievement check.
/// </summary>
public class KillStreakActiveResponse : Response
{
    protected int mKillStreakId;

    public KillStreakActiveResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        this.mKillStreakId = new BytesBuffer(data).ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null || gameWorld.State != GameState.Playing || gameWorld == null)
            return;
        Player localPlayer = gameWorld.GetLocalPlayer();
        if (localPlayer == null)
            return;
        UnityEngine.Debug.Log((object)("player.EnableKillStreak: " + (object)this.mKillStreakId));
        localPlayer.EnableKillStreak(this.mKillStreakId);
        localPlayer.GetUserState().Achievement.CheckAchievement_NoKillStreak();
    }
}
