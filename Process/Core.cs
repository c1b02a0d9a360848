/*
 * Utility members of the partial Core class. They cover Win32 scroll-bar style checks, a day
 * counter from the real-time clock, per-tag waveform simulation, and CE-versus-PC wrappers for the
 * soft keyboard, events, metrics, registry flush and device-context copying, plus beeps, login
 * completion and recursive folder helpers. The dump and clear entry points first skip work while a
 * data-log job runs. Once past that, they set the registry value HistoryDumping under sDir to 1,
 * do the work, and set it back to 0 on every exit path. DumpAlarmandData checks storage, free
 * space and clock consistency (CheckSetClock, then nCheckSetClock) before dumping data, then
 * alarms, in one time range.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using LanguageTool;
using Microsoft.Win32;

using DataStore;

namespace Process
{
public partial class Core
{
    #region : Other Functions :
    /// <summary>
    /// Reads the control's window style through GetWindowLong with GWL_STYLE and tests the
    /// WS_VSCROLL bit, so it reports the native style flag rather than any WinForms property.
    /// </summary>
    internal static bool IsVerticalScrollBarVisible(Control ctrl)
    {
        return ((GetWindowLong(ctrl.Handle, GWL_STYLE) & Core.WS_VSCROLL) != 0);
    }
    internal static bool IsHorizontalScrollBarVisible(Control ctrl)
    {
        return ((GetWindowLong(ctrl.Handle, GWL_STYLE) & Core.WS_HSCROLL) != 0);
    }

    /// <summary>
    /// Takes the date from RTC_Ctrl.Now() rather than the system clock and returns a 1-based day
    /// number counted from 1 Jan 2000.
    /// </summary>
    public static int WichDay()
    {
        System.DateTime now;
        now = RTC_Ctrl.Now();
        int year = now.Year;
        int month = now.Month;
        int day = now.Day;

        // Years before 2000 would give a negative count, so 0xffff is returned instead and callers
        // must treat it as "no valid day".
        if (year < 2000) return 0xffff;

        int[] TotalDayOfMonth = {0, 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334}; 
        // Days counted from 1 Jan 2000, with 1 Jan 2000 as day 1. TotalDayOfMonth[month] holds the
        // days before that month in a non-leap year, and (year - 2000 + 3) / 4 adds one day for each
        // leap year before this one, 2000 included. Example: 1 Mar 2004 gives 4*365 + 59 + 1 + 1 =
        // 1521, and the leap-day line below then makes it 1522; 1 Jan 2001 gives 365 + 0 + 1 + 1 = 367.
        int dayCount = (year - 2000) * 365 + TotalDayOfMonth[month] + day + (year - 2000 + 3) / 4;

        // The current year's own leap day is added only once February is past, and leap years are
        // found by divisibility by 4 alone.
        if ((year % 4 == 0) && (month > 2)) dayCount++;

        return(dayCount);
    }

    /// <summary>
    /// Produces the next simulated value for tag i from its m_Wave, m_Minimum, m_Maximum and
    /// m_Cycle. SimTemp is used as a step counter that this call advances. Amlitude is half the
    /// range and Offset the midpoint. For example, min 0 and max 100 give Amlitude 50 and Offset
    /// 50, so every wave swings between 0 and 100. An m_Wave outside 1 to 4 returns 0.0 but still
    /// advances the step.
    /// </summary>
    public double Simulate(int i)
    {
        double SimRst = 0.0;
        // The step is read before the increment below, so the first call after a reset uses step
        // 0.
        int Tm = (int)(Tags[i].SimTemp);
            
        DataStore.TagData pTag = Tags[i];
        double Amlitude = 0.0;
        double Offset = 0.0;
        double SawResult = 0.0;
        double Normal_SawResult = 0;
        Amlitude = (pTag.m_Maximum - pTag.m_Minimum) / 2.0;
        Offset = pTag.m_Maximum - Amlitude;
        switch(pTag.m_Wave)
        {
            case 1:  //Sine
                // One full sine period spans m_Cycle steps. With m_Cycle 20 and step 5, the angle
                // is 5π/10 = π/2, giving Offset + Amlitude, the maximum.
                SimRst = Amlitude * Math.Sin(Tm * Math.PI / (pTag.m_Cycle / 2)) + Offset;
                break;
            case 2:  //Triangle
                // Triangle trace with m_Cycle 20 gives step 0 → (0-5)/5 = -1 (minimum), step 10 →
                // (10-5)/5 = 1 (maximum), step 15 → (15-15)/5 = 0 (midpoint). Steps at or past
                // m_Cycle leave SawResult at 0.
                if (Tm <= (pTag.m_Cycle / 2))
                    SawResult = (double)(Tm - pTag.m_Cycle / 4) / (pTag.m_Cycle / 4.0);
                else if (Tm < pTag.m_Cycle)
                    SawResult = (double)(pTag.m_Cycle / 4 * 3 - Tm) / (pTag.m_Cycle / 4.0);
                SimRst = Amlitude * SawResult + Offset;
                break;
            case 3:  //Trapezoidal
                // Each slope has twice the gradient of the triangle and is then clipped at ±1
                // below. The result is flat tops and bottoms joined by ramps that are an
                // eighth of the cycle long.
                if (Tm <= (pTag.m_Cycle / 4)) Normal_SawResult = (double)Tm / (pTag.m_Cycle / 8.0);
                else if (Tm <= (pTag.m_Cycle / 4 * 3))
                    Normal_SawResult = (double)(pTag.m_Cycle / 2 - Tm) / (pTag.m_Cycle / 8.0);
                else if (Tm < pTag.m_Cycle) Normal_SawResult = (Tm - (double)pTag.m_Cycle) / (pTag.m_Cycle / 8.0);

                // Trace with m_Cycle 40 gives step 10 → 10/5 = 2 clipped to 1, step 20 → 0, step
                // 30 → -10/5 = -2 clipped to -1, step 35 → -5/5 = -1. So the ramps take 5 steps
                // each.
                if (Normal_SawResult > 1.0) Normal_SawResult = 1.0;
                else if (Normal_SawResult < -1.0) Normal_SawResult = -1.0;

                SimRst = Amlitude * Normal_SawResult + Offset;
                break;
            case 4:  //Cosine
                SimRst = Amlitude * Math.Cos(Tm * Math.PI / (pTag.m_Cycle / 2)) + Offset;
                break;
        }

        Tags[i].SimTemp++;
        // The counter wraps only on an exact match with m_Cycle, so the steps run 0 to m_Cycle-1
        // when it starts inside that range.
        if (Tags[i].SimTemp == pTag.m_Cycle) Tags[i].SimTemp = 0;

        return SimRst;
    }
    #endregion
    #region : SIP :
    /// <summary>
    /// Selects the input method before showing it: Lagrg 0 chooses ClsidKeyboard and any other
    /// value ClsidLargeKB. It then returns SipShowIM's result for flg. Off CE nothing is shown and
    /// 0 is returned.
    /// </summary>
    public  int ShowSoftKeybord(int flg, int Lagrg)
    {
        if(IsCE)
        {
            if(Lagrg == 0)
                SipSetCurrentIM(ClsidKeyboard.ToByteArray());
            else
                SipSetCurrentIM(ClsidLargeKB.ToByteArray());
            return SipShowIM(flg);
        }
        else return 0;
    }
    #endregion
    #region : Event :
    public static IntPtr CreateEvent(IntPtr lpEventAttributes, [In, MarshalAs(UnmanagedType.Bool)] bool bManualReset, [In, MarshalAs(UnmanagedType.Bool)] bool bIntialState, [In, MarshalAs(UnmanagedType.BStr)] string lpName)
    {
        // The platform is tested directly through Environment.OSVersion here, while the other
        // wrappers in this class use IsCE.
        if(Environment.OSVersion.Platform == PlatformID.WinCE) return CreateEventCE(lpEventAttributes, bManualReset, bIntialState, lpName);
        else return CreateEventPC(lpEventAttributes, bManualReset, bIntialState, lpName);
    }
    #endregion
    #region : GetSystemMetrics :
    public int GetSystemMetrics(int hKey)
    {
        if(IsCE) return GetSystemMetricsCE(hKey);
        else return GetSystemMetricsPC(hKey);
    }
    #endregion
    #region : RegFlushKey :
    public bool RegFlushKey(uint hKey)
    {
        if(IsCE) return RegFlushKeyCE(hKey);
        else return RegFlushKeyPC(hKey);
    }
    #endregion
    #region BCFile
    /// <summary>
    /// Reads Key from the PanelStudio section of the fixed BCFile.ini path. A missing file, section
    /// or key yields the empty default. Values are capped by the 255-character buffer that
    /// GetPrivateProfileString fills.
    /// </summary>
    public static string IniReadValue(string Key)
    {
        string Bc_INIPath = "C:\\Windows\\BCFile.ini";
        string section = "PanelStudio";
        StringBuilder temp = new StringBuilder(255);
        GetPrivateProfileString(section, Key, "", temp, 255, Bc_INIPath);
        return temp.ToString();
    }
    #endregion

    #region DrawToBitmap
    public IntPtr GetWindowDC(IntPtr hWnd)
    {
        if (IsCE) return GetWindowDCCE(hWnd);
        else return GetWindowDCPC(hWnd);
    }
    public int ReleaseDC(IntPtr hWnd, IntPtr hDC)
    {
        if (IsCE) return ReleaseDCCE(hWnd, hDC);
        else return ReleaseDCPC(hWnd, hDC);
    }
    public bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop)
    {
        if (IsCE) return BitBltCE(hdc, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
        else return BitBltPC(hdc, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
    }
    /// <summary>
    /// Copies the pixels of the control's window device context into bitmap at the origin, using
    /// the control's current width and height. The bitmap therefore needs to be at least that
    /// large.
    /// </summary>
    public void DrawToBitmap(Control control, Bitmap bitmap)
    {
        int controlWidth = control.Width;
        int controlHeight = control.Height;

        // Get the device context for the control
        IntPtr hControlDC = GetWindowDC(control.Handle);
        // Failure is reported before the try block because there is no device context yet that
        // would need releasing.
        if (hControlDC == IntPtr.Zero)
        {
            throw new InvalidOperationException("Could not get a device context for the control.");
        }

        try
        {
            using (Graphics bitmapGraphics = Graphics.FromImage(bitmap))
            {
                IntPtr hBitmapDC = bitmapGraphics.GetHdc();
                // The bitmap HDC is released before the Graphics object is disposed. The outer
                // finally still releases the control's DC if BitBlt or GetHdc throws.
                try
                {
                    // Copy from control DC to bitmap DC
                    BitBlt(hBitmapDC, 0, 0, controlWidth, controlHeight, hControlDC, 0, 0, SRCCOPY);
                }
                finally
                {
                    bitmapGraphics.ReleaseHdc(hBitmapDC);
                }
            }
        }
        finally
        {
            // Release the device context to prevent memory leaks
            ReleaseDC(control.Handle, hControlDC);
        }
    }
    #endregion

    #region : Res File :
    public static void AddResFile(string filePath)
    {
    }
    #endregion

    #region : Util :
    /// <summary>
    /// Signals the event handle through EventModify with EVENT_SET and returns its success flag.
    /// </summary>
    private static bool SetEvent(IntPtr hEvent)
    {
        return EventModify(hEvent, EVENT_SET);
    }

    public static void SoundBeep()
    {
        // On CE the buzzer is switched on for 50 ms, blocking the calling thread. Elsewhere the
        // values 3000 and 50 are passed to Win32Beep.
        if(IsCE)
        {
            BuzzerSetOnOff(true);
            Thread.Sleep(50);
            BuzzerSetOnOff(false);
        }
        else
        {
            Win32Beep(3000, 50);
        }
    }
    public static void HMIBeep(int m_Type)
    {
        // When Tags[10] reads zero no sound is made at all, whatever m_Type is.
        if (Tags[10].ValueDouble == 0) return;

        SoundBeep();

        // Type 2 gives two beeps separated by a 50 ms pause, and any other type gives one.
        if (m_Type == 2)
        {
            Thread.Sleep(50);
            SoundBeep();
        }
    }

    #endregion
    #region : Login Form :
    public void CloseLoginForm()
    {
        // Requires a selected entry in loginForm.vUserName, because SelectedIndex indexes
        // GlobalFunctions.Users directly. The user's name goes to Tags[1] and the security level
        // to Tags[2].
        Tags[1].ValueString = GlobalFunctions.Users[loginForm.vUserName.SelectedIndex].m_User;
        Tags[2].ValueDouble = GlobalFunctions.Users[loginForm.vUserName.SelectedIndex].m_SecurityLevel;
        GlobalFunctions.CurUserIdx = loginForm.vUserName.SelectedIndex;
        // The failed-login counter is reset and the user marked active. SaveCfgFile then writes
        // these changes to PanelPath so they persist.
        GlobalFunctions.Users[loginForm.vUserName.SelectedIndex].m_LoginFailedCnt = 0;
        GlobalFunctions.Users[loginForm.vUserName.SelectedIndex].m_Active = 1;

        GlobalFunctions.SaveCfgFile(PanelPath);
        // Re-arms the automatic logout countdown from the project's LogoffTime after a successful
        // login.
        LogoutTime = GlobalFunctions.Project.LogoffTime;

        AddEventDataToList(12, Tags[1].ValueString, "", null);
    }
    #endregion
    #region : Dump :
    /// <summary>
    /// Empties dir but keeps the folder itself. Hidden files are left in place, and each subfolder
    /// goes to DeleteFolder. File.Delete here is not guarded, so an error on a top-level file
    /// propagates to the caller.
    /// </summary>
    public static void DeleteInsideFolder(string dir)
    {
        if (Directory.Exists(dir))
        {
            string[] fileEntries = Directory.GetFileSystemEntries(dir);
            foreach (string fileName in fileEntries)
            {
                if (File.Exists(fileName))
                {
                    FileInfo fi = new FileInfo(fileName);
                    // Only files are tested for the hidden attribute; subfolders are removed
                    // whatever their attributes.
                    if (((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)) continue;

                    File.Delete(fileName); 
                }
                else
                    DeleteFolder(fileName);
            }
        }
    }

    /// <summary>
    /// Recursively removes dir with every error swallowed. Hidden files are kept, and because
    /// Directory.Delete is not recursive, any folder still holding one throws silently and stays.
    /// </summary>
    public static void DeleteFolder(string dir)
    {
        if (Directory.Exists(dir)) 
        {
            string[] fileEntries = Directory.GetFileSystemEntries(dir);
            foreach (string fileName in fileEntries)
            {
                if (File.Exists(fileName))
                {
                    FileInfo fi = new FileInfo(fileName);
                    if (((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)) continue;

                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                    DeleteFolder(fileName);
            }
            try
            {
                Directory.Delete(dir);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Recursive copy with overwrite that creates destFolder when needed. On the first failure it
    /// shows the exception message in a MessageBox and returns false. Anything copied up to then
    /// stays at the destination.
    /// </summary>
    public static bool CopyFolder(string sourceFolder, string destFolder)
    {
        bool res = true;
        // if destination folder does not exist create new one
        if (!Directory.Exists(destFolder))
        {
            try
            {
                Directory.CreateDirectory(destFolder);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        // declare source and destination file arrays
        string[] sourceFolderFileList;
        try
        {
            sourceFolderFileList = Directory.GetFiles(sourceFolder);
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return false;
        }

        // copy all files
        foreach (string sorceFileName in sourceFolderFileList)
        {
            // Only the file name is kept so the file lands directly in destFolder under the same
            // name.
            string onlyFileName = Path.GetFileName(sorceFileName); // get only file name
            string destFile = Path.Combine(destFolder, onlyFileName); // combine both 
            try
            {
                File.Copy(sorceFileName, destFile, true); // true means overwrite
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        string[] subFolderList = null;
        // declare sub Folder
        // get all subDir
        try
        {
            subFolderList = Directory.GetDirectories(sourceFolder);
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return false;
        }

        // call this function recursively
        foreach (string srcSubDirName in subFolderList)
        {
            string onlySubdirName = Path.GetFileName(srcSubDirName);
            string destSubDirName = Path.Combine(destFolder, onlySubdirName);
            // A failing subfolder stops the whole copy, so later sibling folders are not
            // attempted.
            if (!CopyFolder(srcSubDirName, destSubDirName))
                return false;
        }
        return res;
    }

    /// <summary>
    /// Sums file lengths in bytes over d and every subfolder. Application.DoEvents runs once per
    /// directory visited, so queued window messages are processed during a long scan.
    /// </summary>
    private static ulong DirSize(DirectoryInfo d)
    {
        Application.DoEvents();
        ulong Size = 0;
        // Add file sizes.
        FileInfo[] fis = d.GetFiles();
        foreach (FileInfo fi in fis) 
        { 
            Size += (ulong)fi.Length; 
        }
        // Add subdirectory sizes.
        DirectoryInfo[] dis = d.GetDirectories();
        foreach (DirectoryInfo di in dis)
        {
            Size += DirSize(di);
        }
        return(Size);  
    }

    public void ClearData()
    {
        ClearData(0);
    }
    /// <summary>
    /// Does nothing while a data-log job is running. Otherwise it clears data for Count through
    /// ClearDataA, empties every historical trend box so they stop showing removed data, and logs
    /// event 33 with the current user from Tags[1].
    /// </summary>
    public void ClearData(int Count)
    {
        if (GlobalFunctions.IsDoingDataLogJob())
            return;

        SetRegistry(sDir, "HistoryDumping", 1, RegistryValueKind.DWord);

        ClearDataA(Count);
        ControlsLib.GlobalFunctions.ClearAllHistoricalTrendBox();

        AddEventDataToList(33, Tags[1].ValueString, "", null);
        SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
    }

    public bool ClearAlarmandData()
    {
        return ClearAlarmandData(0);
    }

    /// <summary>
    /// Returns true even when skipped because a data-log job is running. The time range comes from
    /// GetDumpClearEndTime(Count), and data is cleared before alarms.
    /// </summary>
    public bool ClearAlarmandData(int Count)
    {
        if (GlobalFunctions.IsDoingDataLogJob())
            return true;

        SetRegistry(sDir, "HistoryDumping", 1, RegistryValueKind.DWord);

        long[] TimeRng = TagDataStore.GetDumpClearEndTime(Count);
        
        ClearDataA(Count);
        // With two entries the end value is read as Unix time and moved forward by one day minus
        // one tick. A midnight end therefore covers up to 23:59:59.9999999 of that day. It is then
        // stored as a UTC file time for ClearAlarmA, while TimeRng[0] is passed as is.
        if (TimeRng.Length > 1)
        {
            DateTime endTime = DataStore.DataStore.UnixTimeToDateTime((ulong)TimeRng[1]);
            endTime = endTime.AddTicks(TimeSpan.FromDays(1).Ticks - 1);

            TimeRng[1] = endTime.ToFileTimeUtc();
            ClearAlarmA((ulong)TimeRng[0], Count, (ulong)TimeRng[1]);
        }
        else
        {
            ClearAlarmA((ulong)TimeRng[0], Count, 0);
        }


        ControlsLib.GlobalFunctions.ClearAllHistoricalTrendBox();

        // The PR20 data processor is cleared as well, so cached processed values do not outlive
        // the removed history.
        PR20_Lib.DataProcessor.Clear();

        AddEventDataToList(16, Tags[1].ValueString, "", null);
        SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);

        if (GlobalFunctions.IsPR20)
        {
            // Only PR20 panels get a completion message after the clear.
            GlobalFunctions.ShowMsg(LangFuncs.GetString("ClearFinishedMsg"), LangFuncs.GetString("Message"), MessageBoxButtons.OK);
        }

        return true;
    }

    public void ClearAlarm()
    {
        if (GlobalFunctions.IsDoingDataLogJob())
            return;

        SetRegistry(sDir, "HistoryDumping", 1, RegistryValueKind.DWord);

        // Zero start, count and end clear all alarms.
        ClearAlarmA(0, 0, 0);

        AddEventDataToList(31, Tags[1].ValueString, "", null);
        SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
    }

    public void DumpAlarm()
    {

        if (GlobalFunctions.IsDoingDataLogJob())
            return;

        SetRegistry(sDir, "HistoryDumping", 1, RegistryValueKind.DWord);


        nMessageBox pnMessageBox;
        Form mOwner;
        if (ControlsLib.GlobalFunctions.ActivePopup != null)
           mOwner = (Form)ControlsLib.GlobalFunctions.ActivePopup.Parent;
        else
           mOwner = ControlsLib.GlobalFunctions.m_MainForm;

        // When external storage is not writable, only the registry flag is reset and no message is
        // shown. The next branch is therefore reached only when the directory is missing.
        if (!(GlobalFunctions.IsDriveWritable(GlobalFunctions.ExternalStorage)))
        {
            SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
        }
        else if (!(Directory.Exists(GlobalFunctions.ExternalStorage)) || !(GlobalFunctions.IsDriveWritable(GlobalFunctions.ExternalStorage)))
        {
            pnMessageBox = new nMessageBox(CoreLanguageStrings[(int)CoreLanguage.NoStorageMsg],
											   CoreLanguageStrings[(int)CoreLanguage.CaptionMsg],
											   GlobalFunctions.Term_OK, "", mOwner);
			// Dump_Terminated is true only while the no-storage dialog is open, and it is cleared
			// again once the dialog closes.
			GlobalFunctions.Dump_Terminated = true;
			pnMessageBox.ShowDialog();
			GlobalFunctions.Dump_Terminated = false;
			SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
        }
        else
        {
            ulong FreeSize = GetFreeSize(GlobalFunctions.ExternalStorage);
            ulong Size;
            // The space estimate is the whole BatchAlarm tree plus a 5,000,000-byte margin. For
            // example, 12,000,000 bytes of alarms need more than 17,000,000 bytes free on external
            // storage to proceed.
            DirectoryInfo d = new DirectoryInfo(GlobalFunctions.DataStorePath + "\\" + "BatchAlarm");
            Size = DirSize(d);
            Size = Size + 5000000; //5M buffer.
            if (Size > FreeSize)    //NOT Enough Free Space
            {
                pnMessageBox = new nMessageBox(
                   CoreLanguageStrings[(int)CoreLanguage.LessMemMsg], 
                   CoreLanguageStrings[(int)CoreLanguage.CaptionMsg],
                   GlobalFunctions.Term_OK, "", mOwner);
                pnMessageBox.ShowDialog();
                SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
            }
            else
            {
                // Zero arguments dump all alarms. The config file is copied next to them and event
                // 30 is logged before the flag is reset and CheckCreateFileMsg runs.
                DumpAlarmA(0, 0, 0);
                CopyConfigFile();
                AddEventDataToList(30, Tags[1].ValueString, "", null);
                
                SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
                CheckCreateFileMsg();
            }
        }
    }

    public void DumpData()
    {
        DumpData(0, false, null);
    }

    public void DumpData(int Count, bool AutoDump, long[] TimeRng)
    {

        if (GlobalFunctions.IsDoingDataLogJob())
            return;

        SetRegistry(sDir, "HistoryDumping", 1, RegistryValueKind.DWord);
        Form mOwner;
        if (ControlsLib.GlobalFunctions.ActivePopup != null)
          mOwner = (Form)ControlsLib.GlobalFunctions.ActivePopup.Parent;
        else
          mOwner = ControlsLib.GlobalFunctions.m_MainForm;

        ulong FreeSize, Size;

        // Unlike DumpAlarm, only the directory's existence is tested here, not whether the drive
        // is writable.
        if (!(Directory.Exists(GlobalFunctions.ExternalStorage)))
        {

            GlobalFunctions.IsDumping = false;
            SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
            GlobalFunctions.Dump_Terminated = true;
            GlobalFunctions.ShowMsg(CoreLanguageStrings[(int)CoreLanguage.NoStorageMsg], CoreLanguageStrings[(int)CoreLanguage.CaptionMsg], MessageBoxButtons.OK);
            GlobalFunctions.Dump_Terminated = false;
        }
        else
        {
            FreeSize = GetFreeSize(GlobalFunctions.ExternalStorage);

            // The estimate counts only the top-level files of DataLog, not subfolders, plus the
            // same 5,000,000-byte margin. A missing DataLog folder counts as zero.
            ulong localAlarmSize = 0;
            // Add DataLog Directory file sizes.
            DirectoryInfo localAlarmDir = new DirectoryInfo(GlobalFunctions.DataStorePath + "\\" + "DataLog");
            if (Directory.Exists(GlobalFunctions.DataStorePath + "\\" + "DataLog"))
            {
                foreach (FileInfo fi in localAlarmDir.GetFiles("*.*"))
                {
                    localAlarmSize += (ulong)fi.Length;
                }
            }

            Size = localAlarmSize + 5000000; //5M buffer.

            if (Size > FreeSize)
            {
                GlobalFunctions.IsDumping = false;

                SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);

                GlobalFunctions.ShowMsg(CoreLanguageStrings[(int)CoreLanguage.LessMemMsg], CoreLanguageStrings[(int)CoreLanguage.CaptionMsg], MessageBoxButtons.OK);
            }
            else
            {
                // Callers may pass their own range. Otherwise it is computed for Count without the
                // extra options.
                if (TimeRng == null)
                {
                    TimeRng = TagDataStore.GetDumpClearEndTime(Count, false, false);
                }

                DateTime[] TimeRange;
                // One entry means a start time only; two mean start and end. Both are read as UTC
                // file times.
                if (TimeRng.Length <= 1)
                {
                    TimeRange = new DateTime[] { DateTime.FromFileTimeUtc(TimeRng[0]) };
                }
                else
                {
                    TimeRange = new DateTime[] { DateTime.FromFileTimeUtc(TimeRng[0]), DateTime.FromFileTimeUtc(TimeRng[1]) };
                }

                DumpDataA(Count, AutoDump, TimeRange, true);

                CopyConfigFile();
                AddEventDataToList(32, Tags[1].ValueString, "", null);

                GlobalFunctions.IsDumping = false;

                SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
            }
        }
    }

    public bool nCheckSetClock(int srLotCount, ref ulong IntSetClock, ref ulong ExtSetClock)
    {
        ulong Max_Ext_EndTime = 0;

        // Both clocks are written to the ref parameters before any check, so callers receive them
        // even on an early true.
        IntSetClock = PR20_Lib.PR_Control.Read_SetClock(true);
        ExtSetClock = PR20_Lib.PR_Control.Read_SetClock(false);

        // A zero internal set clock means there is nothing to compare, so the check passes.
        if (IntSetClock == 0)
            return true;

        string strAlarm_EXT_DIR = GlobalFunctions.ExternalStorage
			+ "\\DataStore\\BatchAlarm\\Alarm\\Alarm.lst";

        // The comparison point is the later of the newest end time in the external Alarm.lst and
        // the external data end time as a UTC file time. For example, values of 150 and 120 give
        // 150.
        GetAlarmEndTime(strAlarm_EXT_DIR, ref Max_Ext_EndTime);

        ulong DumpedTime = (ulong)(TagDataStore.Get_Ext_EndTime("").ToFileTimeUtc());

        if (DumpedTime < Max_Ext_EndTime)
            DumpedTime = Max_Ext_EndTime;

        // Fails when the internal set clock lies before data already on external storage. With the
        // comparison point 150, an internal clock of 100 fails and 200 passes.
        if(IntSetClock < DumpedTime)
            return false;

        return true;
    }

    // check if last data to files match system time.
    // check for both external and panel drive
    public bool CheckSetClock(int srLotCount, ref ulong IntSetClock, ref ulong ExtSetClock)
    {
        // Returns false only when nCheckSetClock reports a conflict for the batch examined. A
        // missing local BatchAlarm folder, missing external storage, an unchanged end time or
        // multi-batch mode all return or end with true.
        string DestFileName = "";
        string SourceFileName = "";
        string curTimeString = "";
        // Keep track of all the batches to dump for each drive
        List<string> BatchDirs = new List<string>();
        // Keep track of the last batches dumped
        ulong ExtSetTime = 0;
        ulong curFileTime = 0;
        Int64 startTicks = 0;
        Int64 endTicks = 0;

        DirectoryInfo di = new DirectoryInfo(@"\ResidentFlash\DataStore\BatchAlarm\");

        bool BatchDmpMultiple = false;
        bool ShowAll = false;
        DataStore.BatchData lsttempBatchData = new DataStore.BatchData();
        DataStore.BatchData curtempBatchData = new DataStore.BatchData();

        if (!di.Exists) return true;

        #region "Dump Alarm - Showing Current Archived Time
        // In batch mode, an empty Dumped_AlarmBatches list is refilled first by checking each
        // local batch folder against its counterpart under ExternalStorage.
        if (DataStore.GlobalFunctions.Batch_Flg > 0)
        {
            if (DataStore.DataStore.Dumped_AlarmBatches.Count == 0)
            {
                DirectoryInfo[] dirs = di.GetDirectories();
                for (int i = 0; i < dirs.Length; i++)
                {
                    SourceFileName = dirs[i].FullName; //PanelStorage
                    DestFileName = DataStore.GlobalFunctions.ExternalStorage + "\\DataStore\\BatchAlarm\\" + dirs[i].Name;//external
                    DataStore.DataStore.IsBatchAlarmDumped(SourceFileName, ref DestFileName);
                }
            }

        }
        #endregion

        if (DataStore.GlobalFunctions.Batch_Flg > 0) //Batch Override State On
            BatchDmpMultiple = true;

        // A lot count of 0 or above 30 selects the whole list in reverse order below instead of
        // its stored order.
        if ((srLotCount > 30) || (srLotCount == 0))
        {
            ShowAll = true;
        }

        DirectoryInfo[] dii = di.GetDirectories();

        // A negative lot count or a single local batch folder forces the single-batch path.
        if (srLotCount < 0 || dii.Length == 1)
        {
            BatchDmpMultiple = false;
        }

        if (BatchDmpMultiple)
        {
            if (ShowAll)
            {
                for (int i = DataStore.GlobalFunctions.BatchListForDump.Count - 1; i >= 0; i--)
                    BatchDirs.Add(DataStore.GlobalFunctions.BatchListForDump[i]);
            }
            else
            {
                BatchDirs.AddRange(DataStore.GlobalFunctions.BatchListForDump.ToArray());
            }
            // Zero is turned into 9999 so the value no longer matches the -1 tests used later.
            if (srLotCount == 0) srLotCount = 9999;
        }
        else
        {
            // Make sure we process the latest batch
            // Need to do further checking if we're NOT dumping data!
            if (DataStore.GlobalFunctions.Batch_Flg > 0) // Batch mode
            {
                if (DataStore.GlobalFunctions.BatchListForDump.Count > 0)
                    BatchDirs.Add(DataStore.GlobalFunctions.BatchListForDump[0]);
            }
            else
            {
                // Outside batch mode this uses the first folder GetDirectories returns, if
                // BatchAlarm has any.
                if (dii.Length > 0) BatchDirs.Add(dii[0].FullName);
            }
        }
        for (int midx = 0; midx < BatchDirs.Count; midx++)
        {
            DirectoryInfo d1 = new DirectoryInfo(BatchDirs[midx]);

            curTimeString = d1.FullName;

            if (PR_AutoDumpOrClearAlarm == false)
            {
                if ((srLotCount == -1) && BatchDmpMultiple)
                {
                    DestFileName = AlarmPath;
                    DestFileName = DestFileName.Substring(DestFileName.LastIndexOf("\\") + 1, (DestFileName.Length - DestFileName.LastIndexOf("\\") - 1));
                }
                else
                    DestFileName = d1.Name;
            }
            else
                DestFileName = d1.Name;

            SourceFileName = DataStore.GlobalFunctions.ExternalStorage + "\\DataStore\\BatchAlarm\\" + DestFileName;
            // In multi-batch mode the first pass returns true at once, so the clock comparison
            // below runs only on the single-batch path, which holds at most one folder.
            if ((!BatchDmpMultiple) || (srLotCount == -1))
            {
                // In batch mode the local folder is rebuilt under ResidentFlash from the batch
                // name so it matches the external name.
                if (DataStore.GlobalFunctions.Batch_Flg > 0) // Batch mode
                    curTimeString = "\\ResidentFlash\\DataStore\\BatchAlarm\\" + DestFileName;
                if (Directory.Exists(curTimeString))
                {
                    if (!DataStore.DataStore.IsDrvExists(SourceFileName))
                        return true;

                    if (!Directory.Exists(SourceFileName))
                        return true;

                    // Grab current time to prepare for comparison
                    startTicks = DataStore.RTC_Ctrl.Now().Ticks;
                    // Retrieve internal alarm storage current time
                    curFileTime = DataStore.DataStore.DateTimeToUnixTime_DST(TagDataStore.Get_Int_EndTime());
                    // startTicks is taken before the 100 ms pause, so an external end time
                    // recorded during the pause can still count as later than "now".
                    Thread.Sleep(100);
                    if (DataStore.GlobalFunctions.Batch_Flg > 0) // Batch mode
                    {
                        ExtSetTime = DataStore.DataStore.DateTimeToUnixTime_DST(TagDataStore.Get_Ext_EndTime((d1.Name)));
                        endTicks = TagDataStore.Get_Ext_EndTime((d1.Name)).Ticks;
                    }
                    else
                    {
                        ExtSetTime = DataStore.DataStore.DateTimeToUnixTime_DST(TagDataStore.Get_Ext_EndTime(""));
                        endTicks = TagDataStore.Get_Ext_EndTime("").Ticks;
                    }

                    // to fix the date cannot be greater than garreter for DST time.
                    if (endTicks > startTicks)
                        GetAlarmEndTime(SourceFileName + "\\Alarm.lst", ref ExtSetTime);
                    else
                    {
                        if (curFileTime == ExtSetTime)
                            continue;
                    }

                    if (!nCheckSetClock(srLotCount, ref IntSetClock, ref ExtSetClock))
                        return false;
                }
                // A lot count of -1 examines only the first batch.
                if (srLotCount == -1) // If single lot had no new dumped alarm, but still need to check others, don't leave!
                {
                    break;
                }
            }
            else
            {
                return true;
            }
        }

        return true;
    }

    public bool DumpAlarmandData()
    {
        return DumpAlarmandData(null, 0);
    }

    public bool DumpAlarmandData(Form mOwner, int Count)
    {
        ulong ExtSetClock = 0, IntSetClock = 0;

        if (DataStore.GlobalFunctions.IsPR20 == false)
        {
            // Only non-PR20 panels refuse a second dump while one is flagged as running. That
            // early return happens before the registry flag is set.
            if (GlobalFunctions.IsDumping) return false;
        }
        
        SetRegistry(sDir, "HistoryDumping", 1, RegistryValueKind.DWord);

        // If it is multiple batch mode, then we cannot simply use just the
        // current time to clear the data and alarms.
        // You need to process all the batch complete on the USB
        // key to getthe start/end time of the dumped data in order to clear the right
        // alarms that was stored in the internal panel.
        //
        TagDataStore.dlg.ChangeText(LanguageTool.LangFuncs.GetString("WaitMsg") + "....");
        TagDataStore.dlg.ShowDialog();

        // BatchListForDump is rebuilt from the sorted BatchDataLog folders before the range, size
        // and clock checks read it.
        GlobalFunctions.GetSortedBatches(GlobalFunctions.DataStorePath + "\\BatchDataLog\\", DataStore.GlobalFunctions.BatchListForDump, null, 0);

        long[] TimeRng = TagDataStore.GetDumpClearEndTime(Count, false, false);

        Form mOwner1;
        if (mOwner != null) mOwner1 = mOwner;
        else
        {
            if (ControlsLib.GlobalFunctions.ActivePopup != null)
                mOwner1 = (Form)ControlsLib.GlobalFunctions.ActivePopup.Parent;
            else
                mOwner1 = ControlsLib.GlobalFunctions.m_MainForm;
        }

        ulong FreeSize, Size;

        if (!(Directory.Exists(GlobalFunctions.ExternalStorage)) || !(GlobalFunctions.IsDriveWritable(GlobalFunctions.ExternalStorage)))
        {
            GlobalFunctions.IsDumping = false;
            SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
            GlobalFunctions.Dump_Terminated = true;
            TagDataStore.dlg.HideDlg();
            GlobalFunctions.ShowMsg(CoreLanguageStrings[(int)CoreLanguage.NoStorageMsg], CoreLanguageStrings[(int)CoreLanguage.CaptionMsg], MessageBoxButtons.OK);
            GlobalFunctions.Dump_Terminated = false;
            return false;
        }
        else
        {
            FreeSize = GetFreeSize(GlobalFunctions.ExternalStorage);

            Size = GlobalFunctions.GetBatchesSizeForDump(false, Count, false);

            Size = Size + 5000000; //5M buffer.

            // One automatic cleanup of external storage is tried before giving up. Free space is
            // measured again, and the same requirement, batch size plus 5,000,000 bytes, must then
            // fit.
            if (Size > FreeSize)
            {
                AutoClear_Ext_Storage();
                FreeSize = GetFreeSize(GlobalFunctions.ExternalStorage);
                if (Size > FreeSize)
                {
                    GlobalFunctions.IsDumping = false;
                    SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
                    TagDataStore.dlg.HideDlg();
                    GlobalFunctions.ShowMsg(CoreLanguageStrings[(int)CoreLanguage.LessMemMsg], CoreLanguageStrings[(int)CoreLanguage.CaptionMsg], MessageBoxButtons.OK);
                    return false;
                }
            }

            if (!CheckSetClock(Count, ref IntSetClock, ref ExtSetClock))
            {
                SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
                GlobalFunctions.IsDumping = false;
                // Two localized strings are joined so the user sees both the time conflict and the
                // external dump advice in one dialog.
                string tmpStr = LanguageTool.LangFuncs.GetString("DataTimeConflictMsg") + LanguageTool.LangFuncs.GetString("DumpExternalMsg");

                TagDataStore.dlg.HideDlg();
                GlobalFunctions.ShowMsg(tmpStr, CoreLanguageStrings[(int)CoreLanguage.CaptionMsg], MessageBoxButtons.OK);
                return false;
            }

            TagDataStore.dlg.HideDlg();

            DateTime[] TimeRange;
            if (TimeRng.Length <= 1)
            {
                TimeRange = new DateTime[] { DateTime.FromFileTimeUtc(TimeRng[0]) };
            }
            else
            {
                TimeRange = new DateTime[] { DateTime.FromFileTimeUtc(TimeRng[0]), DateTime.FromFileTimeUtc(TimeRng[1]) };
            }

            // Alarms are dumped only when the data dump reports success, and they use the same
            // TimeRng. The end is again extended by one day minus one tick but converted back as a
            // local file time.
            if (DumpDataA(Count, false, TimeRange, false))
            {
                if (TimeRng.Length > 1)
                {
                    DateTime endTime = DataStore.DataStore.UnixTimeToDateTime((ulong)TimeRng[1]);
                    endTime = endTime.AddTicks(TimeSpan.FromDays(1).Ticks - 1);

                    TimeRng[1] = endTime.ToFileTime();
                    DumpAlarmA((ulong)TimeRng[0], Count, (ulong)TimeRng[1]);
                }
                else
                    DumpAlarmA((ulong)TimeRng[0], Count, 0);

                CopyConfigFile();
                AddEventDataToList(15, Tags[1].ValueString, "", null);

                // After a successful dump the internal set clock is zeroed. A nonzero external
                // clock is stored when the internal one was zero or later than it. For example,
                // internal 500 and external 300 write 300, while internal 200 and external 300
                // write nothing.
                PR20_Lib.PR_Control.Write_SetClock(true, 0L);
                if (ExtSetClock != 0)
                {
                    if (IntSetClock == 0 || (IntSetClock > 0 && ExtSetClock < IntSetClock))
                        PR20_Lib.PR_Control.Write_SetClock(false, ExtSetClock);
                }

                AutoClear_Ext_Storage();
            }
            // This cleanup runs whether or not DumpDataA succeeded, and the method returns true in
            // both cases.
            GlobalFunctions.IsDumping = false;
            SetRegistry(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
            CheckCreateFileMsg();

            // Archieve acts as a one-shot flag: it is cleared here before its message is shown, so
            // the message appears once per set.
            if (DataStore.DataStore.Archieve == true)
            {
                DataStore.DataStore.Archieve = false;
                GlobalFunctions.ShowMsg(LangFuncs.GetString("FileSystemMsg") + " " + LangFuncs.GetString("ViewonPC"), LangFuncs.GetString("Message"), MessageBoxButtons.OK);
            }

            if (GlobalFunctions.IsPR20 == true)
            {
                // On PR20 the finish message needs both the instrument's m_Dump_Msg setting of 1
                // and a user-initiated operation.
                if (GlobalFunctions.Instrument.m_Dump_Msg == 1)
                {
                    if (PR20_Lib.PR20_Global.UserOperate == true)
                        GlobalFunctions.ShowMsg(LangFuncs.GetString("DumpFinishMsg"), LangFuncs.GetString("Message"), MessageBoxButtons.OK);
                }
            }
            return true;
        }
    }
    #endregion
}
}
