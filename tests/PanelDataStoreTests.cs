/*
 * Tests the data store against a fresh temporary folder for each test. The constructor builds the
 * folder tree and points the static store and external-storage paths into it, and Dispose deletes
 * the tree. The tests cover pen logging once a second, the choice of range for a dump or clear,
 * moving a period's day files aside and merging them back, a save and load of the settings, and
 * drive checks on a path's first folder. Selected_Period is static, so the constructor resets it
 * before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataStore;
using Xunit;

public class PanelDataStoreTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own uniquely named root.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "store" + Guid.NewGuid().ToString("N"));

    public PanelDataStoreTests()
    {
        // Only Data is created here. The DataStore folder is left to the tests that need it.
        Directory.CreateDirectory(root + "/Data");
        GlobalFunctions.DataStorePath = root + "/DataStore";
        GlobalFunctions.ExternalStorage = root + "/USB";
        // A period left by an earlier test would override the day count that GetDumpClearEndTime
        // is asked for.
        DataStore.DataStore.Selected_Period = null;
    }

    public void Dispose() { Directory.Delete(root, true); }

    /// <summary>
    /// Builds the day file name the logger writes: an eight-digit year, month and day plus ".log".
    /// </summary>
    static string Day(DateTime d) { return d.ToString("yyyyMMdd") + ".log"; }

    [Fact]
    public void DataLog_SamplesThePensOfThePenFileOnceASecond()
    {
        Directory.CreateDirectory(GlobalFunctions.DataStorePath);
        // The pen file lists tag indexes 2 and 0, so each sample holds tag c (7) and then tag a
        // (1.5), giving the ",7,1.5" ending checked below.
        File.WriteAllText(GlobalFunctions.DataStorePath + "/DataLogPen.cfg", "2\r\n0\r\n");
        var tags = new[] { new TagData("a") { ValueDouble = 1.5 }, new TagData("b"), new TagData("c") { ValueDouble = 7 } };
        var store = new DataStore.DataStore();
        store.StartDataLog(tags);
        // At one sample a second, 2.6 seconds yields two or three lines, hence the range 2 to 3.
        System.Threading.Thread.Sleep(2600);
        store.StopDataLog();

        Assert.Equal(2, store.m_PenNum);
        string[] lines = File.ReadAllLines(DataStore.DataStore.DataLogPath + "/" + Day(DateTime.Now));
        Assert.InRange(lines.Length, 2, 3);
        Assert.EndsWith(",7,1.5", lines[0]);
        // The end time read back must be within three seconds of now, because logging stopped just
        // before.
        Assert.True(Math.Abs((store.Get_Int_EndTime() - DateTime.Now).TotalSeconds) < 3);
        Assert.False(GlobalFunctions.IsDoingDataLogJob());
    }

    [Fact]
    public void DumpRange_IsThePcsPeriod_OrTheLastDays_OrEverything()
    {
        var store = new DataStore.DataStore();
        DateTime today = DateTime.Today;
        // A day count of 0 gives the single value 0 rather than a start and an end.
        Assert.Equal(new long[] { 0 }, store.GetDumpClearEndTime(0));
        // A count of 3 covers today and the two days before it, from the start of the first day up
        // to the start of today.
        Assert.Equal(new[] { today.AddDays(-2).ToFileTimeUtc(), today.ToFileTimeUtc() }, store.GetDumpClearEndTime(3));

        store.PrepareForDump();
        // Once PrepareForDump has run, a count of 61 starts at 0, so the range takes in everything
        // up to today.
        Assert.Equal(new[] { 0, today.ToFileTimeUtc() }, store.GetDumpClearEndTime(61));
        DataStore.DataStore.Selected_Period = new long[] { 5, 6 };
        // A selected period overrides the day count and is returned as it is.
        Assert.Equal(new long[] { 5, 6 }, store.GetDumpClearEndTime(3));
        store.PrepareForDump();
        DataStore.DataStore.Selected_Period = null;
        // PrepareForDump kept the period, so clearing Selected_Period afterwards still returns it
        // with these three flags.
        Assert.Equal(new long[] { 5, 6 }, store.GetDumpClearEndTime(61, false, true, true));
        Assert.Equal(new long[] { 0 }, store.GetDumpClearEndTime(0));

        DateTime t = new DateTime(2026, 5, 10, 13, 0, 0, DateTimeKind.Local);
        // A local time taken through the DST-aware Unix conversion and back must come out
        // unchanged.
        Assert.Equal(t, DataStore.DataStore.UnixTimeToDateTime(DataStore.DataStore.DateTimeToUnixTime_DST(t)));
    }

    [Fact]
    public void NetDumpFolders_MoveThePeriodAside_AndLinkBackAheadOfNewSamples()
    {
        string log = DataStore.DataStore.DataLogPath;
        Directory.CreateDirectory(log);
        File.WriteAllText(log + "/20260501.log", "2026/05/01 10:00:00,1\r\n");
        File.WriteAllText(log + "/20260503.log", "2026/05/03 10:00:00,3\r\n");
        var store = new DataStore.DataStore();
        // The period covers only the later of the two day files.
        DataStore.DataStore.Selected_Period = new[] { new DateTime(2026, 5, 3).ToFileTimeUtc(), new DateTime(2026, 5, 4).ToFileTimeUtc() };
        List<object> folders = store.GetDumpFiles(61);
        // PrepareForDump moves the period's day file into the first folder from GetDumpFiles and
        // leaves the earlier day in the log folder.
        store.PrepareForDump();

        Assert.Equal(new[] { "20260503.log" }, Directory.GetFiles(folders[0].ToString()).Select(Path.GetFileName));
        Assert.Equal(new[] { "20260501.log" }, Directory.GetFiles(log).Select(Path.GetFileName));

        // A new sample for the moved day is written while its old file is set aside.
        File.WriteAllText(log + "/20260503.log", "2026/05/03 11:00:00,4\r\n");
        // LinkBackProc puts the set-aside lines ahead of the new ones and then removes the aside
        // folder.
        store.LinkBackProc();
        Assert.Equal(new[] { "2026/05/03 10:00:00,3", "2026/05/03 11:00:00,4" }, File.ReadAllLines(log + "/20260503.log"));
        Assert.False(Directory.Exists(folders[0].ToString()));
    }

    [Fact]
    public void Settings_AreSavedAndLoadedAgain()
    {
        GlobalFunctions.Users = new List<TUser> { new TUser { m_User = "Admin", m_SecurityLevel = 9, m_LoginFailedCnt = 2 } };
        GlobalFunctions.Project = new TProject { LogoffTime = 5 };
        GlobalFunctions.Instrument = new TInstrument { m_DataTransfer = 1 };
        GlobalFunctions.SaveCfgFile(root);
        GlobalFunctions.Users = null;
        // Cleared so the assertion below shows that LoadCfgFile restores the path from the saved
        // settings.
        GlobalFunctions.DataStorePath = "";

        GlobalFunctions.LoadCfgFile(root);
        Assert.Equal(root + "/DataStore", GlobalFunctions.DataStorePath);
        Assert.Equal("Admin 9 2", string.Join(" ", GlobalFunctions.Users.Select(u => u.m_User + " " + u.m_SecurityLevel + " " + u.m_LoginFailedCnt)));
        Assert.Equal(5, GlobalFunctions.Project.LogoffTime);
        Assert.Equal(1, GlobalFunctions.Instrument.m_DataTransfer);
    }

    [Fact]
    public void Drives_AreTheFirstFolderOfAPath()
    {
        // The folder does not exist, but its first folder (root) does, and that is what decides
        // whether the drive is writable.
        Assert.True(GlobalFunctions.IsDriveWritable(root + "/missing/folder"));
        Assert.True(DataStore.DataStore.IsDrvExists(root));
        // A first folder that does not exist makes the drive missing and not writable.
        Assert.False(DataStore.DataStore.IsDrvExists("/no such drive/DataStore"));
        Assert.False(GlobalFunctions.IsDriveWritable("/no such drive/DataStore"));
    }
}
