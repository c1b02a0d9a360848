using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace Process
{
    /// <summary>
    /// The runtime of a panel project. The panel program hands in its main form, its screen pages,
    /// its tags and its folder (with Data\Panel.xml and Data\DataLogPen.cfg), then calls ProjectStart.
    /// Alarms are kept in DataStorePath\BatchAlarm\Alarm\Alarm.lst: a TAlmHead and then
    /// NewAlmListCount records of AlmListSize bytes, each starting with its start and end time as UTC
    /// FILETIMEs; the events of AddEventDataToList go to DataStorePath\BatchAlarm\Event.log.
    /// </summary>
    public partial class Core
    {
        #region : Fields :
        /// <summary>
        /// Picks the coredll.dll or the desktop entry point of each native call pair below.
        /// </summary>
        public static bool IsCE = Environment.OSVersion.Platform == PlatformID.WinCE;
        public static DataStore.TagData[] Tags;
        public DataStore.DataStore TagDataStore;
        public string PanelPath;
        public List<ControlsLib.ScreenForm> m_ScreenFmList;
        public Control m_TitleBar = null;
        public int TotalPage = 0;
        public LoginForm loginForm = null;
        public Form PRInitDlg = null;
        public int LogoutTime = 0;
        public bool PR_AutoDumpOrClearAlarm = false;
        /// <summary>
        /// At 100 ms, simulated tags get a new value ten times a second.
        /// </summary>
        public System.Windows.Forms.Timer TagTimer = new System.Windows.Forms.Timer { Interval = 100 };
        public System.Windows.Forms.Timer StartupTimer = new System.Windows.Forms.Timer();

        private readonly string sDir = "HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\Process";
        private readonly string AlarmPath;
        private readonly string MoveAlarmPath;
        private bool HaveToClose = false;
        private IntPtr StartEvent = IntPtr.Zero;
        private IntPtr SampingEvent = IntPtr.Zero;

        /// <summary>
        /// Each value is an index into CoreLanguageStrings, whose 34 slots hold the largest (33).
        /// Each name is also the key looked up in the language file.
        /// </summary>
        private enum CoreLanguage { CaptionMsg = 0, NoStorageMsg = 1, LessMemMsg = 2, CreateFileMsg = 3, NoStorageCardMsg = 25, CompressMsg = 33 }
        private readonly string[] CoreLanguageStrings = new string[34];

        // The net dump: the PC's command, its period and files, and the progress of the archive.
        private static readonly object _Access = new object();
        private static readonly object _Debug = new object();
        private readonly object Proc = new object();
        private readonly object Compr = new object();
        private int Count = 0;
        private ulong dwSt = 0;
        private ulong dwEt = 0;
        private List<object> Folder_And_Files = null;
        private CompressData CompressDialog = null;
        private Dump WaitNetDump = null;
        private bool Compressing = false;
        private bool IsCompressing = false;
        /// <summary>Set when a file or folder could not be added to the net dump's archive.</summary>
        private static bool CompressFailed = false;
        private bool CheckFTPReady = false;
        private int FTPDumpReady = 0;
        private bool Is_DumpData = false;
        private bool TmpFlg = false;
        private bool ConnectFlag = false;
        private System.Threading.Timer ConnectCheck = null;
        private TcpClient tcpClient = null;
        private static double DumpSize = 0;
        private static long CurrentSize = 0;
        private static string ShowFileName = "";
        private static string ShowPercent = "";
        private static ZipArchive m_Zip = null;
        private static string m_ZipRoot = "";
        /// <summary>The TCP port on which a CE panel listens for the PC's dump commands.</summary>
        private const int DumpPort = 5003;

        private const int GWL_STYLE = -16;
        internal const int WS_VSCROLL = 0x00200000;
        internal const int WS_HSCROLL = 0x00100000;
        private const uint SRCCOPY = 0x00CC0020;
        private const uint EVENT_SET = 3;
        private static readonly Guid ClsidKeyboard = new Guid("42429667-ae04-11d0-a4f8-00aa00a749b9");
        /// <summary>The large keyboard is installed on the panel under its own CLSID, which is not known here.</summary>
        private static readonly Guid ClsidLargeKB = Guid.Empty;
        #endregion

        #region : Native :
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            /// <summary>
            /// These are eight 16-bit fields in Win32 SYSTEMTIME order. SetLocalTime reads them by
            /// position, so they must not be reordered.
            /// </summary>
            public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
        }

        [DllImport("kernel32", EntryPoint = "CreateEvent")]
        private static extern IntPtr CreateEventPC(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);
        [DllImport("coredll.dll", EntryPoint = "CreateEvent")]
        private static extern IntPtr CreateEventCE(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);
        [DllImport("coredll.dll")]
        private static extern bool EventModify(IntPtr hEvent, uint func);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32", EntryPoint = "Beep")]
        private static extern bool Win32Beep(uint dwFreq, uint dwDuration);
        [DllImport("Buzzer.dll")]
        private static extern void BuzzerSetOnOff(bool on);
        [DllImport("coredll.dll")]
        private static extern int SipShowIM(int dwFlag);
        [DllImport("coredll.dll")]
        private static extern int SipSetCurrentIM(byte[] clsid);
        [DllImport("User32.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetricsPC(int nIndex);
        [DllImport("coredll.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetricsCE(int nIndex);
        [DllImport("User32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("User32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDCPC(IntPtr hWnd);
        [DllImport("coredll.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDCCE(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDCPC(IntPtr hWnd, IntPtr hDC);
        [DllImport("coredll.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDCCE(IntPtr hWnd, IntPtr hDC);
        [DllImport("GDI32.dll", EntryPoint = "BitBlt")]
        private static extern bool BitBltPC(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);
        [DllImport("coredll.dll", EntryPoint = "BitBlt")]
        private static extern bool BitBltCE(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);
        [DllImport("advapi32", EntryPoint = "RegFlushKey")]
        private static extern bool RegFlushKeyPC(uint hKey);
        [DllImport("coredll.dll", EntryPoint = "RegFlushKey")]
        private static extern bool RegFlushKeyCE(uint hKey);
        [DllImport("kernel32", EntryPoint = "GetDiskFreeSpaceEx")]
        private static extern bool GetDiskFreeSpaceExPC(string path, out ulong freeForUser, out ulong total, out ulong totalFree);
        [DllImport("coredll.dll", EntryPoint = "GetDiskFreeSpaceEx")]
        private static extern bool GetDiskFreeSpaceExCE(string path, out ulong freeForUser, out ulong total, out ulong totalFree);
        [DllImport("kernel32", EntryPoint = "SetLocalTime")]
        private static extern bool SetLocalTimePC(ref SYSTEMTIME time);
        [DllImport("coredll.dll", EntryPoint = "SetLocalTime")]
        private static extern bool SetLocalTimeCE(ref SYSTEMTIME time);
        #endregion

        public Core(Form mainForm, List<ControlsLib.ScreenForm> pages, DataStore.TagData[] tags, string panelPath)
        {
            ControlsLib.GlobalFunctions.m_MainForm = mainForm;
            m_ScreenFmList = pages;
            Tags = tags;
            PanelPath = panelPath;
            GlobalFunctions.LoadCfgFile(PanelPath);
            // The alarm paths are fixed here from DataStorePath as it is after LoadCfgFile. A
            // later change of DataStorePath is not followed by them, while EventLogFile and
            // ExtDataStore read it on each use.
            AlarmPath = GlobalFunctions.DataStorePath + "\\BatchAlarm\\Alarm";
            MoveAlarmPath = GlobalFunctions.DataStorePath + "\\MoveAlarm";
            TagDataStore = new DataStore.DataStore();
            TagTimer.Tick += TagTimer_Tick;
            StartupTimer.Tick += StartupFunction;
        }

        #region : Start and stop :
        /// <summary>Language 0 is the one language of Language.txt.</summary>
        private void ChangeLanguageIndex(int index)
        {
            // The index is not used; only the six enum slots are filled, and the other entries
            // stay null.
            foreach (CoreLanguage key in Enum.GetValues(typeof(CoreLanguage)))
                CoreLanguageStrings[(int)key] = LangFuncs.GetString(key.ToString());
        }

        /// <summary>Starts the data log, and the tag timer when asked.</summary>
        private void AppStart(bool StartTagTimer)
        {
            TagDataStore.StartDataLog(Tags);
            if (StartTagTimer) TagTimer.Start();
        }

        private void StopDataLog()
        {
            TagDataStore.StopDataLog();
        }

        private void TagTimer_Tick(object sender, EventArgs e)
        {
            // Only tags whose m_Wave is 1 to 4 are simulated; the others keep the values written
            // elsewhere.
            for (int i = 0; i < Tags.Length; i++)
                if (Tags[i] != null && Tags[i].m_Wave >= 1 && Tags[i].m_Wave <= 4)
                    Tags[i].ValueDouble = Simulate(i);
        }

        private void ActivateFirstPage()
        {
            // With no pages, ActivePage keeps its old value.
            if (m_ScreenFmList.Count == 0) return;
            ControlsLib.GlobalFunctions.ActivePage = m_ScreenFmList[0];
            m_ScreenFmList[0].Active = true;
        }

        private void CreatPrintThread()
        {
            // A background thread, so the print loop does not keep the process alive once the main
            // form closes.
            BC_Printer.BC_Printer.PrintThread = new Thread(BC_Printer.BC_Printer.Run) { IsBackground = true };
            BC_Printer.BC_Printer.PrintThread.Start();
        }

        private void OnClose(bool Restart)
        {
            // Restart starts a new instance, and closing the main form still ends this one.
            if (Restart) Application.Restart();
            ControlsLib.GlobalFunctions.m_MainForm.Close();
        }

        private void CloseApp(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Stop();
            OnClose(false);
        }
        #endregion

        #region : Events :
        private static string EventLogFile { get { return GlobalFunctions.DataStorePath + "\\BatchAlarm\\Event.log"; } }

        /// <summary>Adds "time, event number, user, text" as a line of the event log.</summary>
        public void AddEventDataToList(int EventNo, string User, string Text, object Value)
        {
            // The fields are tab-separated. A null Value leaves out the fifth field, so lines hold
            // four or five fields.
            string line = RTC_Ctrl.Now().ToString("yyyy/MM/dd HH:mm:ss") + "\t" + EventNo + "\t" + User + "\t" + Text
                + (Value == null ? "" : "\t" + Value) + "\r\n";
            // This is the lock the data log and alarm copies take, so Event.log is never appended
            // while DumpAlarmA copies it.
            lock (DataStore.DataStore.m_Storing)
            {
                // ClearAlarmA may have emptied BatchAlarm, so the folder is ensured before each
                // append.
                Directory.CreateDirectory(Path.GetDirectoryName(EventLogFile));
                File.AppendAllText(EventLogFile, line);
            }
        }

        /// <summary>Runs a net command on the main form's thread, whichever thread it comes from.</summary>
        public void SetNetFunction(string CommStr, object data)
        {
            Form main = ControlsLib.GlobalFunctions.m_MainForm;
            // BeginInvoke does not wait. A caller on the dump thread therefore answers before
            // NetFunction has run.
            if (main != null && main.InvokeRequired)
                main.BeginInvoke(new Action<string, object>(NetFunction), CommStr, data);
            else
                NetFunction(CommStr, data);
        }

        /// <summary>
        /// Sets the panel's clock (this machine's clock is never changed), restarts the data log on it
        /// and keeps the time set for the next dump's clock check. The net command's two flags (both
        /// false) ask for nothing more.
        /// </summary>
        private void SetClockAndProcessDataLog(DateTime time, bool Manual, bool Restart)
        {
            // The data log is stopped before the clock jumps, then restarted with AppStart(false)
            // so the tag timer is not started again.
            StopDataLog();
            SYSTEMTIME st = new SYSTEMTIME
            {
                wYear = (ushort)time.Year, wMonth = (ushort)time.Month, wDayOfWeek = (ushort)time.DayOfWeek, wDay = (ushort)time.Day,
                wHour = (ushort)time.Hour, wMinute = (ushort)time.Minute, wSecond = (ushort)time.Second, wMilliseconds = (ushort)time.Millisecond
            };
            if (IsCE) SetLocalTimeCE(ref st);
            else SetLocalTimePC(ref st);
            RTC_Ctrl.SetTime();
            PR20_Lib.PR_Control.Write_SetClock(true, (ulong)time.ToFileTimeUtc());
            AppStart(false);
        }

        /// <summary>Resets the LCD backlight's off timer; this machine has no panel backlight.</summary>
        private void LCDTimeReset()
        {
        }

        /// <summary>Refreshes the historical alarm boxes of the pages; this runtime's pages have none.</summary>
        private void SetHistoricalAlarmBoxA(string Command, int Index)
        {
        }

        /// <summary>
        /// The PC's dump connection (CE only): each line from the PC is a command and, after a space, its
        /// payload in base64; the panel answers each with FTPDumpReady. A silent connection is checked
        /// every 5 s by TimerCheck.
        /// </summary>
        private void CreateDumpComm()
        {
            // Listens on every interface.
            TcpListener listener = new TcpListener(IPAddress.Any, DumpPort);
            listener.Start();
            new Thread(() =>
            {
                // One PC at a time: the next accept waits until the current stream ends or fails.
                while (true)
                {
                    tcpClient = listener.AcceptTcpClient();
                    try
                    {
                        StreamReader reader = new StreamReader(tcpClient.GetStream());
                        StreamWriter writer = new StreamWriter(tcpClient.GetStream()) { AutoFlush = true };
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Base64 holds no spaces, so parts[1] is the whole payload; further
                            // parts are ignored.
                            string[] parts = line.Split(' ');
                            // Any line, not just NetDumpStart, marks the connection as live.
                            ConnectFlag = true;
                            if (parts[0] == "NetDumpStart")
                            {
                                lock (_Access) { Is_DumpData = true; }
                                // The timer is made once and reused; each NetDumpStart restarts
                                // its 5 s period.
                                if (ConnectCheck == null) ConnectCheck = new System.Threading.Timer(TimerCheck);
                                ConnectCheck.Change(5000, 5000);
                            }
                            SetNetFunction(parts[0], parts.Length > 1 ? Convert.FromBase64String(parts[1]) : null);
                            // Written under _Access, the lock that guards Is_DumpData.
                            lock (_Access) { writer.WriteLine(FTPDumpReady); }
                        }
                    }
                    catch (IOException) { }
                    catch (ObjectDisposedException) { }
                }
            }) { IsBackground = true }.Start();
        }
        #endregion

        #region : Dump and clear :
        private static string ExtDataStore { get { return GlobalFunctions.ExternalStorage + "\\DataStore"; } }

        private ulong GetFreeSize(string path)
        {
            ulong free, total, totalFree;
            bool ok = IsCE ? GetDiskFreeSpaceExCE(path, out free, out total, out totalFree)
                           : GetDiskFreeSpaceExPC(path, out free, out total, out totalFree);
            // A failed query reads as 0 free bytes, so a space check treats the path as full.
            return ok ? free : 0;
        }

        /// <summary>Copies the configuration files of the data store (DataLogPen.cfg, DataLogPage.cfg) beside the dump.</summary>
        private void CopyConfigFile()
        {
            Directory.CreateDirectory(ExtDataStore);
            // Only the *.cfg files at the top of DataStorePath are copied; earlier copies are
            // overwritten.
            foreach (string cfg in Directory.GetFiles(GlobalFunctions.DataStorePath, "*.cfg"))
                File.Copy(cfg, ExtDataStore + "\\" + Path.GetFileName(cfg), true);
        }

        /// <summary>
        /// Copies the data log files of the range to ExternalStorage\DataStore\DataLog, behind the wait
        /// dialog when ShowWait. False when a file could not be written.
        /// </summary>
        private bool DumpDataA(int Count, bool AutoDump, DateTime[] TimeRange, bool ShowWait)
        {
            if (ShowWait)
            {
                TagDataStore.dlg.ChangeText(LangFuncs.GetString("WaitMsg") + "....");
                TagDataStore.dlg.ShowDialog();
            }
            try
            {
                Directory.CreateDirectory(ExtDataStore + "\\DataLog");
                // m_Storing is held so no data log file is written while it is copied.
                lock (DataStore.DataStore.m_Storing)
                    foreach (string f in DataStore.DataStore.DataLogFiles(DataStore.DataStore.DataLogPath, TimeRange))
                        File.Copy(f, ExtDataStore + "\\DataLog\\" + Path.GetFileName(f), true);
                // An empty range still counts as success.
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
            finally
            {
                if (ShowWait) TagDataStore.dlg.HideDlg();
            }
        }

        private void ClearDataA(int Count)
        {
            // The range comes as UTC FILETIMEs and is turned into DateTimes to pick the files.
            long[] range = TagDataStore.GetDumpClearEndTime(Count);
            lock (DataStore.DataStore.m_Storing)
                foreach (string f in DataStore.DataStore.DataLogFiles(DataStore.DataStore.DataLogPath, Array.ConvertAll(range, DateTime.FromFileTimeUtc)))
                    File.Delete(f);
        }

        private static List<byte[]> ReadAlarmList(string file, out TAlmHead head)
        {
            List<byte[]> records = new List<byte[]>();
            // A missing file gives no records and a version 1 head with 16-byte records: start
            // time at byte 0, end time at byte 8.
            head = new TAlmHead { Ver = 1, AlmListSize = 16 };
            if (!File.Exists(file)) return records;
            byte[] data = File.ReadAllBytes(file);
            // Records begin right after the marshalled head.
            int headSize = Marshal.SizeOf(typeof(TAlmHead));
            // Pinned so the address stays valid while PtrToStructure reads.
            GCHandle pin = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { head = (TAlmHead)Marshal.PtrToStructure(pin.AddrOfPinnedObject(), typeof(TAlmHead)); }
            finally { pin.Free(); }
            for (uint k = 0; k < head.NewAlmListCount; k++)
            {
                // The list is a ring. With AlmListLimit 10, AlmStartIdx 7 and 5 records, slots 7,
                // 8, 9, 0, 1 are read in that order. A limit of 0 reads slots 0 upward.
                uint slot = head.AlmListLimit > 0 ? (head.AlmStartIdx + k) % head.AlmListLimit : k;
                byte[] rec = new byte[head.AlmListSize];
                // The file must reach past the highest slot read.
                Array.Copy(data, headSize + slot * head.AlmListSize, rec, 0, rec.Length);
                records.Add(rec);
            }
            return records;
        }

        private static void WriteAlarmList(string file, TAlmHead head, List<byte[]> records)
        {
            // Written flat from slot 0, so reading it back yields the list order. The limit is
            // raised to the count: 12 records over a limit of 10 make it 12.
            head.AlmStartIdx = 0;
            head.NewAlmListCount = (uint)records.Count;
            head.AlmListLimit = Math.Max(head.AlmListLimit, head.NewAlmListCount);
            byte[] headBytes = new byte[Marshal.SizeOf(typeof(TAlmHead))];
            GCHandle pin = GCHandle.Alloc(headBytes, GCHandleType.Pinned);
            try { Marshal.StructureToPtr(head, pin.AddrOfPinnedObject(), false); }
            finally { pin.Free(); }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // File.Create truncates, so a shorter list leaves no old records behind.
            using (FileStream fs = File.Create(file))
            {
                fs.Write(headBytes, 0, headBytes.Length);
                foreach (byte[] rec in records) fs.Write(rec, 0, rec.Length);
            }
        }

        private static ulong AlarmEnd(byte[] record)
        {
            return BitConverter.ToUInt64(record, 8);
        }

        /// <summary>Whether an alarm ended within start and end (0: no end).</summary>
        private static bool InAlarmRange(byte[] record, ulong start, ulong end)
        {
            // Both bounds are inclusive.
            return AlarmEnd(record) >= start && (end == 0 || AlarmEnd(record) <= end);
        }

        /// <summary>
        /// EndTime is only ever raised; a missing file leaves it as it was.
        /// </summary>
        private void GetAlarmEndTime(string file, ref ulong EndTime)
        {
            TAlmHead head;
            foreach (byte[] rec in ReadAlarmList(file, out head))
                if (AlarmEnd(rec) > EndTime) EndTime = AlarmEnd(rec);
        }

        /// <summary>
        /// Adds the alarms of the range that ended after the last one dumped to the external alarm list,
        /// and copies the event log beside it.
        /// </summary>
        private void DumpAlarmA(ulong StartTime, int Count, ulong EndTime)
        {
            string extList = ExtDataStore + "\\BatchAlarm\\Alarm\\Alarm.lst";
            TAlmHead head, extHead;
            lock (DataStore.DataStore.m_Storing)
            {
                List<byte[]> records = ReadAlarmList(extList, out extHead);
                // An alarm is added only if it ended after the latest end already dumped, so a
                // repeated dump adds nothing twice. One ending at that same instant is skipped.
                ulong dumped = records.Count == 0 ? 0 : records.Max(AlarmEnd);
                foreach (byte[] rec in ReadAlarmList(AlarmPath + "\\Alarm.lst", out head))
                    if (InAlarmRange(rec, StartTime, EndTime) && AlarmEnd(rec) > dumped) records.Add(rec);
                // The panel list's head (version, record size, limit) is written with the merged
                // list.
                WriteAlarmList(extList, head, records);
                if (File.Exists(EventLogFile)) File.Copy(EventLogFile, ExtDataStore + "\\BatchAlarm\\Event.log", true);
            }
        }

        /// <summary>Removes the alarms of the range; with no range, all alarms and events.</summary>
        private void ClearAlarmA(ulong StartTime, int Count, ulong EndTime)
        {
            // Both times 0 means no range: the whole BatchAlarm folder is emptied, Event.log
            // included.
            if (StartTime == 0 && EndTime == 0)
            {
                lock (DataStore.DataStore.m_Storing) DeleteInsideFolder(GlobalFunctions.DataStorePath + "\\BatchAlarm");
                return;
            }
            // With a range, only Alarm.lst changes and the event log stays.
            ClearAlarmBatch(AlarmPath, StartTime, Count, EndTime);
        }

        private void ClearAlarmBatch(string Folder, ulong StartTime, int Count, ulong EndTime)
        {
            string file = Folder + "\\Alarm.lst";
            if (!File.Exists(file)) return;
            TAlmHead head;
            lock (DataStore.DataStore.m_Storing)
            {
                List<byte[]> records = ReadAlarmList(file, out head);
                // The list is rewritten even when no record falls in the range.
                WriteAlarmList(file, head, records.FindAll(rec => !InAlarmRange(rec, StartTime, EndTime)));
            }
        }

        /// <summary>Moves the alarm list aside for a net dump.</summary>
        private void SwitchAlarmToMove()
        {
            lock (DataStore.DataStore.m_Storing)
            {
                Directory.CreateDirectory(MoveAlarmPath);
                // Afterwards AlarmPath holds no files, so alarms raised during the dump start a
                // new list.
                if (Directory.Exists(AlarmPath))
                    foreach (string f in Directory.GetFiles(AlarmPath))
                        File.Move(f, MoveAlarmPath + "\\" + Path.GetFileName(f));
            }
        }

        /// <summary>Puts the moved alarms back, ahead of those raised meanwhile.</summary>
        private void AlarmBatchLinkBack()
        {
            TAlmHead head, newHead;
            lock (DataStore.DataStore.m_Storing)
            {
                List<byte[]> records = ReadAlarmList(MoveAlarmPath + "\\Alarm.lst", out head);
                records.AddRange(ReadAlarmList(AlarmPath + "\\Alarm.lst", out newHead));
                // The moved alarms come first and the new ones after. The head is the moved
                // list's, or the defaults if none was moved. Nothing is written when both lists
                // are empty.
                if (records.Count > 0) WriteAlarmList(AlarmPath + "\\Alarm.lst", head, records);
                // The moved folder goes whether or not anything was written.
                Directory.Delete(MoveAlarmPath, true);
            }
        }

        /// <summary>Shows a message when the dump could not make its folder on the external storage.</summary>
        private void CheckCreateFileMsg()
        {
            // Only the folder's existence is checked.
            if (!Directory.Exists(ExtDataStore))
                GlobalFunctions.ShowMsg(CoreLanguageStrings[(int)CoreLanguage.CreateFileMsg], CoreLanguageStrings[(int)CoreLanguage.CaptionMsg], MessageBoxButtons.OK);
        }

        /// <summary>
        /// Deletes the dumped data logs on the external storage that are older than the oldest data log
        /// still on the panel.
        /// </summary>
        private void AutoClear_Ext_Storage()
        {
            List<string> panel = DataStore.DataStore.DataLogFiles(DataStore.DataStore.DataLogPath, new[] { DateTime.FromFileTimeUtc(0) });
            if (panel.Count == 0) return;
            panel.Sort();
            // Age is read from file names by ordinal order, so this holds only while data log
            // names sort in time order.
            string oldest = Path.GetFileName(panel[0]);
            foreach (string f in DataStore.DataStore.DataLogFiles(ExtDataStore + "\\DataLog", new[] { DateTime.FromFileTimeUtc(0) }))
                if (string.CompareOrdinal(Path.GetFileName(f), oldest) < 0) File.Delete(f);
        }
        #endregion

        #region : Zip :
        /// <summary>Starts the archive Folder\Name.zip; entries are named by their path below EntryRoot.</summary>
        private static int BC_CreateZip(string Folder, string EntryRoot, string Name)
        {
            // Create mode requires that the archive does not exist yet. The single static archive
            // allows one zip at a time.
            m_Zip = ZipFile.Open(Folder + "\\" + Name + ".zip", ZipArchiveMode.Create);
            // Forward slashes, so the root matches the names BC_DoCompress builds.
            m_ZipRoot = EntryRoot.Replace('\\', '/');
            return 0;
        }

        private static int BC_DoCompress(string file)
        {
            string name = file.Replace('\\', '/');
            // With root "D:/Data", the file "D:\Data\Log\a.dat" becomes the entry "Log/a.dat". A
            // file outside the root keeps its full path less leading slashes.
            if (m_ZipRoot != "" && name.StartsWith(m_ZipRoot)) name = name.Substring(m_ZipRoot.Length);
            m_Zip.CreateEntryFromFile(file, name.TrimStart('/'));
            return 0;
        }

        private static int BC_CloseZip()
        {
            // Disposing writes the archive's central directory; the zip is not readable without
            // it.
            m_Zip.Dispose();
            m_Zip = null;
            return 0;
        }
        #endregion
    }
}
