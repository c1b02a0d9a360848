/*
 * Keeps the viewer to a single running copy: it reads a window title from Product.ini or uses a
 * default, searches for an open window with that title, and opens MainForm only when none exists.
 */
using System;
using System.Windows.Forms;
using Win32CommonGlobal; //IniFile

namespace HMI_Remote_Viewer
{
	static class Program
	{
		/// <summary>
		/// 應用程式的主要進入點。
		/// </summary>
		[STAThread]
		static void Main()
		{
			//以下用來讓程式只能執行一次
			string strTitle = "";
			strTitle = IniFileControl.ContentReader("HMI Remote Viewer", "SetupTitle", "", Application.StartupPath + "\\Product.ini");
			if (strTitle == "")
			{
				strTitle = "HMI Remote Viewer";
			}

			IntPtr pHwnd = IntPtr.Zero;
			// FindWindow matches any window class, so a running copy is found only if its caption
			// equals strTitle exactly.
			pHwnd = Win32API_Forms.FindWindow(null, strTitle);
			if (pHwnd != IntPtr.Zero)
			{
				Win32API_Forms.SetForegroundWindow(pHwnd);
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm(strTitle));
		}
	}
}
