/*
 * Drives the panel runtime Core against a fixed store folder under /ResidentFlash, with a
 * temporary panel folder and a USB folder inside it. The constructor wipes the store, writes a pen
 * file that selects tags 11 and 12, saves settings for two users and resets the clock setting.
 * Start shows the main form, builds Core, runs ProjectStart and pumps messages. The tests check
 * the event log lines, the HistoryDumping registry value and alarm list files built by
 * WriteAlarms. The paths and state are shared, so the tests must run one at a time, and Dispose
 * stops logging before it removes the folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using Microsoft.Win32;
using Process;
using Xunit;

/// <summary>A panel's main form whose StartupExpression picks the page to start on.</summary>
public class StartupPanel : Form
{
    /// <summary>
    /// When Pick is null, StartupExpression leaves the active page alone.
    /// </summary>
    public ScreenForm Pick;
    public void StartupExpression()
    {
        if (Pick == null) return;
        // Sets the shared ActivePage and marks the page active, as a startup expression would.
        ControlsLib.GlobalFunctions.ActivePage = Pick;
        Pick.Active = true;
    }
}

public class ProcessTests : IDisposable
{
    /// <summary>
    /// The path is fixed, not per test, so both the constructor and Dispose delete /ResidentFlash.
    /// </summary>
    const string Store = "/ResidentFlash/DataStore";
    const string Key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\Process";
    readonly string panel = Path.Combine(Path.GetTempPath(), "panel" + Guid.NewGuid().ToString("N"));
    readonly string usb;
    readonly StartupPanel main = new StartupPanel();
    readonly List<ScreenForm> pages = new List<ScreenForm> { new ScreenForm { Text = "One" }, new ScreenForm { Text = "Two" } };
    /// <summary>
    /// Thirteen tags, because the tests use indexes up to 12. Tags 1 and 2 receive the user name
    /// and level at login, tag 10 enables the beep, and tags 11 and 12 are the simulated waves.
    /// </summary>
    readonly TagData[] tags = Enumerable.Range(0, 13).Select(i => new TagData("Tag" + i)).ToArray();
    Core core;

    public ProcessTests()
    {
        usb = panel + "/USB";
        if (Directory.Exists("/ResidentFlash")) Directory.Delete("/ResidentFlash", true);
        Directory.CreateDirectory(panel + "/Data");
        Directory.CreateDirectory(usb);
        // ProjectStart copies this pen file into the store (checked in the first test), so each
        // sample logs tags 11 and 12.
        File.WriteAllText(panel + "/Data/DataLogPen.cfg", "11\r\n12\r\n");
        // Written with backslashes, while the tests read the same store through Store with
        // slashes.
        DataStore.GlobalFunctions.DataStorePath = "\\ResidentFlash\\DataStore";
        DataStore.GlobalFunctions.ExternalStorage = usb;
        // LogoffTime 10 is what the login test expects to find in core.LogoutTime.
        DataStore.GlobalFunctions.Project = new TProject { LogoffTime = 10 };
        DataStore.GlobalFunctions.Instrument = new TInstrument();
        DataStore.GlobalFunctions.Users = new List<TUser> {
            new TUser { m_User = "Administrator", m_SecurityLevel = 9 }, new TUser { m_User = "Operator", m_SecurityLevel = 1, m_LoginFailedCnt = 3 } };
        // Saved so that Core and the later LoadCfgFile calls read these users and settings.
        DataStore.GlobalFunctions.SaveCfgFile(panel);
        DataStore.DataStore.Selected_Period = null;
        // A clock setting of 0 is also what the dump test writes to undo a clock set back.
        PR20_Lib.PR_Control.Write_SetClock(true, 0);
        tags[10].ValueDouble = 1;
        // With a cycle of 8 and a maximum of 100, a wave takes eight simulation steps per cycle.
        // Tag 11 uses wave 1 and tag 12 uses wave 2.
        tags[11].m_Wave = 1; tags[11].m_Cycle = 8; tags[11].m_Maximum = 100;
        tags[12].m_Wave = 2; tags[12].m_Cycle = 8; tags[12].m_Maximum = 100;
        // The pages become child controls of the main form, so they are shown with it.
        foreach (var page in pages) main.Controls.Add(page);
    }

    Core Start()
    {
        main.Show();
        core = new Core(main, pages, tags, panel);
        core.ProjectStart();
        // The condition is never true, so this just pumps messages for 200 ms to let the startup
        // work run.
        Ui.Until(() => false, 200);
        return core;
    }

    public void Dispose()
    {
        // Logging is stopped through the private TagDataStore field, so the logger is not writing
        // while the folders are deleted.
        if (core != null) Reflect.Get<DataStore.DataStore>(core, "TagDataStore").StopDataLog();
        main.Dispose();
        Directory.Delete(panel, true);
        if (Directory.Exists("/ResidentFlash")) Directory.Delete("/ResidentFlash", true);
    }

    /// <summary>
    /// Drops the first tab-separated field of each event line and joins the rest with spaces. An
    /// empty last field leaves a trailing space, as in "32  ".
    /// </summary>
    static string[] Events() { return File.ReadAllLines(Store + "/BatchAlarm/Event.log").Select(l => string.Join(" ", l.Split('\t').Skip(1))).ToArray(); }
    /// <summary>
    /// Waits up to 3 seconds for the logger to create its first day file.
    /// </summary>
    static void WaitForSample() { Assert.True(Ui.Until(() => Directory.Exists(Store + "/DataLog") && Directory.GetFiles(Store + "/DataLog").Length > 0, 3000)); }
    /// <summary>
    /// Returns -1 when the value is missing.
    /// </summary>
    static int History() { return (int)Registry.GetValue(Key, "HistoryDumping", -1); }

    /// <summary>Writes an alarm list: a TAlmHead and one 16-byte record (start, end) per end time given.</summary>
    static void WriteAlarms(string file, params DateTime[] ends)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Each record is 16 bytes (AlmListSize), and the record count is the number of end times
        // given.
        var head = new TAlmHead { Ver = 1, AlmListSize = 16, NewAlmListCount = (uint)ends.Length, AlmListLimit = 100 };
        // The header is marshalled into a 20-byte buffer, and the records follow it directly.
        var bytes = new byte[20];
        var pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        Marshal.StructureToPtr(head, pin.AddrOfPinnedObject(), false);
        pin.Free();
        var all = new List<byte>(bytes);
        // Each record holds a start one minute before its end, then the end, both as 8-byte UTC
        // file times.
        foreach (var end in ends) { all.AddRange(BitConverter.GetBytes(end.AddMinutes(-1).ToFileTimeUtc())); all.AddRange(BitConverter.GetBytes(end.ToFileTimeUtc())); }
        File.WriteAllBytes(file, all.ToArray());
    }

    static long[] AlarmEnds(string file)
    {
        byte[] data = File.ReadAllBytes(file);
        // Reads the record count from offset 8 of the header.
        uint count = BitConverter.ToUInt32(data, 8);
        // The end time of record i is at 20 + 16·i + 8. For example, the second record's end is at
        // offset 44.
        return Enumerable.Range(0, (int)count).Select(i => BitConverter.ToInt64(data, 20 + 16 * i + 8)).ToArray();
    }

    [Fact]
    public void ProjectStart_PreparesTheStoreNumbersThePagesStartsTimersAndLogging_AndAppStopCloses()
    {
        Start();
        Assert.Equal("11\r\n12\r\n", File.ReadAllText(Store + "/DataLogPen.cfg"));
        // Pages are numbered 0 and 1 in list order.
        Assert.Equal(new[] { 0, 1 }, pages.Select(p => p.pNo));
        Assert.Equal(2, core.TotalPage);
        Assert.True(core.TagTimer.Enabled);
        Assert.Same(pages[0], ControlsLib.GlobalFunctions.ActivePage);
        Assert.True(pages[0].Active && pages[0].Visible && !pages[1].Active);
        Assert.Equal(999, Registry.GetValue(Key, "RunStep", 0));
        // ProjectStart leaves the print thread running.
        Assert.True(BC_Printer.BC_Printer.PrintThread.IsAlive);
        WaitForSample();

        main.Pick = pages[1];
        // The timer is turned on first, so the assertion below shows that StartupFunction turns it
        // off.
        core.StartupTimer.Enabled = true;
        // Called directly so that the startup expression runs again, now with page Two picked.
        core.StartupFunction(null, null);
        Assert.False(core.StartupTimer.Enabled);
        Assert.Same(pages[1], ControlsLib.GlobalFunctions.ActivePage);

        core.AppStop();
        Assert.True(Ui.Until(() => !main.Visible));
        // After AppStop no more samples are written: the file size stays the same over 1.5
        // seconds, longer than the one-second sample period.
        long size = new FileInfo(Directory.GetFiles(Store + "/DataLog")[0]).Length;
        System.Threading.Thread.Sleep(1500);
        Assert.Equal(size, new FileInfo(Directory.GetFiles(Store + "/DataLog")[0]).Length);
    }

    [Fact]
    public void ProjectStart_ActivatesThePageThatStartupExpressionPicks()
    {
        main.Pick = pages[1];
        Start();
        Assert.Same(pages[1], ControlsLib.GlobalFunctions.ActivePage);
        Assert.False(pages[0].Active);
    }

    [Fact]
    public void Simulate_FollowsEachWaveBetweenItsLimitsOverItsCycle()
    {
        Start();
        core.TagTimer.Stop();
        // Each row is nine steps of one wave with a maximum of 100 and a cycle of 8, so each step
        // is 45 degrees. For example, wave 1 at step 1 is 50 + 50·sin 45° = 85.36, wave 4 starts
        // at 50 + 50·cos 0 = 100, and wave 2 climbs 25 per step.
        var expected = new Dictionary<int, double[]> {
            { 1, new[] { 50, 85.36, 100, 85.36, 50, 14.64, 0, 14.64, 50 } },
            { 2, new double[] { 0, 25, 50, 75, 100, 75, 50, 25, 0 } },
            { 3, new double[] { 50, 100, 100, 100, 50, 0, 0, 0, 50 } },
            { 4, new[] { 100, 85.36, 50, 14.64, 0, 14.64, 50, 85.36, 100 } } };
        foreach (var wave in expected)
        {
            tags[11].m_Wave = wave.Key;
            // Resetting SimTemp starts each wave at step 0, so the nine values cover one full
            // cycle and come back to its start.
            tags[11].SimTemp = 0;
            Assert.Equal(wave.Value, Enumerable.Range(0, 9).Select(_ => Math.Round(core.Simulate(11), 2)));
        }
    }

    [Fact]
    public void TagTimer_MovesTheWaveTags_AndThePensAreLogged()
    {
        Start();
        // Under TagTimer, tag 12's wave reaches its maximum and then its minimum within a few
        // seconds each.
        Assert.True(Ui.Until(() => tags[12].ValueDouble == 100, 3000));
        Assert.True(Ui.Until(() => tags[12].ValueDouble == 0, 3000));
        // Tag 5 has no wave, so it stays 0.
        Assert.Equal(0, tags[5].ValueDouble);
        WaitForSample();
        Assert.True(Ui.Until(() => File.ReadAllLines(Directory.GetFiles(Store + "/DataLog")[0]).Length >= 2, 4000));
        string[] last = File.ReadAllLines(Directory.GetFiles(Store + "/DataLog")[0]).Last().Split(',');
        // A log line has three fields: a time, then tags 11 and 12 in pen file order.
        Assert.Equal(3, last.Length);
        Assert.InRange(double.Parse(last[2], System.Globalization.CultureInfo.InvariantCulture), 0, 100);
    }

    [Fact]
    public void Login_SetsTheUserTagsResetsTheFailedCountSavesTheSettingsAndLogsEvent12()
    {
        Start();
        core.loginForm = new LoginForm(core);
        core.loginForm.Show();
        // Index 1 selects Operator. The form's single button logs in.
        core.loginForm.vUserName.SelectedIndex = 1;
        core.loginForm.Controls.OfType<Button>().Single().PerformClick();

        Assert.Equal("Operator", tags[1].ValueString);
        Assert.Equal(1, tags[2].ValueDouble);
        Assert.Equal(1, DataStore.GlobalFunctions.CurUserIdx);
        Assert.Equal(10, core.LogoutTime);
        Assert.Equal("12 Operator ", Events().Last());
        DataStore.GlobalFunctions.Users = null;
        // Reloading the saved settings shows that the login wrote the reset failed count and the
        // active flag to the file.
        DataStore.GlobalFunctions.LoadCfgFile(panel);
        Assert.Equal(0, DataStore.GlobalFunctions.Users[1].m_LoginFailedCnt);
        Assert.Equal(1, DataStore.GlobalFunctions.Users[1].m_Active);
        Assert.False(core.loginForm.Visible);
    }

    [Fact]
    public void DumpData_CopiesTheLogAndConfiguration_OrSaysWhatIsMissing()
    {
        Start();
        WaitForSample();
        core.DumpData();
        // DumpData copies every day file of the store's DataLog to DataStore on the external
        // storage.
        Assert.Equal(Directory.GetFiles(Store + "/DataLog").Select(Path.GetFileName), Directory.GetFiles(usb + "/DataStore/DataLog").Select(Path.GetFileName));
        Assert.True(File.Exists(usb + "/DataStore/DataLogPen.cfg"));
        Assert.Equal("32  ", Events().Last());
        // HistoryDumping is back to 0 once the dump is over.
        Assert.Equal(0, History());

        using (var boxes = new MessageBoxes(DialogResult.OK))
        {
            // With the external folder gone, the dump shows the no-storage message.
            Directory.Delete(usb, true);
            core.DumpData();
            Assert.Equal("No external storage was found.", boxes.Texts.Single());

            Directory.CreateDirectory(usb);
            // Mounts a 1 MB tmpfs over the USB folder, so the dump finds too little free space.
            // This needs permission to mount.
            var mount = System.Diagnostics.Process.Start("mount", "-t tmpfs -o size=1m tmpfs " + usb);
            mount.WaitForExit();
            Assert.Equal(0, mount.ExitCode);
            try
            {
                core.DumpData();
                Assert.Equal("There is not enough free space on the external storage.", boxes.Texts.Last());
            }
            finally { System.Diagnostics.Process.Start("umount", usb).WaitForExit(); }
        }
        // Only the first, successful dump logged event 32, and neither refused dump added another.
        Assert.Equal(1, Events().Count(e => e.StartsWith("32")));
    }

    [Fact]
    public void DumpAlarm_AndDumpAlarmandData_CopyTheAlarms_AndAClockSetBackIsRefused()
    {
        Start();
        // Two alarms, ending two hours and one hour ago.
        WriteAlarms(Store + "/BatchAlarm/Alarm/Alarm.lst", DateTime.Now.AddHours(-2), DateTime.Now.AddHours(-1));
        core.DumpAlarm();
        Assert.Equal(AlarmEnds(Store + "/BatchAlarm/Alarm/Alarm.lst"), AlarmEnds(usb + "/DataStore/BatchAlarm/Alarm/Alarm.lst"));
        Assert.Equal("30  ", Events().Last());

        WaitForSample();
        Assert.True(core.DumpAlarmandData());
        Assert.Equal("15  ", Events().Last());
        Assert.Equal(2, AlarmEnds(usb + "/DataStore/BatchAlarm/Alarm/Alarm.lst").Length);
        Assert.True(File.Exists(usb + "/DataStore/DataLog/" + DateTime.Now.ToString("yyyyMMdd") + ".log"));

        System.Threading.Thread.Sleep(1500);
        // Moves the clock setting back one day, behind data that was already dumped.
        PR20_Lib.PR_Control.Write_SetClock(true, (ulong)DateTime.Now.AddDays(-1).ToFileTimeUtc());
        bool waiting = true;
        // Seen records whether the store's wait dialog is visible while the refusal message is up.
        using (var boxes = new MessageBoxes(DialogResult.OK) { Seen = () => waiting = Reflect.Get<DataStore.DataStore>(core, "TagDataStore").dlg.Visible })
        {
            Assert.False(core.DumpAlarmandData());
            Assert.Equal("The clock was set back before data already dumped. Dump the data to the external storage first.", boxes.Texts.Single());
        }
        // The wait dialog was not visible while the message was shown.
        Assert.False(waiting);
        Assert.Equal(1, Events().Count(e => e.StartsWith("15")));
        Assert.Equal(0, History());

        // The clock setting is reset and the alarms are cleared, and after that the combined dump
        // succeeds again.
        PR20_Lib.PR_Control.Write_SetClock(true, 0);
        core.ClearAlarm();
        Assert.True(core.DumpAlarmandData());
    }

    [Fact]
    public void Clears_DeleteWhatTheyName_LogTheirEvents_AndWaitForAnyDataLogJob()
    {
        Start();
        WaitForSample();
        Reflect.Get<DataStore.DataStore>(core, "TagDataStore").StopDataLog();
        WriteAlarms(Store + "/BatchAlarm/Alarm/Alarm.lst", DateTime.Now.AddHours(-1));
        // The private static m_DataLogJob flag makes the store report a data log job in progress.
        var job = typeof(DataStore.GlobalFunctions).GetField("m_DataLogJob", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        job.SetValue(null, true);
        try
        {
            // While the job flag is set, every clear and dump call does nothing: no event log is
            // written and the data files remain.
            core.ClearData(); core.ClearAlarm(); core.ClearAlarmandData(); core.DumpData(); core.DumpAlarm();
            Assert.False(File.Exists(Store + "/BatchAlarm/Event.log"));
            Assert.NotEmpty(Directory.GetFiles(Store + "/DataLog"));
        }
        finally { job.SetValue(null, false); }

        core.ClearData();
        Assert.Empty(Directory.GetFiles(Store + "/DataLog"));
        Assert.Equal("33  ", Events().Last());
        core.ClearAlarm();
        Assert.False(File.Exists(Store + "/BatchAlarm/Alarm/Alarm.lst"));
        // After ClearAlarm only its own event remains, so the earlier "33" entry went with the
        // cleared alarm data.
        Assert.Equal(new[] { "31  " }, Events());

        File.WriteAllText(Store + "/DataLog/20260101.log", "2026/01/01 00:00:00,1,2\r\n");
        WriteAlarms(Store + "/BatchAlarm/Alarm/Alarm.lst", DateTime.Now.AddHours(-1));
        // The combined clear removes both the day files and the alarm list and returns true.
        Assert.True(core.ClearAlarmandData());
        Assert.Empty(Directory.GetFiles(Store + "/DataLog"));
        Assert.False(File.Exists(Store + "/BatchAlarm/Alarm/Alarm.lst"));
        Assert.Equal("16  ", Events().Last());
        Assert.Equal(0, History());
    }

    [Fact]
    public void DumpAlarm_WithTheStorageFolderMissing_ShowsItsMessageWhileHistoryDumpingIsSet()
    {
        Start();
        // The folder is empty here, so a non-recursive delete is enough.
        Directory.Delete(usb);
        int during = -1;
        using (var boxes = new MessageBoxes(DialogResult.OK) { Seen = () => during = History() })
        {
            core.DumpAlarm();
            Assert.Equal("No external storage was found.", boxes.Texts.Single());
        }
        // HistoryDumping was 1 while the message box was open, and it is reset afterwards.
        Assert.Equal(1, during);
        Assert.Equal(0, History());
    }

    /// <summary>
    /// Builds a 128-byte net command buffer: a double user value at 0, an int count at 8, a start
    /// file time at 12 and an end file time at 20. Any text is written as UTF-8 from offset 8, over
    /// the count.
    /// </summary>
    static byte[] Payload(double user, int count = 0, long start = 0, long end = 0, string text = "")
    {
        var data = new byte[128];
        BitConverter.GetBytes(user).CopyTo(data, 0);
        BitConverter.GetBytes(count).CopyTo(data, 8);
        BitConverter.GetBytes(start).CopyTo(data, 12);
        BitConverter.GetBytes(end).CopyTo(data, 20);
        if (text != "") System.Text.Encoding.UTF8.GetBytes(text).CopyTo(data, 8);
        return data;
    }

    [Fact]
    public void NetCommands_SetTheClockMarkAndLogTheNetUsersEvents()
    {
        Start();
        DateTime set = new DateTime(2026, 3, 1, 8, 0, 0);
        // SetClock takes an OLE Automation date, and the stored setting reads back as a UTC file
        // time.
        core.SetNetFunction("SetClock", Payload(set.ToOADate()));
        Assert.Equal((ulong)set.ToFileTimeUtc(), PR20_Lib.PR_Control.Read_SetClock(true));
        core.SetNetFunction("NETLogin", Payload(1));
        core.SetNetFunction("NETLogout", Payload(0));
        core.SetNetFunction("NetLogFailed", Payload(7));
        // Cleared first, so the assertion below shows that NetUpdateConfig sets it.
        PR20_Lib.PR_Control.m_UpdateCfg = false;
        core.SetNetFunction("NetUpdateConfig", Payload(1));
        Assert.True(PR20_Lib.PR_Control.m_UpdateCfg);
        core.SetNetFunction("NetSecurityMsg", Payload(0, text: "Password changed"));
        // The four entries follow the calls in order. TrimEnd removes the zero padding that the
        // message text keeps from the 128-byte buffer.
        Assert.Equal(new[] { "21 Operator ", "22 Administrator ", "27 Operator ", "27 Administrator Password changed" }, Events().Select(e => e.TrimEnd('\0')));
        WaitForSample();
    }

    [Fact]
    public void NetDump_ZipsThePeriodsFiles_AndItsFinishClearsThemAndLinksTheRestBack()
    {
        Start();
        Reflect.Get<DataStore.DataStore>(core, "TagDataStore").StopDataLog();
        Directory.CreateDirectory(Store + "/DataLog");
        File.WriteAllText(Store + "/DataLog/20260501.log", "2026/05/01 10:00:00,1,2\r\n");
        File.WriteAllText(Store + "/DataLog/20260503.log", "2026/05/03 10:00:00,3,4\r\n");
        // Three alarms. The period given below covers the morning of the second day file, and
        // after the finish only the first and third alarms remain.
        WriteAlarms(Store + "/BatchAlarm/Alarm/Alarm.lst", new DateTime(2026, 5, 1, 12, 0, 0), new DateTime(2026, 5, 3, 12, 0, 0), new DateTime(2026, 5, 4, 8, 0, 0));
        long start = new DateTime(2026, 5, 3).ToFileTimeUtc(), end = new DateTime(2026, 5, 3, 10, 0, 0).ToFileTimeUtc();

        // Count 1 with start and end selects a period. The zip then holds only the moved day file
        // and the alarm list.
        core.SetNetFunction("NetDumpStart", Payload(-1, 1, start, end));
        // FTPDumpReady reaches 2 once the zip has been written.
        Assert.True(Ui.Until(() => Reflect.Get<int>(core, "FTPDumpReady") == 2, 10000));
        using (var zip = ZipFile.OpenRead("/CompressData.zip"))
            Assert.Equal(new[] { "ResidentFlash/DataStore/MoveAlarm/Alarm.lst", "ResidentFlash/DataStore/MoveDataLog/20260503.log" },
                         zip.Entries.Select(e => e.FullName).OrderBy(n => n));
        Assert.Equal("24 Administrator ", Events().Last());
        // The wait form stays visible until the finish command arrives.
        Assert.True(Ui.Until(() => Reflect.Get<Form>(core, "WaitNetDump").Visible));

        // The finish command needs no payload. It deletes the moved files, the zip and the move
        // folders, and sets FTPDumpReady back to 0.
        core.SetNetFunction("NetDumpFinish", null);
        Assert.True(Ui.Until(() => !DataStore.GlobalFunctions.IsPCDumping, 10000));
        Assert.Equal(new[] { "20260501.log" }, Directory.GetFiles(Store + "/DataLog").Select(Path.GetFileName));
        Assert.Equal(new[] { new DateTime(2026, 5, 1, 12, 0, 0).ToFileTimeUtc(), new DateTime(2026, 5, 4, 8, 0, 0).ToFileTimeUtc() }, AlarmEnds(Store + "/BatchAlarm/Alarm/Alarm.lst"));
        Assert.False(File.Exists("/CompressData.zip"));
        Assert.False(Directory.Exists(Store + "/MoveAlarm"));
        Assert.Equal(0, Reflect.Get<int>(core, "FTPDumpReady"));
        Assert.Equal(0, History());
    }

    [Fact]
    public void NetDumpOfCount0_ZipsTheWholeDataLogWhateverItsPeriod_AndItsFinishClearsIt()
    {
        Start();
        Reflect.Get<DataStore.DataStore>(core, "TagDataStore").StopDataLog();
        Directory.CreateDirectory(Store + "/DataLog");
        File.WriteAllText(Store + "/DataLog/20260501.log", "2026/05/01 10:00:00,1,2\r\n");
        WriteAlarms(Store + "/BatchAlarm/Alarm/Alarm.lst", new DateTime(2026, 5, 1, 12, 0, 0));

        // A count of 0 takes the whole data log, with no period.
        core.SetNetFunction("NetDumpStart", Payload(0));
        Assert.True(Ui.Until(() => Reflect.Get<int>(core, "FTPDumpReady") == 2, 10000));
        using (var zip = ZipFile.OpenRead("/CompressData.zip"))
            Assert.Equal(new[] { "ResidentFlash/DataStore/MoveAlarm/Alarm.lst", "ResidentFlash/DataStore/MoveDataLog/20260501.log" },
                         zip.Entries.Select(e => e.FullName).OrderBy(n => n));

        core.SetNetFunction("NetDumpFinish", null);
        Assert.True(Ui.Until(() => !DataStore.GlobalFunctions.IsPCDumping, 10000));
        Assert.Empty(Directory.GetFiles(Store + "/DataLog"));
        Assert.False(Directory.Exists(Store + "/MoveDataLog"));
        Assert.False(Directory.Exists(Store + "/MoveAlarm"));
        Assert.False(File.Exists("/CompressData.zip"));
    }

    [Fact]
    public void NetDump_WithAFileThatCannotBeRead_IsNotReady_AndItsFinishKeepsAndLinksBackEverything()
    {
        Start();
        Reflect.Get<DataStore.DataStore>(core, "TagDataStore").StopDataLog();
        Directory.CreateDirectory(Store + "/DataLog");
        File.WriteAllText(Store + "/DataLog/20260501.log", "2026/05/01 10:00:00,1,2\r\n");
        WriteAlarms(Store + "/BatchAlarm/Alarm/Alarm.lst", new DateTime(2026, 5, 1, 12, 0, 0));
        Directory.CreateDirectory(Store + "/BatchRemark/Remark");
        File.WriteAllText(Store + "/BatchRemark/Remark/Batch1.txt", "in use");

        // Opening the remark file with FileShare.None makes it unreadable for the dump's
        // compression step.
        using (new FileStream(Store + "/BatchRemark/Remark/Batch1.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.None))
        using (var boxes = new MessageBoxes(DialogResult.OK))
        {
            core.SetNetFunction("NetDumpStart", Payload(0));
            // Waits for the failure message, for compression to end and for the selected period to
            // be cleared.
            Assert.True(Ui.Until(() => boxes.Texts.Count == 1 && !Reflect.Get<bool>(core, "Compressing") && DataStore.DataStore.Selected_Period == null, 10000));
            // FTPDumpReady stays 0 when the zip could not be made.
            Assert.Equal(0, Reflect.Get<int>(core, "FTPDumpReady"));
            core.SetNetFunction("NetDumpFinish", null);
            Assert.True(Ui.Until(() => !DataStore.GlobalFunctions.IsPCDumping, 10000));
        }
        // A failed dump's finish deletes nothing: the remark file, the day file and the alarm stay
        // in place.
        Assert.True(File.Exists(Store + "/BatchRemark/Remark/Batch1.txt"));
        Assert.Equal(new[] { "20260501.log" }, Directory.GetFiles(Store + "/DataLog").Select(Path.GetFileName));
        Assert.Single(AlarmEnds(Store + "/BatchAlarm/Alarm/Alarm.lst"));
        Assert.False(File.Exists("/CompressData.zip"));
    }

    [Fact]
    public void Beep_IsSilentWhenTag10IsOff_AndDoubleForType2()
    {
        Start();
        var sw = Stopwatch.StartNew();
        Core.HMIBeep(1);
        long one = sw.ElapsedMilliseconds;
        sw.Restart();
        Core.HMIBeep(2);
        long two = sw.ElapsedMilliseconds;
        tags[10].ValueDouble = 0;
        sw.Restart();
        Core.HMIBeep(2);
        // Type 1 takes about 50–145 ms and type 2 about twice as long. With tag 10 at 0, the call
        // returns at once.
        Assert.InRange(one, 50, 145);
        Assert.InRange(two, 150, 500);
        Assert.InRange(sw.ElapsedMilliseconds, 0, 40);
    }

    [Fact]
    public void WichDay_CountsDaysFrom2000()
    {
        // Counts days from the base date in this expected value, with the base date itself as day
        // 1.
        Assert.Equal((DateTime.Today - new DateTime(2000, 1, 1)).Days + 1, Core.WichDay());
    }

    [Fact]
    public void Folders_AreCopiedAndDeleted_KeepingHiddenFiles()
    {
        string src = panel + "/src", dst = panel + "/dst";
        Directory.CreateDirectory(src + "/sub");
        File.WriteAllText(src + "/a.txt", "a");
        File.WriteAllText(src + "/sub/b.txt", "b");
        File.WriteAllText(src + "/.hidden", "h");
        // CopyFolder copies subfolders and the dot-named file as well.
        Assert.True(Core.CopyFolder(src, dst));
        Assert.Equal("b", File.ReadAllText(dst + "/sub/b.txt"));

        // DeleteInsideFolder keeps the folder itself and its dot-named file.
        Core.DeleteInsideFolder(dst);
        Assert.True(Directory.Exists(dst));
        Assert.Equal(new[] { dst + "/.hidden" }, Directory.GetFileSystemEntries(dst));
        Core.DeleteFolder(src + "/sub");
        Assert.False(Directory.Exists(src + "/sub"));
        // On a folder holding a dot-named file, DeleteFolder leaves the folder and that file in
        // place.
        Core.DeleteFolder(src);
        Assert.Equal(new[] { src + "/.hidden" }, Directory.GetFileSystemEntries(src));
    }

    [Fact]
    public void DesktopCalls_ReachTheirStandIns()
    {
        Start();
        Directory.CreateDirectory("/Windows");
        try
        {
            File.WriteAllText("/Windows/BCFile.ini", "[PanelStudio]\r\nModel = PS-07\r\n");
            // Reads a key from the section in /Windows/BCFile.ini. A missing key gives "".
            Assert.Equal("PS-07", Core.IniReadValue("Model"));
            Assert.Equal("", Core.IniReadValue("Missing"));
        }
        finally { File.Delete("/Windows/BCFile.ini"); Directory.Delete("/Windows"); }

        Assert.NotEqual(IntPtr.Zero, Core.CreateEvent(IntPtr.Zero, false, true, "Load_Startup"));
        // Index 0 returns the primary screen's width.
        Assert.Equal(Screen.PrimaryScreen.Bounds.Width, core.GetSystemMetrics(0));
        Assert.False(core.RegFlushKey(0x80000002));
        Assert.Equal(0, core.ShowSoftKeybord(1, 0));

        var box = new Panel { BackColor = Color.FromArgb(200, 30, 40), Size = new Size(40, 30) };
        pages[0].Controls.Add(box);
        // Pumps messages so the panel is laid out and can be drawn.
        Ui.Until(() => false, 300);
        var bitmap = new Bitmap(40, 30);
        core.DrawToBitmap(box, bitmap);
        // The centre pixel of the drawn panel must have its back colour.
        Assert.Equal(Color.FromArgb(200, 30, 40).ToArgb(), bitmap.GetPixel(20, 15).ToArgb());
    }
}
