/*
 * Imports two User32 calls: find a top-level window by class or title, and bring it forward.
 */
using System;
using System.Runtime.InteropServices;

namespace HMI_Remote_Viewer
{
    public class Win32API_Forms
    {
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
