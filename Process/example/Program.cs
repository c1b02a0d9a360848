using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using Process;

/// <summary>
/// A panel program: its main form with a title bar and one screen page holding a button per operator
/// action, its tags (1 user name, 2 security level, 10 buzzer enable, 11 and 12 simulated and logged
/// by Data\DataLogPen.cfg) and its folder with Data\ (default: beside the program).
/// Usage: PanelExample.exe [PanelFolder]
/// </summary>
public class PanelForm : Form
{
    public readonly Core m_Core;

    public PanelForm(string panelPath)
    {
        Text = "Panel";
        ClientSize = new Size(800, 480);
        ScreenForm page = new ScreenForm { Text = "Page 1" };
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
        page.Controls.Add(buttons);
        TitleBarCtrl titleBar = new TitleBarCtrl { m_MenuBt = true };
        Controls.Add(page);
        Controls.Add(titleBar);

        TagData[] tags = new TagData[13];
        for (int i = 0; i < tags.Length; i++) tags[i] = new TagData("Tag" + i);
        tags[10].ValueDouble = 1;
        tags[11].m_Wave = 1; tags[11].m_Cycle = 100; tags[11].m_Maximum = 100;
        tags[12].m_Wave = 2; tags[12].m_Cycle = 40; tags[12].m_Minimum = -10; tags[12].m_Maximum = 10;

        m_Core = new Core(this, new List<ScreenForm> { page }, tags, panelPath) { m_TitleBar = titleBar };
        AddButton(buttons, "Dump Data", m_Core.DumpData);
        AddButton(buttons, "Dump Alarm", m_Core.DumpAlarm);
        AddButton(buttons, "Dump Alarm and Data", () => m_Core.DumpAlarmandData());
        AddButton(buttons, "Clear Data", m_Core.ClearData);
        AddButton(buttons, "Clear Alarm", m_Core.ClearAlarm);
        AddButton(buttons, "Clear Alarm and Data", () => m_Core.ClearAlarmandData());
        AddButton(buttons, "Login", () =>
        {
            m_Core.loginForm = new LoginForm(m_Core);
            m_Core.loginForm.ShowDialog(this);
        });
        AddButton(buttons, "Stop", m_Core.AppStop);
        Load += (s, e) => m_Core.ProjectStart();
    }

    private static void AddButton(Control parent, string text, Action action)
    {
        Button button = new Button { Text = text, Size = new Size(180, 60) };
        button.Click += (s, e) => action();
        parent.Controls.Add(button);
    }

    [STAThread]
    static void Main(string[] args)
    {
        string panelPath = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
        Application.Run(new PanelForm(Path.GetFullPath(panelPath).TrimEnd('/', '\\')));
    }
}
