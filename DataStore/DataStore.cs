using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace DataStore
{
    /// <summary>
    /// The panel's data store: the data log of the pens in DataLogPen.cfg (one tag index a line),
    /// sampled once a second into DataStorePath\DataLog\yyyyMMdd.log ("yyyy/MM/dd HH:mm:ss,v1,v2..."),
    /// and the time ranges and folders of its dumps. Time stamps handed around as numbers ("unix time"
    /// in the names) are UTC FILETIMEs.
    /// </summary>
    public class DataStore
    {
        public static object m_Storing = new object();
        public static bool Archieve = false;
        /// <summary>The period a PC asked to dump: start and end as UTC FILETIMEs.</summary>
        public static long[] Selected_Period = null;
        public static List<string> Dumped_AlarmBatches = new List<string>();
        private static long[] m_LastPeriod = null;
        private bool m_WholeDump = false;

        public WaitDialog dlg = new WaitDialog();
        public int m_PenNum = 0;
        private int[] m_Pens = new int[0];
        private TagData[] m_Tags;
        private Timer m_LogTimer;

        private const string TimeFormat = "yyyy/MM/dd HH:mm:ss";

        public static string DataLogPath { get { return GlobalFunctions.DataStorePath + "\\DataLog"; } }
        private static string MoveDataLogPath { get { return GlobalFunctions.DataStorePath + "\\MoveDataLog"; } }

        public static ulong DateTimeToUnixTime_DST(DateTime time)
        {
            return (ulong)time.ToFileTimeUtc();
        }

        public static DateTime UnixTimeToDateTime(ulong time)
        {
            return DateTime.FromFileTimeUtc((long)time).ToLocalTime();
        }

        /// <summary>The drive of a path is its first folder, e.g. "\USB Disk" of "\USB Disk\DataStore".</summary>
        internal static string DriveOf(string path)
        {
            return "\\" + path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)[0];
        }

        public static bool IsDrvExists(string path)
        {
            return Directory.Exists(DriveOf(path));
        }

        /// <summary>A batch's alarms count as dumped once their folder is on the external storage.</summary>
        public static bool IsBatchAlarmDumped(string source, ref string dest)
        {
            if (!Directory.Exists(dest)) return false;
            Dumped_AlarmBatches.Add(source);
            return true;
        }

        /// <summary>The data log files (one a day) of dir whose day lies in range: a start, and an end when given.</summary>
        public static List<string> DataLogFiles(string dir, DateTime[] range)
        {
            List<string> files = new List<string>();
            if (!Directory.Exists(dir)) return files;
            foreach (string f in Directory.GetFiles(dir, "*.log"))
            {
                DateTime day = DateTime.ParseExact(Path.GetFileNameWithoutExtension(f), "yyyyMMdd", CultureInfo.InvariantCulture);
                if (day >= range[0].ToLocalTime().Date && (range.Length < 2 || day <= range[1].ToLocalTime().Date))
                    files.Add(f);
            }
            return files;
        }

        public void StartDataLog(TagData[] tags)
        {
            m_Tags = tags;
            List<int> pens = new List<int>();
            foreach (string line in File.ReadAllLines(GlobalFunctions.DataStorePath + "\\DataLogPen.cfg"))
                if (line.Trim() != "") pens.Add(int.Parse(line.Trim()));
            m_Pens = pens.ToArray();
            m_PenNum = m_Pens.Length;
            m_LogTimer = new Timer(LogSample, null, 1000, 1000);
        }

        public void StopDataLog()
        {
            if (m_LogTimer == null) return;
            using (ManualResetEvent stopped = new ManualResetEvent(false))
            {
                m_LogTimer.Dispose(stopped);
                stopped.WaitOne();
            }
            m_LogTimer = null;
        }

        private void LogSample(object state)
        {
            DateTime now = RTC_Ctrl.Now();
            StringBuilder line = new StringBuilder(now.ToString(TimeFormat, CultureInfo.InvariantCulture));
            foreach (int pen in m_Pens)
                line.Append(',').Append(m_Tags[pen].ValueDouble.ToString(CultureInfo.InvariantCulture));
            lock (m_Storing)
            {
                GlobalFunctions.m_DataLogJob = true;
                try
                {
                    Directory.CreateDirectory(DataLogPath);
                    File.AppendAllText(DataLogPath + "\\" + now.ToString("yyyyMMdd") + ".log", line + "\r\n");
                }
                finally
                {
                    GlobalFunctions.m_DataLogJob = false;
                }
            }
        }

        /// <summary>
        /// The range of a dump or clear: the PC's period; for the counts of a net dump (61 and up) the
        /// period of the last one, up to today when there was none; the last Count days for 1 to 30;
        /// else everything { 0 }. Ends are midnights of the last day. The flags name the caller's job
        /// and change nothing here.
        /// </summary>
        public long[] GetDumpClearEndTime(int Count, bool AutoDump = false, bool ForClear = false, bool NetDump = false)
        {
            long[] period = Selected_Period ?? (Count >= 61 ? m_LastPeriod : null);
            if (period != null) return (long[])period.Clone();
            DateTime today = RTC_Ctrl.Now().Date;
            if (Count >= 61) return new long[] { 0, today.ToFileTimeUtc() };
            if (Count >= 1 && Count <= 30)
                return new long[] { today.AddDays(1 - Count).ToFileTimeUtc(), today.ToFileTimeUtc() };
            return new long[] { 0 };
        }

        private static DateTime LastSampleTime(string dir)
        {
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.log") : new string[0];
            if (files.Length == 0) return DateTime.FromFileTimeUtc(0).ToLocalTime();
            Array.Sort(files);
            string last = File.ReadLines(files[files.Length - 1]).Last(l => l != "");
            return DateTime.ParseExact(last.Substring(0, TimeFormat.Length), TimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>The time of the newest sample logged on the panel.</summary>
        public DateTime Get_Int_EndTime()
        {
            return LastSampleTime(DataLogPath);
        }

        /// <summary>The time of the newest sample already dumped to the external storage (of a batch, when named).</summary>
        public DateTime Get_Ext_EndTime(string batch)
        {
            string dir = GlobalFunctions.ExternalStorage + "\\DataStore\\" + (batch == "" ? "DataLog" : "BatchDataLog\\" + batch);
            return LastSampleTime(dir);
        }

        /// <summary>
        /// What a net dump sends: the folders that PrepareForDump and the alarm switch fill. A count
        /// of 0 dumps the whole store, so PrepareForDump then moves every data log file.
        /// </summary>
        public List<object> GetDumpFiles(int Count)
        {
            m_WholeDump = Count == 0;
            return new List<object> { MoveDataLogPath, GlobalFunctions.DataStorePath + "\\MoveAlarm" };
        }

        /// <summary>
        /// Moves the data log files of the selected period (all of them for a whole-store dump) aside for
        /// the net dump, and keeps the period for its finish; logging goes on in new files.
        /// </summary>
        public void PrepareForDump()
        {
            long[] p = m_LastPeriod = Selected_Period;
            DateTime[] range = p == null || m_WholeDump ? new[] { DateTime.FromFileTimeUtc(0) }
                : p.Select(t => DateTime.FromFileTimeUtc(t)).ToArray();
            lock (m_Storing)
            {
                Directory.CreateDirectory(MoveDataLogPath);
                foreach (string f in DataLogFiles(DataLogPath, range))
                    File.Move(f, MoveDataLogPath + "\\" + Path.GetFileName(f));
            }
        }

        /// <summary>Puts the moved data log files back, ahead of what was logged meanwhile.</summary>
        public void LinkBackProc()
        {
            if (!Directory.Exists(MoveDataLogPath)) return;
            lock (m_Storing)
            {
                Directory.CreateDirectory(DataLogPath);
                foreach (string f in Directory.GetFiles(MoveDataLogPath))
                {
                    string back = DataLogPath + "\\" + Path.GetFileName(f);
                    if (File.Exists(back))
                    {
                        File.AppendAllText(f, File.ReadAllText(back));
                        File.Delete(back);
                    }
                    File.Move(f, back);
                }
                Directory.Delete(MoveDataLogPath, true);
            }
        }

        public void DeleteMoveFolder()
        {
            if (Directory.Exists(MoveDataLogPath)) Directory.Delete(MoveDataLogPath, true);
        }
    }
}
