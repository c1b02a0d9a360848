/*
 * Edits CC-Link communication settings and a list of I/O blocks. On load it reads them from the
 * module structure file. When the parent form closes it writes a header plus one record per block
 * and copies the file to the common path. Blocks live in m_BlockList in the same order as the list
 * view rows, their names are mirrored in m_dictBlockName, and their sizes are summed per direction
 * in m_abRWSize against limits picked from tables by version, stations and extension cycles.
 * Editor fields reach a block only when the selection handler sees it deselected, which Apply, New
 * Block, tab switching and closing also simulate. Changing any of the three area combos clears
 * every block.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ABCC_Config.TORRELIO_and_DPV0
{
    public partial class CC_LinkConfig : UserControl
    {
        /// <summary>
        /// Parent form that receives the used-size totals from Show_Used_Data_Size.
        /// </summary>
        private readonly MainConfigForm m_formParent;
        /// <summary>
        /// Communication controls in the order version, slave ID, baud rate, stations, extension
        /// cycles; the load handler and the Default button pass them as a group to
        /// SetComponentDefValue.
        /// </summary>
        private readonly Control[] m_cntCommCfgCtrl;
        /// <summary>
        /// List view and data type combo, registered for language handling by the load handler.
        /// </summary>
        private readonly Control[] m_cntBlockCfgCtrl;

        /// <summary>
        /// Blocks being edited, index for index with the rows of listViewBlock; Add_New_Block,
        /// btnDelete_Click and the selection handler keep both in step. GetTagParameter sets it to
        /// null and the load handler rebuilds it.
        /// </summary>
        public List<sBlock> m_BlockList;
        /// <summary>
        /// Copy of the blocks as loaded from file, made only when the file held at least one block;
        /// GetTagParameter reports it instead of m_BlockList when the user declined to save.
        /// </summary>
        public List<sBlock> m_BlockListTmp;

        /// <summary>
        /// Names of all current blocks, used as a set (every value is 0) for duplicate checks and
        /// by Generate_New_Block_Name; Dictionary.Add throws if a name is already present.
        /// </summary>
        private Dictionary<string, Byte> m_dictBlockName = new Dictionary<string, Byte>();

        // Operator flag
        private bool m_fNameModify = false;
        /// <summary>
        /// Each modify flag is set by the matching control's change event, including changes made
        /// from code, and is cleared once the selection handler writes that part into the block.
        /// </summary>
        private bool m_fCommentModify = false;
        /// <summary>
        /// Covers I/O type, data type and length together, because all three change the block's
        /// share of m_abRWSize.
        /// </summary>
        private bool m_fValueModify = false;

        // If it is true, there is no change when closing form.
        private bool m_fCancelSave = false;

        // Flag for operator events
        private SByte m_sbyOperatorStatus = 0;
        /* 
         *    0     Initial value
         *    1     Adding a new block
         *    2     Deleting a block
         *    3     Closing form
         */

        // Flag for IO error
        private SByte m_sbyErrStatus = 0;
        /* 
         *    0     No IO error
         *    1     BlockName is empty
         *    2     BlockName already exists
         *    3     the area occupied by bit-class data is exceeded
         *    4     the area occupied by word-class data is exceeded
         */
        private int m_iBlockCntMax = 0;
        /// <summary>
        /// Bit and word limits chosen by Set_Area_Size and applied to each direction in full.
        /// m_abRWSize[io, 0] holds the bit total and m_abRWSize[io, 1] the word total, with io 0
        /// for read and 1 for write as in cmbIOType.
        /// </summary>
        private int m_iBitAreaSize = 0;
        /// <summary>
        /// Word usage counts scaled units, so a block of data type index 2 with length 5 uses 20 of
        /// it; the label shows half this value.
        /// </summary>
        private int m_iWordAreaSize = 0;

        // Array subscript of listview error element
        private int m_iErrIndex = -1;

        // Drive Data Size that need to be read/written (bit), (word)
        private ushort[,] m_abRWSize = new ushort[2, 2];

        /// <summary>
        /// Stored data type code for each data type combo index; Convert_DataType_Index maps a code
        /// back, so code 3 gives index 2.
        /// </summary>
        private readonly byte[] m_abDataTypeIndex = { 0, 2, 3, 7 };
        /// <summary>
        /// Units per element for each combo index; entry 0 is bit data, which counts in the bit
        /// area instead. Lengths are shifted left by scale &gt;&gt; 1, that is by 0, 1, 2, 2, which
        /// multiplies them by 1, 2, 4, 4.
        /// </summary>
        private readonly byte[] m_abDataTypeScale = { 1, 2, 4, 4 };

        /// <summary>
        /// Bit and word limits for the first version, by stations index; index 1 gives 48 and 14.
        /// </summary>
        private readonly ushort[,] m_abVer1Size = { { 16, 6 }, { 48, 14 }, { 80, 22 }, { 100, 30 } };
        /// <summary>
        /// Bit and word limits for the second version, by stations index then extension cycles
        /// index; [2, 1] gives 100 and 46.
        /// </summary>
        private readonly ushort[,,] m_abVer2Size = { { { 16, 6 }, { 16, 14 }, { 48, 30 }, { 100, 62 } }, { { 48, 14 }, { 80, 30 }, { 100, 62 }, { 100, 126 } }, { { 80, 22 }, { 100, 46 }, { 100, 94 }, { 100, 156 } }, { { 100, 30 }, { 100, 62 }, { 100, 126 }, { 100, 156 } } };

        /// <summary>
        /// InitializeComponent must run first because the arrays below take the designer's
        /// controls. The block limit comes from the module's section of the INF file under
        /// BlockCountMax, with 2 passed as the default.
        /// </summary>
        public CC_LinkConfig(MainConfigForm formParent)
        {
            InitializeComponent();

            this.m_formParent = formParent;
            m_cntCommCfgCtrl = new Control[5];
            m_cntCommCfgCtrl[0] = cmbCCLinkVer;
            m_cntCommCfgCtrl[1] = nudSlaveId;
            m_cntCommCfgCtrl[2] = cmbBaudRate;
            m_cntCommCfgCtrl[3] = cmbStations;
            m_cntCommCfgCtrl[4] = cmbExtCycles;

            m_cntBlockCfgCtrl = new Control[2];
            m_cntBlockCfgCtrl[0] = listViewBlock;
            m_cntBlockCfgCtrl[1] = cmbDataType;
            m_iBlockCntMax = GlobalSystemVars.GetPrivateProfileInt(GlobalSystemVars.ModuleTypeStr, "BlockCountMax", 2, GlobalSystemVars.InfPath);
        }


        /// <summary>
        /// Runs on first display and again through LoadAction. It translates texts, discards the
        /// current blocks and applies default communication values, then reads the module file or
        /// creates it.
        /// </summary>
        private void CC_LinkConfig_Load(object sender, EventArgs e)
        {
            // Save all Controls that need to support multiple languages and their format characters in a Dictionary container.
            string[,] t_strItemInfoCollection = { { "ListViewItem", "L" }, { "DataTypeItem", "C" } };
            GlobalSystemVars.AddComponentItemStr(GlobalSystemVars.ModuleTypeStr, m_cntBlockCfgCtrl, t_strItemInfoCollection);

            // Load ID file
            tabPageCommunication.Text = LanguageTool.LangFuncs.GetString("Communication");
            tabPageBlock.Text = LanguageTool.LangFuncs.GetString("Block");

            // Load Language file
            btnDefault.Text = LanguageTool.LangFuncs.GetString("Default");
            btnNewBlock.Text = LanguageTool.LangFuncs.GetString("New Block");
            btnDelete.Text = LanguageTool.LangFuncs.GetString("Delete");
            btnDeleteAll.Text = LanguageTool.LangFuncs.GetString("Delete All");
            btnApply.Text = LanguageTool.LangFuncs.GetString("Apply");

            labelCCLinkVer.Text = LanguageTool.LangFuncs.GetString("Version");
            labelSlaveId.Text = LanguageTool.LangFuncs.GetString("ID Address");
            labelBaudRate.Text = LanguageTool.LangFuncs.GetString("Baud Rate");
            labelStations.Text = LanguageTool.LangFuncs.GetString("Occupied Stations");
            labelExtCycles.Text = LanguageTool.LangFuncs.GetString("Extension Cycles");

            labelName.Text = LanguageTool.LangFuncs.GetString("Name");
            labelComment.Text = LanguageTool.LangFuncs.GetString("Comment");
            // This key is the label's current text, I/O Type from the designer, unlike the literal
            // keys around it.
            labelIOType.Text = LanguageTool.LangFuncs.GetString(labelIOType.Text);
            labelDataType.Text = LanguageTool.LangFuncs.GetString("Data Type");
            labelLength.Text = LanguageTool.LangFuncs.GetString("Length");

            GlobalSystemVars.SetComBoBoxLanguage(cmbIOType.Items);
            GlobalSystemVars.SetListViewLanguage(listViewBlock.Columns);

            // A later load (LoadAction after GetTagParameter released the list) starts again from
            // no blocks, before the combo changes below clear the rows of the earlier load.
            m_BlockList = new List<sBlock>(m_iBlockCntMax);
            Clear_All_Data();

            // Set the communication settings to their default values.
            GlobalSystemVars.SetComponentDefValue(m_cntCommCfgCtrl);

            stHeader t_stHeader = null;
            // The handle reads one record type at a time; ObjectType is switched from stHeader to
            // stBlock after the header.
            StructFileHandle t_fdiBlockInfo = new StructFileHandle(GlobalSystemVars.ModuleFilePath, typeof(stHeader));
            // If there is no configuration file, create a configuration file containing initialized data.
            if (!t_fdiBlockInfo.FileIsExist())
            {
                // A new file gets a header with only its size set, so the page keeps the default
                // settings and shows no blocks.
                t_fdiBlockInfo.Open(FileMode.CreateNew, FileAccess.Write, FileShare.None);
                t_stHeader = new stHeader();
                t_stHeader.m_stHeaderSize = Convert.ToUInt16(Marshal.SizeOf(t_stHeader));
                t_fdiBlockInfo.WriteStructure(t_stHeader);
                t_fdiBlockInfo.Close();
                t_fdiBlockInfo = null;

                Show_Used_Data_Size();
                panelBlockOperate.Visible = false;
            }
            else
            {
                t_fdiBlockInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
                t_stHeader = (stHeader)t_fdiBlockInfo.GetNextStructureValue();
                // A header with m_REV1 1 and m_Modify 0 is not applied and the defaults stay. The
                // close handler always writes m_Modify 1, so files it saved take the else branch.
                if (t_stHeader.m_REV1 == 1 && t_stHeader.m_Modify == 0)
                {
                    t_fdiBlockInfo.Close();
                    Show_Used_Data_Size();
                    panelBlockOperate.Visible = false;
                }
                else
                {
                    // CC-Link
                    cmbCCLinkVer.SelectedIndex = t_stHeader.m_Mode - 1;
                    // Mode is stored as version index plus 1, matching the close handler; baud
                    // rate, stations and extension cycles are stored as raw combo indexes.
                    nudSlaveId.Value = t_stHeader.m_SlaveId;
                    cmbBaudRate.SelectedIndex = t_stHeader.m_BaudRate;
                    cmbStations.SelectedIndex = t_stHeader.m_OccupiedStations;
                    cmbExtCycles.SelectedIndex = t_stHeader.m_ExtensionCycles;

                    // Generating Block
                    t_fdiBlockInfo.ObjectType = typeof(stBlock);
                    // With no blocks the editor panel stays hidden and no snapshot is made, so
                    // m_BlockListTmp keeps its previous value.
                    if (t_stHeader.m_BlockCount > 0)
                    {
                        for (int t_iIndex = 0; t_iIndex < t_stHeader.m_BlockCount; t_iIndex++)
                        {
                            stBlock t_stBlock = (stBlock)t_fdiBlockInfo.GetNextStructureValue();
                            // The combos above are set before any block is added. Each combo
                            // change runs Set_Area_Size, which clears all blocks, so reversing
                            // this order would drop the loaded blocks. The editor fields show
                            // the block, whose row takes its texts from them; status 1, as for a
                            // new block, keeps the selection handler from committing them into
                            // the previous row.
                            tbName.Text = t_stBlock.m_Name;
                            tbComment.Text = t_stBlock.m_Comment;
                            cmbIOType.SelectedIndex = t_stBlock.m_IO;
                            cmbDataType.SelectedIndex = Convert_DataType_Index(t_stBlock.m_DataType);
                            nudLength.Value = t_stBlock.m_Length;
                            m_sbyOperatorStatus = 1;
                            Add_New_Block(t_stBlock.m_Name, t_stBlock.m_Comment, t_stBlock.m_IO, Convert_DataType_Index(t_stBlock.m_DataType), t_stBlock.m_Length);
                        }

                        // Leaves the last loaded block selected and focused, then copies every
                        // block into m_BlockListTmp as the state to report if the user later
                        // declines to save.
                        listViewBlock.Focus();
                        listViewBlock.Items[(listViewBlock.Items.Count - 1)].Selected = true;
                        listViewBlock.Items[(listViewBlock.Items.Count - 1)].Focused = true;
                        m_BlockListTmp = new List<sBlock>(m_BlockList.Count);
                        m_BlockList.ForEach(delegate(sBlock item) { m_BlockListTmp.Add(new sBlock(item)); });
                    }
                    else
                    {
                        panelBlockOperate.Visible = false;
                    }

                    t_fdiBlockInfo.Close();
                    t_fdiBlockInfo = null;
                    Show_Used_Data_Size();
                }
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Subscribes ParentForm_FormClosing on the containing form, so closing that form
            // checks and writes this page.
            this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
        }

        /// <summary>
        /// Counts blocks whose direction equals ioType (0 read, 1 write); the close handler stores
        /// the two counts in the header.
        /// </summary>
        private byte Get_RW_Adi_Count(byte ioType)
        {
            byte t_byAdiCount = 0;
            for (int t_iIndex = 0; t_iIndex < m_BlockList.Count; t_iIndex++)
            {
                if (m_BlockList[t_iIndex].m_IO == ioType)
                {
                    t_byAdiCount++;
                }
            }

            return t_byAdiCount;
        }

        /// <summary>
        /// While CaptureCloseMsg is set it asks once. No skips writing, Cancel keeps the form open
        /// and Yes continues. Pending edits are then applied unless status is 3, a failed check
        /// keeps the form open, and otherwise the header and blocks are written.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ask whether the changes of the project are to be saved
            if (GlobalSystemVars.CaptureCloseMsg)
            {
                DialogResult t_drResult = MessageBox.Show(LanguageTool.LangFuncs.GetString("SaveChangesProject"), LanguageTool.LangFuncs.GetString("Warning"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                GlobalSystemVars.CaptureCloseMsg = false;
                if (t_drResult == DialogResult.No)
                {
                    e.Cancel = false;
                    // GetTagParameter then reports the loaded snapshot instead of the edited
                    // blocks.
                    m_fCancelSave = true;
                    return;
                }
                else if (t_drResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // No actions for the configuration rules when closing the form
            if (m_sbyOperatorStatus == 3) { }
            else
            {
                // Commits the editor into the selected block; the outcome is read back through
                // m_sbyErrStatus.
                btnApply_Click(null, null);

                // If there is a configuration rule error, cancel the close form operation
                if (m_sbyErrStatus > 0)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The header is rebuilt from the controls, not taken from the loaded one; ModuleNum is
            // 4 for the first version index and 5 otherwise.
            stHeader t_stHeader = new stHeader();
            if (cmbCCLinkVer.SelectedIndex == 0)
            {
                t_stHeader.m_ModuleNum = 4;
            }
            else
            {
                t_stHeader.m_ModuleNum = 5;
            }
            t_stHeader.m_Mode = Convert.ToByte(cmbCCLinkVer.SelectedIndex + 1);
            t_stHeader.m_SlaveId = Convert.ToUInt32(nudSlaveId.Value);
            t_stHeader.m_BaudRate = Convert.ToByte(cmbBaudRate.SelectedIndex);
            t_stHeader.m_OccupiedStations = Convert.ToByte(cmbStations.SelectedIndex);
            t_stHeader.m_ExtensionCycles = Convert.ToByte(cmbExtCycles.SelectedIndex);

            t_stHeader.m_stHeaderSize = Convert.ToUInt16(Marshal.SizeOf(t_stHeader));

            // m_Modify 1 makes the next load apply this header.
            t_stHeader.m_Modify = 1;
            t_stHeader.m_BlockCount = Convert.ToUInt16(m_BlockList.Count);
            // Read and write data sizes are the bit totals rounded up to whole bytes. For 13 bits,
            // 13 >> 3 is 1, and 1 << 3 = 8 is below 13, so the size is 2. Word usage is not
            // included.
            int t_iDataSize = m_abRWSize[0, 0] >> 3;
            if ((t_iDataSize << 3) < m_abRWSize[0, 0]) t_iDataSize++;
            t_stHeader.m_ReadDataSize = Convert.ToUInt16(t_iDataSize);
            t_iDataSize = m_abRWSize[1, 0] >> 3;
            if ((t_iDataSize << 3) < m_abRWSize[1, 0]) t_iDataSize++;
            t_stHeader.m_WriteDataSize = Convert.ToUInt16(t_iDataSize);
            // Argument 0 counts read blocks and 1 counts write blocks, the same values as
            // cmbIOType's index.
            t_stHeader.m_ReadAdiCount = Get_RW_Adi_Count(0);
            t_stHeader.m_WriteAdiCount = Get_RW_Adi_Count(1);

            StructFileHandle t_fdoBlockInfo = new StructFileHandle(GlobalSystemVars.ModuleFilePath, typeof(stHeader));

            // Create truncates an existing file, so the written file holds exactly this header
            // followed by the current blocks in list order.
            t_fdoBlockInfo.Open(FileMode.Create, FileAccess.Write, FileShare.None);
            t_fdoBlockInfo.WriteStructure(t_stHeader);
            t_fdoBlockInfo.ObjectType = typeof(stBlock);
            stBlock t_stBlock;
            foreach (sBlock t_BlockInfo in m_BlockList)
            {
                t_stBlock = new stBlock(t_BlockInfo);
                t_fdoBlockInfo.WriteStructure(t_stBlock);
            }

            t_fdoBlockInfo.Close();
            t_fdoBlockInfo = null;

            // The finished module file overwrites the common file each time.
            File.Copy(GlobalSystemVars.ModuleFilePath, GlobalSystemVars.CommonFilePath, true);
        }

        /// <summary>
        /// Generate variable information
        /// </summary>
        /// <param name="Names">Tag names</param>
        public void GetTagParameter(ArrayList Names, List<string> Types, List<short> AccessRights, List<string> Comments)
        {
            // Reports one tag per element. A block named Block1 of length 3 yields names ending
            // .Block1.0, .Block1.1 and .Block1.2, each with the block's type string, its comment
            // and access right 0, so the four lists stay index-aligned.
            List<sBlock> t_Block = null;
            // Close the Switch Mode or update the newly added value, there are a value only in m_BlockList
            // But it is cancel modification when is TRUE, reassign
            if (m_fCancelSave)
            {
                t_Block = m_BlockListTmp;
            }
            else
            {
                t_Block = m_BlockList;
            }

            // Create Tag List
            if (t_Block != null)
            {
                for (int t_iIndex = 0; t_iIndex < t_Block.Count; t_iIndex++)
                {
                    for (int t_iSubIndex = 0; t_iSubIndex < t_Block[t_iIndex].m_Length; t_iSubIndex++)
                    {
                        Names.Add(GlobalSystemVars.ModuleTypeStr + "." + t_Block[t_iIndex].m_Name + "." + t_iSubIndex.ToString());
                        // TypeString is indexed by the stored code (0, 2, 3 or 7), not by the
                        // combo index.
                        Types.Add(GlobalSystemVars.TypeString[t_Block[t_iIndex].m_DataType]);
                        Comments.Add(t_Block[t_iIndex].m_Comment);
                        AccessRights.Add(0);
                    }
                }
            }

            // Both lists are released afterwards, so this control holds no blocks until LoadAction
            // runs the load handler again.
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
            t_Block = null;
        }

        /// <summary>
        /// Load Config file
        /// </summary>
        public void LoadAction()
        {
            // Reruns the whole load path, including translation and reading the file.
            CC_LinkConfig_Load(null, null);
        }

        /// <summary>
        /// Closing form action
        /// </summary>
        public void ClosingAction()
        {
            // Status 3 makes the close handler skip Apply and its validation and write the current
            // state; a prompt may still appear if CaptureCloseMsg is set.
            m_sbyOperatorStatus = 3;
            ParentForm_FormClosing(null, new FormClosingEventArgs(CloseReason.None, false));
            // Later edits in the dialog are handled and checked again.
            m_sbyOperatorStatus = 0;
        }

        /// <summary>
        /// Copy register
        /// </summary>
        /// <param name="BlockName">Block Name</param>
        /// <param name="TagIndex">Tag index (0 ~ length)</param>
        /// <returns>-1 fail, > -1 succeed</returns>
        public int CopyRegister(string BlockName, int TagIndex)
        {
            // Extends the named block by one element and returns the index of the new element: a
            // block of length 4 becomes length 5 and 4 is returned. Returns -1 when the length is
            // already at nudLength's maximum or the commit reports an area error.
            int t_iItem = 0;
            // t_iItem ends at the first block whose name matches; without a match it equals the
            // block count.
            for (int t_iIndex = 0; t_iIndex < m_BlockList.Count; t_iIndex++)
            {
                if (Equals(BlockName, m_BlockList[t_iIndex].m_Name)) { break; }
                t_iItem++;
            }

            // Status 3 mutes the selection handler while the row is selected and the editor is
            // filled; filling cmbDataType also sets nudLength's maximum for that type.
            m_sbyOperatorStatus = 3;
            listViewBlock.Items[t_iItem].Selected = true;
            ListViewItem t_lvi = listViewBlock.Items[t_iItem];
            listViewBlock.Focus();
            tbName.Text = m_BlockList[t_iItem].m_Name;
            tbComment.Text = m_BlockList[t_iItem].m_Comment;
            cmbIOType.SelectedIndex = m_BlockList[t_iItem].m_IO;
            cmbDataType.SelectedIndex = Convert_DataType_Index(m_BlockList[t_iItem].m_DataType);
            m_sbyOperatorStatus = 0;

            if ((m_BlockList[t_iItem].m_Length + 1) > nudLength.Maximum) return -1;
            // The new length sets m_fValueModify, and the simulated deselect then select commits
            // it into the block and reloads the editor, as Apply does.
            nudLength.Value = m_BlockList[t_iItem].m_Length + 1;
            listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(t_lvi, t_iItem, false));
            listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(t_lvi, t_iItem, true));
            if (m_sbyErrStatus > 0) return -1;

            // After the commit m_Length is the old length plus 1, so this is the zero-based index
            // of the added element.
            return m_BlockList[t_iItem].m_Length - 1;
        }

        /// <summary>
        /// Clears the editor first and the flags after, because the field changes raise the change
        /// events that set the modify flags.
        /// </summary>
        private void Reset_Flag_Status()
        {
            tbName.Text = "";
            tbComment.Text = "";
            cmbIOType.SelectedIndex = -1;
            cmbDataType.SelectedIndex = -1;
            nudLength.Value = 1;

            m_fNameModify = false;
            m_fCommentModify = false;
            m_fValueModify = false;
            m_sbyOperatorStatus = 0;
            m_sbyErrStatus = 0;
            m_iErrIndex = -1;
        }

        /// <summary>
        /// Clear All Data
        /// </summary>
        private void Clear_All_Data()
        {
            // Blocks, names and totals are cleared only when rows exist, while the editor and
            // flags are always reset.
            if (listViewBlock.Items.Count > 0)
            {
                listViewBlock.Items.Clear();
                m_BlockList.Clear();
                m_dictBlockName.Clear();

                m_abRWSize[0, 0] = m_abRWSize[0, 1] = m_abRWSize[1, 0] = m_abRWSize[1, 1] = 0;
                panelBlockOperate.Visible = false;
            }

            Reset_Flag_Status();
        }

        /// <summary>
        /// Every call drops all blocks first, because the limits they were checked against change.
        /// If any of the three combos is unselected, the old limits stay and the labels are not
        /// refreshed. Example: second version, stations index 2, extension index 1 gives 100 and
        /// 46, shown as 100 / 100 and 23 / 23.
        /// </summary>
        private void Set_Area_Size()
        {
            Clear_All_Data();

            if ((cmbCCLinkVer.SelectedIndex == -1) || (cmbStations.SelectedIndex == -1) || (cmbExtCycles.SelectedIndex == -1)) { }
            else
            {
                if (cmbCCLinkVer.SelectedIndex == 0)
                {
                    m_iBitAreaSize = m_abVer1Size[cmbStations.SelectedIndex, 0];
                    m_iWordAreaSize = m_abVer1Size[cmbStations.SelectedIndex, 1];
                }
                else
                {
                    m_iBitAreaSize = m_abVer2Size[cmbStations.SelectedIndex, cmbExtCycles.SelectedIndex, 0];
                    m_iWordAreaSize = m_abVer2Size[cmbStations.SelectedIndex, cmbExtCycles.SelectedIndex, 1];
                }
                Show_Used_Data_Size();

                labelBitAreaSize.Text = " Read / Write Size : " + m_iBitAreaSize.ToString() + " / " + m_iBitAreaSize.ToString();
                labelWordAreaSize.Text = " Read / Write Size : " + (m_iWordAreaSize >> 1).ToString() + " / " + (m_iWordAreaSize >> 1).ToString();
            }
        }

        /// <summary>
        /// The first version has extension cycles fixed at index 0, so the combo is set and
        /// disabled. Setting it may run Set_Area_Size through its own handler before the call
        /// below.
        /// </summary>
        private void cmbCCLinkVer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbCCLinkVer.SelectedIndex == 0)
            {
                cmbExtCycles.SelectedIndex = 0;
                cmbExtCycles.Enabled = false;
            }
            else
            {
                cmbExtCycles.Enabled = true;
            }
            Set_Area_Size();
        }

        private void cmbStations_SelectedIndexChanged(object sender, EventArgs e)
        {
            Set_Area_Size();
        }

        private void cmbExtCycles_SelectedIndexChanged(object sender, EventArgs e)
        {
            Set_Area_Size();
        }

        /// <summary>
        /// Applies default communication values; each combo this changes clears all blocks through
        /// Set_Area_Size.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            GlobalSystemVars.SetComponentDefValue(m_cntCommCfgCtrl);
        }

        /// <summary>
        /// Reverses m_abDataTypeIndex: codes 0, 2 and 3 give indexes 0, 1 and 2, and any other
        /// code, including 7, gives 3.
        /// </summary>
        private byte Convert_DataType_Index(byte dataTypeIndex)
        {
            switch (dataTypeIndex)
            {
                case 0:
                    return 0;
                case 2:
                    return 1;
                case 3:
                    return 2;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Appends a block to m_BlockList, m_dictBlockName and the list view and adds its size to
        /// m_abRWSize; area limits are not checked here. dataType is a combo index, stored as its
        /// code. The row's I/O type, data type and length texts come from the editor controls, so
        /// callers fill the editor first and set status 1 so that selection events raised here are
        /// ignored.
        /// </summary>
        private void Add_New_Block(string blockName, string blockComment, int ioType, int dataType, int length)
        {
            // Length and total length are limited to ushort, so Convert.ToUInt16 throws if the
            // shifted length exceeds 65535. The shift is the scale halved, as in the selection
            // handler, so the total length is the length times the scale.
            sBlock t_BlockInfo = new sBlock(blockName, blockComment, Convert.ToByte(ioType), m_abDataTypeIndex[dataType], 0, Convert.ToUInt16(length), Convert.ToUInt16(length << (m_abDataTypeScale[dataType] >> 1)));
            m_BlockList.Add(t_BlockInfo);
            m_dictBlockName.Add(blockName, 0);

            if (t_BlockInfo.m_DataType == 0)
            {
                // Bit blocks add one per element to the bit total.
                m_abRWSize[t_BlockInfo.m_IO, 0] += t_BlockInfo.m_Length;
            }
            else
            {
                // Word-class blocks add the scale once per element, so length 3 at data type index
                // 1 adds 6.
                byte t_byScale = Convert.ToByte(m_abDataTypeScale[Convert_DataType_Index(t_BlockInfo.m_DataType)]);
                for (int t_iIndex = 0; t_iIndex < t_BlockInfo.m_Length; t_iIndex++)
                {
                    m_abRWSize[t_BlockInfo.m_IO, 1] += t_byScale;
                }
            }

            listViewBlock.BeginUpdate();
            ListViewItem t_lvi = new ListViewItem(blockName);
            listViewBlock.Items.Add(t_lvi);
            ListViewItem.ListViewSubItem t_lvsi_IoType = new ListViewItem.ListViewSubItem();
            t_lvsi_IoType.Text = cmbIOType.Text;
            t_lvi.SubItems.Add(t_lvsi_IoType);
            ListViewItem.ListViewSubItem t_lvsi_DataType = new ListViewItem.ListViewSubItem();
            t_lvsi_DataType.Text = cmbDataType.Text;
            t_lvi.SubItems.Add(t_lvsi_DataType);
            ListViewItem.ListViewSubItem t_lvsi_Length = new ListViewItem.ListViewSubItem();
            t_lvsi_Length.Text = nudLength.Value.ToString();
            t_lvi.SubItems.Add(t_lvsi_Length);
            ListViewItem.ListViewSubItem t_lvsi_Comment = new ListViewItem.ListViewSubItem();
            t_lvsi_Comment.Text = blockComment;
            t_lvi.SubItems.Add(t_lvsi_Comment);
            listViewBlock.EndUpdate();
            listViewBlock.Focus();
            listViewBlock.Items[(listViewBlock.Items.Count - 1)].Selected = true;
            listViewBlock.Items[(listViewBlock.Items.Count - 1)].Focused = true;
            // Reset only after the new row is selected, so the selection events raised by this
            // method never reach the commit logic.
            m_sbyOperatorStatus = 0;

            Show_Used_Data_Size();
        }

        /// <summary>
        /// Returns the first BlockN not in use, counting from 1; with Block1 and Block3 present it
        /// returns Block2.
        /// </summary>
        private string Generate_New_Block_Name()
        {
            int t_iItemsCount = 1;
            string t_strBlockName = "Block" + t_iItemsCount.ToString();

            while (m_dictBlockName.ContainsKey(t_strBlockName))
            {
                t_strBlockName = "Block" + (++t_iItemsCount).ToString();
            }

            return t_strBlockName;
        }
        /// <summary>
        /// Full means the read bit total equals the limit exactly.
        /// </summary>
        private bool Read_BitArea_Is_Full()
        {
            if (m_abRWSize[0, 0] == m_iBitAreaSize)
            {
                return true;
            }

            return false;
        }

        private bool Read_WordArea_Is_Full()
        {
            if (m_abRWSize[0, 1] == m_iWordAreaSize)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the bit totals of both directions equal the limit.
        /// </summary>
        private bool BitArea_Is_Full()
        {
            if ((m_abRWSize[0, 0] == m_iBitAreaSize) && (m_abRWSize[1, 0] == m_iBitAreaSize))
            {
                return true;
            }

            return false;
        }

        private bool WordArea_Is_Full()
        {
            if ((m_abRWSize[0, 1] == m_iWordAreaSize) && (m_abRWSize[1, 1] == m_iWordAreaSize))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the bit and word areas are full in both directions; New Block then refuses to
        /// add.
        /// </summary>
        private bool Register_Is_Full()
        {
            if (BitArea_Is_Full() && WordArea_Is_Full())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Commits pending edits first; if that commit fails, m_iErrIndex stays set and no block is
        /// added.
        /// </summary>
        private void btnNewBlock_Click(object sender, EventArgs e)
        {
            // If you don't select a Block item, then add a block, the last one will be automatically highlighted
            if (m_fNameModify || m_fValueModify || m_fCommentModify)
            {
                // When no row has focus, the first selected row takes it, so the simulated
                // deselect targets the selected block.
                if (listViewBlock.FocusedItem == null)
                {
                    listViewBlock.Focus();
                    ListView.SelectedListViewItemCollection t_Items = listViewBlock.SelectedItems;
                    t_Items[0].Focused = true;
                }

                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(listViewBlock.FocusedItem, listViewBlock.FocusedItem.Index, false));
                if (m_iErrIndex != -1) return;
            }

            string t_strBlockName = null;
            bool t_fFirst = false;
            // The first block is always Block1 and makes the editor visible. Later ones need a
            // free slot under m_iBlockCntMax and at least one of the four read/write bit/word
            // totals below its limit.
            if (listViewBlock.Items.Count == 0)
            {
                t_strBlockName = "Block1";
                t_fFirst = true;
                panelBlockOperate.Visible = true;
            }
            else if (listViewBlock.Items.Count >= m_iBlockCntMax || Register_Is_Full())
            {
                MessageBox.Show(LanguageTool.LangFuncs.GetString("Can not add more block item"), LanguageTool.LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            else
            {
                t_strBlockName = Generate_New_Block_Name();
            }

            // Defaults are read direction and data type index 1. If the word area is full in both
            // directions, bit data is chosen instead, and write when the read bit area is full;
            // otherwise write is chosen when the read word area is full.
            int t_iIoType = 0;
            int t_iDataType = 1;
            if (WordArea_Is_Full())
            {
                t_iDataType = 0;
                if (Read_BitArea_Is_Full())
                {
                    t_iIoType = 1;
                }
            }
            else
            {
                if (Read_WordArea_Is_Full())
                {
                    t_iIoType = 1;
                }
            }

            tbName.Text = t_strBlockName;
            tbComment.Text = "";
            cmbIOType.SelectedIndex = t_iIoType;
            cmbDataType.SelectedIndex = t_iDataType;
            nudLength.Value = 1;
            // Status 1 keeps the selection handler out until Add_New_Block resets it.
            m_sbyOperatorStatus = 1;

            // Runs the data type handler so nudLength's maximum matches the current area sizes
            // even if the index assignment above raised no event.
            if (t_fFirst)
            {
                cmbDataType_SelectedIndexChanged(null, null);
            }

            // A new block always starts with length 1 and no comment.
            Add_New_Block(t_strBlockName, null, t_iIoType, t_iDataType, 1);
        }

        /// <summary>
        /// Deletes the block whose commit failed, clearing the error, or else the focused block.
        /// Its size is subtracted from m_abRWSize, then it is removed from the dictionary,
        /// m_BlockList and the list view at the same index.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (m_BlockList.Count == 0) return;
            if (MessageBox.Show(LanguageTool.LangFuncs.GetString("DelMsg"), LanguageTool.LangFuncs.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;

            // Status 2 mutes the selection handler while rows are removed and reselected.
            m_sbyOperatorStatus = 2;
            int t_index = -1;
            if (m_iErrIndex != -1)
            {
                t_index = m_iErrIndex;
                m_iErrIndex = -1;
                m_sbyErrStatus = 0;
            }
            else
            {
                if (listViewBlock.FocusedItem == null)
                {
                    listViewBlock.Focus();
                    ListView.SelectedListViewItemCollection t_Items = listViewBlock.SelectedItems;
                    t_Items[0].Focused = true;
                }

                t_index = listViewBlock.FocusedItem.Index;
            }

            if (m_BlockList[t_index].m_DataType == 0)
            {
                m_abRWSize[m_BlockList[t_index].m_IO, 0] -= m_BlockList[t_index].m_Length;
            }
            else
            {
                // Subtracts the same length << (scale >> 1) that was added, for example 6 for
                // length 3 at data type index 1.
                m_abRWSize[m_BlockList[t_index].m_IO, 1] -= Convert.ToUInt16(m_BlockList[t_index].m_Length << (m_abDataTypeScale[Convert_DataType_Index(m_BlockList[t_index].m_DataType)] >> 1));
            }

            m_dictBlockName.Remove(m_BlockList[t_index].m_Name);
            m_BlockList.RemoveAt(t_index);
            listViewBlock.Items.RemoveAt(t_index);
            // 1) if there is a focused item in the listview, highlight it and show its data,
            // 2) when the last item is deleted, initialization
            if (listViewBlock.FocusedItem != null)
            {
                // The row that still has focus is selected and its block loaded into the editor;
                // when no row has focus and none remain, the editor is reset and hidden.
                int t_iNewIndex = listViewBlock.FocusedItem.Index;
                listViewBlock.Focus();
                listViewBlock.Items[t_iNewIndex].Selected = true;
                tbName.Text = m_BlockList[t_iNewIndex].m_Name;
                tbComment.Text = m_BlockList[t_iNewIndex].m_Comment;
                cmbIOType.SelectedIndex = m_BlockList[t_iNewIndex].m_IO;
                cmbDataType.SelectedIndex = Convert_DataType_Index(m_BlockList[t_iNewIndex].m_DataType);
                nudLength.Value = m_BlockList[t_iNewIndex].m_Length;
            }
            else
            {
                if (listViewBlock.Items.Count == 0)
                {
                    Reset_Flag_Status();
                    panelBlockOperate.Visible = false;
                }
            }
            m_sbyOperatorStatus = 0;
            Show_Used_Data_Size();
        }

        /// <summary>
        /// Clear_All_Data removes every block, name and total, then the parent display is refreshed
        /// with the zeroed totals.
        /// </summary>
        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (m_BlockList.Count == 0) return;
            if (MessageBox.Show(LanguageTool.LangFuncs.GetString("DelAllMsg"), LanguageTool.LangFuncs.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;

            Clear_All_Data();
            panelBlockOperate.Visible = false;
            Show_Used_Data_Size();
        }

        /// <summary>
        /// Commits the editor into the selected row, or the last row if none is selected, by
        /// simulating a deselect then a select; the select half reloads the editor unless the
        /// commit failed. Callers read the outcome from m_sbyErrStatus, which stays unchanged when
        /// there are no blocks or no pending edits.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (m_BlockList.Count == 0) return;
            if (m_fNameModify || m_fCommentModify || m_fValueModify)
            {
                ListView.SelectedListViewItemCollection t_Items = listViewBlock.SelectedItems;
                if (t_Items != null && t_Items.Count > 0)
                {
                    t_Items[0].Focused = true;
                }
                else
                {
                    listViewBlock.Items[(listViewBlock.Items.Count - 1)].Focused = true;
                }

                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(listViewBlock.FocusedItem, listViewBlock.FocusedItem.Index, false));
                listViewBlock_ItemSelectionChanged(null, new ListViewItemSelectionChangedEventArgs(listViewBlock.FocusedItem, listViewBlock.FocusedItem.Index, true));
            }
        }

        // Invalid filtered characters
        private void tbName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects typed space and punctuation: space to '/', ':' to '@', '[' to '^', '`' and
            // '{' to '~'. Letters, digits, '_', control keys such as Backspace and non-ASCII
            // characters pass.
            if ((e.KeyChar >= ' ' && e.KeyChar <= '/') || (e.KeyChar >= ':' && e.KeyChar <= '@') || (e.KeyChar >= '[' && e.KeyChar <= '^') || (e.KeyChar == '`') || (e.KeyChar >= '{' && e.KeyChar <= '~'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// These change handlers also run on assignments from code, so loading a block into the
        /// editor marks it as modified too.
        /// </summary>
        private void tbName_TextChanged(object sender, EventArgs e)
        {
            m_fNameModify = true;
        }

        private void tbComment_TextChanged(object sender, EventArgs e)
        {
            m_fCommentModify = true;
        }

        private void cmbIOType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_fValueModify = true;
        }

        /// <summary>
        /// Limits the length of one block to what it can use. Bit data is capped by the bit area
        /// but at most 256, index 1 by half the word area, and indexes 2 and 3 by a quarter. With a
        /// word area of 14 that gives 7 and 3. Index -1 leaves the limit unchanged.
        /// </summary>
        private void cmbDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbDataType.SelectedIndex)
            {
                case 0:
                    if (m_iBitAreaSize < 256)
                    {
                        nudLength.Maximum = m_iBitAreaSize;
                    }
                    else
                    {
                        nudLength.Maximum = 256;
                    }
                    break;
                case 1:
                    nudLength.Maximum = m_iWordAreaSize >> 1;
                    break;
                case 2:
                case 3:
                    nudLength.Maximum = m_iWordAreaSize >> 2;
                    break;
            }
            m_fValueModify = true;
        }

        /// <summary>
        /// A key press in the box counts as a change even before the value is committed.
        /// </summary>
        private void nudLength_KeyPress(object sender, KeyPressEventArgs e)
        {
            m_fValueModify = true;
        }

        private void nudLength_ValueChanged(object sender, EventArgs e)
        {
            m_fValueModify = true;
        }

        /// <summary>
        /// The deselect half writes the editor into a block and the select half loads a block into
        /// the editor. New Block, CopyRegister and Apply (and through it the close and tab
        /// handlers) call it with a null sender.
        /// </summary>
        private void listViewBlock_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // When click Block, it trigger this event multiple times, and it cannot be set to Disable or Readonly
            if (m_sbyOperatorStatus > 0) { return; }

            if (!e.IsSelected)
            {
                // Put m_iErrIndex after switching back, and just go to the wrong item
                int t_index = e.ItemIndex;
                // After a failed commit, later deselects still target the faulty block, so
                // corrections go to it; m_iErrIndex records only the first failure.
                if (m_iErrIndex != -1) t_index = m_iErrIndex;

                // Save changed information in the current item
                if (m_fNameModify)
                {
                    // An empty name sets error 1 and a name held by another block sets error 2; in
                    // both cases nothing is written.
                    if (string.IsNullOrEmpty(tbName.Text))
                    {
                        m_sbyErrStatus = 1;
                        if (m_iErrIndex == -1) m_iErrIndex = e.ItemIndex;
                        MessageBox.Show(LanguageTool.LangFuncs.GetString("Name can not be empty"), LanguageTool.LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    if (!Equals(m_BlockList[t_index].m_Name, tbName.Text))
                    {
                        if (m_dictBlockName.ContainsKey(tbName.Text))
                        {
                            m_sbyErrStatus = 2;
                            if (m_iErrIndex == -1) m_iErrIndex = e.ItemIndex;
                            MessageBox.Show(LanguageTool.LangFuncs.GetString("NameExistMsg"), LanguageTool.LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }

                    // Removing and then re-adding keeps the dictionary correct when the name is
                    // unchanged.
                    m_dictBlockName.Remove(m_BlockList[t_index].m_Name);
                    m_dictBlockName.Add(tbName.Text, 0);
                    m_BlockList[t_index].m_Name = tbName.Text;
                    m_fNameModify = false;
                }

                // The old share is removed before the new I/O type, data type and length are
                // stored and added back. They stay stored even if the check fails, with
                // m_fValueModify still set, so the next commit subtracts exactly what was added.
                // Example: word limit 30 and read total 20, of which this block (index 1, length
                // 4) holds 8. Length 6 gives 12 + 12 = 24 and is accepted; length 10 gives 32,
                // error 4.
                if (m_fValueModify)
                {
                    byte t_byDataType = Convert_DataType_Index(m_BlockList[t_index].m_DataType);
                    if (t_byDataType == 0)
                    {
                        m_abRWSize[m_BlockList[t_index].m_IO, 0] -= m_BlockList[t_index].m_Length;
                    }
                    else
                    {
                        m_abRWSize[m_BlockList[t_index].m_IO, 1] -= Convert.ToUInt16(m_BlockList[t_index].m_Length << (m_abDataTypeScale[t_byDataType] >> 1));
                    }

                    m_BlockList[t_index].m_IO = Convert.ToByte(cmbIOType.SelectedIndex);
                    m_BlockList[t_index].m_DataType = m_abDataTypeIndex[cmbDataType.SelectedIndex];
                    m_BlockList[t_index].m_Length = Convert.ToUInt16(nudLength.Value);

                    if (cmbDataType.SelectedIndex == 0)
                    {
                        m_abRWSize[cmbIOType.SelectedIndex, 0] += Convert.ToUInt16(nudLength.Value);
                        if (m_abRWSize[cmbIOType.SelectedIndex, 0] > m_iBitAreaSize)
                        {
                            m_sbyErrStatus = 3;
                            if (m_iErrIndex == -1) m_iErrIndex = e.ItemIndex;
                            MessageBox.Show(LanguageTool.LangFuncs.GetString("Bit Area size error"), LanguageTool.LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return;
                        }

                        // The total length is stored only after the area check passes.
                        m_BlockList[t_index].m_TotalLength = m_BlockList[t_index].m_Length;
                    }
                    else
                    {
                        UInt16 t_u16TotalLen = Convert.ToUInt16(m_BlockList[t_index].m_Length << (m_abDataTypeScale[cmbDataType.SelectedIndex] >> 1));
                        m_abRWSize[cmbIOType.SelectedIndex, 1] += t_u16TotalLen;
                        if (m_abRWSize[cmbIOType.SelectedIndex, 1] > m_iWordAreaSize)
                        {
                            m_sbyErrStatus = 4;
                            if (m_iErrIndex == -1) m_iErrIndex = e.ItemIndex;
                            MessageBox.Show(LanguageTool.LangFuncs.GetString("Word Area size error"), LanguageTool.LangFuncs.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return;
                        }

                        m_BlockList[t_index].m_TotalLength = t_u16TotalLen;
                    }

                    m_fValueModify = false;
                }
                if (m_fCommentModify)
                {
                    m_BlockList[t_index].m_Comment = tbComment.Text;
                    m_fCommentModify = false;
                }

                // The row is rewritten from the editor after every successful commit, whichever
                // parts changed.
                listViewBlock.Items[t_index].Text = tbName.Text;
                listViewBlock.Items[t_index].SubItems[1].Text = cmbIOType.Text;
                listViewBlock.Items[t_index].SubItems[2].Text = cmbDataType.Text;
                listViewBlock.Items[t_index].SubItems[3].Text = nudLength.Value.ToString();
                listViewBlock.Items[t_index].SubItems[4].Text = tbComment.Text;

                // Reaching here means the commit passed, so a pending error is cleared.
                if (m_iErrIndex != -1)
                {
                    m_iErrIndex = -1;
                    m_sbyErrStatus = 0;
                }

                Show_Used_Data_Size();
            }
            else
            {
                // If there are any errors with the selected item, do not update the information in the components
                if (m_sbyErrStatus > 0) { return; }

                // Loads the newly selected block; with an error pending, the editor keeps the
                // faulty values so they can be corrected.
                tbName.Text = m_BlockList[e.ItemIndex].m_Name;
                tbComment.Text = m_BlockList[e.ItemIndex].m_Comment;
                cmbIOType.SelectedIndex = m_BlockList[e.ItemIndex].m_IO;
                cmbDataType.SelectedIndex = Convert_DataType_Index(m_BlockList[e.ItemIndex].m_DataType);

                // The intermediate value differs from the stored length except when both it and
                // the maximum are 1: length 3 under maximum 7 goes 7 then 3, and length 7 under
                // maximum 7 goes 1 then 7.
                if ((m_BlockList[e.ItemIndex].m_Length + 1) > nudLength.Maximum)
                {
                    nudLength.Value = 1;
                }
                else
                {
                    nudLength.Value = nudLength.Maximum;
                }
                nudLength.Value = m_BlockList[e.ItemIndex].m_Length;
            }
        }

        /// <summary>
        /// Switching back to the communication page commits pending block edits; an error from this
        /// or from an earlier failed commit cancels any switch.
        /// </summary>
        private void tabCtrlCCLinkConfig_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Apply pending block changes when switching back to the communication page
            if (e.TabPageIndex == 0)
            {
                btnApply_Click(null, null);
            }

            // Unsuccessful switching operation
            if (m_sbyErrStatus != 0) e.Cancel = true;
        }

        /// <summary>
        /// Passes the read bit, read word, write bit and write word totals, in that order, to the
        /// parent form.
        /// </summary>
        private void Show_Used_Data_Size()
        {
            m_formParent.Display_RW_Used_Size_For_CCLink(m_abRWSize[0, 0], m_abRWSize[0, 1], m_abRWSize[1, 0], m_abRWSize[1, 1]);
        }
    }
}
