/*
 * Handles commands that arrive from a networked peer and starts the loaded project. NetFunction
 * decodes an optional byte payload: a user index as a double at offset 0, then either the dump
 * count and period or 120 bytes of UTF-8 text. It then dispatches on the command name. A dump runs
 * in two steps on pool threads. NetDumpStart stores Count, dwSt, dwEt and the file list, moves
 * data aside and compresses it into \CompressData.zip while UpdateUIInThread polls progress.
 * NetDumpFinish clears what was dumped and links the rest back, and NetDumpProc then removes the
 * archive. These steps share fields such as CompressFailed, IsCompressing, CheckFTPReady and
 * FTPDumpReady, guarded by locks on Proc, Compr and _Access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Security;
using System.Data;
using System.Reflection;
using System.Net.Sockets;
using System.IO;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Cryptography;
using Microsoft.Win32;
using ControlsLib;
using DataStore;

using System.Reflection.Emit;
using System.Security.Principal;



#region :: Process
namespace Process {
   public partial class Core {

      /// <summary>
      /// Every command with a payload reads its user index from the same leading double, even
      /// commands that ignore the index.
      /// </summary>
      private void NetFunction(string CommStr, object data) {
         int iIndex = 0;
         string data2 = "";
         if (data != null) {
            // Convert.ToInt32 rounds the double to the nearest integer, so 3.0 gives 3. A payload
            // shorter than 8 bytes throws here.
            iIndex = Convert.ToInt32(BitConverter.ToDouble((byte[])data, 0));
            if (CommStr == "NetDumpStart") {
               // The raw count at offset 8 is remapped. Without batches, 1 becomes 61 and 2
               // becomes 62. With batches, 1 becomes 31. The value 0 means a full dump, and any
               // other value passes through unchanged.
               Count = BitConverter.ToInt32((byte[])data, 8);

               if (DataStore.GlobalFunctions.Instrument.m_Batch == 0) {
                  switch (Count) {
                     case 0:
                        break;
                     case 1:
                        Count = 61;
                        break;
                     case 2:
                        Count = 62;
                        break;
                  }
               }
               else {
                  switch (Count) {
                     case 0:
                        break;
                     case 1:
                        Count = 31;
                        break;
                  }
               }
               // The period is read from offsets 12 and 20, so a dump payload needs at least 28
               // bytes. These fields keep their values until the next NetDumpStart.
               dwSt = BitConverter.ToUInt64((byte[])data, 12);
               dwEt = BitConverter.ToUInt64((byte[])data, 20);
            }
            else
               data2 = System.Text.Encoding.UTF8.GetString((byte[])data, 8, 120);
         }

         Double dDate;
         DateTime dDate2;
         string sUser;
         switch (CommStr) {
            case "LCDReset":
               LCDTimeReset();
               break;
            case "SetClock":
               // The double is an OLE Automation date: the whole part counts days and the fraction
               // is the time of day, so a fraction of .5 is noon.
               dDate = BitConverter.ToDouble((byte[])data, 0);
               dDate2 = DateTime.FromOADate(dDate);
               SetClockAndProcessDataLog(dDate2, false, false);
               break;
            case "SetNetMessage":
               SetNetMessage();
               break;
            case "CloseNetMessage":
               CloseNetMessage();
               break;
            case "NETLogin":
               // Each login case logs its own event code with the user's name. An index that
               // matches no user gives null, and then nothing is logged.
               sUser = NetUserName(iIndex);
               if (sUser != null) AddEventDataToList(21, sUser, "", null);
               break;
            case "NETLogout":
               sUser = NetUserName(iIndex);
               if (sUser != null) AddEventDataToList(22, sUser, "", null);
               break;
            case "NetLogFailed":
               sUser = NetUserName(iIndex);
               if (sUser != null) AddEventDataToList(23, sUser, "", null);
               break;
            // Only quick setup runs on the calling thread: trace markers, flags and the dialogs.
            // The compression itself is queued.
            case "NetDumpStart":
               PR20_Lib.DataProcessor.Set_TT(3);
               WriteRegMsg("NetDumpStart 2", "HVImport");
               Compressing = true;
               TagDataStore.dlg.HideDlg();
               DataStore.GlobalFunctions.IsPCDumping = true;
               if (DataStore.GlobalFunctions.IsPR20) DataStore.GlobalFunctions.PauseIdleCtrl = true;
               Object[] svalue1 = new Object[2] { CommStr, iIndex };
               // CompressDialog is built once and then reused, and UI_Init resets it for each
               // dump. WaitNetDump is rebuilt only while it is null, and NetDumpProc nulls it
               // after each dump.
               if (CompressDialog == null) {
                  CompressDialog = new CompressData(ControlsLib.GlobalFunctions.m_MainForm, CoreLanguageStrings[(int)CoreLanguage.CompressMsg]);
                  CompressDialog.UI_Resize();
               }
               CompressDialog.UI_Init();
               if (WaitNetDump == null)
                  WaitNetDump = new Dump(ControlsLib.GlobalFunctions.m_MainForm, CoreLanguageStrings[(int)CoreLanguage.CompressMsg]);

               // Both dump work items take the Proc lock, so a start and a finish never run at the
               // same time.
               ThreadPool.QueueUserWorkItem(new WaitCallback(DoNetDumpInThread), svalue1);
               WriteRegMsg("NetDumpStart 5", "HVImport");
               PR20_Lib.DataProcessor.Set_TT(4);
               break;
            case "NetDumpFinish":
               PR20_Lib.DataProcessor.Set_TT(11);
               Object[] svalue2 = new Object[1] { CommStr };
               ThreadPool.QueueUserWorkItem(new WaitCallback(DoNetDumpInThread), svalue2);
               PR20_Lib.DataProcessor.Set_TT(12);
               break;
            case "LinkBackProc":
               LinkBackProc(0);
               break;
            // Both configuration cases set m_UpdateCfg and log the same event code. Only
            // NetSecurityMsg passes the decoded text as detail.
            case "NetUpdateConfig":
               PR20_Lib.PR_Control.m_UpdateCfg = true;
               sUser = NetUserName(iIndex);
               if (sUser != null) AddEventDataToList(27, sUser, "", null);
               break;
            case "NetSecurityMsg":
               PR20_Lib.PR_Control.m_UpdateCfg = true;
               sUser = NetUserName(iIndex);
               if (sUser != null) AddEventDataToList(27, sUser, data2, null);
               break;
            case "ShowNetDump":
               // Reached through UpdateUIInThread after compression ends. It relies on WaitNetDump
               // having been created by NetDumpStart.
               WaitNetDump.ShowUI();
               break;
            default:
               break;
         }
      }

      /// <summary>
      /// Returns null for a negative index or for one outside Users, whichever exception the
      /// collection type throws, so callers just skip the event.
      /// </summary>
      private static string NetUserName(int index) {
         if (index < 0) return null;
         try {
            return DataStore.GlobalFunctions.Users[index].m_User;
         }
         catch (ArgumentOutOfRangeException) { return null; }
         catch (IndexOutOfRangeException) { return null; }
      }

      /// <summary>
      /// Runs both dump steps at lowest priority under the Proc lock. The first parameter element
      /// selects the step, and a start also carries the boxed user index.
      /// </summary>
      private void DoNetDumpInThread(Object Obj) {
         System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Lowest;
         Object[] Param = (Object[])Obj;
         lock (Proc) {
            switch ((string)Param[0]) {
               case "NetDumpStart":
                  PR20_Lib.DataProcessor.Set_TT(5);
                  WriteRegMsg("NetDumpStart 3", "HVImport");
                  int Index = (int)Param[1];
                  // Anything left in MoveAlarm from an earlier dump goes through
                  // AlarmBatchLinkBack before new data is moved.
                  if (Directory.Exists(MoveAlarmPath)) AlarmBatchLinkBack();
                  // CheckFTPReady arms the single cleanup pass in LinkBackProc. FTPDumpReady set
                  // to 1 marks an archive still being built.
                  CheckFTPReady = true;
                  lock (_Access) { FTPDumpReady = 1; }
                  // The period must be published before PrepareForDump, which moves aside the data
                  // log files of Selected_Period.
                  DataStore.DataStore.Selected_Period = new long[2] { (Int64)dwSt, (Int64)dwEt };
                  // The file list is taken from Count before the alarms and data logs are moved by
                  // the next two calls.
                  Folder_And_Files = TagDataStore.GetDumpFiles(Count);
                  SwitchAlarmToMove();
                  TagDataStore.PrepareForDump();
                  // An index of -1 is logged under the name Administrator. Any other index is
                  // logged only if it matches a user.
                  if (Index != -1) {
                     string sUser = NetUserName(Index);
                     if (sUser != null) AddEventDataToList(24, sUser, "", null);
                  }
                  else
                     AddEventDataToList(24, "Administrator", "", null);
                  // CompressFailed is reset before any compression starts, so only this dump's
                  // DoCompress calls can set it. IsCompressing keeps the poller looping.
                  CompressDialog.ShowUI();
                  CompressFailed = false;
                  IsCompressing = true;
                  ThreadPool.QueueUserWorkItem(UpdateUIInThread, null);
                  // A full dump compresses the whole move folders. The root is chosen by whether
                  // DataStorePath contains ResidentFlash after its first character, otherwise the
                  // storage card.
                  if (Count == 0) {
                     string[] Path = null;
                     if (DataStore.GlobalFunctions.DataStorePath.IndexOf("ResidentFlash") > 0)
                        Path = new string[2] { "\\ResidentFlash\\DataStore\\", "" };
                     else
                        Path = new string[2] { "\\Storage Card\\DataStore\\", "" };
                     CompressDataStore(Path[0], Path[1]);
                  }
                  else
                     CompressDataStore(Folder_And_Files);
                  // Clearing the flag under Compr lets the poller see it within one 500 ms tick,
                  // after which it ends the dialog.
                  lock (Compr) { IsCompressing = false; }
                  WriteRegMsg("NetDumpStart 4", "HVImport");
                  PR20_Lib.DataProcessor.Set_TT(6);
                  break;

               case "NetDumpFinish":
                  PR20_Lib.DataProcessor.Set_TT(13);
                  WriteRegMsg("NetDumpFinish 2", "HVImport");
                  // Uses the Count, file list and period stored by the preceding start.
                  // ClearForDump may widen the period locally for Count 61, but the fields keep
                  // their values. After a failed compression nothing is cleared, and all that was
                  // moved aside is linked back.
                  if (!CompressFailed) ClearForDump(Count, Folder_And_Files, dwSt, dwEt);
                  LinkBackProc(Count);
                  // Clearing HistoryDumping, IsPCDumping and Is_DumpData ends the dump state, so
                  // TimerCheck no longer waits for it.
                  Registry.SetValue(sDir, "HistoryDumping", 0, RegistryValueKind.DWord);
                  DataStore.GlobalFunctions.IsPCDumping = false;
                  lock (_Access) { Is_DumpData = false; }
                  if (DataStore.GlobalFunctions.IsPR20) PR20_Lib.PR_Control.SetUpdateUI(true);
                  WriteRegMsg("NetDumpFinish 3", "HVImport");
                  PR20_Lib.DataProcessor.Set_TT(14);
                  break;
            }
         }
      }

      /// <summary>
      /// Polls every 500 ms. The progress is pushed before the flag is checked, so the last file
      /// name and percent are shown once more after compression ends.
      /// </summary>
      private void UpdateUIInThread(Object Obj) {
         PR20_Lib.DataProcessor.Set_TT(7);
         System.Threading.Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
         while (true) {
            Thread.Sleep(500);
            lock (Compr) {
               CompressDialog.UpdateProgress(ShowFileName, ShowPercent);
               if (!IsCompressing) break;
            }
         }
         CompressDialog.HideUI();
         PR20_Lib.DataProcessor.Set_TT(15);
         // Goes back through SetNetFunction, so ShowNetDump is handled by NetFunction rather than
         // on this pool thread.
         SetNetFunction("ShowNetDump", null);
         Compressing = false;
         lock (_Access) {
            // A value of 2 marks the archive as complete, and 0 a compression that failed.
            // NetDumpStart set it to 1, and NetDumpProc resets it to 0.
            FTPDumpReady = CompressFailed ? 0 : 2;
         }
         // The period published by NetDumpStart is dropped only once compression is over.
         DataStore.DataStore.Selected_Period = null;
         PR20_Lib.DataProcessor.Set_TT(8);
      }

      /// <summary>
      /// The flag is cleared before the work, so only the first call after a dump start links back
      /// and runs NetDumpProc. Later calls, such as the LinkBackProc command, only resume idle
      /// control on PR20.
      /// </summary>
      private void LinkBackProc(int Count) {
         if (CheckFTPReady) {
            CheckFTPReady = false;
            if (Directory.Exists(MoveAlarmPath)) {
               TagDataStore.LinkBackProc();
               AlarmBatchLinkBack();
               SetHistoricalAlarmBoxA("UpdateHistorical", -1);
            }
            NetDumpProc(Count);
         }

         if (DataStore.GlobalFunctions.IsPR20) {
            DataStore.GlobalFunctions.PauseIdleCtrl = false;
         }
      }

      /// <summary>
      /// Appends one timestamped line, month/day and time to hundredths, to ImportMsg.txt in
      /// PC_Folder_Path. Any I/O error is ignored.
      /// </summary>
      private void WriteMsg(String Msg) {
         try {
            StreamWriter sw = new StreamWriter(System.IO.Path.Combine(DataStore.GlobalFunctions.PC_Folder_Path, "ImportMsg.txt"), true);
            sw.WriteLine(DateTime.Now.ToString("MM/dd HH:mm:ss.ff") + " : " + Msg);
            sw.Close();
         }
         catch (Exception) { }
      }

      /// <summary>
      /// Reads the existing value, joining a multi-string with newlines, then appends the new entry
      /// and writes it all back as a one-element multi-string. Names containing HVImport get a
      /// marker line ending in &lt;&lt;&lt; and a leading N. All errors are swallowed.
      /// </summary>
      private void WriteRegMsg(String Msg, String ValueName) {
         try {
            String sValue = "";
            if (Msg != null) {
               Object oValue = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\ImportMsg", ValueName, "");
               if (oValue != null) sValue = oValue is String[] ? String.Join(Environment.NewLine, (String[])oValue) : oValue.ToString();
               if (ValueName.IndexOf("HVImport") >= 0) {
                  Msg = sValue + "<<<" + Environment.NewLine + "N " + DateTime.Now.ToString("MM/dd HH:mm:ss:ff") + " : " + Msg;
               }
               else
                  Msg = sValue + Environment.NewLine + DateTime.Now.ToString("MM/dd HH:mm:ss.ff") + " : " + Msg;
            }
            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\ImportMsg", ValueName, new String[] { Msg }, RegistryValueKind.MultiString);
         }
         catch (Exception) {

         }
      }

      /// <summary>
      /// Clears dumped data only when m_DataTransfer is 0. A full dump removes the move folders.
      /// Otherwise each listed entry is removed, except that alarm batches are trimmed to the
      /// period by ClearAlarmBatch.
      /// </summary>
      private void ClearForDump(int Count, List<object> Folder_And_Files, UInt64 dwSt, UInt64 dwEt) {
         if (DataStore.GlobalFunctions.Instrument.m_DataTransfer == 0) {
            if (Count == 0) {
               if (TagDataStore.m_PenNum != 0)
                  TagDataStore.DeleteMoveFolder();
               if (Directory.Exists(MoveAlarmPath))
                  Directory.Delete(MoveAlarmPath, true);
            }
            else {
               Int64[] Period;
               DateTime dEnd;
               if (DataStore.GlobalFunctions.Instrument.m_Batch == 0) {
                  if (Count == 61) {
                     // For Count 61 the end of the period is pushed to the last tick of its day.
                     // An end at 14:30 becomes 23:59:59.9999999 of the same date. The end is then
                     // stored as a Windows file time, which ToFileTime converts from local time to
                     // UTC.
                     Period = TagDataStore.GetDumpClearEndTime(Count, false, true, true);
                     dEnd = DataStore.DataStore.UnixTimeToDateTime((UInt64)Period[1]);
                     dEnd = dEnd.Date.AddTicks(TimeSpan.FromDays(1).Ticks - 1);
                     Period[1] = dEnd.ToFileTime();
                     dwSt = (UInt64)Period[0];
                     dwEt = (UInt64)Period[1];
                  }
                  // Entries are either folder paths or bare remark file names. Every entry goes
                  // through all three tests. A marker must appear after the first character to
                  // count.
                  for (int i = 0; i < Folder_And_Files.Count; i++) {
                     if (Directory.Exists(Folder_And_Files[i].ToString()) && Folder_And_Files[i].ToString().IndexOf("MoveDataLog") > 0)
                        Directory.Delete(Folder_And_Files[i].ToString(), true);
                     if (Directory.Exists(Folder_And_Files[i].ToString()) && Folder_And_Files[i].ToString().IndexOf("MoveAlarm") > 0)
                        ClearAlarmBatch(Folder_And_Files[i].ToString(), dwSt, Count, dwEt);
                     if (File.Exists(@"\ResidentFlash\DataStore\BatchRemark\Remark\" + Folder_And_Files[i].ToString()))
                        File.Delete(@"\ResidentFlash\DataStore\BatchRemark\Remark\" + Folder_And_Files[i].ToString());
                  }
               }
               else {
                  // With batches, every listed entry that is a directory is deleted whole.
                  for (int i = 0; i < Folder_And_Files.Count; i++) {
                     if (Directory.Exists(Folder_And_Files[i].ToString()))
                        Directory.Delete(Folder_And_Files[i].ToString(), true);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Works in two passes: first DumpSize is summed so percentages have a total, then each entry
      /// is compressed. Both counters are reset first, so progress restarts at 0 for each dump.
      /// </summary>
      private static void CompressDataStore(List<object> Folder_And_Files) {
         lock (_Access) {
            DumpSize = 0;
            CurrentSize = 0;
         }
         lock (_Access) {
            for (int i = 0; i < Folder_And_Files.Count; i++) {
               if (Directory.Exists(Folder_And_Files[i].ToString())) {
                  DirectoryInfo dBck = new DirectoryInfo(Folder_And_Files[i].ToString());
                  DumpSize += DirSize(dBck);
               }
               else {
                  FileInfo fBck = new FileInfo(@"\ResidentFlash\DataStore\BatchRemark\Remark\" + Folder_And_Files[i].ToString());
                  DumpSize += fBck.Length;
               }
            }
         }

         // An old archive is deleted before BC_CreateZip opens a new one.
         if (File.Exists(@"\CompressData.zip")) {
            File.Delete(@"\CompressData.zip");
         }
         BC_CreateZip("", "", "CompressData");
         for (int i = 0; i < Folder_And_Files.Count; i++) {
            if (Directory.Exists(Folder_And_Files[i].ToString())) {
               DirectoryInfo dBck = new DirectoryInfo(Folder_And_Files[i].ToString());
               DoCompress(dBck);
            }
            else {
               // Takes the same m_Storing lock that DoCompress takes for each file.
               lock (DataStore.DataStore.m_Storing)
                  BC_DoCompress(@"\ResidentFlash\DataStore\BatchRemark\Remark\" + Folder_And_Files[i].ToString());
            }
         }
         System.Threading.Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
         // The BC_CloseZip result is stored as text in the registry. 0x80000002 is the Win32
         // HKEY_LOCAL_MACHINE handle, so that hive is flushed.
         int result = BC_CloseZip();
         try {
            lock (_Debug) {
               Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\ImportMsg", "BC_CloseZip", result.ToString(), RegistryValueKind.String);
               RegFlushKeyCE(0x80000002);
            }
         }
         catch (Exception) {
         }
      }

      /// <summary>
      /// Builds the full-dump archive. MoveAlarm and MoveDataLog are always sized and compressed,
      /// and BatchRemark and BatchMarker only when they exist.
      /// </summary>
      private static void CompressDataStore(string srPath, string tgPath) {
         lock (_Access) {
            DumpSize = 0;
            CurrentSize = 0;
         }
         lock (_Access) {
            // This plain assignment matches adding to the 0 just set, so DumpSize starts from the
            // MoveAlarm size.
            DumpSize = DirSize(new DirectoryInfo(srPath + "\\MoveAlarm\\"));
         }
         lock (_Access) {
            DumpSize += DirSize(new DirectoryInfo(srPath + "\\MoveDataLog\\"));
         }
         if (Directory.Exists(srPath + "\\BatchRemark\\")) {
            lock (_Access) {
               DumpSize += DirSize(new DirectoryInfo(srPath + "\\BatchRemark\\"));
            }
         }
         if (Directory.Exists(srPath + "\\BatchMarker\\")) {
            lock (_Access) {
               DumpSize += DirSize(new DirectoryInfo(srPath + "\\BatchMarker\\"));
            }
         }

         if (File.Exists(@"\CompressData.zip")) {
            File.Delete(@"\CompressData.zip");
         }
         BC_CreateZip("", "", "CompressData");
         DoCompress(new DirectoryInfo(srPath + "\\MoveAlarm\\"));
         DoCompress(new DirectoryInfo(srPath + "\\MoveDataLog\\"));
         if (Directory.Exists(srPath + "\\BatchRemark\\"))
            DoCompress(new DirectoryInfo(srPath + "\\BatchRemark\\"));
         if (Directory.Exists(srPath + "\\BatchMarker\\"))
            DoCompress(new DirectoryInfo(srPath + "\\BatchMarker\\"));
         System.Threading.Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
         int result = BC_CloseZip();
         try {
            lock (_Debug) {
               Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\ImportMsg", "BC_CloseZip", result.ToString(), RegistryValueKind.String);
               RegFlushKeyCE(0x80000002);
            }
         }
         catch (Exception) {
         }
      }

      /// <summary>
      /// Compresses files first and then recurses into subfolders, sleeping 10 ms per item. Each
      /// file is counted before it is added. With DumpSize 2000 and CurrentSize 500 the percent is
      /// 25, shown as "25 %".
      /// </summary>
      private static void DoCompress(DirectoryInfo d) {
         double Percent = 0;
         try {
            FileInfo[] fi = d.GetFiles();
            foreach (FileInfo f in fi) {
               System.Threading.Thread.Sleep(10);
               // With batches the shown name includes the grandparent folder, so it reads
               // grandparent\folder\file.
               if (DataStore.GlobalFunctions.Batch_Flg > 0)
                  ShowFileName = f.Directory.Parent.Parent.Name + "\\" + f.Directory.Name + "\\" + f.Name;
               else
                  ShowFileName = f.Directory.Name + "\\" + f.Name;
               lock (_Access) {
                  CurrentSize += f.Length;
               }
               Percent = ((double)CurrentSize / DumpSize) * 100;
               ShowPercent = ((int)Percent).ToString() + " %";
               lock (DataStore.DataStore.m_Storing) {
                  BC_DoCompress(f.FullName);
               }
            }

            DirectoryInfo[] diSub = d.GetDirectories();
            foreach (DirectoryInfo di in diSub) {
               System.Threading.Thread.Sleep(10);
               DoCompress(di);
            }
         }
         catch (Exception Ex) {
            // What could not be read is missing from the archive, so the dump has failed. The
            // message is shown by the main form, so that this worker does not wait on it.
            CompressFailed = true;
            ControlsLib.GlobalFunctions.m_MainForm.BeginInvoke((MethodInvoker)delegate { MessageBox.Show(Ex.Message); });
         }
      }

      /// <summary>
      /// Sets the fixed wait text on TagDataStore.dlg and shows it. CloseNetMessage hides it again.
      /// </summary>
      private void SetNetMessage() {
         TagDataStore.dlg.ChangeText("Net configuration dumping \n please wait a moment...");
         TagDataStore.dlg.ShowDialog();
      }

      /// <summary>
      /// Final cleanup after a dump. The batch folders are removed only for a full dump (Count 0)
      /// when m_DataTransfer is 0 and the compression did not fail. The move folders and the
      /// archive are always removed.
      /// </summary>
      private void NetDumpProc(int Count) {
         // The batch folders are deleted under a single condition: a full dump with m_DataTransfer
         // 0 that did not fail.
         if (DataStore.GlobalFunctions.Instrument.m_DataTransfer == 0 && !CompressFailed && Directory.Exists(@"\ResidentFlash\DataStore\BatchRemark\")) {
            if (Count == 0)
               Directory.Delete(@"\ResidentFlash\DataStore\BatchRemark", true);
         }
         if (DataStore.GlobalFunctions.Instrument.m_DataTransfer == 0 && !CompressFailed && Directory.Exists(@"\ResidentFlash\DataStore\BatchMarker\")) {
            if (Count == 0)
               Directory.Delete(@"\ResidentFlash\DataStore\BatchMarker", true);
         }
         if (TagDataStore.m_PenNum != 0) {
            TagDataStore.DeleteMoveFolder();
         }

         if (Directory.Exists(MoveAlarmPath)) {
            Directory.Delete(MoveAlarmPath, true);
         }

         if (File.Exists(@"\CompressData.zip")) {
            File.Delete(@"\CompressData.zip");
         }
         System.Threading.Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

         // Nulling WaitNetDump makes the next NetDumpStart build a fresh dialog.
         if (WaitNetDump != null) {
            PR20_Lib.DataProcessor.Set_TT(16);
            WaitNetDump.HideUI();
            WaitNetDump = null;
         }
         // Resetting FTPDumpReady to 0 marks that no archive remains.
         lock (_Access) { FTPDumpReady = 0; }
      }

      private void CloseNetMessage() {
         TagDataStore.dlg.HideDlg();
      }

      /// <summary>
      /// A timer tick that finds ConnectFlag set only clears it, so the action waits for a tick
      /// with no new activity. During a dump it also waits while Compressing is true.
      /// </summary>
      private void TimerCheck(Object State) {
         if (ConnectFlag) ConnectFlag = false;
         else {
            lock (_Access) {
               TmpFlg = Is_DumpData;
            }
            if (TmpFlg) {
               if (!Compressing) {
                  lock (_Access) { Is_DumpData = false; }
                  // Passing -1 for both due time and period is Timeout.Infinite, which stops the
                  // threading timer.
                  ConnectCheck.Change(-1, -1);
                  // Finishing a dump raises NetDumpFinish and CloseNetMessage through
                  // SetNetFunction, then closes the client connection.
                  SetNetFunction("NetDumpFinish", null);
                  SetNetFunction("CloseNetMessage", null);
                  if (tcpClient != null) tcpClient.Close();
               }
            }
            else {
               // With no dump pending, the tick stops the timer, closes the message and clears
               // IsSavingCfg.
               ConnectCheck.Change(-1, -1);
               SetNetFunction("CloseNetMessage", null);
               DataStore.GlobalFunctions.IsSavingCfg = false;
            }
         }
      }

      /// <summary>
      /// Writes the value, then flushes HKEY_LOCAL_MACHINE, whose Win32 handle is 0x80000002.
      /// </summary>
      private void SetRegistry(string KeyName, string ValueName, Object Value, RegistryValueKind ValueKind) {
         Microsoft.Win32.Registry.SetValue(KeyName, ValueName, Value, ValueKind);
         RegFlushKey(0x80000002);
      }

      /// <summary>
      /// On CE without PR20, a missing storage card sets HaveToClose when LogDataPath is nonzero.
      /// Otherwise the data store folder is created and the pen and page configs are copied in,
      /// overwriting old copies.
      /// </summary>
      public void ProjectStart() {
         if (IsCE) {
            if (!DataStore.GlobalFunctions.IsPR20) {
               if (DataStore.GlobalFunctions.Project.LogDataPath != 0 && !Directory.Exists(@"\Storage Card"))
                  HaveToClose = true;
               else {
                  if (!Directory.Exists(DataStore.GlobalFunctions.DataStorePath)) Directory.CreateDirectory(DataStore.GlobalFunctions.DataStorePath);
                  File.Copy(PanelPath + @"\Data\DataLogPen.cfg", DataStore.GlobalFunctions.DataStorePath + @"\DataLogPen.cfg", true); // for file Patch
                  if (File.Exists(PanelPath + @"\Data\DataLogPage.cfg")) File.Copy(PanelPath + @"\Data\DataLogPage.cfg", DataStore.GlobalFunctions.DataStorePath + @"\DataLogPage.cfg", true); // for file Patch
               }
            }

            // The named auto-reset event is created already signaled and then set again.
            StartEvent = CreateEvent(IntPtr.Zero, false, true, "Load_Startup");
            SetEvent(StartEvent);
         }
         else {
            if (!Directory.Exists(DataStore.GlobalFunctions.DataStorePath)) Directory.CreateDirectory(DataStore.GlobalFunctions.DataStorePath);
            File.Copy(PanelPath + @"\Data\DataLogPen.cfg", DataStore.GlobalFunctions.DataStorePath + @"\DataLogPen.cfg", true); // for file Patch
            if (File.Exists(PanelPath + @"\Data\DataLogPage.cfg")) File.Copy(PanelPath + @"\Data\DataLogPage.cfg", DataStore.GlobalFunctions.DataStorePath + @"\DataLogPage.cfg", true); // for file Patch
         }

         ChangeLanguageIndex(0);
         if (!HaveToClose) {
            // TotalPage counts every list entry, but page numbering stops at the first null entry.
            TotalPage = m_ScreenFmList.Count;
            for (int i = 0; i < m_ScreenFmList.Count; i++) {
               if (m_ScreenFmList[i] == null) break;
               m_ScreenFmList[i].pNo = i;
            }
            if (IsCE) {
               SampingEvent = CreateEvent(IntPtr.Zero, false, false, "TIMEREVENT");
               CreateDumpComm();
            }

            AppStart(true);
            TitleBarCtrl m_HBar = m_TitleBar as TitleBarCtrl;
            if (m_HBar != null)
               if (m_HBar.m_MenuBt) m_HBar.AddSubMenuItem();

            // The first page is active only while PR20 InitialSystem runs, then cleared. The main
            // form's public StartupExpression, found by reflection, may pick a page, and the first
            // page is used as a fallback with page events skipped.
            if (m_ScreenFmList.Count >= 1) {
               ControlsLib.GlobalFunctions.ActivePage = m_ScreenFmList[0];
               ControlsLib.GlobalFunctions.ActivePage.Active = true;
            }

            if (DataStore.GlobalFunctions.IsPR20) PR20_Lib.PR_Control.InitialSystem();

            if (ControlsLib.GlobalFunctions.ActivePage != null) {
               ControlsLib.GlobalFunctions.ActivePage.Active = false;
               ControlsLib.GlobalFunctions.ActivePage = null;
            }
            MethodInfo MIStartup = ControlsLib.GlobalFunctions.m_MainForm.GetType().GetMethod("StartupExpression");
            if (MIStartup != null) MIStartup.Invoke(ControlsLib.GlobalFunctions.m_MainForm, null);
            if (ControlsLib.GlobalFunctions.ActivePage == null) {
               DataStore.GlobalFunctions.SkipPageActiveEvent = true;
               ActivateFirstPage();
               DataStore.GlobalFunctions.SkipPageActiveEvent = false;
            }
            SetHistoricalAlarmBoxA("UpdateHistorical", -1);

            if (DataStore.GlobalFunctions.IsPR20) PR20_Lib.PR_Control.OnEndOfStartProject();
            if (BC_Printer.BC_Printer.PrintThread==null) CreatPrintThread();
         }
         else {
            if (IsCE) ControlsLib.GlobalFunctions.m_MainForm.TopMost = true;
            MessageBox.Show(CoreLanguageStrings[(int)CoreLanguage.NoStorageCardMsg]);
            System.Windows.Forms.Timer CloseApp = new System.Windows.Forms.Timer();
            CloseApp.Interval = 1000;
            CloseApp.Enabled = true;
            CloseApp.Tick += new EventHandler(this.CloseApp);
         }

         if (PRInitDlg != null) {
            PRInitDlg.Close();
            PRInitDlg = null;
         }
         Registry.SetValue(sDir, "RunStep", 999, RegistryValueKind.DWord);
      }

      /// <summary>
      /// Disables StartupTimer first, so its Tick handler runs StartupExpression only once.
      /// </summary>
      public void StartupFunction(Object sender, EventArgs e) {
         StartupTimer.Enabled = false;
         MethodInfo MIStartup = ControlsLib.GlobalFunctions.m_MainForm.GetType().GetMethod("StartupExpression");
         if (MIStartup != null) MIStartup.Invoke(ControlsLib.GlobalFunctions.m_MainForm, null);
      }

      /// <summary>
      /// Stops data logging, enables TagTimer and then closes through OnClose(false).
      /// </summary>
      public void AppStop() {
         StopDataLog();
         TagTimer.Enabled = true;
         OnClose(false);
      }

   } //Core
} //Process
#endregion
