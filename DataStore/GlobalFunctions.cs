using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DataStore
{
    public class TUser
    {
        public string m_User;
        public int m_SecurityLevel;
        public int m_LoginFailedCnt;
        public int m_Active;
    }

    public class TProject
    {
        /// <summary>0 logs to the panel's own flash, any other value to the storage card.</summary>
        public int LogDataPath;
        /// <summary>Minutes after which a logged-in user is logged off.</summary>
        public int LogoffTime;
    }

    public class TInstrument
    {
        public int m_Batch;
        /// <summary>0 removes what a net dump sent; any other value keeps it on the panel.</summary>
        public int m_DataTransfer;
        public int m_Dump_Msg;
    }

    /// <summary>
    /// The panel's settings file, Data\Panel.xml in the panel folder.
    /// </summary>
    public class TPanelCfg
    {
        public string DataStorePath;
        public string ExternalStorage;
        public string PC_Folder_Path;
        public TProject Project;
        public TInstrument Instrument;
        public List<TUser> Users;
    }

    /// <summary>
    /// The panel runtime's shared state: the settings of the panel and the flags of its jobs.
    /// </summary>
    public class GlobalFunctions
    {
        public static string DataStorePath = "";
        public static string ExternalStorage = "";
        public static string PC_Folder_Path = "";
        public static TProject Project = new TProject();
        public static TInstrument Instrument = new TInstrument();
        public static List<TUser> Users = new List<TUser>();
        public static int CurUserIdx = -1;

        public static bool IsPR20 = false;
        public static int Batch_Flg = 0;
        public static List<string> BatchListForDump = new List<string>();
        public static bool IsDumping = false;
        public static bool IsPCDumping = false;
        public static bool Dump_Terminated = false;
        public static bool IsSavingCfg = false;
        public static bool PauseIdleCtrl = false;
        public static bool SkipPageActiveEvent = false;
        public static string Term_OK = "OK";

        /// <summary>Set by the data logger while it writes a sample.</summary>
        internal static volatile bool m_DataLogJob = false;

        private static string CfgFile(string panelPath)
        {
            return panelPath + "\\Data\\Panel.xml";
        }

        public static void LoadCfgFile(string panelPath)
        {
            TPanelCfg cfg;
            using (FileStream fs = File.OpenRead(CfgFile(panelPath)))
                cfg = (TPanelCfg)new XmlSerializer(typeof(TPanelCfg)).Deserialize(fs);
            DataStorePath = cfg.DataStorePath;
            ExternalStorage = cfg.ExternalStorage;
            PC_Folder_Path = cfg.PC_Folder_Path;
            Project = cfg.Project;
            Instrument = cfg.Instrument;
            Users = cfg.Users;
        }

        public static void SaveCfgFile(string panelPath)
        {
            TPanelCfg cfg = new TPanelCfg
            {
                DataStorePath = DataStorePath,
                ExternalStorage = ExternalStorage,
                PC_Folder_Path = PC_Folder_Path,
                Project = Project,
                Instrument = Instrument,
                Users = Users
            };
            using (FileStream fs = File.Create(CfgFile(panelPath)))
                new XmlSerializer(typeof(TPanelCfg)).Serialize(fs, cfg);
        }

        public static DialogResult ShowMsg(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public static bool IsDoingDataLogJob()
        {
            return m_DataLogJob;
        }

        /// <summary>
        /// The drive of a path is its first folder, e.g. "\USB Disk" of "\USB Disk\Export". It is
        /// writable when a file can be made in it.
        /// </summary>
        public static bool IsDriveWritable(string path)
        {
            string test = DataStore.DriveOf(path) + "\\~write.tmp";
            try
            {
                File.WriteAllText(test, "");
                File.Delete(test);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fills batches with the batch folders under path, newest first; max 0 takes them all.
        /// </summary>
        public static void GetSortedBatches(string path, List<string> batches, List<DateTime> times, int max)
        {
            batches.Clear();
            if (!Directory.Exists(path)) return;
            List<DirectoryInfo> dirs = new List<DirectoryInfo>(new DirectoryInfo(path).GetDirectories());
            dirs.Sort((a, b) => b.CreationTime.CompareTo(a.CreationTime));
            foreach (DirectoryInfo d in dirs)
            {
                if (max > 0 && batches.Count == max) break;
                batches.Add(d.FullName);
                if (times != null) times.Add(d.CreationTime);
            }
        }

        /// <summary>
        /// The bytes a dump of alarms and data copies: the batches listed for the dump in batch mode,
        /// otherwise the data log and the alarms.
        /// </summary>
        public static ulong GetBatchesSizeForDump(bool auto, int count, bool clear)
        {
            ulong size = 0;
            List<string> dirs = Batch_Flg > 0 ? BatchListForDump
                : new List<string> { DataStorePath + "\\DataLog", DataStorePath + "\\BatchAlarm" };
            foreach (string dir in dirs)
                if (Directory.Exists(dir))
                    foreach (FileInfo f in new DirectoryInfo(dir).GetFiles("*", SearchOption.AllDirectories))
                        size += (ulong)f.Length;
            return size;
        }
    }
}
