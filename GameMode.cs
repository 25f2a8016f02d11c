/*
 * The mode of the current play: single or internet multiplayer (TypeOfNetwork) and the game mode
 * (ModePlay). Versus modes are the VS ones, Domination and Giant Betrayal; online games in any
 * other mode are co-op. Team modes fight red against blue; in Giant Betrayal players turn into the
 * boss.
 */
public class GameMode
{
	public Mode ModePlay = Mode.CamPain;
	public NetworkType TypeOfNetwork = NetworkType.Single;

	public bool IsSingle()
	{
		return TypeOfNetwork == NetworkType.Single;
	}

	public bool IsMultiPlayer()
	{
		return TypeOfNetwork == NetworkType.MultiPlayer_Internet;
	}

	public bool IsVsMode(byte gameMode)
	{
		switch ((Mode)gameMode)
		{
			case Mode.VS_FFA:
			case Mode.VS_TDM:
			case Mode.VS_CTF_TDM:
			case Mode.VS_CTF_FFA:
			case Mode.VS_KOTH:
			case Mode.Domination:
			case Mode.GIANT_BETRAYAL:
				return true;
		}
		return false;
	}

	public bool IsVSMode()
	{
		return IsMultiPlayer() && IsVsMode((byte)ModePlay);
	}

	public bool IsCoopMode()
	{
		return IsMultiPlayer() && !IsVsMode((byte)ModePlay);
	}

	public bool IsCoopMode(Mode mode)
	{
		return !IsVsMode((byte)mode);
	}

	public bool IsBossVSPlayer()
	{
		return IsVSMode() && ModePlay == Mode.GIANT_BETRAYAL;
	}

	public bool IsTeamMode()
	{
		if (!IsVSMode())
		{
			return false;
		}
		return ModePlay != Mode.VS_FFA && ModePlay != Mode.VS_CTF_FFA;
	}

	public bool IsUsePvpCustomizeMode()
	{
		return IsVSMode() && ModePlay != Mode.GIANT_BETRAYAL;
	}
}
