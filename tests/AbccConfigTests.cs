/*
 * Drives the ABCC_Config module dialog through its real controls, which it reaches by reflection
 * on private fields, and checks both the screen and the .ext file the dialog writes. Each test
 * builds a MainConfigForm for one module in a fresh temp project folder. Open can leave that form
 * unshown, and ShowDialog runs it modally with scripted user steps. ReadFile decodes a file as one
 * stHeader followed by m_BlockCount stBlock records. Tags flattens GetTagParameter's four parallel
 * lists into one string per tag, and every form a test opens is disposed when the test ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ABCC_Config;
using ABCC_Config.TORRELIO_and_DPV0;
using DataStore;
using Xunit;

public class AbccConfigTests : IDisposable
{
    /// <summary>
    /// The path comes from the location of the assembly that holds MainConfigForm, so
    /// ABCC_Config.inf must sit beside that assembly when the tests run.
    /// </summary>
    static readonly string Inf = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MainConfigForm).Assembly.CodeBase).LocalPath), "ABCC_Config.inf");
    /// <summary>
    /// The first theory compares its shown list against this array in this order, so each shown
    /// string must name its panels in the same order.
    /// </summary>
    static readonly string[] Panels = { "panelSlaveId", "panelBaudRate", "panelStop", "panelParity", "panelLSS", "panelDeviceMode", "panelIP", "panelSubnet", "panelGateway", "panelDHCP" };
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own GUID-named folder and
    /// starts with no .ext files.
    /// </summary>
    readonly string project = Path.Combine(Path.GetTempPath(), "abcc" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Every form a test opens is recorded here, including those never shown, so Dispose can
    /// release each one.
    /// </summary>
    readonly List<Form> forms = new List<Form>();

    public AbccConfigTests() { Directory.CreateDirectory(project); }

    public void Dispose()
    {
        foreach (var f in forms) f.Dispose();
    }

    /// <summary>
    /// Passing show as false leaves the form unshown, for the tests that call CopyRegister on a
    /// dialog that never appeared or that show it modally later.
    /// </summary>
    MainConfigForm Open(string module, bool show = true)
    {
        var form = new MainConfigForm(Inf, project, module);
        forms.Add(form);
        if (show)
        {
            form.Show();
            Ui.Until(() => false, 300);
        }
        return form;
    }

    /// <summary>Shows the dialog modally, as the configuration tool does; the user's steps run once it is up, then it closes.</summary>
    static void ShowDialog(MainConfigForm form, Action user)
    {
        // This is the Windows Forms Timer, whose Tick runs inside the modal message loop of
        // ShowDialog, so the user's steps run only after the dialog is up.
        using (var timer = new Timer { Interval = 300 })
        {
            // The timer is stopped first so the steps run exactly once. Close then ends the modal
            // loop, which lets ShowDialog return.
            timer.Tick += delegate { timer.Stop(); user(); form.Close(); };
            timer.Start();
            form.ShowDialog();
        }
    }

    /// <summary>
    /// m_ParentCtrl holds the module-specific UserControl that carries the fields. C looks up a
    /// named member on that control, and Click pumps queued messages before the test asserts.
    /// </summary>
    static UserControl Panel(MainConfigForm form) { return Reflect.Get<UserControl>(form, "m_ParentCtrl"); }
    static T C<T>(MainConfigForm form, string name) { return Reflect.Get<T>(Panel(form), name); }
    static void Click(MainConfigForm form, string button) { C<Button>(form, button).PerformClick(); Application.DoEvents(); }
    /// <summary>
    /// Index 1 of tabCtrlCfg is the block list page used by the block tests.
    /// </summary>
    static void BlockTab(MainConfigForm form) { Reflect.Get<TabControl>(Panel(form), "tabCtrlCfg").SelectedIndex = 1; Application.DoEvents(); }
    string Ext(string module) { return Path.Combine(project, module + ".ext"); }

    static List<string> Tags(MainConfigForm form)
    {
        var names = new ArrayList(); var types = new List<string>(); var rights = new List<short>(); var comments = new List<string>();
        form.GetTagParameter(names, types, rights, comments);
        // Each row is "name type rights comment", for example "Modbus.Block2.0 UInt16 0 400001 ~
        // 400003". The comment part can be empty, which leaves a trailing space.
        return names.Cast<string>().Select((n, i) => n + " " + types[i] + " " + rights[i] + " " + comments[i]).ToList();
    }

    static stHeader ReadFile(string path, List<stBlock> blocks)
    {
        var file = new StructFileHandle(path, typeof(stHeader));
        file.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
        var header = (stHeader)file.GetNextStructureValue();
        // After the header is read, the reader switches to stBlock so the next m_BlockCount reads
        // decode block records. The blocks are appended to the caller's list.
        file.ObjectType = typeof(stBlock);
        for (int i = 0; i < header.m_BlockCount; i++) blocks.Add((stBlock)file.GetNextStructureValue());
        file.Close();
        return header;
    }

    [Theory]
    [InlineData("Modbus", "panelSlaveId panelBaudRate panelStop panelParity", 8, 4, "Read Max : 256 bytes")]
    [InlineData("CANopen", "panelSlaveId panelBaudRate panelLSS", 11, 6, "RxPDO Max : 8")]
    [InlineData("EtherNet_IP", "panelIP panelSubnet panelGateway panelDHCP", 0, -1, "Read Max : 256 bytes")]
    public void Open_ShowsTheModulesFieldsListsDefaultsAndLimits_AndCreatesAnEmptyFile(string module, string shown, int bauds, int baud, string readMax)
    {
        var form = Open(module);

        Assert.Equal(shown.Split(' '), Panels.Where(p => C<Panel>(form, p).Visible));
        Assert.Equal(bauds, C<ComboBox>(form, "cmbBaudRate").Items.Count);
        Assert.Equal(baud, C<ComboBox>(form, "cmbBaudRate").SelectedIndex);
        Assert.Equal(readMax, form.toolStripStatusLabelReadSize.Text);
        if (module == "EtherNet_IP")
            Assert.Equal("192.168.1.20", C<IPAddressCtrl>(form, "ipCtrlIP").Text);
        else
            Assert.Equal(1, C<NumericUpDown>(form, "numudSlaveId").Value);
        if (module == "CANopen")
        {
            // On CANopen, ticking LSS changes the baud box to read "LSS".
            C<CheckBox>(form, "checkBoxLSS").Checked = true;
            Assert.Equal("LSS", C<ComboBox>(form, "cmbBaudRate").Text);
        }

        var blocks = new List<stBlock>();
        var header = ReadFile(Ext(module), blocks);
        // Just opening the dialog writes a file that holds only a header. Its length equals the
        // marshalled stHeader size, and its block count is 0.
        Assert.Equal(Marshal.SizeOf(typeof(stHeader)), new FileInfo(Ext(module)).Length);
        Assert.Equal(Marshal.SizeOf(typeof(stHeader)), header.m_stHeaderSize);
        Assert.Equal(0, header.m_BlockCount);
    }

    [Theory]
    [InlineData("Modbus")]
    [InlineData("CC-Link")]
    public void AFileMarkedNeverEdited_IsSavedOverOnClose(string module)
    {
        var file = new StructFileHandle(Ext(module), typeof(stHeader));
        file.Open(FileMode.CreateNew, FileAccess.Write, FileShare.None);
        // This header has m_REV1 set and leaves m_Modify at 0. After the dialog is opened and
        // closed with no edits, the file is rewritten with m_Modify 1.
        file.WriteStructure(new stHeader { m_stHeaderSize = (ushort)Marshal.SizeOf(typeof(stHeader)), m_REV1 = 1 });
        file.Close();

        Open(module).Close();
        Assert.Equal(1, ReadFile(Ext(module), new List<stBlock>()).m_Modify);
    }

    [Fact]
    public void Blocks_AreAddedEditedAndDeleted_AndFaultyEditsAreRefusedUntilFixed()
    {
        var form = Open("Modbus");
        BlockTab(form);
        var list = C<ListView>(form, "listViewBlock");
        var name = C<TextBox>(form, "textBoxName");
        var length = C<NumericUpDown>(form, "numudLength");
        using (var boxes = new MessageBoxes(DialogResult.Yes))
        {
            Click(form, "btnNewBlock");
            Click(form, "btnNewBlock");
            Assert.Equal(new[] { "Block1", "Block2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

            // Renaming the new Block2 to Block1 is refused as a duplicate. While the edit is
            // refused, New Block adds nothing, and selecting another item keeps Block2 as the
            // pending faulty name.
            name.Text = "Block1";
            Click(form, "btnApply");
            Assert.Equal("The name already exists.", boxes.Texts.Last());
            Click(form, "btnNewBlock");
            Assert.Equal(2, list.Items.Count);
            list.Items[0].Selected = true;
            Assert.Equal("Block2", Reflect.Get<string>(Panel(form), "m_strBlockNameTmp"));

            name.Text = "";
            Click(form, "btnApply");
            Assert.Equal("Name can not be empty", boxes.Texts.Last());
            name.Text = "Pump";
            C<ComboBox>(form, "cmbIOType").SelectedIndex = 1;
            // Ten UInt16 registers in the Write direction take 10 × 2 = 20 bytes and get addresses
            // 300001 to 300010. The comment is not one of the first five columns checked here.
            length.Value = 10;
            C<TextBox>(form, "textBoxComment").Text = "ignored for Modbus";
            Click(form, "btnApply");
            Assert.Equal(new[] { "Pump", "Write", "UInt16", "10", "300001 ~ 300010" }, list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text));
            Assert.Equal("Write Used : 20 bytes", form.toolStripStatusLabelWriteUsedSize.Text);

            list.Items[1].Selected = true;
            list.Items[0].Focused = true;
            list.Items[0].Selected = true;
            // Block1 at 128 registers takes 256 bytes, which exactly matches the Read Max shown by
            // the first theory.
            length.Value = 128;
            Click(form, "btnApply");
            Assert.Equal("Read Used : 256 bytes", form.toolStripStatusLabelReadUsedSize.Text);
            Click(form, "btnNewBlock");
            // A length of 119 is refused. The new Block2 stays pending, and Write Used counts only
            // its one 2-byte register: 20 + 2 = 22.
            length.Value = 119;
            Click(form, "btnApply");
            Assert.Equal("The value exceeds the maximum.", boxes.Texts.Last());
            Assert.Equal("Block2", Reflect.Get<string>(Panel(form), "m_strBlockNameTmp"));
            Assert.Equal("Write Used : 22 bytes", form.toolStripStatusLabelWriteUsedSize.Text);

            // Delete asks for confirmation, which is answered Yes, and removes the pending Block2.
            // Read Used is unchanged.
            Click(form, "btnDelete");
            Assert.Equal("Do you want to delete the selected item?", boxes.Texts.Last());
            Assert.Equal(new[] { "Block1", "Pump" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("Read Used : 256 bytes", form.toolStripStatusLabelReadUsedSize.Text);

            Click(form, "btnDeleteAll");
            Assert.Empty(list.Items);
            Assert.Equal("Total Used : 0 bytes", form.toolStripStatusLabelTotalUsedSize.Text);
        }
    }

    [Fact]
    public void NewBlocks_ThatExactlyFillTheirDirectionAndTheTotal_AreNoMappingError()
    {
        var form = Open("Modbus");
        BlockTab(form);
        // Block1 at 1 register plus Block2 at 127 gives 128 registers, which is 256 bytes. Filling
        // Read exactly leaves no pending faulty block.
        Click(form, "btnNewBlock");
        C<NumericUpDown>(form, "numudLength").Value = 127;
        Click(form, "btnNewBlock");
        Assert.Null(Reflect.Get<string>(Panel(form), "m_strBlockNameTmp"));
        Assert.Equal("Read Used : 256 bytes", form.toolStripStatusLabelReadUsedSize.Text);

        // The second pair adds the other 256 bytes for a total of 512 and again leaves no pending
        // faulty block.
        Click(form, "btnNewBlock");
        C<NumericUpDown>(form, "numudLength").Value = 127;
        Click(form, "btnNewBlock");
        Assert.Null(Reflect.Get<string>(Panel(form), "m_strBlockNameTmp"));
        Assert.Equal("Total Used : 512 bytes", form.toolStripStatusLabelTotalUsedSize.Text);
    }

    /// <summary>
    /// Builds Block1 with length 1 and Block2 with length 3, then sets the baud index to 7 on the
    /// first tab. None of this is saved yet.
    /// </summary>
    MainConfigForm OpenWithTwoBlocks()
    {
        var form = Open("Modbus");
        BlockTab(form);
        Click(form, "btnNewBlock");
        Click(form, "btnNewBlock");
        C<NumericUpDown>(form, "numudLength").Value = 3;
        Click(form, "btnApply");
        C<TabControl>(form, "tabCtrlCfg").SelectedIndex = 0;
        C<ComboBox>(form, "cmbBaudRate").SelectedIndex = 7;
        return form;
    }

    [Fact]
    public void Ok_SavesTheModuleFileAndTheCommonCopy_AndOpeningAgainShowsTheSameSettings()
    {
        var form = OpenWithTwoBlocks();
        form.Controls.Find("btnOK", true)[0].Select();
        ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
        Assert.True(Ui.Until(() => form.IsDisposed || !form.Visible));

        var blocks = new List<stBlock>();
        var header = ReadFile(Ext("Modbus"), blocks);
        Assert.Equal(1, header.m_Modify);
        Assert.Equal(7, header.m_BaudRate);
        Assert.Equal(new[] { "Block1 1", "Block2 3" }, blocks.Select(b => b.m_Name + " " + b.m_Length));
        // Besides the module file, OK writes a byte-identical copy named ExtensionCard.ext.
        Assert.Equal(File.ReadAllBytes(Ext("Modbus")), File.ReadAllBytes(Path.Combine(project, "ExtensionCard.ext")));

        var again = Open("Modbus");
        Assert.Equal(7, C<ComboBox>(again, "cmbBaudRate").SelectedIndex);
        Assert.Equal(new[] { "Block1", "Block2" }, C<ListView>(again, "listViewBlock").Items.Cast<ListViewItem>().Select(i => i.Text));
        // Each register becomes one tag. Block2 has length 3, so it yields .0, .1 and .2, and each
        // of them carries the block's address range as its comment.
        Assert.Equal(new[] { "Modbus.Block1.0 UInt16 0 400001", "Modbus.Block2.0 UInt16 0 400001 ~ 400003",
                             "Modbus.Block2.1 UInt16 0 400001 ~ 400003", "Modbus.Block2.2 UInt16 0 400001 ~ 400003" }, Tags(again));
    }

    [Fact]
    public void TitleBarClose_AsksToSave_NoKeepsTheFileAndTheLoadedTags_CancelStaysOpen_YesSaves()
    {
        var form = OpenWithTwoBlocks();
        using (var boxes = new MessageBoxes(DialogResult.Yes))
        {
            // Posting a close acts like the title-bar close button. The single save prompt is
            // answered Yes, so the changes are written.
            WinMsgAPI.PostClose(form.Handle);
            Assert.True(Ui.Until(() => !form.Visible));
            Assert.Equal("Do you want to save the changes?", boxes.Texts.Single());
        }
        byte[] saved = File.ReadAllBytes(Ext("Modbus"));

        var again = Open("Modbus");
        BlockTab(again);
        Click(again, "btnNewBlock");
        using (var boxes = new MessageBoxes(DialogResult.Cancel))
        {
            // The prompt is answered Cancel, and the form is still visible after the wait. The
            // second close, answered No, hides the form without saving.
            WinMsgAPI.PostClose(again.Handle);
            Assert.True(Ui.Until(() => boxes.Texts.Count == 1));
            Ui.Until(() => false, 300);
            Assert.True(again.Visible);
            boxes.Answer = DialogResult.No;
            WinMsgAPI.PostClose(again.Handle);
            Assert.True(Ui.Until(() => !again.Visible));
        }
        // The file is byte-for-byte what the Yes save wrote, and the tags are still the 4 loaded
        // ones, not including the unsaved new block.
        Assert.Equal(saved, File.ReadAllBytes(Ext("Modbus")));
        Assert.Equal(4, Tags(again).Count);
    }

    [Fact]
    public void CcLink_AreaSizesFollowVersionStationsAndCycles_OverflowIsRefused_AndSavedBlocksComeBack()
    {
        var form = Open("CC-Link");
        var panel = (CC_LinkConfig)Panel(form);
        // With version index 1, stations index 1 and cycles index 2, the dialog reports 100/100
        // for the bit area and 31/31 for the word area.
        C<ComboBox>(form, "cmbCCLinkVer").SelectedIndex = 1;
        C<ComboBox>(form, "cmbStations").SelectedIndex = 1;
        C<ComboBox>(form, "cmbExtCycles").SelectedIndex = 2;
        Assert.Equal(" Read / Write Size : 100 / 100", C<Label>(form, "labelBitAreaSize").Text);
        Assert.Equal(" Read / Write Size : 31 / 31", C<Label>(form, "labelWordAreaSize").Text);

        Reflect.Get<TabControl>(panel, "tabCtrlCCLinkConfig").SelectedIndex = 1;
        Application.DoEvents();
        using (var boxes = new MessageBoxes(DialogResult.OK))
        {
            Click(form, "btnNewBlock");
            C<ComboBox>(form, "cmbDataType").SelectedIndex = 0;
            C<NumericUpDown>(form, "nudLength").Value = 60;
            // Two 60-bit blocks would need 120 of the 100 bits, so the second is refused. At 40 it
            // fills the area exactly: 60 + 40 = 100.
            Click(form, "btnApply");
            Click(form, "btnNewBlock");
            C<ComboBox>(form, "cmbDataType").SelectedIndex = 0;
            C<NumericUpDown>(form, "nudLength").Value = 60;
            Click(form, "btnApply");
            Assert.Equal("Bit Area size error", boxes.Texts.Last());
            C<NumericUpDown>(form, "nudLength").Value = 40;
            Click(form, "btnApply");
            Assert.Equal("Read Used -> Bit Area : 100, Word Area : 0", form.toolStripStatusLabelReadUsedSize.Text);
            Click(form, "btnNewBlock");
            C<ComboBox>(form, "cmbDataType").SelectedIndex = 2;
            C<NumericUpDown>(form, "nudLength").Value = 3;
        }
        form.Close();

        var blocks = new List<stBlock>();
        var header = ReadFile(Ext("CC-Link"), blocks);
        Assert.Equal(5, header.m_ModuleNum);
        // The three blocks read back from the file with lengths 60, 40 and 3, and m_ModuleNum is
        // 5.
        Assert.Equal(new[] { 60, 40, 3 }, blocks.Select(b => (int)b.m_Length));
        var again = Open("CC-Link", false);
        IEnumerable<string> rows = null, totals = null;
        ShowDialog(again, () =>
        {
            // The list and m_BlockList are read while the reopened dialog is shown modally.
            rows = C<ListView>(again, "listViewBlock").Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();
            totals = C<List<sBlock>>(again, "m_BlockList").Select(b => b.m_Name + " " + b.m_TotalLength).ToList();
        });
        Assert.Equal(2, C<ComboBox>(again, "cmbExtCycles").SelectedIndex);
        Assert.Equal(new[] { "Block1 Read Bit 60 ", "Block2 Read Bit 40 ", "Block3 Read Double Word 3 " }, rows);
        // The Double Word block of length 3 has a total length of 12. There are 60 + 40 + 3 = 103
        // tags, one for each unit of length.
        Assert.Equal(new[] { "Block1 60", "Block2 40", "Block3 12" }, totals);
        Assert.Equal(103, Tags(again).Count);
        // Copying Block3's last register returns the next name, and after the dialog is reopened
        // that name is the last tag, typed Int32.
        Assert.Equal("CC-Link.Block3.3", again.CopyRegister("CC-Link.Block3.2"));
        Assert.Equal("CC-Link.Block3.3 Int32 0 ", Tags(Open("CC-Link")).Last());
    }

    [Fact]
    public void TagNames_OfModule12_UseADash()
    {
        var form = Open("BACnet_IP");
        BlockTab(form);
        Click(form, "btnNewBlock");
        C<NumericUpDown>(form, "numudLength").Value = 2;
        form.Close();
        // For this module the register index is joined to the block name with a dash rather than a
        // dot.
        Assert.Equal(new[] { "BACnet_IP.Block1-0 Float 0 ", "BACnet_IP.Block1-1 Float 0 " }, Tags(Open("BACnet_IP")));
    }

    [Fact]
    public void CopyRegister_OnADialogNeverShown_GrowsTheBlockAndSaves_AndGivesNothingAtTheLimit()
    {
        OpenWithTwoBlocks().Close();

        // Copying on a form that was never shown still grows Block2 from 3 to 4 and writes the
        // file.
        Assert.Equal("Modbus.Block2.3", Open("Modbus", false).CopyRegister("Modbus.Block2.2"));
        var blocks = new List<stBlock>();
        ReadFile(Ext("Modbus"), blocks);
        Assert.Equal(4, blocks[1].m_Length);

        var form = Open("Modbus");
        BlockTab(form);
        C<ComboBox>(form, "cmbIOType").SelectedIndex = 1;
        // With Write set to 128 registers (256 bytes), growing the block is refused, and
        // CopyRegister returns an empty string.
        C<NumericUpDown>(form, "numudLength").Value = 128;
        form.Close();
        Assert.Equal("", Open("Modbus", false).CopyRegister("Modbus.Block2.0"));
    }

    [Fact]
    public void CopyRegister_AfterTheToolShowedTheDialogAndTookItsTags_GrowsTheBlock_AndLaterEditsAreSaved()
    {
        var form = Open("Modbus", false);
        ShowDialog(form, () => { BlockTab(form); Click(form, "btnNewBlock"); Click(form, "btnNewBlock"); });
        Assert.Equal(2, Tags(form).Count);

        // Copying grows Block2 by one register but adds no block, so the list still holds two.
        Assert.Equal("Modbus.Block2.1", form.CopyRegister("Modbus.Block2.0"));
        Assert.Equal(2, C<ListView>(form, "listViewBlock").Items.Count);
        // The edit made in the second modal session is saved on close, so Block2 reads back with
        // length 5.
        ShowDialog(form, () => C<NumericUpDown>(form, "numudLength").Value = 5);
        var blocks = new List<stBlock>();
        ReadFile(Ext("Modbus"), blocks);
        Assert.Equal(new[] { 1, 5 }, blocks.Select(b => (int)b.m_Length));
    }

    [Fact]
    public void UnknownModule_WarnsOverAnEmptyDialog_AndDefaultReloadsTheSettings()
    {
        using (var boxes = new MessageBoxes(DialogResult.OK))
        {
            // An unknown module raises a single "Not supporting" box and leaves panelForm empty.
            // GetTagParameter returns without error and CopyRegister gives an empty string.
            var unknown = Open("Token Ring");
            Assert.Equal("Not supporting", boxes.Texts.Single());
            Assert.Empty(unknown.Controls.Find("panelForm", true)[0].Controls);
            unknown.GetTagParameter(new ArrayList(), new List<string>(), new List<short>(), new List<string>());
            Assert.Equal("", unknown.CopyRegister("Token Ring.Block1.0"));
        }

        var form = Open("Modbus");
        C<ComboBox>(form, "cmbBaudRate").SelectedIndex = 0;
        C<NumericUpDown>(form, "numudSlaveId").Value = 9;
        // Default puts back baud index 4 and slave ID 1, the same values a freshly opened Modbus
        // dialog shows.
        Click(form, "btnDefault");
        Assert.Equal(4, C<ComboBox>(form, "cmbBaudRate").SelectedIndex);
        Assert.Equal(1, C<NumericUpDown>(form, "numudSlaveId").Value);
    }
}
