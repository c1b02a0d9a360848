/*
 * Starts the viewer executable under mono from a fresh temporary copy, with or without a
 * Product.ini beside it. It then waits for a top-level window with a given title through
 * FindWindow. The tests check that the title comes from SetupTitle, that a missing or empty title
 * gives the default, and that a second start exits while the first keeps running.
 */
using System;
using System.Diagnostics;
using System.IO;
using HMI_Remote_Viewer;
using Xunit;

public class ViewerTests
{
    static string CopyViewer(string ini)
    {
        string dir = Path.Combine(Path.GetTempPath(), "viewer" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // CodeBase is a URI, so it is converted to a local file path for the copy.
        string exe = new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath;
        File.Copy(exe, Path.Combine(dir, Path.GetFileName(exe)));
        // A null ini leaves the folder without a Product.ini.
        if (ini != null) File.WriteAllText(Path.Combine(dir, "Product.ini"), ini);
        return Path.Combine(dir, Path.GetFileName(exe));
    }

    static System.Diagnostics.Process Start(string exe)
    {
        return System.Diagnostics.Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
    }

    static bool WaitForWindow(string title)
    {
        // Allows 15 seconds for mono to start the viewer and show its window.
        return Ui.Until(() => Win32API_Forms.FindWindow(null, title) != IntPtr.Zero, 15000);
    }

    [Fact]
    public void Viewer_TakesItsTitleFromProductIni_AndASecondStartExits()
    {
        var first = Start(CopyViewer("[HMI Remote Viewer]\r\nSetupTitle=Line 3 Viewer\r\n"));
        try
        {
            Assert.True(WaitForWindow("Line 3 Viewer"));
            var second = Start(CopyViewer("[HMI Remote Viewer]\r\nSetupTitle=Line 3 Viewer\r\n"));
            // The second copy, with the same title, must exit on its own while the first one is
            // still running.
            Assert.True(second.WaitForExit(15000));
            Assert.False(first.HasExited);
        }
        finally { first.Kill(); }
    }

    [Fact]
    public void Viewer_WithoutProductIniOrWithAnEmptyTitle_UsesTheDefaultTitle()
    {
        foreach (var ini in new[] { null, "[HMI Remote Viewer]\r\nSetupTitle=\r\n" })
        {
            var viewer = Start(CopyViewer(ini));
            try { Assert.True(WaitForWindow("HMI Remote Viewer")); }
            finally { viewer.Kill(); viewer.WaitForExit(); }
            // Waits for the old window to close, so the next pass does not find it instead of the
            // new one.
            Ui.Until(() => Win32API_Forms.FindWindow(null, "HMI Remote Viewer") == IntPtr.Zero);
        }
    }
}
