using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;
using LanguageTool;

namespace DataStore
{
    /// <summary>
    /// Each send or post uses coredll on Windows CE and User32 elsewhere, because coredll.dll
    /// exists only on Windows CE.
    /// </summary>
    public class WinMsgAPI
    {
        #region Const Variable
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private const int WM_CLOSE = 0x10;
        private const int WM_CLICK = 0x00F5;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;

        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_SHOWWINDOW = 0x0040;
        #endregion

        [DllImport("coredll.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("coredll.dll")]
        private static extern IntPtr PostMessage(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);

        #region For PostMessage
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage_PC(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private static extern IntPtr PostMessage_PC(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);
        #endregion

        #region 
        [DllImport("coredll.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy,
                                    uint uFlags);
        #endregion

        public static void PostClose(IntPtr Handle)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            else
                PostMessage_PC(Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }
        
        public static void PostMouseUp(Control Ctrl)
        {

            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Ctrl.Handle, WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
            else
                PostMessage_PC(Ctrl.Handle, WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// Posts only on Windows CE and does nothing elsewhere. Param1 goes out as wParam and
        /// Param2 as lParam, so pack coordinates into Param2 with MAKELPARAM.
        /// </summary>
        public static void PostMouseUp(Control Ctrl, int Param1, int Param2)
        {
            //wParam:  A value that indicates whether various virtual keys are down. 
            //lParam:  The x and y coordinate of the cursor. These are the low-order and high-order words, respectively, of LPARAM. 
            //Low-order word is relative to the client area upper-left corner.        
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Ctrl.Handle, WM_LBUTTONUP, (IntPtr)Param1, (IntPtr)Param2);
        }

        public static void PostMouseDown(Control Ctrl)
        {

            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Ctrl.Handle, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
            else
                PostMessage_PC(Ctrl.Handle, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// Posts only on Windows CE and does nothing elsewhere. Param2 is the lParam.
        /// </summary>
        public static void PostMouseDown(Control Ctrl, int Param1, int Param2)
        {
            //wParam:  A value that indicates whether various virtual keys are down. 
            //lParam:  The x and y coordinate of the cursor. These are the low-order and high-order words, respectively, of LPARAM. 
            //Low-order word is relative to the client area upper-left corner.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Ctrl.Handle, WM_LBUTTONDOWN, (IntPtr)Param1, (IntPtr)Param2);
        }

        /// <summary>
        /// Posts only on Windows CE. No key is down, and x and y go out packed in lParam.
        /// </summary>
        public static void PostMouseMove(Control Ctrl, int x, int y)
        {

            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Ctrl.Handle, WM_MOUSEMOVE, IntPtr.Zero, (IntPtr)MAKELPARAM(x, y));
        }

        /// <summary>
        /// Sent only on Windows CE. Other platforms get nothing.
        /// </summary>
        public static void PostClick(Control Ctrl)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                PostMessage(Ctrl.Handle, WM_CLICK, IntPtr.Zero, IntPtr.Zero);
        }
        public static void SetTopMost(IntPtr Dlg)
        {
            // NOSIZE and NOMOVE make the zero position and size ignored, so only the z-order
            // changes and the window is shown.
            SetWindowPos(Dlg, HWND_TOPMOST, 0, 0, 0, 0, SWP_SHOWWINDOW | SWP_NOSIZE | SWP_NOMOVE); //HWND_TOPMOST
        }

        /// <summary>
        /// x goes in the low 16 bits and y in the high 16 bits, e.g. x=10, y=20 gives 20*65536+10 =
        /// 1310730. A negative x is cut to 16 bits, so -1 becomes 0xFFFF.
        /// </summary>
        public static int MAKELPARAM(int x, int y)
        {
            return ((y << 16) | (x & 0xFFFF));
        }
    }
}
