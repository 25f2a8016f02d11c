/// <summary>
/// Reads a byte count of control points, each a neutral flag, a controlling-team byte and a float
/// balance, then the blue and red scores sent as integers. Only in VS_KOTH or Domination, and only
/// when a versus logic exists, each point is passed to ChangeMainPointController by its index, with
/// the byte cast to TeamName. Both scores are set after that. The order in the packet decides each
/// point's index.
/// </summary>
public class SendPointInfoResponse : Response
{
    protected byte pointCount;
    protected bool[] isNeutral;
    protected byte[] mControllerID;
    protected float[] mBalance;
    protected float mTeamBlueScore;
    protected float mTeamRedScore;
    public override void ReadData(byte[] data)
    {
        var buffer = new BytesBuffer(data);
        pointCount = buffer.ReadByte();
        isNeutral = new bool[pointCount];
        mControllerID = new byte[pointCount];
        mBalance = new float[pointCount];

        for (int i = 0; i < pointCount; i++)
        {
            isNeutral[i] = buffer.ReadBool();
            mControllerID[i] = buffer.ReadByte();
            mBalance[i] = buffer.ReadFloat();
        }
        mTeamBlueScore = (float)buffer.ReadInt() * 1.0f;
        mTeamRedScore = (float)buffer.ReadInt() * 1.0f;
    }
    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null) {
            return;
        }
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_KOTH || GameApp.GetInstance().GetGameMode().ModePlay == Mode.Domination)
        {
            VsModeLogic vsBattleLogic = gameWorld.VsBattleLogic;
            if (vsBattleLogic == null)
            {
                return;
            }
            for (int i = 0; i < pointCount; i++)
            {
                vsBattleLogic.ChangeMainPointController((byte)i, (TeamName)mControllerID[i], isNeutral[i], mBalance[i]);
            }
            vsBattleLogic.SetInfo(mTeamBlueScore, mTeamRedScore);
        }
    }
}
