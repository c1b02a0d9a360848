/*
 * Builds a configuration dialog for one network module and provides static helpers that fill
 * WinForms controls from an INI-style file through the kernel32 profile functions. The constructor
 * stores the file path and module name in static GlobalSystemVars fields, builds two .ext paths,
 * and picks one of two user controls by module name to place in panelForm. Later calls to
 * GetTagParameter and CopyRegister switch on the same static module name and forward to that
 * control. The helpers read InfPath and ModuleTypeStr, so the constructor must have set them
 * first. Because these fields are static, a second form overwrites the values of the first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LanguageTool;


namespace ABCC_Config
{
    /// <summary>
    /// Static state shared by the form and its configuration controls, plus helpers that read
    /// control contents and defaults from the file named by InfPath.
    /// </summary>
    class GlobalSystemVars
    {
        public readonly static string[] TypeString = { "Boolean", "Byte", "Int16", "Int32", "UByte", "UInt16", "UInt32", "Float", "Double" };

        /// <summary>
        /// Set by the constructor. It is the profile file read by AddComponentItemStr and
        /// SetComponentDefValue.
        /// </summary>
        public static string InfPath = null;
        /// <summary>
        /// Built by the constructor as ProjectPath + ModuleName + ".ext"; CommonFilePath below is
        /// ProjectPath + "ExtensionCard.ext".
        /// </summary>
        public static string ModuleFilePath = null;
        public static string CommonFilePath = null;

        /// <summary>
        /// Module name passed to the constructor. It is both the switch key for dispatch and the
        /// INI section used by SetComponentDefValue.
        /// </summary>
        public static string ModuleTypeStr = null;
        public static int ModuleTypeNum = 0;

        /// <summary>
        /// Reset to false by the constructor and set to true only by WndProc on a system close
        /// command. The OK button calls Close without touching it.
        /// </summary>
        public static Boolean CaptureCloseMsg = false;

        public static uint VersionModify = 0;

        /// <summary>
        /// Win32 call: copies the value of key in section of the INI file into retVal (at most size
        /// characters), or def when the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString( string section, string key,
           string def, System.Text.StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Win32 call: returns the key's integer value, or the third argument (named retVal here)
        /// when the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string section, string key,
           int retVal, string filePath);

        /// <summary>
        /// Replaces each item in place with its LangFuncs translation. Every item must be a string,
        /// or the cast throws InvalidCastException.
        /// </summary>
        public static void SetComBoBoxLanguage(ComboBox.ObjectCollection ts )
        {
            for (int i = 0; i < ts.Count; i++)
            {
                ts[i] = LangFuncs.GetString((string)ts[i]);
            }
        }


        /// <summary>
        /// Translates each column header's text in place through LangFuncs.
        /// </summary>
        public static void SetListViewLanguage(ListView.ColumnHeaderCollection ts)
        {
            for (int i = 0; i < ts.Count; i++)
            {
                ts[i].Text = LangFuncs.GetString(ts[i].Text);
            }
        }

        /// <summary>
        /// ItemStr rows are [key, type code], and CtrlList is indexed in parallel, one control per
        /// row. "U" reads keyMin and keyMax into a NumericUpDown. "A" sets a Label's text, falling
        /// back to "I/O Type". "C" adds comma-separated items to a ComboBox. "L" adds ListView
        /// columns. Any other code reads the key but changes nothing.
        /// </summary>
        public static void AddComponentItemStr(string Section, System.Windows.Forms.Control[] CtrlList, string[,] ItemStr)
        {
            char[] delimiterChars = {','}; // split character
            // One buffer of 255 characters is reused for every lookup, and each profile call
            // replaces its content.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
            int count = 0;

            for (int j = 0; j < ItemStr.GetLength(0); j++)
            {
                // A null control skips its row. count is incremented exactly once per iteration on
                // both paths, so it stays equal to j.
                if (CtrlList[count] == null)
                {
                    count++;
                    continue;
                }

                if (ItemStr[j,1].Equals("U"))   // for NumericUpDown Type
                {
                    // For key "Size" this reads "SizeMin" and then "SizeMax". Max is read only
                    // when Min exists, and both values must parse as decimals.
                    GetPrivateProfileString(Section, ItemStr[j,0] + "Min", "", sb, 255, InfPath);
                    if (sb.Length != 0)
                    {
                        ((NumericUpDown)CtrlList[count]).Minimum = Convert.ToDecimal(sb.ToString());
                        GetPrivateProfileString(Section, ItemStr[j, 0] + "Max", "", sb, 255, InfPath);
                        ((NumericUpDown)CtrlList[count]).Maximum = Convert.ToDecimal(sb.ToString());
                    }
                    
                }
                else if (ItemStr[j, 1].Equals("A"))  // for Label Type
                {
                    // An empty or missing value falls back to the fixed text "I/O Type".
                    GetPrivateProfileString(Section, ItemStr[j,0], "", sb, 255, InfPath);
                    if(sb.Length != 0 )
                    {
                        ((Label)CtrlList[count]).Text = sb.ToString();
                    }
                    else
                    {
                        ((Label)CtrlList[count]).Text = "I/O Type";
                    }
                    
                }
                else
                {
                    GetPrivateProfileString(Section, ItemStr[j, 0], "", sb, 255, InfPath);
                
                    if (sb.Length != 0)
                    {
                        int LVColumnIndex = 0;
                        // total is the number of comma-separated parts and identifies the last
                        // one. For "Name,Type,Comment" the columns get widths 200, 100 and 250.
                        int total = sb.ToString().Split(delimiterChars).Length;

                        foreach (string st in sb.ToString().Split(delimiterChars))
                        {
                            // Stops at the first empty part, so any entries after ",," or a
                            // leading comma are dropped.
                            if (st.Equals(""))
                                break;

                            if (ItemStr[j, 1].Equals("C"))   // for ComboBox type
                            {
                                ((ComboBox)CtrlList[count]).BeginUpdate();
                                ((ComboBox)CtrlList[count]).Items.Add(st);
                                ((ComboBox)CtrlList[count]).EndUpdate();
                            }
                            else if (ItemStr[j, 1].Equals("L")) // for ListView Type
                            {
                                ((ListView)CtrlList[count]).BeginUpdate();

                                if (LVColumnIndex == 0)
                                {
                                    ((ListView)CtrlList[count]).Columns.Add(st, 200);
                                }
                                else if (LVColumnIndex == (total - 1))
                                {
                                    ((ListView)CtrlList[count]).Columns.Add(st, 250);
                                }
                                else
                                {
                                    ((ListView)CtrlList[count]).Columns.Add(st, 100);
                                }

                                ((ListView)CtrlList[count]).EndUpdate();
                            }

                            // Incremented for ComboBox items too, but only the ListView branch
                            // reads it.
                            LVColumnIndex++;
                        }
                    }

                }

                count++;
            }
        }

        /// <summary>
        /// Loads the stored value for each visible, tagged control, using the Tag text as the key
        /// in section ModuleTypeStr. Each cast assumes the tag matches the control type listed
        /// under its case. Hidden or untagged controls are skipped.
        /// </summary>
        public static void SetComponentDefValue(Control[] CtrlList)
        {
            if (CtrlList.GetLength(0) == 0)
                return;   // no controls

            foreach(Control ctrl in CtrlList)
            {
                if (ctrl == null || !ctrl.Visible || ctrl.Tag == null)
                    continue;

                switch ( ctrl.Tag.ToString() )
                {
                    // Defaults to 1 when the key is missing. Setting Value outside
                    // Minimum..Maximum throws ArgumentOutOfRangeException, so the range loaded by
                    // AddComponentItemStr matters here.
                    case "SlaveId":
                        ((NumericUpDown)ctrl).Value = GetPrivateProfileInt(
                            GlobalSystemVars.ModuleTypeStr, ctrl.Tag.ToString(), 1, InfPath);
                        break;

                    // The stored number is an item index, defaulting to 0. The combo box must
                    // already hold that many items (for example, from AddComponentItemStr with
                    // "C"), or setting SelectedIndex throws ArgumentOutOfRangeException.
                    case "BaudRate":
                    case "Stop":
                    case "Parity":
                    case "DeviceMode":
                    case "DHCP":
                    case "Stations":
                    case "Cycles":
                    case "Version":

                        ((ComboBox)ctrl).SelectedIndex =
                            GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, ctrl.Tag.ToString(), 0, InfPath);
                        break;

                    // Any nonzero stored value checks the box; 0 or a missing key clears it.
                    case "LSS":
                        ((CheckBox)ctrl).Checked =
                            Convert.ToBoolean(GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, ctrl.Tag.ToString(), 0, InfPath));
                        break;

                    case "IPAddress":
                    case "SubnetMask":
                    case "DefGateway":

                        // Address-style values are stored as text. A missing key yields an empty
                        // string.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(255);

                        GetPrivateProfileString(GlobalSystemVars.ModuleTypeStr, ctrl.Tag.ToString(), "", 
                            sb, 255, InfPath);

                        ((IPAddressCtrl)ctrl).Text = sb.ToString();
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true for ASCII punctuation in four ranges: space through '/', ':' through '@',
        /// '[' through '^', and '{' through '~'. Digits, letters, '_' and '`' pass, and so do
        /// control characters such as backspace (0x08) and characters above 0x7E. For example, '.'
        /// (0x2E) is invalid and '_' (0x5F) is valid.
        /// </summary>
        public static Boolean KeyIsInvalid(char KeyChar)
        {
            Boolean Result;

            Result =    (KeyChar >= 0x20 && KeyChar <= 0x2F) ||  //space
                        (KeyChar >= 0x3A && KeyChar <= 0x40) ||  //:, ;, <, =, >, ?, @
                        (KeyChar >= 0x5B && KeyChar <= 0x5E) ||  // [, \, ], ^,
                        (KeyChar >= 0x7B && KeyChar <= 0x7E);   // {, |, }, ~

            if (Result)
                return true;                        //return true if data doesn't within allowed inputs
            else
                return false;
        }

    }
}	

namespace ABCC_Config
{
    /// <summary>
    /// Main Configuration Form.
    /// </summary>
    public class MainConfigForm : System.Windows.Forms.Form
    {
        /* Variable of Forms.
         * The control when is not "Visible" that the default of field value is blank.
         * So it is check visible property of each control. 
         * If "Visible" ist true, it read value or write that from or to received buffer.
        */
        private UserControl m_ParentCtrl;
        private System.Windows.Forms.StatusStrip statusStripModuleSize;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelReadSize;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelWriteSize;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTotalSize;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelReadUsedSize;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelWriteUsedSize;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTotalUsedSize;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItemHelp;
        private System.Windows.Forms.Panel panelModuleName;
        private System.Windows.Forms.Panel panelOK;
        private System.Windows.Forms.Panel panelForm;
        private System.Windows.Forms.Label labelModuleName;
        private System.Windows.Forms.Button btnOK;


        /// <summary>
        /// Designer container. It is disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Configuration of Form Constructor
        /// </summary>
        /// <param name="InfPath">Configuration information file name of module.
        /// Be read module name, the number of used component and component's attributes from this file.</param>
        /// <param name="ProjectPath">Absolute path of current project.
        /// Configuration information files of ExtensionCard.ext and ModuleType.ext is in this path.</param>
        /// <param name="ModuleName">The module name that sent from PLC or PC Configuration Tool.</param>
        public MainConfigForm(string InfPath, string ProjectPath, string ModuleName)
        {
            // Must run first, because the following lines use labelModuleName, the status labels
            // and the menu items it creates.
            InitializeComponent();

            // Reset here because the static flag keeps its value from any earlier form instance.
            GlobalSystemVars.CaptureCloseMsg = false;
            GlobalSystemVars.InfPath = InfPath;

            GlobalSystemVars.ModuleTypeStr = labelModuleName.Text = ModuleName;
            Text = "Other Networks " + LangFuncs.GetString("Configuration");

            // ProjectPath must be non-empty, or Substring(-1) throws. A separator is added only
            // when one is missing, so "Proj" and "Proj\" both give "Proj\Modbus.ext" for module
            // "Modbus".
            if (ProjectPath.Substring(ProjectPath.Length - 1).Equals("\\"))
            {
                GlobalSystemVars.ModuleFilePath = ProjectPath + ModuleName + ".ext";
                GlobalSystemVars.CommonFilePath = ProjectPath + "ExtensionCard.ext";
            }
            else
            {
                GlobalSystemVars.ModuleFilePath = ProjectPath + @"\" + ModuleName + ".ext";
                GlobalSystemVars.CommonFilePath = ProjectPath + @"\ExtensionCard.ext";
            }

            // Chooses the hosted control by module name. This list must stay in step with the
            // switches in GetTagParameter and CopyRegister, which cast m_ParentCtrl to the
            // matching type.
            switch (ModuleName)
            {
				case "Modbus":
                case "Profibus DP-V0":
                case "Profibus DP-V1":
                case "CANopen":
                case "DeviceNet":
				case "EtherCAT":
				case "ControlNet":
                case "CompoNet":
				case "EtherNet_IP":
				case "ProfiNet IO":
                case "BACnet_IP":
                    
                    // The control is given this form and becomes a child of panelForm by having
                    // its Parent set.
                    m_ParentCtrl = new ABCC_Config.TORRELIO_and_DPV0.HMSandDPV0Config(this);
                    m_ParentCtrl.Parent = panelForm;

                    break;

                case "CC-Link":
                    
                    m_ParentCtrl = new ABCC_Config.TORRELIO_and_DPV0.CC_LinkConfig(this);
                    m_ParentCtrl.Parent = panelForm;

                    // For CC-Link, the max-size labels and the total-used label are hidden.
                    // Display_RW_Used_Size_For_CCLink later fills the read and write used texts.
                    toolStripStatusLabelReadSize.Visible = false;
                    toolStripStatusLabelWriteSize.Visible = false;
                    toolStripStatusLabelTotalSize.Visible = false;

                    toolStripStatusLabelReadUsedSize.Text = "Read Used -> ";
                    toolStripStatusLabelWriteUsedSize.Text = "Write Used -> ";
                    toolStripStatusLabelTotalUsedSize.Visible = false;

                    break;

                // For an unsupported name, m_ParentCtrl stays null and a warning is shown, but the
                // form is still built. The later dispatch methods then fall to their default cases
                // and do nothing.
                default:
                    m_ParentCtrl = null;
                    MessageBox.Show(LangFuncs.GetString("Not supporting"), LangFuncs.GetString("Warning"),
                           MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    break;
            }

            if (m_ParentCtrl != null)
            {
                m_ParentCtrl.Show();
            }
            // Menu and button captions are translated at run time, overriding the designer's
            // English texts.
            helpToolStripMenuItem.Text = LangFuncs.GetString("Help");
            helpToolStripMenuItemHelp.Text = LangFuncs.GetString("Help");
            btnOK.Text = LangFuncs.GetString("OK");
            
        }

        /// <summary>
        /// Watches for WM_SYSCOMMAND (274) with SC_CLOSE (61536) to mark that the close came from
        /// the system menu or the title-bar close box.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 274;
            const int SC_CLOSE = 61536;

            if (m.Msg == WM_SYSCOMMAND)
            {
                // The four low bits of the command are the system's own.
                if ((m.WParam.ToInt64() & 0xFFF0) == SC_CLOSE)
                {
                    // The flag is set before the handler is called, so the handler can tell this
                    // kind of close from the OK button.
                    GlobalSystemVars.CaptureCloseMsg = true;
                    MainConfigForm_FormClosing(null, null);
                }
            }

            // Always forwards the message, so the close still proceeds after it has been recorded.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Wired to FormClosing and also called directly from WndProc with null arguments. Its body
        /// is empty.
        /// </summary>
        private void MainConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Get Obj.Tag(module name, mapping data type, read/write properties) information
        /// for regist of structure in PLC program.
        /// </summary>
        /// <param name="Names">[OUT] module's tag name which create in PLC program.</param>
        /// <param name="Types">[OUT] object's data type.
        /// Data type is module's mapping data type (DWord, LWord, Word, Byte, arrary or UDT)
        /// but this information is including module name, type.</param>
        /// <param name="AccessRights">[OUT] data type's read/write property - have to be set in PLC program.</param>
        /// <param name="Comments">[OUT] the data's comment - have to be set in PLC program.
        /// and the comment still is including the data's name.
        /// ex. [Data name]\t[Data name]  or [Data name]\t[User's comment]</param>
        public void GetTagParameter(ArrayList Names, List<string> Types,
                                    List<System.Int16> AccessRights, List<string> Comments)
        {
            // The hosted control fills the four caller-supplied lists. For an unsupported module
            // the lists are left untouched.
            switch (GlobalSystemVars.ModuleTypeStr)
            {
                case "Modbus":
                case "Profibus DP-V0":
                case "Profibus DP-V1":
                case "CANopen":
                case "DeviceNet":
                case "EtherCAT":
                case "ControlNet":
                case "CompoNet":
                case "EtherNet_IP":
				case "ProfiNet IO":
				case "BACnet_IP":

                    ((ABCC_Config.TORRELIO_and_DPV0.HMSandDPV0Config)m_ParentCtrl).GetTagParameter(
                        Names, Types, AccessRights, Comments);
                    break;

                case "CC-Link":

                    ((ABCC_Config.TORRELIO_and_DPV0.CC_LinkConfig)m_ParentCtrl).GetTagParameter(
                        Names, Types, AccessRights, Comments);

                    break;

                default:
                    break;
            }
            }

        /// <summary>
        /// Copy attributes and value to new prefix
        /// </summary>
        /// <param name="CopyRegisterName"></param>
        /// <returns></returns>
        public string CopyRegister(string CopyRegisterName)
        {
            // Expects at least three dot-separated parts, with an integer third part. For "A.B.3"
            // this calls CopyRegister("B", 3), and if the control returns 5 the result is "A.B.5".
            // Fewer than three parts throw IndexOutOfRangeException, and a non-numeric third part
            // throws FormatException.
            string[] tmp = CopyRegisterName.Split('.');
            int Size = -1;
            string CR;

            switch(GlobalSystemVars.ModuleTypeStr)
            {
                case "Modbus":
                case "Profibus DP-V0":
                case "Profibus DP-V1":
                case "CANopen":
                case "DeviceNet":
                case "EtherCAT":
                case "ControlNet":
                case "CompoNet":
                case "EtherNet_IP":
                case "ProfiNet IO":
                case "BACnet_IP":

                    ((ABCC_Config.TORRELIO_and_DPV0.HMSandDPV0Config)m_ParentCtrl).LoadAction();
                    Size = ((ABCC_Config.TORRELIO_and_DPV0.HMSandDPV0Config)m_ParentCtrl).CopyRegister(tmp[1], Convert.ToInt16(tmp[2]));
                    break;

                case "CC-Link":

                    ((ABCC_Config.TORRELIO_and_DPV0.CC_LinkConfig)m_ParentCtrl).LoadAction();
                    Size = ((ABCC_Config.TORRELIO_and_DPV0.CC_LinkConfig)m_ParentCtrl).CopyRegister(tmp[1], Convert.ToInt16(tmp[2]));

                    break;

                default:
                    break;
            }

            // -1 comes either from the control or from an unsupported module. In both cases the
            // caller gets an empty string and ClosingAction is skipped.
            if (Size == -1)
            {
                return "";
            }

            switch (GlobalSystemVars.ModuleTypeStr)
            {
                case "Modbus":
                case "Profibus DP-V0":
                case "Profibus DP-V1":
                case "CANopen":
                case "DeviceNet":
                case "EtherCAT":
                case "ControlNet":
                case "CompoNet":
                case "EtherNet_IP":
                case "ProfiNet IO":
                case "BACnet_IP":

                    ((ABCC_Config.TORRELIO_and_DPV0.HMSandDPV0Config)m_ParentCtrl).ClosingAction();

                    break;

                case "CC-Link":

                    ((ABCC_Config.TORRELIO_and_DPV0.CC_LinkConfig)m_ParentCtrl).ClosingAction();
                    break;

                default:
                    break;
            }

            // Keeps the first two parts and replaces the third with the returned size. Any parts
            // beyond the third are dropped.
            CR = tmp[0] + "." + tmp[1] + "." + Size.ToString();

            return CR;
        }

        /// <summary>
        /// Closes the form without setting CaptureCloseMsg.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void helpToolStripMenuItemHelp_Click(object sender, EventArgs e)
        {
            string strHelpFile = null;
            // Each module needs its own help file, named after the module under Help, for example
            // Help\CANopen.chm.
            strHelpFile = "Help\\" + GlobalSystemVars.ModuleTypeStr + ".chm";
            System.Windows.Forms.Help.ShowHelp(this, strHelpFile, HelpNavigator.Topic);
        }

        /// <summary>
        /// Word counts are halved by a right shift before display, while bit counts are shown as
        /// passed. For example, wordReadSize 10 shows "Word Area : 5".
        /// </summary>
        public void Display_RW_Used_Size_For_CCLink(int bitReadSize, int wordReadSize, int bitWriteSize, int wordWriteSize)
        {
            toolStripStatusLabelReadUsedSize.Text = LangFuncs.GetString("Read Used") + " -> Bit Area : " +
                                                    bitReadSize.ToString() + ", Word Area : " + (wordReadSize >> 1);

            toolStripStatusLabelWriteUsedSize.Text = LangFuncs.GetString("Write Used") + " -> Bit Area : " +
                                                    bitWriteSize.ToString() + ", Word Area : " + (wordWriteSize>>1) ;

        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// the window and its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABCC_Config.MainConfigForm));
            this.statusStripModuleSize = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelReadSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelWriteSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelTotalSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelReadUsedSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelWriteUsedSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelTotalUsedSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.panelModuleName = new System.Windows.Forms.Panel();
            this.labelModuleName = new System.Windows.Forms.Label();
            this.panelOK = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.panelForm = new System.Windows.Forms.Panel();
            this.statusStripModuleSize.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.panelModuleName.SuspendLayout();
            this.panelOK.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStripModuleSize
            // 
            this.statusStripModuleSize.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelReadSize,
            this.toolStripStatusLabelWriteSize,
            this.toolStripStatusLabelTotalSize,
            this.toolStripStatusLabelReadUsedSize,
            this.toolStripStatusLabelWriteUsedSize,
            this.toolStripStatusLabelTotalUsedSize});
            this.statusStripModuleSize.Location = new System.Drawing.Point(0, 645);
            this.statusStripModuleSize.Name = "statusStripModuleSize";
            this.statusStripModuleSize.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStripModuleSize.Size = new System.Drawing.Size(872, 22);
            this.statusStripModuleSize.SizingGrip = false;
            this.statusStripModuleSize.TabIndex = 4;
            // 
            // toolStripStatusLabelReadSize
            // 
            this.toolStripStatusLabelReadSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelReadSize.Name = "toolStripStatusLabelReadSize";
            this.toolStripStatusLabelReadSize.Size = new System.Drawing.Size(113, 17);
            this.toolStripStatusLabelReadSize.Text = "Read Max : 256 Bytes";
            // 
            // toolStripStatusLabelWriteSize
            // 
            this.toolStripStatusLabelWriteSize.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripStatusLabelWriteSize.Name = "toolStripStatusLabelWriteSize";
            this.toolStripStatusLabelWriteSize.Size = new System.Drawing.Size(114, 17);
            this.toolStripStatusLabelWriteSize.Text = "Write Max : 256 Bytes";
            // 
            // toolStripStatusLabelTotalSize
            // 
            this.toolStripStatusLabelTotalSize.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripStatusLabelTotalSize.Name = "toolStripStatusLabelTotalSize";
            this.toolStripStatusLabelTotalSize.Size = new System.Drawing.Size(112, 17);
            this.toolStripStatusLabelTotalSize.Text = "Total Max : 512 Bytes";
            // 
            // toolStripStatusLabelReadUsedSize
            // 
            this.toolStripStatusLabelReadUsedSize.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.toolStripStatusLabelReadUsedSize.Name = "toolStripStatusLabelReadUsedSize";
            this.toolStripStatusLabelReadUsedSize.Size = new System.Drawing.Size(66, 17);
            this.toolStripStatusLabelReadUsedSize.Text = "Read Used :";
            // 
            // toolStripStatusLabelWriteUsedSize
            // 
            this.toolStripStatusLabelWriteUsedSize.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripStatusLabelWriteUsedSize.Name = "toolStripStatusLabelWriteUsedSize";
            this.toolStripStatusLabelWriteUsedSize.Size = new System.Drawing.Size(70, 17);
            this.toolStripStatusLabelWriteUsedSize.Text = "Write Used : ";
            // 
            // toolStripStatusLabelTotalUsedSize
            // 
            this.toolStripStatusLabelTotalUsedSize.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripStatusLabelTotalUsedSize.Name = "toolStripStatusLabelTotalUsedSize";
            this.toolStripStatusLabelTotalUsedSize.Size = new System.Drawing.Size(68, 17);
            this.toolStripStatusLabelTotalUsedSize.Text = "Total Used : ";
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStripMain.Size = new System.Drawing.Size(872, 24);
            this.menuStripMain.TabIndex = 3;
            this.menuStripMain.Text = "Main Menu";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItemHelp});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItemHelp
            // 
            this.helpToolStripMenuItemHelp.Name = "helpToolStripMenuItemHelp";
            this.helpToolStripMenuItemHelp.Size = new System.Drawing.Size(95, 22);
            this.helpToolStripMenuItemHelp.Text = "Help";
            this.helpToolStripMenuItemHelp.Click += new System.EventHandler(this.helpToolStripMenuItemHelp_Click);
            // 
            // panelModuleName
            // 
            this.panelModuleName.Controls.Add(this.labelModuleName);
            this.panelModuleName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelModuleName.Location = new System.Drawing.Point(0, 24);
            this.panelModuleName.Name = "panelModuleName";
            this.panelModuleName.Size = new System.Drawing.Size(872, 50);
            this.panelModuleName.TabIndex = 5;
            // 
            // labelModuleName
            // 
            this.labelModuleName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelModuleName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelModuleName.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelModuleName.Location = new System.Drawing.Point(0, 0);
            this.labelModuleName.Name = "labelModuleName";
            this.labelModuleName.Size = new System.Drawing.Size(872, 50);
            this.labelModuleName.TabIndex = 0;
            this.labelModuleName.Text = "Module Name";
            this.labelModuleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelOK
            // 
            this.panelOK.Controls.Add(this.btnOK);
            this.panelOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOK.Location = new System.Drawing.Point(0, 605);
            this.panelOK.Name = "panelOK";
            this.panelOK.Size = new System.Drawing.Size(872, 40);
            this.panelOK.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(386, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panelForm
            // 
            this.panelForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelForm.Location = new System.Drawing.Point(0, 74);
            this.panelForm.Name = "panelForm";
            this.panelForm.Size = new System.Drawing.Size(872, 531);
            this.panelForm.TabIndex = 7;
            // 
            // MainConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(872, 667);
            this.Controls.Add(this.panelForm);
            this.Controls.Add(this.panelOK);
            this.Controls.Add(this.panelModuleName);
            this.Controls.Add(this.statusStripModuleSize);
            this.Controls.Add(this.menuStripMain);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Other Network Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainConfigForm_FormClosing);
            this.statusStripModuleSize.ResumeLayout(false);
            this.statusStripModuleSize.PerformLayout();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.panelModuleName.ResumeLayout(false);
            this.panelOK.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
