/*
 * Checks DataStore's helpers against the live machine. It compares the IP_Ctrl adapter data with
 * NetworkInterface, the RTC_Ctrl clock with DateTime.Now, WinMsgAPI messages and packing against
 * real shown forms, the WindowsAPI platform cache and tick count, ListView paging, the alarm
 * header size, and LanguageTool lookups.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataStore;
using Xunit;

public class DataStoreTests
{
    [Fact]
    public void GetIPInfo_ReportsTheLastAdapterOfThisMachine()
    {
        // The test picks the last adapter that is not loopback and has an IPv4 unicast address.
        // Last throws if the machine has no such adapter.
        var nic = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork))
            .Last();
        var addr = nic.GetIPProperties().UnicastAddresses.First(a => a.Address.AddressFamily == AddressFamily.InterNetwork);

        Assert.Equal(addr.Address.ToString(), IP_Ctrl.GetIPInfo());
        Assert.Equal(nic.Name, IP_Ctrl.Adapter);
        Assert.Equal(addr.IPv4Mask.ToString(), IP_Ctrl.Mask);
        // The expected MAC is in BitConverter form: two hex digits per byte, joined by dashes.
        Assert.Equal(BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes()), IP_Ctrl.Mac);
        var gw = nic.GetIPProperties().GatewayAddresses.FirstOrDefault();
        Assert.Equal(gw == null ? "0.0.0.0" : gw.Address.ToString(), IP_Ctrl.Gateway);
    }

    [Fact]
    public void RtcClock_FollowsTheSystemClockAndKeepsA100msSchedule()
    {
        RTC_Ctrl.Initial();
        Assert.True(Math.Abs((RTC_Ctrl.Now() - DateTime.Now).TotalMilliseconds) < 20);
        DateTime start = RTC_Ctrl.StdTime();
        for (int i = 0; i < 5; i++)
        {
            RTC_Ctrl.Timing_1();
            RTC_Ctrl.Timing_2();
        }
        // Five Timing_1 and Timing_2 pairs move StdTime ahead by exactly 500 ms, which is 100 ms
        // per pair, while Now keeps tracking the system clock.
        Assert.Equal(start.AddMilliseconds(500), RTC_Ctrl.StdTime());
        Assert.True(Math.Abs((RTC_Ctrl.Now() - DateTime.Now).TotalMilliseconds) < 20);
        Assert.True(Math.Abs((RTC_Ctrl.StdTime() - RTC_Ctrl.Now()).TotalMilliseconds) < 150);
    }

    [Fact]
    public void MakeLParam_PacksXLowAndYHigh()
    {
        // The result is 10 | (20 << 16) = 10 + 1310720 = 1310730. For x = -1, only its low 16
        // bits, 0xFFFF, go into the low word, and y's high word is left intact.
        Assert.Equal(1310730, WinMsgAPI.MAKELPARAM(10, 20));
        Assert.Equal((20 << 16) | 0xFFFF, WinMsgAPI.MAKELPARAM(-1, 20));
    }

    [Fact]
    public void PostClose_ClosesAShownForm()
    {
        var form = new Form { Text = "PostClose test" };
        bool closed = false;
        form.FormClosed += (s, e) => closed = true;
        form.Show();
        Ui.Until(() => false, 300);
        WinMsgAPI.PostClose(form.Handle);
        Assert.True(Ui.Until(() => closed));
    }

    [Fact]
    public void PostMouseDownAndUp_ReachAShownControl_AndSetTopMostKeepsItShown()
    {
        var form = new Form { Text = "Mouse test" };
        var button = new Button { Text = "Press", Width = 80, Height = 30 };
        form.Controls.Add(button);
        string seen = "";
        button.MouseDown += (s, e) => seen += "down ";
        button.MouseUp += (s, e) => seen += "up";
        form.Show();
        Ui.Until(() => false, 300);
        WinMsgAPI.PostMouseDown(button);
        Assert.True(Ui.Until(() => seen == "down "));
        WinMsgAPI.PostMouseUp(button);
        Assert.True(Ui.Until(() => seen == "down up"));

        WinMsgAPI.SetTopMost(form.Handle);
        Ui.Until(() => false, 200);
        Assert.True(form.Visible);
        form.Close();
    }

    [Fact]
    public void PlatformType_IsReadOnceAndTickCountRuns()
    {
        // An empty cache forces a real read. Setting "cached" proves that later calls return the
        // stored value, and the cache is emptied again afterwards.
        WindowsAPI.PlatFormType = "";
        string first = WindowsAPI.GetPlatformType();
        Assert.NotEqual("", first);
        WindowsAPI.PlatFormType = "cached";
        Assert.Equal("cached", WindowsAPI.GetPlatformType());
        WindowsAPI.PlatFormType = "";

        uint t0 = WindowsAPI.GetTickCount();
        System.Threading.Thread.Sleep(50);
        // Unsigned subtraction still gives the elapsed time if the tick count wraps. The 40 to 500
        // ms window allows for timer resolution and scheduling around the 50 ms sleep.
        uint dt = WindowsAPI.GetTickCount() - t0;
        Assert.InRange(dt, 40u, 500u);
    }

    [Fact]
    public void ListViewPaging_RunsThroughOnAShownList()
    {
        var form = new Form();
        var lv = new ListView { View = View.Details, Dock = DockStyle.Fill };
        lv.Columns.Add("Item");
        for (int i = 0; i < 100; i++) lv.Items.Add("Item " + i);
        form.Controls.Add(lv);
        form.Show();
        ListViewCtrlClass.PageDown(lv);
        ListViewCtrlClass.PageUp(lv);
        // After PageDown and PageUp, the list must not be left holding mouse capture.
        Assert.False(lv.Capture);
        form.Close();
    }

    [Fact]
    public void AlarmHeader_Marshals20Bytes()
    {
        Assert.Equal(20, Marshal.SizeOf(typeof(TAlmHead)));
    }

    [Fact]
    public void GetString_GivesTheMessageTextOrTheKeyItself()
    {
        Assert.Equal("Do you want to delete the selected item?", LanguageTool.LangFuncs.GetString("DelMsg"));
        // A key with no message text comes back unchanged.
        Assert.Equal("Baud Rate", LanguageTool.LangFuncs.GetString("Baud Rate"));
    }
}
