/*
 * Keeps one lazily created shared instance holding the session's local player, remote players,
 * boss level name, partner with its health and weapon index, and item array; CreateRoomData is
 * static, outside that instance.
 */
using System.Collections.Generic;

public class GlobalData
{
    private static GlobalData mInstance = null;
    public static CreateRoomData CreateRoomData;

    // Singleton pattern
    public static GlobalData GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GlobalData();
        }
        return mInstance;
    }

    public LocalPlayer mPlayer { get; set; }
    public List<RemotePlayer> RemotePlayerList { get; set; }
    public string BossLevelName { get; set; }

    public OnlineFriend Partner { get; set; }

    public int PartnerHp { get; set; }

    public int PartnerWeaponIndex { get; set; }

    public short[] ItemArray { get; set; }
}
