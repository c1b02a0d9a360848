/*
 * Edits a module's communication settings and its list of data blocks, and stores both in a binary
 * file made of one header record followed by one record per block. Limits and defaults are integer
 * keys read from the module's section of the profile file at GlobalSystemVars.InfPath. Loading
 * reads that file into m_BlockList, one listViewBlock row per block, in the same order. Moving the
 * list selection off a row checks the editor's values against the size, count and element limits
 * and writes them into the block. While a check has failed, m_bMappingNoError or m_bReadFull stays
 * set and m_strBlockNameTmp names the faulty block, which pins the editor, the Delete button and
 * the tab control to that block. Closing the parent form applies pending edits, rewrites the file
 * and copies it to the common path; GetTagParameter then turns the blocks into tag entries and
 * releases both lists, so LoadAction must run before the blocks can be edited again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Net;
using LanguageTool;

namespace ABCC_Config.TORRELIO_and_DPV0
{
    public partial class HMSandDPV0Config : UserControl
    {
        /// <summary>
        /// Takes the hosting form, whose status bar labels this control writes. Reads the module
        /// limits that every later check uses and sets what depends only on the module type.
        /// </summary>
        public HMSandDPV0Config(MainConfigForm formParent)
        {
            // Must run before the control arrays below are built, because until it runs every
            // field they list is still null.
            InitializeComponent();
            // m_formParent is used from the constructor onward, so the formParent argument must
            // not be null.
            m_formParent = formParent;

            /* Initial component array */
            m_cntCommCfgCtrl = new Control[] { numudSlaveId,
                                               cmbBaudRate,
                                               cmbStop,
                                               cmbParity,
                                               checkBoxLSS,
                                               cmbDeviceMode,
                                               ipCtrlIP,
                                               ipCtrlSubnet,
                                               ipCtrlGateway,
                                               cmbDHCP};

            // The order of both arrays matches the rows of the ccmp and bcmp tables in the Load
            // handler: entry i pairs with row i.
            m_cntBlockCfgCtrl = new Control[] { listViewBlock,
                                                cmbIOType,
                                                cmbDataType,
                                                cmbExtend,
                                                labelIOType};

            /* Initial */
            m_iBlockCntMax = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "BlockCountMax", 2, GlobalSystemVars.InfPath);
            // Zero means no limit on the number of blocks per direction; each use of this value
            // first checks for a value above zero.
            m_iRWCntMax = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "RWCountMax", 0, GlobalSystemVars.InfPath);
            // Zero turns off the element-count cap in the default-direction logic, which tests for
            // a value above zero first.
            m_iElementMax = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "ElementMax", 0, GlobalSystemVars.InfPath);
            // Used as the data type combo index for every new block that btnNewBlock_Click adds.
            m_iDefDataType = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "DataType", 5, GlobalSystemVars.InfPath);
            // The module type number is stored globally and chooses between the branches in nearly
            // every method below.
            GlobalSystemVars.ModuleTypeNum = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "ModuleNum", 0, GlobalSystemVars.InfPath);
            // Per-direction byte limit: the read bytes and the write bytes are each checked
            // against it on their own.
            m_iModuleDataSize = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "DataSize", 0, GlobalSystemVars.InfPath);
            // Limit on read plus write bytes together.
            m_iModuleTotalSize = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "TotalSize", 0, GlobalSystemVars.InfPath);

            // For module type 0 the comment is built by GetDefCommentStr when a block is added or
            // committed, so it is not typed in.
            if (GlobalSystemVars.ModuleTypeNum == 0)
            {
                textBoxComment.Enabled = false;
            }

            // Module type 12 shows only the total figures on the status bar; its Load and
            // ShowUsedDataSize branches never fill the per-direction labels.
            if (GlobalSystemVars.ModuleTypeNum == 12)
            {
                m_formParent.toolStripStatusLabelReadSize.Visible = false;
                m_formParent.toolStripStatusLabelReadUsedSize.Visible = false;
                m_formParent.toolStripStatusLabelWriteSize.Visible = false;
                m_formParent.toolStripStatusLabelWriteUsedSize.Visible = false;
            }
        }

        /// <summary>
        /// Runs on first display and again through LoadAction. It fills combo items and labels,
        /// sets defaults, then reads the module file or creates it. Values from the file overwrite
        /// the defaults, so the order of those two steps matters.
        /// </summary>
        private void HMSandDPV0Config_Load(object sender, EventArgs e)
        {
            // Ten rows for the ten controls in m_cntCommCfgCtrl, matched by index; each row gives
            // a key and a one-letter kind for AddComponentItemStr.
            string[,] ccmp = new string[10, 2] { { "SlaveId", "U" },
                                                { "BaudRateItem", "C" },
                                                { "StopItem", "C" },
                                                { "ParityItem", "C" },
                                                { "Null", "N" },
                                                { "DeviceModeItem", "C" },
                                                { "IP", "N" },
                                                { "Subnet", "N" },
                                                { "Gateway", "N" },
                                                { "DHCPItem", "C" } };

            // Five rows for the five controls in m_cntBlockCfgCtrl, matched by index in the same
            // way.
            string[,] bcmp = new string[5, 2] { { "ListViewItem", "L" },
                                                { "IOItem", "C" },
                                                { "DataTypeItem", "C" },
                                                { "ExtendItem", "C" },
                                                { "labelIOType", "A" } };

            // Runs before the defaults and the file values are applied further down, which set
            // combo selections by index.
            GlobalSystemVars.AddComponentItemStr(GlobalSystemVars.ModuleTypeStr, m_cntCommCfgCtrl, ccmp);
            GlobalSystemVars.AddComponentItemStr(GlobalSystemVars.ModuleTypeStr, m_cntBlockCfgCtrl, bcmp);

            tabPageCommunication.Text = LangFuncs.GetString("Communication");
            tabPageBlock.Text = LangFuncs.GetString("Block");
            btnDefault.Text = LangFuncs.GetString("Default");
            btnNewBlock.Text = LangFuncs.GetString("New Block");
            btnDelete.Text = LangFuncs.GetString("Delete");
            btnDeleteAll.Text = LangFuncs.GetString("Delete All");
            btnApply.Text = LangFuncs.GetString("Apply");

            labelSlaveId.Text = LangFuncs.GetString("ID Address");
            labelBaudRate.Text = LangFuncs.GetString("Baud Rate");
            labelStop.Text = LangFuncs.GetString("Stop");
            labelParity.Text = LangFuncs.GetString("Parity");
            labelLSS.Text = LangFuncs.GetString("Enforce LSS at Startup");
            labelDeviceMode.Text = LangFuncs.GetString("Device Mode");
            labelIP.Text = LangFuncs.GetString("IPAddress");
            labelSubnet.Text = LangFuncs.GetString("IPMask");
            labelGateway.Text = LangFuncs.GetString("Gateway");
            labelDHCP.Text = LangFuncs.GetString("DHCP");
            labelName.Text = LangFuncs.GetString("Name");
            labelComment.Text = LangFuncs.GetString("Comment");
            // Translated from whatever text the label holds at this point rather than from a fixed
            // key, and the same is done for labelExtend below.
            labelIOType.Text = LangFuncs.GetString(this.labelIOType.Text);
            labelDataType.Text = LangFuncs.GetString("Data Type");
            labelLength.Text = LangFuncs.GetString("Length");
            labelExtend.Text = LangFuncs.GetString(this.labelExtend.Text);

            // Only the I/O type combo and the list columns are translated here; the other block
            // combos keep their items as they are.
            GlobalSystemVars.SetComBoBoxLanguage(cmbIOType.Items);
            GlobalSystemVars.SetListViewLanguage(listViewBlock.Columns);

            // Type 2 shows block counts for each direction (m_iRWCntMax) rather than bytes. Type
            // 12 shows only the byte total. Every other type shows read, write and total limits in
            // bytes.
            if (GlobalSystemVars.ModuleTypeNum == 2)
            {
                m_formParent.toolStripStatusLabelReadSize.Text = LangFuncs.GetString("RxPDO Max") + " : " + m_iRWCntMax.ToString();
                m_formParent.toolStripStatusLabelWriteSize.Text = LangFuncs.GetString("TxPDO Max") + " : " + m_iRWCntMax.ToString();
                m_formParent.toolStripStatusLabelTotalSize.Text = LangFuncs.GetString("Total Max") + " : " + m_iBlockCntMax.ToString();
            }
            else if (GlobalSystemVars.ModuleTypeNum == 12)
            {
                m_formParent.toolStripStatusLabelTotalSize.Text = LangFuncs.GetString("Total Max") + " : " + m_iModuleTotalSize.ToString() + " " + LangFuncs.GetString("bytes");
            }
            else
            {
                m_formParent.toolStripStatusLabelReadSize.Text = LangFuncs.GetString("Read Max") + " : " + m_iModuleDataSize.ToString() + " " + LangFuncs.GetString("bytes");
                m_formParent.toolStripStatusLabelWriteSize.Text = LangFuncs.GetString("Write Max") + " : " + m_iModuleDataSize.ToString() + " " + LangFuncs.GetString("bytes");
                m_formParent.toolStripStatusLabelTotalSize.Text = LangFuncs.GetString("Total Max") + " : " + m_iModuleTotalSize.ToString() + " " + LangFuncs.GetString("bytes");
            }

            /* 针对模块显示相关设置处理 */
            Control[] dpvBlock = new Control[] { this.panelSlaveId,
                                                 this.panelBaudRate,
                                                 this.panelStop,
                                                 this.panelParity,
                                                 this.panelLSS,
                                                 this.panelDeviceMode,
                                                 this.panelIP,
                                                 this.panelSubnet,
                                                 this.panelGateway,
                                                 this.panelDHCP,
                                                 this.labelExtend,
                                                 this.cmbExtend};


            // Each row panel, labelExtend and cmbExtend is shown only when the profile has a
            // non-zero key equal to that control's Name; a missing key gives 0, which hides it.
            for (int i = 0; i < dpvBlock.Length; i++)
            {
                dpvBlock[i].Visible = System.Convert.ToBoolean(GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, dpvBlock[i].Name, 0, GlobalSystemVars.InfPath));
            }

            // Default values go in first, so that any field the file does not set, or a file that
            // is missing, leaves them in place.
            GlobalSystemVars.SetComponentDefValue(m_cntCommCfgCtrl);

            /* Reading file */
            m_BlockList = new List<sBlock>(m_iBlockCntMax);
            // A later load (LoadAction after GetTagParameter released the list) drops the rows of
            // the earlier one.
            this.listViewBlock.Items.Clear();
            stHeader tmpStHeader = null;
            // The handle starts out reading and writing stHeader records; ObjectType is switched
            // to stBlock further down for the records that follow the header.
            StructFileHandle sfhTmp = new StructFileHandle(GlobalSystemVars.ModuleFilePath, typeof(stHeader));
            // With no file, a header with default fields is written so that the next load finds
            // one. There are no blocks, so the block editor is hidden.
            if (!sfhTmp.FileIsExist()) // 该文件不存在，则生成该文件
            {
                sfhTmp.Open(FileMode.CreateNew, FileAccess.Write, FileShare.None);
                tmpStHeader = new stHeader();
                // The header stores its own size, the marshalled size of the stHeader struct.
                tmpStHeader.m_stHeaderSize = (UInt16)Marshal.SizeOf(tmpStHeader);
                sfhTmp.WriteStructure(tmpStHeader);
                sfhTmp.Close();
                sfhTmp = null;
                ShowUsedDataSize();
                panelBlockOperate.Visible = false;
            }
            else // 该文件已经存在，则
            {
                // The first record is always the header; its m_BlockCount says how many block
                // records follow.
                sfhTmp.Open(FileMode.Open, FileAccess.Read, FileShare.None);
                // 首先获取结构体，看看内部数据情况
                tmpStHeader = (stHeader)sfhTmp.GetNextStructureValue();
                // In this state the method returns before any header field or block is used. The
                // controls keep their defaults, m_BlockList stays empty and no snapshot is made.
                if (tmpStHeader.m_REV1 == 1 && tmpStHeader.m_Modify == 0) // 修改未保存，显示修改时状态
                {
                    sfhTmp.Close();
                    ShowUsedDataSize();
                    panelBlockOperate.Visible = false;
                    return;
                }

                // The maximum is raised to 255 before LSS is checked. Checking the box runs
                // checkBoxLSS_CheckedChanged, which sets the ID to 255 and the baud index to 10,
                // and the stored ID then overwrites that value.
                if ((GlobalSystemVars.ModuleTypeNum == 2) && tmpStHeader.m_Mode == 1)   // LSS模式
                {
                    numudSlaveId.Maximum = 255;
                    checkBoxLSS.Checked = true;
                }

                // Types below 9, and type 11, use the serial-style fields (ID, baud, stop, parity,
                // mode). Every other type uses the IP fields.
                if ((GlobalSystemVars.ModuleTypeNum < 9) || (GlobalSystemVars.ModuleTypeNum == 11))
                {
                    // The stored ID must lie between the control's current Minimum and Maximum, or
                    // NumericUpDown throws ArgumentOutOfRangeException.
                    numudSlaveId.Value = (int)tmpStHeader.m_SlaveId;
                    if ((GlobalSystemVars.ModuleTypeNum == 0) ||
                        (GlobalSystemVars.ModuleTypeNum == 2) ||
                        (GlobalSystemVars.ModuleTypeNum == 3))
                    {
                        // The stored index must exist in the combo items filled earlier in this
                        // method.
                        cmbBaudRate.SelectedIndex = tmpStHeader.m_BaudRate;
                    }

                    if (GlobalSystemVars.ModuleTypeNum == 0)
                    {
                        cmbStop.SelectedIndex = tmpStHeader.m_Stop;
                        cmbParity.SelectedIndex = tmpStHeader.m_Parity;
                    }
                    else if (GlobalSystemVars.ModuleTypeNum == 8)
                    {
                        cmbDeviceMode.SelectedIndex = tmpStHeader.m_Mode;
                    }
                }
                else
                {
                    IPAddress ip = null;
                    if (!string.IsNullOrEmpty(tmpStHeader.m_IPAddress.ToString()))
                    {
                        // IPAddress built from the byte array written at close time; the IPAddress
                        // constructor accepts only 4 or 16 bytes.
                        ip = new IPAddress(tmpStHeader.m_IPAddress);
                        ipCtrlIP.IPAddress = ip;
                    }

                    if (!string.IsNullOrEmpty(tmpStHeader.m_SubnetMask.ToString()))
                    {
                        ip = new IPAddress(tmpStHeader.m_SubnetMask);
                        ipCtrlSubnet.IPAddress = ip;
                    }

                    if (!string.IsNullOrEmpty(tmpStHeader.m_Gateway.ToString()))
                    {
                        ip = new IPAddress(tmpStHeader.m_Gateway);
                        ipCtrlGateway.IPAddress = ip;
                    }
                }

                // Every record after the header is read as an stBlock.
                sfhTmp.ObjectType = typeof(stBlock);
                // With zero blocks the list stays empty and the block editor is hidden.
                if (tmpStHeader.m_BlockCount > 0)
                {
                    /* Reading block */
                    int i = 0;
                    stBlock tmpBlock;
                    for (; i < tmpStHeader.m_BlockCount; i++)
                    {
                        tmpBlock = (stBlock)sfhTmp.GetNextStructureValue();
                        // checkMapping is false, so blocks from the file skip the range and count
                        // checks and their message boxes. Each call also loads that block into the
                        // editor controls.
                        AddNewBlock(tmpBlock.m_Name,
                                    tmpBlock.m_Comment,
                                    tmpBlock.m_IO,
                                    tmpBlock.m_DataType,
                                    tmpBlock.m_Length,
                                    tmpBlock.m_Extend,
                                    false);
                    }
                    /* Always select last item */
                    this.listViewBlock.Items[this.listViewBlock.Items.Count - 1].Selected = true;
                    // Selecting the last row raises ItemSelectionChanged, which loads that block
                    // into the editor; the focused row is later read by btnNewBlock_Click,
                    // btnApply_Click and btnDelete_Click.
                    this.listViewBlock.Items[this.listViewBlock.Items.Count - 1].Focused = true;
                    this.listViewBlock.Focus();

                    /* Sync block to list */
                    m_BlockListTmp = new List<sBlock>(m_BlockList.Count);
                    // The snapshot holds separate sBlock objects built from the loaded blocks.
                    // GetTagParameter uses it in place of m_BlockList when the user chooses not to
                    // save.
                    m_BlockList.ForEach((item) => { m_BlockListTmp.Add(new sBlock(item)); });
                }
                else
                {
                    panelBlockOperate.Visible = false;
                }
                // The file stays open only while it is being read, so the close handler can reopen
                // it to write.
                sfhTmp.Close();
                sfhTmp = null;
                ShowUsedDataSize();
            }
        }

        /// <summary>
        /// Hooks the parent form's closing event once this control is created. ParentForm must
        /// already be set at this point, and every call here adds another handler.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // This handler is what saves the blocks on exit; ClosingAction calls it directly as
            // well.
            this.ParentForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ParentForm_FormClosing);
        }

        /// <summary>
        /// Asks whether to save, applies pending block edits, then rewrites the module file from
        /// the controls and m_BlockList and copies it to the common path. A mapping error cancels
        /// the close and leaves the file untouched.
        /// </summary>
        private void ParentForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // CaptureCloseMsg is cleared after the first prompt, so later calls skip the dialog
            // and go straight to the save path.
            if (GlobalSystemVars.CaptureCloseMsg)
            {
                DialogResult result = MessageBox.Show(LangFuncs.GetString("SaveChangesProject"), LangFuncs.GetString("Warning"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                GlobalSystemVars.CaptureCloseMsg = false;

                // No: the form may close, the file is not rewritten, and m_fCancelSave makes
                // GetTagParameter use the snapshot taken at load.
                if (result == DialogResult.No)
                {
                    e.Cancel = false;
                    m_fCancelSave = true;
                    return;
                }

                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return; // 取消关闭
                }
            }

            // During a CopyRegister sequence the apply step is skipped, because CopyRegister has
            // already run the same validation. Otherwise a pending edit that fails validation
            // stops the close.
            if (!m_bCopyRegisterState)
            {
                btnApply_Click(null, null);
                if (!m_bMappingNoError)
                {
                    e.Cancel = true;
                    return; // 取消关闭
                }
            }
            // The header is rebuilt from the controls rather than from the file that was read, so
            // fields this method does not set take their default values.
            stHeader tmpStHeader = new stHeader();
            tmpStHeader.m_ModuleNum = System.Convert.ToByte(GlobalSystemVars.ModuleTypeNum);
            if ((GlobalSystemVars.ModuleTypeNum < 9) || (GlobalSystemVars.ModuleTypeNum == 11))
            {
                // The slave ID is stored as a 32-bit value and read back with a cast to int at
                // load.
                tmpStHeader.m_SlaveId = System.Convert.ToUInt32(numudSlaveId.Value);
                if ((GlobalSystemVars.ModuleTypeNum == 0) ||
                    (GlobalSystemVars.ModuleTypeNum == 2) ||
                    (GlobalSystemVars.ModuleTypeNum == 3))
                {
                    // A combo with no selection has SelectedIndex -1, which Convert.ToByte does
                    // not accept.
                    tmpStHeader.m_BaudRate = System.Convert.ToByte(cmbBaudRate.SelectedIndex);
                }

                switch (GlobalSystemVars.ModuleTypeNum)
                {
                    case 0:
                        tmpStHeader.m_Stop = System.Convert.ToByte(cmbStop.SelectedIndex);
                        tmpStHeader.m_Parity = System.Convert.ToByte(cmbParity.SelectedIndex);
                        break;
                    case 2:
                        // Checked is stored as 1 and unchecked as 0; Load treats m_Mode == 1 as
                        // LSS for type 2.
                        tmpStHeader.m_Mode = System.Convert.ToByte(checkBoxLSS.Checked);
                        break;
                    case 8:
                        // Type 8 stores the device mode index in the same m_Mode field that type 2
                        // uses for the LSS flag.
                        tmpStHeader.m_Mode = System.Convert.ToByte(cmbDeviceMode.SelectedIndex);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Address bytes are stored raw, and Load rebuilds each IPAddress from them.
                tmpStHeader.m_IPAddress = this.ipCtrlIP.IPAddress.GetAddressBytes();
                tmpStHeader.m_SubnetMask = this.ipCtrlSubnet.IPAddress.GetAddressBytes();
                tmpStHeader.m_Gateway = this.ipCtrlGateway.IPAddress.GetAddressBytes();
            }

            /* Fill the rest */
            tmpStHeader.m_stHeaderSize = (UInt16)Marshal.SizeOf(tmpStHeader);
            // Written as 1, so the next Load does not take the early return that applies when
            // m_Modify is 0 and m_REV1 is 1.
            tmpStHeader.m_Modify = 1;
            tmpStHeader.m_BlockCount = System.Convert.ToUInt16(m_BlockList.Count);
            // Direction 0 counts as read and 1 as write, the same split the status bar uses.
            tmpStHeader.m_ReadDataSize = System.Convert.ToUInt16(GetTotalLength(0));
            tmpStHeader.m_WriteDataSize = System.Convert.ToUInt16(GetTotalLength(1));
            // Type 12 keeps no read count and puts the sum of block lengths into the write count;
            // for example, blocks of length 3 and 5 give 8. Other types store the number of blocks
            // in each direction.
            if (GlobalSystemVars.ModuleTypeNum == 12)
            {
                tmpStHeader.m_ReadAdiCount = 0;
                tmpStHeader.m_WriteAdiCount = 0;
                foreach (sBlock block in m_BlockList)
                {
                    tmpStHeader.m_WriteAdiCount += block.m_Length;
                }
            }
            else
            {
                tmpStHeader.m_ReadAdiCount = System.Convert.ToUInt16(GetRWCnt(0));
                tmpStHeader.m_WriteAdiCount = System.Convert.ToUInt16(GetRWCnt(1));
            }

            // The identifier comes from the profile's Ident key and defaults to 0 when the key is
            // missing.
            tmpStHeader.m_Idnum = System.Convert.ToUInt16(GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "Ident", 0, GlobalSystemVars.InfPath));

            StructFileHandle sfhTmp = new StructFileHandle(GlobalSystemVars.ModuleFilePath, typeof(stHeader));
            // FileMode.Create truncates the file. The header is written first, then the blocks in
            // list order, which is the order and count that Load reads back.
            sfhTmp.Open(FileMode.Create, FileAccess.Write, FileShare.None); // 清空操作
            sfhTmp.WriteStructure(tmpStHeader);
            sfhTmp.ObjectType = typeof(stBlock);
            foreach (sBlock block in m_BlockList)
            {
                stBlock structBlock = new stBlock(block);
                sfhTmp.WriteStructure(structBlock);
            }
            sfhTmp.Close();
            sfhTmp = null;

            // The common copy is overwritten every time the close path saves.
            File.Copy(GlobalSystemVars.ModuleFilePath, GlobalSystemVars.CommonFilePath, true);
        }

        /// <summary>
        /// Appends one entry to each of the four lists for every element of every block, then
        /// releases both block lists. For a block named Block1 of length 3, the names end in
        /// Block1.0, Block1.1 and Block1.2, or Block1-0 to Block1-2 for type 12.
        /// </summary>
        public void GetTagParameter(ArrayList Names, List<string> Types, List<Int16> AccessRights, List<string> Comments)
        {
            List<sBlock> blockTmp = null;

            // After a No at the close prompt the snapshot from load is used. If the file held no
            // blocks the snapshot is null and no entries are added.
            if (m_fCancelSave)
            {
                blockTmp = m_BlockListTmp;
            }
            else
            {
                blockTmp = m_BlockList;
            }

            if (blockTmp != null)
            {
                for (int l = 0; l < blockTmp.Count; l++)
                {
                    for (int i = 0; i < blockTmp[l].m_Length; i++)
                    {
                        if (GlobalSystemVars.ModuleTypeNum == 12)
                        {
                            Names.Add(GlobalSystemVars.ModuleTypeStr + "." + blockTmp[l].m_Name + "-" + i);
                        }
                        else
                        {
                            Names.Add(GlobalSystemVars.ModuleTypeStr + "." + blockTmp[l].m_Name + "." + i);
                        }
                        // GlobalSystemVars.TypeString is indexed by the stored data type index.
                        Types.Add(GlobalSystemVars.TypeString[blockTmp[l].m_DataType]);
                        Comments.Add(blockTmp[l].m_Comment);
                        // Every tag gets access right 0.
                        AccessRights.Add(0);
                    }
                }
            }

            // Both lists are cleared and dropped, so any block operation before the next
            // LoadAction finds m_BlockList null.
            if (m_BlockList != null)
            {
                m_BlockList.Clear();
                m_BlockList = null;
            }

            if (m_BlockListTmp != null)
            {
                m_BlockListTmp.Clear();
                m_BlockListTmp = null;
            }

            blockTmp = null;
        }

        /// <summary>
        /// Runs the whole Load handler again; the list view is cleared there, so rows are not
        /// duplicated.
        /// </summary>
        public void LoadAction()
        {
            HMSandDPV0Config_Load(null, null);
        }

        /// <summary>
        /// Runs the close path without a real close. Any Cancel it sets is lost, and the copy state
        /// is reset afterwards so the next close applies pending edits again.
        /// </summary>
        public void ClosingAction()
        {
            ParentForm_FormClosing(null, new FormClosingEventArgs(CloseReason.None, false));
            m_bCopyRegisterState = false;
        }

        /// <summary>
        /// Grows the named block by one element and validates it. On success it returns the new
        /// element's index, counted from 0 as in GetTagParameter: a block of length 3 becomes
        /// length 4 and the call returns 3. Returns -1 when the new length exceeds the type's
        /// maximum or validation fails. The block name must exist, since a missing name gives index
        /// -1.
        /// </summary>
        public int CopyRegister(string BlockName, int TagIndex)
        {
            // m_bCopyRegisterState stays true after a success until ClosingAction clears it.
            // Meanwhile it suppresses some error boxes and the apply step in the close handler.
            m_bCopyRegisterError = false;
            m_bCopyRegisterState = true;
            int itemIndex = GetBlockNameIndex(BlockName);

            m_bValueModify = true; // always! because can't judge to apply

            this.listViewBlock.Items[itemIndex].Selected = true;
            ListViewItem currentItem = this.listViewBlock.Items[itemIndex];

            this.listViewBlock.Focus();
            textBoxName.Text = m_BlockList[itemIndex].m_Name;
            textBoxComment.Text = m_BlockList[itemIndex].m_Comment;
            cmbIOType.SelectedIndex = m_BlockList[itemIndex].m_IO;
            // Setting the type by text runs cmbDataType_SelectedIndexChanged, which reloads the
            // scale and numudLength.Maximum for that type before the length check below.
            cmbDataType.Text = m_pDataTypeString[m_BlockList[itemIndex].m_DataType];

            // The maximum tested is the one just loaded for the block's data type.
            if ((m_BlockList[itemIndex].m_Length + 1) > numudLength.Maximum)
            {
                m_bCopyRegisterState = false;
                return -1;
            }
            else
            {
                numudLength.Value = m_BlockList[itemIndex].m_Length + 1;
            }
            // The deselect call validates and commits the longer length; the select call then
            // reloads the editor from the stored block.
            listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(currentItem, itemIndex, false));
            listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(currentItem, itemIndex, true));

            // Set by the total-size, element and per-direction checks in the path where the I/O
            // type is unchanged, which is the only path this method can take.
            if (m_bCopyRegisterError)
            {
                m_bCopyRegisterState = false;
                return -1;
            }

            return (m_BlockList[itemIndex].m_Length - 1);
        }

        /// <summary>
        /// LSS on disables the ID and baud rows and forces ID 255 and baud index 10. LSS off
        /// restores maximum 127, ID 1 and baud index 6.
        /// </summary>
        private void checkBoxLSS_CheckedChanged(object sender, EventArgs e)
        {
            panelSlaveId.Enabled = !checkBoxLSS.Checked;
            panelBaudRate.Enabled = !checkBoxLSS.Checked;
            if (checkBoxLSS.Checked)
            {
                numudSlaveId.Maximum = 255;
                numudSlaveId.Value = 255;
                cmbBaudRate.SelectedIndex = 10;
            }
            else
            {
                // Lowering the maximum first makes NumericUpDown clamp a current 255 to 127 before
                // the value is set to 1.
                numudSlaveId.Maximum = 127;
                numudSlaveId.Value = 1;
                cmbBaudRate.SelectedIndex = 6;
            }
        }

        /// <summary>
        /// Mode index 0 allows IDs up to 127 and every other mode up to 63; NumericUpDown clamps a
        /// larger current value when the maximum drops.
        /// </summary>
        private void cmbDeviceMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbDeviceMode.SelectedIndex == 0)
            {
                numudSlaveId.Maximum = 127;
            }
            else
            {
                numudSlaveId.Maximum = 63;
            }
        }

        /// <summary>
        /// Resets only the communication controls; the block list is left as it is.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            GlobalSystemVars.SetComponentDefValue(m_cntCommCfgCtrl);
        }

        /// <summary>
        /// Drops typed ASCII punctuation and space (32-47, 58-64, 91-94, 96, 123-126). Letters,
        /// digits, underscore (95) and control keys such as backspace still reach the box.
        /// </summary>
        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 32 && e.KeyChar <= 47) ||
                (e.KeyChar >= 58 && e.KeyChar <= 64) ||
                (e.KeyChar >= 91 && e.KeyChar <= 94) ||
                e.KeyChar == 96 ||
                (e.KeyChar >= 123 && e.KeyChar <= 126))
            {
                e.Handled = true;
            }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // A name or comment change counts as a string edit, which the deselect path can commit
            // on its own.
            m_bStringModify = true;
        }

        private void textBoxComment_TextChanged(object sender, EventArgs e)
        {
            m_bStringModify = true;
        }

        private void cmbIOType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change to I/O type, data type, length or consistency counts as a value edit,
            // which the deselect path checks against the limits before committing.
            m_bValueModify = true;
        }

        /// <summary>
        /// For a type shown as Int32, the scale comes from key Int32Scale and the length maximum
        /// from key Int32, both defaulting to 1.
        /// </summary>
        private void cmbDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_bValueModify = true;
            // m_iDataTypeScale holds bytes per element; every m_TotalLength computed in this
            // control is length times this scale.
            m_iDataTypeScale = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, cmbDataType.Text + "Scale", 1, GlobalSystemVars.InfPath);
            numudLength.Maximum = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, cmbDataType.Text, 1, GlobalSystemVars.InfPath);
        }

        /// <summary>
        /// Fires on any key before the value is committed, so even an unchanged length marks the
        /// block as edited.
        /// </summary>
        private void numudLength_KeyPress(object sender, KeyPressEventArgs e)
        {
            m_bValueModify = true;
        }

        private void numudLength_ValueChanged(object sender, EventArgs e)
        {
            m_bValueModify = true;
        }

        private void cmbExtend_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_bValueModify = true;
        }

        /// <summary>
        /// Maps the combo text back to its position in m_pDataTypeString, the index stored in each
        /// block; returns -1 when no entry matches.
        /// </summary>
        private int GetDataTypeIndex()
        {
            int i = 0;
            foreach (string str in m_pDataTypeString)
            {
                if (str.Equals(cmbDataType.Text))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Writes the used figures next to the limits set in Load, using the same three module-type
        /// branches.
        /// </summary>
        private void ShowUsedDataSize()
        {
            int totalLengthRead = 0;
            int totalLengthWrite = 0;

            if (GlobalSystemVars.ModuleTypeNum == 2)
            {
                // Type 2 counts blocks per direction, not bytes.
                totalLengthRead = GetRWCnt(0);
                totalLengthWrite = GetRWCnt(1);
                m_formParent.toolStripStatusLabelReadUsedSize.Text = LangFuncs.GetString("RxPDO Used") + " : " + totalLengthRead.ToString();
                m_formParent.toolStripStatusLabelWriteUsedSize.Text = LangFuncs.GetString("TxPDO Used") + " : " + totalLengthWrite.ToString();
                m_formParent.toolStripStatusLabelTotalUsedSize.Text = LangFuncs.GetString("Total Used") + " : " + (totalLengthRead + totalLengthWrite).ToString();
            }
            else
            {
                if (GlobalSystemVars.ModuleTypeNum == 12)
                {
                    totalLengthRead = GetTotalLength(0);
                    totalLengthWrite = GetTotalLength(1);
                    m_formParent.toolStripStatusLabelTotalUsedSize.Text = LangFuncs.GetString("Total Used") + " : " + (totalLengthRead + totalLengthWrite).ToString() + " " + LangFuncs.GetString("bytes");
                }
                else
                {
                    totalLengthRead = GetTotalLength(0);
                    totalLengthWrite = GetTotalLength(1);
                    m_formParent.toolStripStatusLabelReadUsedSize.Text = LangFuncs.GetString("Read Used") + " : " + totalLengthRead.ToString() + " " + LangFuncs.GetString("bytes");
                    m_formParent.toolStripStatusLabelWriteUsedSize.Text = LangFuncs.GetString("Write Used") + " : " + totalLengthWrite.ToString() + " " + LangFuncs.GetString("bytes");
                    m_formParent.toolStripStatusLabelTotalUsedSize.Text = LangFuncs.GetString("Total Used") + " : " + (totalLengthRead + totalLengthWrite).ToString() + " " + LangFuncs.GetString("bytes");
                }
            }
        }

        /// <summary>
        /// Loads the values into the editor controls, appends a list row and an sBlock, and, when
        /// checkMapping is true, checks the new sizes. A failed check sets the error flags and
        /// keeps the block. It then updates the default direction for the next block and refreshes
        /// the status bar.
        /// </summary>
        private void AddNewBlock(string name, string comment, int io, int dataType, int length, int extend, bool checkMapping)
        {
            textBoxName.Text = name;
            textBoxComment.Text = comment;
            cmbIOType.SelectedIndex = io;
            // New blocks select the data type by index; blocks from the file select it by name.
            // Either way the change handler loads the scale used below.
            if (checkMapping)
            {
                cmbDataType.SelectedIndex = dataType;
            }
            else
            {
                cmbDataType.Text = m_pDataTypeString[dataType];
            }
            // The length must lie between 1 and the maximum just loaded for the data type, or
            // NumericUpDown throws.
            numudLength.Value = length;
            if (GlobalSystemVars.ModuleTypeNum == 1)
            {
                cmbExtend.SelectedIndex = extend;
            }

            // The editor was filled by code, so the change flags are cleared to keep the new row
            // from counting as an unsaved edit.
            m_bStringModify = false;
            m_bValueModify = false;
            this.listViewBlock.BeginUpdate();
            ListViewItem item = new ListViewItem();
            // The row text is sub-item 0. The loop then adds I/O type at 1, data type at 2 and
            // length at 3; sub-item 4 holds the consistency for type 1 and the comment otherwise,
            // with the comment at 5 for type 1. The commit code later in this control writes back
            // to these same positions.
            item.Text = textBoxName.Text;
            this.listViewBlock.Items.Add(item);
            for (int i = 0; i < this.listViewBlock.Columns.Count; i++)
            {
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                switch (i)
                {
                    case 0:
                        subItem.Text = cmbIOType.Text;
                        break;
                    case 1:
                        subItem.Text = cmbDataType.Text;
                        break;
                    case 2:
                        subItem.Text = numudLength.Value.ToString();
                        break;
                    case 3:
                        if (GlobalSystemVars.ModuleTypeNum == 1)
                        {
                            subItem.Text = cmbExtend.Text;
                        }
                        else
                        {
                            subItem.Text = textBoxComment.Text;
                        }
                        break;
                    case 4:
                        subItem.Text = textBoxComment.Text;
                        break;
                }
                item.SubItems.Add(subItem);
            }
            this.listViewBlock.EndUpdate();

            // The stored total is scale times length; with scale 2 and length 3, m_TotalLength is
            // 6.
            sBlock tmpBlock = new sBlock(name,
                                             comment,
                                             System.Convert.ToByte(io),
                                             System.Convert.ToByte(GetDataTypeIndex()),
                                             System.Convert.ToByte(extend),
                                             System.Convert.ToUInt16(length),
                                             System.Convert.ToUInt16(m_iDataTypeScale * length));
            m_BlockList.Add(tmpBlock);

            bool bTmp;
            if (checkMapping)
            {
                // The block is already in the list, so its bytes are subtracted to get the
                // starting offset. With DataSize 64 and read bytes 40 including a new 8, the
                // offset is 32, leaving 32, and 8 fits.
                bTmp = CheckMappingRange(io, GetTotalLength(io) - tmpBlock.m_TotalLength, tmpBlock.m_TotalLength);
                if (!bTmp)
                {
                    // A read overflow sets m_bReadFull and a write overflow clears
                    // m_bMappingNoError; either one pins the editor to this block.
                    if (io == 0)
                    {
                        m_bReadFull = true;
                    }
                    else
                    {
                        m_bMappingNoError = false;
                    }
                }

                // The totals already include this block.
                if (GetTotalLength(0) + GetTotalLength(1) > m_iModuleTotalSize)
                {
                    m_bMappingNoError = false;
                }

                // Only types 6 and 10 cap the total element count per direction.
                if (GlobalSystemVars.ModuleTypeNum == 6 || GlobalSystemVars.ModuleTypeNum == 10)
                {
                    if (GetBlockElement(io) > m_iElementMax)
                    {
                        m_bMappingNoError = false;
                        MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }

                if (!m_bMappingNoError || m_bReadFull)
                {
                    // Remembering the name makes the selection handler and Delete work on this
                    // block until the error is cleared.
                    m_strBlockNameTmp = name;
                    if (GetTotalLength(0) + GetTotalLength(1) > m_iModuleTotalSize)
                    {
                        MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
            }

            /* IO Value default */
            if (m_iDefIOType == 0)
            {
                // With a block-count cap, new blocks default to write once the read blocks reach
                // it.
                if (m_iRWCntMax > 0)
                {
                    m_iDefIOType = CheckRWCnt(0, m_iRWCntMax);
                }
                else if ((m_iElementMax > 0 && GetBlockElement(0) >= m_iElementMax) || (GetTotalLength(0) == m_iModuleDataSize))
                {
                    // Without a count cap, they default to write once read elements reach
                    // ElementMax or read bytes equal DataSize exactly.
                    m_iDefIOType = 1;
                }
            }

            /* Show used data size */
            ShowUsedDataSize();
        }

        /// <summary>
        /// Returns the first block with that name, or -1 when none has it.
        /// </summary>
        private int GetBlockNameIndex(string blockName)
        {
            return m_BlockList.FindIndex(0, m_BlockList.Count, block => block.m_Name == blockName);
        }

        /// <summary>
        /// Returns the lowest free BlockN: with Block1 and Block3 present it returns Block2.
        /// </summary>
        private string GetNewBlockName()
        {
            string str = null;
            int i = 1;
            while (true)
            {
                str = "Block" + i.ToString();
                if (GetBlockNameIndex(str) == -1)
                {
                    break;
                }
                i++;
            }
            return str;
        }

        /// <summary>
        /// Builds a register range from the direction and the element count, doubling the count
        /// when iScale is 4. Direction 0 with scale 4 and length 5 gives 10 and "400001 ~ 400010";
        /// direction 1 with a count of 1 gives "300001". Counts below 10 get two zeros and counts
        /// below 100 one zero, so the suffix has three digits up to 999.
        /// </summary>
        private string GetDefCommentStr(int iIOType, int iScale, decimal dLength)
        {
            string str;
            decimal scale = dLength;
            if (iScale == 4)// 32 Bits
            {
                scale = scale * 2;
            }

            if (iIOType == 0)
            {
                /* Input */
                if (scale > 1)
                {
                    str = "400001 ~ 400";
                }
                else
                {
                    str = "400001";
                }
            }
            else
            {
                /* Output */
                if (scale > 1)
                {
                    str = "300001 ~ 300";
                }
                else
                {
                    str = "300001";
                }
            }

            if (scale > 1 && scale < 10)
            {
                str += "00" + scale.ToString();
            }
            else if (scale >= 10 && scale < 100)
            {
                str += "0" + scale.ToString();
            }
            else if (scale >= 100)
            {
                str += scale.ToString();
            }

            return str;
        }

        /// <summary>
        /// Commits pending edits on the focused row first, so a row must be focused whenever an
        /// edit is pending. It refuses to add while an error is pinned or the limits are reached,
        /// then adds a block with the defaults and selects it.
        /// </summary>
        private void btnNewBlock_Click(object sender, EventArgs e)
        {
            if (m_bStringModify || m_bValueModify)
            {
                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(this.listViewBlock.FocusedItem, this.listViewBlock.FocusedItem.Index, false));
            }

            if (!m_bMappingNoError)
            {
                return; // 当前输入配置有错误，需要修改正确才能增加
            }

            int totalLengthRead = GetTotalLength(0);
            int totalLengthWrite = GetTotalLength(1);

            // Refuses when the block count is at its maximum or the bytes reach the total. For
            // types 6 and 10 it also refuses when one direction's elements are at ElementMax and
            // the bytes are within 2 of the total, or when both directions are at ElementMax.
            if ((m_BlockList.Count == m_iBlockCntMax) ||
                (totalLengthRead + totalLengthWrite >= m_iModuleTotalSize) ||
                ((GlobalSystemVars.ModuleTypeNum == 6 ||
                  GlobalSystemVars.ModuleTypeNum == 10) &&
                  (((GetBlockElement(0) == m_iElementMax ||
                     GetBlockElement(1) == m_iElementMax) &&
                    (totalLengthRead + totalLengthWrite >= m_iModuleTotalSize - 2) &&
                    (totalLengthRead + totalLengthWrite < m_iModuleTotalSize)) ||
                   (GetBlockElement(0) == m_iElementMax &&
                    GetBlockElement(1) == m_iElementMax))))
            {
                MessageBox.Show(LangFuncs.GetString("Can not add more block item"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            string blockName;
            if (m_BlockList.Count > 0)
            {
                blockName = GetNewBlockName();
            }
            else
            {
                blockName = "Block1";
                panelBlockOperate.Visible = true;
            }

            // m_iDefIOType is 1 once the read side is full; the check below sends the block back
            // to read when the write side is full too.
            int io = m_iDefIOType;
            /* Write default set to read */
            if (m_iDefIOType == 1 && (totalLengthWrite == m_iModuleDataSize ||
                                       totalLengthRead + totalLengthWrite >= m_iModuleTotalSize ||
                                       (m_iElementMax > 0 && GetBlockElement(1) == m_iElementMax)))
            {
                io = 0;
            }

            // Type 0 uses m_iDefIOType directly with a generated comment, "400001" or "300001" for
            // one element. Types 1 and 10 start with consistency 1, type 12 always uses read, and
            // the rest use io with an empty comment.
            switch (GlobalSystemVars.ModuleTypeNum)
            {
                case 0:
                    AddNewBlock(blockName, GetDefCommentStr(m_iDefIOType, 2, 1), m_iDefIOType, m_iDefDataType, 1, 0, true);
                    break;
                case 1:
                case 10:
                    AddNewBlock(blockName, "", io, m_iDefDataType, 1, 1, true);
                    break;
                case 12:
                    AddNewBlock(blockName, "", 0, m_iDefDataType, 1, 0, true);
                    break;
                default:
                    AddNewBlock(blockName, "", io, m_iDefDataType, 1, 0, true);
                    break;
            }

            // While this flag is set, the deselect event for the previously focused row returns
            // without committing; the editor already holds the new block's values, which must not
            // be written into the old row.
            m_bAddingState = true;
            this.listViewBlock.Focus();
            this.listViewBlock.Items[this.listViewBlock.Items.Count - 1].Focused = true;
            this.listViewBlock.Items[this.listViewBlock.Items.Count - 1].Selected = true;
            m_bAddingState = false;
        }

        /// <summary>
        /// Removes the focused block, or the pinned faulty block, after confirmation. Clears the
        /// error state, then selects a neighbouring row and loads it into the editor.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (m_BlockList.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(LangFuncs.GetString("DelMsg"), LangFuncs.GetString("Warning"),
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // Set before the row is removed, so selection events raised by the removal return
            // early from the handler.
            m_bDeletingState = true;

            int itemIndex = 0;
            // While an error is pinned, the focused row may not be the faulty block, so the
            // remembered name is used.
            if (m_bMappingNoError)
            {
                itemIndex = this.listViewBlock.FocusedItem.Index;
            }
            else
            {
                itemIndex = GetBlockNameIndex(m_strBlockNameTmp);
                m_strBlockNameTmp = null;
            }

            this.listViewBlock.Items.RemoveAt(itemIndex);
            // Removing a read block frees read space, so the default direction returns to read.
            if (m_BlockList[itemIndex].m_IO == 0 && m_iDefIOType == 1)
            {
                m_bReadFull = false;
                m_iDefIOType = 0;
            }
            m_BlockList.RemoveAt(itemIndex);

            /* Reset */
            m_bMappingNoError = true;
            m_bStringModify = false;
            m_bValueModify = false;
            m_strBlockNameTmp = null;

            int itemCnt = m_BlockList.Count;
            if (itemCnt == 0)
            {
                m_bAddingState = false;
                m_bDeletingState = false;
                panelBlockOperate.Visible = false;
            }
            else
            {
                if (m_BlockList.Count > 1)
                {
                    // The same position now holds the next block; when the last row was deleted,
                    // the new last row is taken. Deleting index 2 of 3 selects index 1, and
                    // deleting index 0 selects the block that was at index 1.
                    if (itemIndex >= (m_BlockList.Count - 1))
                        itemIndex = m_BlockList.Count - 1;
                }
                else
                {
                    itemIndex = 0;
                }

                // Cleared before selecting, so the selection event below is processed normally.
                m_bDeletingState = false;
                this.listViewBlock.Items[itemIndex].Selected = true;
                this.listViewBlock.Items[itemIndex].Focused = true;
                this.listViewBlock.Focus();

                // Called directly because setting Selected on a row that is already selected
                // raises no event.
                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(this.listViewBlock.FocusedItem, this.listViewBlock.FocusedItem.Index, true));
                /* Show used size */
                ShowUsedDataSize();
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (m_BlockList.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(LangFuncs.GetString("DelAllMsg"), LangFuncs.GetString("Warning"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // Also clears the read-full flag and the default direction, which btnDelete_Click
            // clears only when a read block is removed.
            m_BlockList.Clear();
            this.listViewBlock.Items.Clear();

            /* Reset */
            m_bMappingNoError = true;
            m_bReadFull = false;
            m_bStringModify = false;
            m_bValueModify = false;
            m_bAddingState = false;
            m_bDeletingState = false;
            m_strBlockNameTmp = null;
            m_iDefIOType = 0;
            panelBlockOperate.Visible = false;
            ShowUsedDataSize();
        }

        /// <summary>
        /// Commits the editor to the focused row with a simulated deselect, then reloads it with a
        /// select. If no row is focused, the selected one is focused; one of the two must exist.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (m_BlockList.Count == 0)
            {
                return;
            }

            if (m_bStringModify || m_bValueModify)
            {
                if (this.listViewBlock.FocusedItem == null)
                {
                    foreach (ListViewItem itemTmp in this.listViewBlock.Items)
                    {
                        if (itemTmp.Selected)
                        {
                            itemTmp.Focused = true;
                            break;
                        }
                    }
                }
                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(this.listViewBlock.FocusedItem, this.listViewBlock.FocusedItem.Index, false));
                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(this.listViewBlock.FocusedItem, this.listViewBlock.FocusedItem.Index, true));
            }
        }

        /// <summary>
        /// Central edit logic. Deselect validates the editor and writes it into the block and its
        /// row, and any failed check pins the block and returns. Select loads a block into the
        /// editor. While pinned, the remembered block is used whatever row the event names, and the
        /// value flag is forced so the commit is retried.
        /// </summary>
        private void listViewBlock_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int itemIndex = 0;
            if (m_bMappingNoError && !m_bReadFull)
            {
                itemIndex = e.ItemIndex;
            }
            else
            {
                itemIndex = GetBlockNameIndex(m_strBlockNameTmp);
                m_bValueModify = true;
            }

            // -1 arises when the remembered name no longer matches any block.
            if (itemIndex == -1)
            {
                return;
            }

            if (!e.IsSelected) // 离开该行
            {
                // Nothing is committed while a new block is being added, when nothing changed, or
                // during a delete.
                if (m_bAddingState || (!m_bStringModify && !m_bValueModify) || m_bDeletingState)
                {
                    return;
                }

                int blockNameIndex;
                if (m_bStringModify)
                {
                    blockNameIndex = GetBlockNameIndex(textBoxName.Text);
                    // The name fails when another block already has it or when it is empty.
                    if ((blockNameIndex != -1 && blockNameIndex != itemIndex) ||
                        (blockNameIndex == -1 && textBoxName.Text == ""))
                    {
                        if (m_bMappingNoError && !m_bReadFull)
                        {
                            m_bMappingNoError = false;
                            // Sub-item 0 of the event's row still holds the name as it was before
                            // this edit.
                            m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                        }
                        if (textBoxName.Text != "")
                            MessageBox.Show(LangFuncs.GetString("NameExistMsg"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        else
                            MessageBox.Show(LangFuncs.GetString("Name can not be empty"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                        return;
                    }

                    // A name or comment change with no value change needs no limit checks.
                    // blockNameIndex here is either -1 or this block's own index, so both branches
                    // below update the same row.
                    if (!m_bValueModify)
                    {
                        m_BlockList[itemIndex].m_Name = textBoxName.Text;
                        m_BlockList[itemIndex].m_Comment = textBoxComment.Text;

                        if (blockNameIndex != -1)
                        {
                            this.listViewBlock.Items[blockNameIndex].SubItems[0].Text = textBoxName.Text;
                            if (GlobalSystemVars.ModuleTypeNum != 1)
                            {
                                this.listViewBlock.Items[blockNameIndex].SubItems[4].Text = textBoxComment.Text;
                            }
                            else
                            {
                                this.listViewBlock.Items[blockNameIndex].SubItems[5].Text = textBoxComment.Text;
                            }
                        }
                        else
                        {
                            this.listViewBlock.Items[itemIndex].SubItems[0].Text = textBoxName.Text;
                            if (GlobalSystemVars.ModuleTypeNum != 1)
                            {
                                this.listViewBlock.Items[itemIndex].SubItems[4].Text = textBoxComment.Text;
                            }
                            else
                            {
                                this.listViewBlock.Items[itemIndex].SubItems[5].Text = textBoxComment.Text;
                            }
                        }

                        // A successful rename clears any pinned error.
                        m_bMappingNoError = true;
                        m_bReadFull = false;
                        m_strBlockNameTmp = null;
                        m_bStringModify = false;
                        return;
                    }
                }

                // The old figures let each check swap this block's previous share for its new one.
                int oldIO = m_BlockList[itemIndex].m_IO;
                int oldDataType = m_BlockList[itemIndex].m_DataType;
                int oldElement = m_BlockList[itemIndex].m_Length;
                int oldLength = m_BlockList[itemIndex].m_TotalLength;
                int newElement = System.Convert.ToInt32(numudLength.Value);

                if (e.ItemIndex < m_BlockList.Count)
                {
                    // New bytes are elements times the current scale: 6 elements at scale 4 give
                    // 24.
                    int length = System.Convert.ToInt32(numudLength.Value * m_iDataTypeScale);
                    /* if length is max */
                    if (GetTotalLength(0) + GetTotalLength(1) - oldLength + length > m_iModuleTotalSize)
                    {
                        if (m_bMappingNoError && !m_bReadFull)
                        {
                            m_bMappingNoError = false;
                            m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                        }
                        if (!m_bCopyRegisterState)
                            MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        m_bCopyRegisterError = true;
                        return;
                    }

                    int diffLength;
                    // With the direction unchanged, the direction's current bytes and elements
                    // already include this block, so its old share is removed before the new one
                    // is added.
                    if (oldIO == cmbIOType.SelectedIndex) // 不改IO
                    {
                        diffLength = GetTotalLength(oldIO);

                        if (GlobalSystemVars.ModuleTypeNum == 6 ||
                            GlobalSystemVars.ModuleTypeNum == 10)
                        {
                            /* CheckElement */
                            if ((GetBlockElement(oldIO) - m_BlockList[itemIndex].m_Length + newElement) > m_iElementMax)
                            {
                                if (m_bMappingNoError && !m_bReadFull)
                                {
                                    m_bMappingNoError = false;
                                    m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                                }
                                if (!m_bCopyRegisterState)
                                    MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                m_bCopyRegisterError = true;
                                return;
                            }
                        }

                        /* CheckRange */
                        if ((GetTotalLength(oldIO) - oldLength + length) > m_iModuleDataSize)
                        {
                            if (m_bMappingNoError && !m_bReadFull)
                            {
                                m_bMappingNoError = false;
                                m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                            }
                            if (!m_bCopyRegisterState)
                                MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            m_bCopyRegisterError = true;
                            return;
                        }
                    }
                    else
                    {
                        /* RWCnt */
                        if (m_iRWCntMax > 0)
                        {
                            // Each call returns 1 when its direction already holds RWCntMax
                            // blocks, so a block cannot move into a full direction.
                            int readTmp = CheckRWCnt(0, m_iRWCntMax);
                            int writeTmp = CheckRWCnt(1, m_iRWCntMax);
                            if ((readTmp == 1 && cmbIOType.SelectedIndex == 0) || (writeTmp == 1 && cmbIOType.SelectedIndex == 1))
                            {
                                if (m_bMappingNoError && !m_bReadFull)
                                {
                                    m_bMappingNoError = false;
                                    m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                                }
                                MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }

                        if (GlobalSystemVars.ModuleTypeNum == 6 ||
                           GlobalSystemVars.ModuleTypeNum == 10)
                        {
                            /* CheckElement */
                            if ((GetBlockElement(cmbIOType.SelectedIndex) + newElement) > m_iElementMax)
                            {
                                if (m_bMappingNoError && !m_bReadFull)
                                {
                                    m_bMappingNoError = false;
                                    m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                                }
                                MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }

                        diffLength = GetTotalLength(cmbIOType.SelectedIndex);
                        // The target direction's current bytes are the offset where the moved
                        // block would start.
                        if (!CheckMappingRange(cmbIOType.SelectedIndex, diffLength, length))
                        {
                            if (m_bMappingNoError && !m_bReadFull)
                            {
                                m_bMappingNoError = false;
                                m_strBlockNameTmp = this.listViewBlock.Items[e.ItemIndex].SubItems[0].Text;
                            }
                            MessageBox.Show(LangFuncs.GetString("ExceededMaxValue"), LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    /* Generate Default comment */
                    if (GlobalSystemVars.ModuleTypeNum == 0)
                    {
                        // Type 0 rebuilds the comment from the direction, scale and length before
                        // storing it.
                        textBoxComment.Text = GetDefCommentStr(cmbIOType.SelectedIndex, m_iDataTypeScale, numudLength.Value);
                    }

                    m_BlockList[itemIndex].m_Name = textBoxName.Text;
                    m_BlockList[itemIndex].m_Comment = textBoxComment.Text;
                    m_BlockList[itemIndex].m_IO = System.Convert.ToByte(cmbIOType.SelectedIndex);
                    m_BlockList[itemIndex].m_DataType = System.Convert.ToByte(GetDataTypeIndex());
                    m_BlockList[itemIndex].m_Length = System.Convert.ToUInt16(numudLength.Value);
                    m_BlockList[itemIndex].m_TotalLength = System.Convert.ToUInt16(numudLength.Value * m_iDataTypeScale);

                    // Same sub-item layout that AddNewBlock creates.
                    this.listViewBlock.Items[itemIndex].SubItems[0].Text = textBoxName.Text;
                    this.listViewBlock.Items[itemIndex].SubItems[1].Text = cmbIOType.Text;
                    this.listViewBlock.Items[itemIndex].SubItems[2].Text = cmbDataType.Text;
                    this.listViewBlock.Items[itemIndex].SubItems[3].Text = numudLength.Value.ToString();
                    if (GlobalSystemVars.ModuleTypeNum == 1)
                    {
                        this.listViewBlock.Items[itemIndex].SubItems[4].Text = cmbExtend.Text;
                        this.listViewBlock.Items[itemIndex].SubItems[5].Text = textBoxComment.Text;
                    }
                    else
                    {
                        this.listViewBlock.Items[itemIndex].SubItems[4].Text = textBoxComment.Text;
                    }

                    // Every check passed, so a pinned error on this block is released.
                    if (!m_bMappingNoError || m_bReadFull)
                    {
                        m_bMappingNoError = true;
                        m_bReadFull = false;
                        m_strBlockNameTmp = null;
                    }

                    // Recomputes which direction the next new block takes, using the same tests as
                    // AddNewBlock.
                    if (m_iRWCntMax == 0)
                    {
                        if ((m_iElementMax > 0 && GetBlockElement(0) >= m_iElementMax) || (GetTotalLength(0) == m_iModuleDataSize))
                        {
                            m_iDefIOType = 1;
                        }
                        else
                        {
                            m_iDefIOType = 0;
                            m_bReadFull = false;
                        }
                    }
                    else
                    {
                        m_iDefIOType = CheckRWCnt(0, m_iRWCntMax);
                    }
                }

                /* Show used data size */
                ShowUsedDataSize();
            }
            else
            {
                // While an error is pinned or a delete is running, a new selection does not load a
                // different block into the editor.
                if (!m_bMappingNoError || m_bReadFull || m_bDeletingState)
                {
                    return;
                }
                // Focusing the row keeps FocusedItem, which the add, apply and delete buttons
                // read, in step with the selection.
                this.listViewBlock.Items[e.ItemIndex].Focused = true; // 不加会导致第一次新增时无法加入，不知道为什么,然后在关闭的时候加入了，无法解释

                textBoxName.Text = m_BlockList[e.ItemIndex].m_Name;
                cmbIOType.SelectedIndex = m_BlockList[e.ItemIndex].m_IO;
                // Setting the type by text reloads the scale and length maximum, and the combo
                // handlers set m_bValueModify, which is cleared at the end.
                cmbDataType.Text = m_pDataTypeString[m_BlockList[e.ItemIndex].m_DataType];

                // An intermediate value is set before the stored length; the stored length must
                // still lie between 1 and the maximum for the type.
                if ((m_BlockList[e.ItemIndex].m_Length + 1) > numudLength.Maximum)
                {
                    numudLength.Value = 1;
                }
                else
                {
                    numudLength.Value = numudLength.Maximum;
                }
                numudLength.Value = m_BlockList[e.ItemIndex].m_Length;
                textBoxComment.Text = m_BlockList[e.ItemIndex].m_Comment;
                // cmbExtend is visible only when the profile enables it, so its selection is left
                // alone otherwise.
                if (cmbExtend.Visible)
                {
                    cmbExtend.SelectedIndex = m_BlockList[e.ItemIndex].m_Extend;
                }

                m_bStringModify = false;
                m_bValueModify = false;
            }
        }

        /// <summary>
        /// Moving to the Communication tab first applies pending block edits. Any switch is refused
        /// while an error is pinned.
        /// </summary>
        private void tabCtrlCfg_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPageIndex == 0)
            {
                btnApply_Click(null, null);
            }
            if (!m_bMappingNoError || m_bReadFull)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns 1 when the given direction already holds RWCntMax blocks, else 0; any I/O value
        /// other than 0 counts as write.
        /// </summary>
        public int CheckRWCnt(int IOType, int RWCntMax)
        {
            int readCnt = 0;
            int writeCnt = 0;
            int ret = 0;

            foreach (sBlock block in m_BlockList)
            {
                if (block.m_IO == 0)
                    readCnt++;
                else
                    writeCnt++;
            }

            if ((IOType == 0 && readCnt >= RWCntMax) || (IOType == 1 && writeCnt >= RWCntMax))
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Number of blocks whose I/O value equals IOType exactly.
        /// </summary>
        public byte GetRWCnt(int IOType)
        {
            byte totalIOCnt = 0;
            foreach (sBlock block in m_BlockList)
            {
                if (block.m_IO == IOType)
                {
                    totalIOCnt++;
                }
            }
            return totalIOCnt;
        }

        /// <summary>
        /// Sum of element counts (m_Length) for one direction, which types 6 and 10 compare with
        /// ElementMax.
        /// </summary>
        public int GetBlockElement(int IOType)
        {
            int totalElement = 0;
            foreach (sBlock block in m_BlockList)
            {
                if (block.m_IO == IOType)
                {
                    totalElement += block.m_Length;
                }
            }
            return totalElement;
        }

        /// <summary>
        /// Sum of byte totals (m_TotalLength) for one direction, which the size checks and the
        /// status bar use.
        /// </summary>
        public int GetTotalLength(int IOType)
        {
            int totalLength = 0;
            foreach (sBlock block in m_BlockList)
            {
                if (block.m_IO == IOType)
                {
                    totalLength += block.m_TotalLength;
                }
            }
            return totalLength;
        }

        /// <summary>
        /// Tells whether length bytes fit after offset index within DataSize; both branches compute
        /// the same remainder, so the result depends only on index and length. DataSize 64, index
        /// 60 and length 8 leave 4 and fail, and a remainder of 0 fails even when length is 0.
        /// </summary>
        private bool CheckMappingRange(int IOType, int index, int length)
        {
            int remainder = 0;
            /* IOType无关 */
            if (IOType == 0)
            {
                remainder = m_iModuleDataSize - index;
            }
            else
            {
                remainder = m_iModuleDataSize - index;
            }

            if ((length > remainder) || remainder == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
