/*
 * Scrolls a ListView one page up or down by sending WM_VSCROLL to its native window. The handle is
 * found by briefly giving the control mouse capture and asking GetCapture which window holds it.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows.Forms;

namespace DataStore
{
    public class ListViewCtrlClass
    {
        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;
        private const int SB_PAGEUP = 2;
        private const int SB_PAGEDOWN = 3;
        [DllImport("coredll.dll")]
        private static extern IntPtr GetCapture();

        [DllImport("coredll.dll")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, Int32 WParam, Int32 LParam);

        public static void PageDown(ListView lv)
        {
            // Capture is released again before the message is sent, so the control only holds it
            // long enough to read the handle.
            lv.Capture = true;
            IntPtr hWnd = GetCapture();
            lv.Capture = false;
            SendMessage(hWnd, WM_VSCROLL, SB_PAGEDOWN, 0);
        }
        public static void PageUp(ListView lv)
        {
            lv.Capture = true;
            IntPtr hWnd = GetCapture();
            lv.Capture = false;
            SendMessage(hWnd, WM_VSCROLL, SB_PAGEUP, 0);
        }
    }
}
