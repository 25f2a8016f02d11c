/*
 * Round-trip tests for the save system. FreshUser resets the engine, points persistentDataPath at
 * a new temporary folder and returns an initialised UserState from the GameApp singleton; the
 * other test classes call it as well. Fill sets a spread of user fields away from their start
 * values. The tests then save, either through GameApp or through a record that RecordFactory
 * builds for a given version, wipe or replace the user, load, and compare. The last tests cover
 * when a loaded server record changes the user, refusal of unreadable files, and the AntiCracking
 * round trip.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    public static UserState FreshUser()
    {
        EngineLoop.Reset();
        // Each call gets its own GUID-named folder, so one test never reads a save file written by
        // another.
        string dir = Path.Combine(Path.GetTempPath(), "save-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        EngineLoop.Settings["persistentDataPath"] = dir;
        GameApp.GetInstance().ClearGameWorld();
        UserState user = GameApp.GetInstance().GetUserState();
        user.Init();
        user.InitRank();
        user.bInit = true;
        return user;
    }

    /// <summary>
    /// The values are chosen so that, for any field a layout does not store, the version test can
    /// tell the loaded default (0, null, true or a missing key) from the filled value.
    /// </summary>
    static void Fill(UserState user)
    {
        user.AddCash(1234);
        user.GetWeapons()[2].Level = 1;
        user.SetOnlineUserId(77);
        user.SetPVEAutoAim(false);
        user.lastAnnouncementId = 9;
        user.GetOperatingInfo().AddSoloDeathTimes(4);
        // Sets level 1 again together with a buy version, which the tests read back from index 1
        // of GetBuyVersion.
        user.GetWeapons()[2].IrregularSetLevel(1, Global.TRIAL_UNLOCK_VERSION_STRING);
        user.SetMaterialNumber(101, 6);
        user.SetSyncRecordTime(new System.DateTime(2020, 5, 6));
        user.GetFriendRemainDictionary()[5] = 2;
    }

    [Fact]
    public void TheNewestRecordGivesBackTheWholeStateThroughGameAppSaveAndLoad()
    {
        UserState user = FreshUser();
        Fill(user);
        user.Achievement.AddTotalCash(50);
        user.SetTutorialWatched(true, 3);
        int cash = user.GetCash();
        GameApp.GetInstance().Save();

        // Init puts the fields back to their start values, so the asserts below pass only if Load
        // restores them from the file; Load returns 0 on success.
        user.Init();
        user.bInit = false;
        Assert.Equal(0, GameApp.GetInstance().Load());

        Assert.Equal(cash, user.GetCash());
        Assert.Equal(1, user.GetWeapons()[2].Level);
        Assert.Equal(77, user.GetOnlineUserId());
        Assert.False(user.GetPVEAutoAim());
        Assert.Equal(9, user.lastAnnouncementId);
        Assert.Equal(4, user.GetOperatingInfo().soloDeathTimes);
        Assert.Equal(Global.TRIAL_UNLOCK_VERSION_STRING, user.GetWeapons()[2].GetBuyVersion()[1]);
        Assert.Equal(6, user.GetMaterialNumber(101));
        Assert.Equal(new System.DateTime(2020, 5, 6), user.GetSyncRecordTime());
        Assert.Equal(2, user.GetFriendRemainDictionary()[5]);
        Assert.Equal(50, user.Achievement.GetCounter(AchievementState.EAchievementType.TOTAL_CASH));
        Assert.True(user.GetTutorialWatched(3));
    }

    /// <summary>
    /// Each layout is saved and loaded through its own record class and must return the fields it
    /// stores while later fields keep their Init defaults. With "110", for example, cash, weapon
    /// level, online id 77, auto aim false, announcement 9 and 4 deaths come back, but the buy
    /// version stays null, material 101 is 0, the sync year is not 2020 and friend key 5 is
    /// missing.
    /// </summary>
    [Theory]
    [InlineData("100")]
    [InlineData("101")]
    [InlineData("102")]
    [InlineData("103")]
    [InlineData("104")]
    [InlineData("110")]
    [InlineData("111")]
    [InlineData("112")]
    [InlineData("113")]
    [InlineData("120")]
    public void EachOlderVersionLoadsWhatItsLayoutHeld(string version)
    {
        UserState user = FreshUser();
        Fill(user);
        byte[] bytes = RecordFactory.CreateRecord(version, user).SaveBytesBuffer().GetBytes();

        // A separate UserState, so only the bytes carry the values across.
        UserState loaded = new UserState();
        loaded.Init();
        RecordFactory.CreateRecord(version, loaded).LoadBytesBuffer(new BytesBuffer(bytes));

        int v = int.Parse(version);
        Assert.Equal(user.GetCash(), loaded.GetCash());
        Assert.Equal(1, loaded.GetWeapons()[2].Level);
        Assert.Equal(v >= 101 ? 77 : 0, loaded.GetOnlineUserId());
        // Auto aim starts as true, so layouts before 102 read back true and later layouts keep the
        // saved false.
        Assert.Equal(v < 102, loaded.GetPVEAutoAim());
        Assert.Equal(v >= 103 ? 9 : 0, loaded.lastAnnouncementId);
        Assert.Equal(v >= 104 ? 4 : 0, loaded.GetOperatingInfo().soloDeathTimes);
        Assert.Equal(v >= 111 ? Global.TRIAL_UNLOCK_VERSION_STRING : null, loaded.GetWeapons()[2].GetBuyVersion()[1]);
        Assert.Equal(v >= 112 ? 6 : 0, loaded.GetMaterialNumber(101));
        Assert.Equal(v >= 113, loaded.GetSyncRecordTime().Year == 2020);
        Assert.Equal(v >= 120, loaded.GetFriendRemainDictionary().ContainsKey(5));
    }

    [Fact]
    public void ARecordFromTheServerChangesTheUserStateOnlyWhenReset()
    {
        UserState user = FreshUser();
        user.AddCash(500);
        byte[] bytes = RecordFactory.CreateRecord(Record120.mVersion, user).SaveBytesBuffer().GetBytes();
        int serverCash = user.GetCash();
        user.AddCash(-300);

        // Loading fills only the record's own data, and the user keeps its local cash until
        // ResetUserState copies the record over it. With a start cash C, the record holds C + 500
        // while the user shows C + 200, and after the reset the user shows C + 500.
        IRecordset record = RecordFactory.CreateRecord(Record120.mVersion, user);
        record.LoadBytesBuffer(new BytesBuffer(bytes));
        Assert.Equal(serverCash - 300, user.GetCash());
        Assert.Equal(serverCash, record.GetRecordData().mCash);

        record.ResetUserState();
        Assert.Equal(serverCash, user.GetCash());
    }

    [Fact]
    public void ADamagedOrUnknownSaveIsRefusedAndTheGameStartsFresh()
    {
        FreshUser();
        // Two short files that are not a loadable record; Load must return non-zero for both.
        File.WriteAllBytes(GameApp.GetInstance().GetSavePath(), new byte[] { 3, (byte)'9', (byte)'9', (byte)'9' });
        Assert.NotEqual(0, GameApp.GetInstance().Load());
        File.WriteAllBytes(GameApp.GetInstance().GetSavePath(), new byte[] { 3, (byte)'1', (byte)'2', (byte)'0', 1 });
        Assert.NotEqual(0, GameApp.GetInstance().Load());
    }

    [Fact]
    public void AntiCrackingHidesAValueAndGivesItBack()
    {
        foreach (int value in new int[] { 0, 1, -5, 123456789, int.MaxValue })
        {
            // Each value, including zero, a negative and int.MaxValue, must come back unchanged
            // from the hidden string, and the hidden string must differ from its plain digits.
            string hidden = AntiCracking.CryptBufferStr(value, "jinbi");
            Assert.NotEqual(value.ToString(), hidden);
            Assert.Equal(value, AntiCracking.DecryptBufferStr(hidden, "jinbi"));
        }
        // A null string decrypts to 0 instead of throwing.
        Assert.Equal(0, AntiCracking.DecryptBufferStr(null, "jinbi"));
    }
}
