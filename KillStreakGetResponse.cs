/// <summary>
/// Enables a batch of kill streaks on the local player. The packet is a count byte followed by that
/// many int ids, so at most 255 fit. ProcessLogic enables each id in order, only during Gaming with
/// a local player present, and a count of zero makes no calls.
/// </summary>
public class KillStreakGetResponse : Response
{
    private int[] mIdArray;

    public KillStreakGetResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        byte idCount = bytesBuffer.ReadByte();
        this.mIdArray = new int[(int)idCount];
        for (int index = 0; index < (int)idCount; ++index)
            this.mIdArray[index] = bytesBuffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null || gameWorld.State != GameState.Playing || gameWorld == null)
            return;
        Player localPlayer = gameWorld.GetLocalPlayer();
        if (localPlayer == null)
            return;
        foreach (int mId in this.mIdArray)
        {
            UnityEngine.Debug.Log((object)("player.EnableKillStreak: " + (object)mId));
            localPlayer.EnableKillStreak(mId);
        }
    }
}
