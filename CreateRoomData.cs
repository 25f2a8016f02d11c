/// <summary>
/// Plain value struct of byte and short room settings, including win condition and value pairs.
/// </summary>
public struct CreateRoomData
{
    public byte mGameMode;
    public byte mMapID;

    // win condition
    public byte mWinCondition;
    public short mWinValue;
    public byte mOnlineMode;
	public byte mRandomWinCondition;
    public short mRandomWinValue;
    public byte mDiffMode;
}
