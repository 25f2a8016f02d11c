/// <summary>
/// Updates one of two timers in Giant Betrayal mode. The packet is a type byte then a float.
/// ProcessLogic acts only when the mode is GIANT_BETRAYAL and the world's VS logic is a
/// GiantBetrayalModeLogic, setting the player boss win time for type 0 or the match remaining time
/// for type 1. Other types, other modes or a missing world are ignored.
/// </summary>
public class MutantInfoResponse : Response
{
    protected byte infoType;
    protected float timeInfo;

    public MutantInfoResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.infoType = bytesBuffer.ReadByte();
        this.timeInfo = bytesBuffer.ReadFloat();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null)
            return;
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
        {
            VsModeLogic vsBattleLogic = gameWorld.VsBattleLogic;
            if (vsBattleLogic == null)
                return;
            GiantBetrayalModeLogic betrayalModeLogic = vsBattleLogic as GiantBetrayalModeLogic;
            if (betrayalModeLogic == null)
                return;
            if ((int)this.infoType == 0)
                betrayalModeLogic.SetPlayerBossWinTime(this.timeInfo);
            else if ((int)this.infoType == 1)
                betrayalModeLogic.SetMatchRemainingTime(this.timeInfo);
        }
    }
}
