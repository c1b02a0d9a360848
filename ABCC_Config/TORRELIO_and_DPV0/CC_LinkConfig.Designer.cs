namespace ABCC_Config.TORRELIO_and_DPV0
{
    partial class CC_LinkConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelCCLinkCfg = new System.Windows.Forms.Panel();
            this.tabCtrlCCLinkConfig = new System.Windows.Forms.TabControl();
            this.tabPageCommunication = new System.Windows.Forms.TabPage();
            this.panelCommCfg = new System.Windows.Forms.Panel();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.labelCCLinkVer = new System.Windows.Forms.Label();
            this.cmbExtCycles = new System.Windows.Forms.ComboBox();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.cmbStations = new System.Windows.Forms.ComboBox();
            this.labelSlaveId = new System.Windows.Forms.Label();
            this.cmbCCLinkVer = new System.Windows.Forms.ComboBox();
            this.nudSlaveId = new System.Windows.Forms.NumericUpDown();
            this.labelExtCycles = new System.Windows.Forms.Label();
            this.labelStations = new System.Windows.Forms.Label();
            this.panelCommFun = new System.Windows.Forms.Panel();
            this.btnDefault = new System.Windows.Forms.Button();
            this.tabPageBlock = new System.Windows.Forms.TabPage();
            this.panelBlockCfg = new System.Windows.Forms.Panel();
            this.panelBlockOperate = new System.Windows.Forms.Panel();
            this.nudLength = new System.Windows.Forms.NumericUpDown();
            this.cmbDataType = new System.Windows.Forms.ComboBox();
            this.cmbIOType = new System.Windows.Forms.ComboBox();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.labelDataType = new System.Windows.Forms.Label();
            this.labelIOType = new System.Windows.Forms.Label();
            this.labelComment = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.panelBlockListView = new System.Windows.Forms.Panel();
            this.listViewBlock = new System.Windows.Forms.ListView();
            this.panelBlockFun = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNewBlock = new System.Windows.Forms.Button();
            this.gbDataSizeLimitInfo = new System.Windows.Forms.GroupBox();
            this.labelBitArea = new System.Windows.Forms.Label();
            this.labelWordArea = new System.Windows.Forms.Label();
            this.labelBitAreaSize = new System.Windows.Forms.Label();
            this.labelWordAreaSize = new System.Windows.Forms.Label();
            this.panelCCLinkCfg.SuspendLayout();
            this.tabCtrlCCLinkConfig.SuspendLayout();
            this.tabPageCommunication.SuspendLayout();
            this.panelCommCfg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlaveId)).BeginInit();
            this.panelCommFun.SuspendLayout();
            this.tabPageBlock.SuspendLayout();
            this.panelBlockCfg.SuspendLayout();
            this.panelBlockOperate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).BeginInit();
            this.panelBlockListView.SuspendLayout();
            this.panelBlockFun.SuspendLayout();
            this.gbDataSizeLimitInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCCLinkCfg
            // 
            this.panelCCLinkCfg.Controls.Add(this.tabCtrlCCLinkConfig);
            this.panelCCLinkCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCCLinkCfg.Location = new System.Drawing.Point(0, 0);
            this.panelCCLinkCfg.Name = "panelCCLinkCfg";
            this.panelCCLinkCfg.Size = new System.Drawing.Size(872, 531);
            this.panelCCLinkCfg.TabIndex = 0;
            // 
            // tabCtrlCCLinkConfig
            // 
            this.tabCtrlCCLinkConfig.Controls.Add(this.tabPageCommunication);
            this.tabCtrlCCLinkConfig.Controls.Add(this.tabPageBlock);
            this.tabCtrlCCLinkConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlCCLinkConfig.ItemSize = new System.Drawing.Size(90, 30);
            this.tabCtrlCCLinkConfig.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlCCLinkConfig.Name = "tabCtrlCCLinkConfig";
            this.tabCtrlCCLinkConfig.SelectedIndex = 0;
            this.tabCtrlCCLinkConfig.Size = new System.Drawing.Size(872, 531);
            this.tabCtrlCCLinkConfig.TabIndex = 1;
            this.tabCtrlCCLinkConfig.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtrlCCLinkConfig_Selecting);
            // 
            // tabPageCommunication
            // 
            this.tabPageCommunication.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCommunication.Controls.Add(this.panelCommCfg);
            this.tabPageCommunication.Controls.Add(this.panelCommFun);
            this.tabPageCommunication.Location = new System.Drawing.Point(4, 34);
            this.tabPageCommunication.Name = "tabPageCommunication";
            this.tabPageCommunication.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCommunication.Size = new System.Drawing.Size(864, 493);
            this.tabPageCommunication.TabIndex = 0;
            this.tabPageCommunication.Text = "Communication";
            // 
            // panelCommCfg
            // 
            this.panelCommCfg.Controls.Add(this.gbDataSizeLimitInfo);
            this.panelCommCfg.Controls.Add(this.cmbBaudRate);
            this.panelCommCfg.Controls.Add(this.labelCCLinkVer);
            this.panelCommCfg.Controls.Add(this.cmbExtCycles);
            this.panelCommCfg.Controls.Add(this.labelBaudRate);
            this.panelCommCfg.Controls.Add(this.cmbStations);
            this.panelCommCfg.Controls.Add(this.labelSlaveId);
            this.panelCommCfg.Controls.Add(this.cmbCCLinkVer);
            this.panelCommCfg.Controls.Add(this.nudSlaveId);
            this.panelCommCfg.Controls.Add(this.labelExtCycles);
            this.panelCommCfg.Controls.Add(this.labelStations);
            this.panelCommCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCommCfg.Location = new System.Drawing.Point(3, 3);
            this.panelCommCfg.Name = "panelCommCfg";
            this.panelCommCfg.Size = new System.Drawing.Size(708, 487);
            this.panelCommCfg.TabIndex = 1;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Items.AddRange(new object[] {
            "156 kbps",
            "625 kbps",
            "2.5 Mbps",
            "5 Mbps",
            "10 Mbps"});
            this.cmbBaudRate.Location = new System.Drawing.Point(233, 140);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(150, 22);
            this.cmbBaudRate.TabIndex = 5;
            this.cmbBaudRate.Tag = "BaudRate";
            // 
            // labelCCLinkVer
            // 
            this.labelCCLinkVer.Location = new System.Drawing.Point(3, 40);
            this.labelCCLinkVer.Name = "labelCCLinkVer";
            this.labelCCLinkVer.Size = new System.Drawing.Size(200, 22);
            this.labelCCLinkVer.TabIndex = 8;
            this.labelCCLinkVer.Text = "Version";
            this.labelCCLinkVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbExtCycles
            // 
            this.cmbExtCycles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExtCycles.FormattingEnabled = true;
            this.cmbExtCycles.Items.AddRange(new object[] {
            "01h",
            "02h",
            "04h",
            "08h"});
            this.cmbExtCycles.Location = new System.Drawing.Point(233, 240);
            this.cmbExtCycles.Name = "cmbExtCycles";
            this.cmbExtCycles.Size = new System.Drawing.Size(150, 22);
            this.cmbExtCycles.TabIndex = 7;
            this.cmbExtCycles.Tag = "Cycles";
            this.cmbExtCycles.SelectedIndexChanged += new System.EventHandler(this.cmbExtCycles_SelectedIndexChanged);
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.Location = new System.Drawing.Point(3, 140);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(200, 22);
            this.labelBaudRate.TabIndex = 10;
            this.labelBaudRate.Text = "Baud Rate";
            this.labelBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbStations
            // 
            this.cmbStations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStations.FormattingEnabled = true;
            this.cmbStations.Items.AddRange(new object[] {
            "01h",
            "02h",
            "03h",
            "04h"});
            this.cmbStations.Location = new System.Drawing.Point(233, 190);
            this.cmbStations.Name = "cmbStations";
            this.cmbStations.Size = new System.Drawing.Size(150, 22);
            this.cmbStations.TabIndex = 6;
            this.cmbStations.Tag = "Stations";
            this.cmbStations.SelectedIndexChanged += new System.EventHandler(this.cmbStations_SelectedIndexChanged);
            // 
            // labelSlaveId
            // 
            this.labelSlaveId.Location = new System.Drawing.Point(3, 90);
            this.labelSlaveId.Name = "labelSlaveId";
            this.labelSlaveId.Size = new System.Drawing.Size(200, 22);
            this.labelSlaveId.TabIndex = 9;
            this.labelSlaveId.Text = "ID Address";
            this.labelSlaveId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbCCLinkVer
            // 
            this.cmbCCLinkVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCCLinkVer.FormattingEnabled = true;
            this.cmbCCLinkVer.Items.AddRange(new object[] {
            "V1.10",
            "V2.0"});
            this.cmbCCLinkVer.Location = new System.Drawing.Point(233, 40);
            this.cmbCCLinkVer.Name = "cmbCCLinkVer";
            this.cmbCCLinkVer.Size = new System.Drawing.Size(150, 22);
            this.cmbCCLinkVer.TabIndex = 3;
            this.cmbCCLinkVer.Tag = "Version";
            this.cmbCCLinkVer.SelectedIndexChanged += new System.EventHandler(this.cmbCCLinkVer_SelectedIndexChanged);
            // 
            // nudSlaveId
            // 
            this.nudSlaveId.Location = new System.Drawing.Point(233, 90);
            this.nudSlaveId.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nudSlaveId.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSlaveId.Name = "nudSlaveId";
            this.nudSlaveId.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.nudSlaveId.Size = new System.Drawing.Size(150, 22);
            this.nudSlaveId.TabIndex = 4;
            this.nudSlaveId.Tag = "SlaveId";
            this.nudSlaveId.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.nudSlaveId.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelExtCycles
            // 
            this.labelExtCycles.Location = new System.Drawing.Point(3, 240);
            this.labelExtCycles.Name = "labelExtCycles";
            this.labelExtCycles.Size = new System.Drawing.Size(200, 22);
            this.labelExtCycles.TabIndex = 12;
            this.labelExtCycles.Text = "Number of extension cycles";
            this.labelExtCycles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelStations
            // 
            this.labelStations.Location = new System.Drawing.Point(3, 190);
            this.labelStations.Name = "labelStations";
            this.labelStations.Size = new System.Drawing.Size(200, 22);
            this.labelStations.TabIndex = 11;
            this.labelStations.Text = "Number of Occupied Stations";
            this.labelStations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelCommFun
            // 
            this.panelCommFun.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCommFun.Controls.Add(this.btnDefault);
            this.panelCommFun.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCommFun.Location = new System.Drawing.Point(711, 3);
            this.panelCommFun.Name = "panelCommFun";
            this.panelCommFun.Size = new System.Drawing.Size(150, 487);
            this.panelCommFun.TabIndex = 2;
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(26, 29);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(100, 32);
            this.btnDefault.TabIndex = 1;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // tabPageBlock
            // 
            this.tabPageBlock.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageBlock.Controls.Add(this.panelBlockCfg);
            this.tabPageBlock.Controls.Add(this.panelBlockFun);
            this.tabPageBlock.Location = new System.Drawing.Point(4, 34);
            this.tabPageBlock.Name = "tabPageBlock";
            this.tabPageBlock.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBlock.Size = new System.Drawing.Size(864, 493);
            this.tabPageBlock.TabIndex = 1;
            this.tabPageBlock.Text = "Block";
            // 
            // panelBlockCfg
            // 
            this.panelBlockCfg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelBlockCfg.Controls.Add(this.panelBlockOperate);
            this.panelBlockCfg.Controls.Add(this.panelBlockListView);
            this.panelBlockCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBlockCfg.Location = new System.Drawing.Point(3, 3);
            this.panelBlockCfg.Name = "panelBlockCfg";
            this.panelBlockCfg.Size = new System.Drawing.Size(708, 487);
            this.panelBlockCfg.TabIndex = 1;
            // 
            // panelBlockOperate
            // 
            this.panelBlockOperate.Controls.Add(this.nudLength);
            this.panelBlockOperate.Controls.Add(this.cmbDataType);
            this.panelBlockOperate.Controls.Add(this.cmbIOType);
            this.panelBlockOperate.Controls.Add(this.tbComment);
            this.panelBlockOperate.Controls.Add(this.tbName);
            this.panelBlockOperate.Controls.Add(this.labelLength);
            this.panelBlockOperate.Controls.Add(this.labelDataType);
            this.panelBlockOperate.Controls.Add(this.labelIOType);
            this.panelBlockOperate.Controls.Add(this.labelComment);
            this.panelBlockOperate.Controls.Add(this.labelName);
            this.panelBlockOperate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBlockOperate.Location = new System.Drawing.Point(0, 205);
            this.panelBlockOperate.Name = "panelBlockOperate";
            this.panelBlockOperate.Size = new System.Drawing.Size(704, 278);
            this.panelBlockOperate.TabIndex = 0;
            // 
            // nudLength
            // 
            this.nudLength.Location = new System.Drawing.Point(257, 195);
            this.nudLength.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLength.Name = "nudLength";
            this.nudLength.Size = new System.Drawing.Size(150, 22);
            this.nudLength.TabIndex = 5;
            this.nudLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLength.ValueChanged += new System.EventHandler(this.nudLength_ValueChanged);
            this.nudLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudLength_KeyPress);
            // 
            // cmbDataType
            // 
            this.cmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataType.FormattingEnabled = true;
            this.cmbDataType.Location = new System.Drawing.Point(257, 155);
            this.cmbDataType.Name = "cmbDataType";
            this.cmbDataType.Size = new System.Drawing.Size(150, 22);
            this.cmbDataType.TabIndex = 4;
            this.cmbDataType.SelectedIndexChanged += new System.EventHandler(this.cmbDataType_SelectedIndexChanged);
            // 
            // cmbIOType
            // 
            this.cmbIOType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIOType.FormattingEnabled = true;
            this.cmbIOType.Items.AddRange(new object[] {
            "Read",
            "Write"});
            this.cmbIOType.Location = new System.Drawing.Point(257, 115);
            this.cmbIOType.Name = "cmbIOType";
            this.cmbIOType.Size = new System.Drawing.Size(150, 22);
            this.cmbIOType.TabIndex = 3;
            this.cmbIOType.SelectedIndexChanged += new System.EventHandler(this.cmbIOType_SelectedIndexChanged);
            // 
            // tbComment
            // 
            this.tbComment.Location = new System.Drawing.Point(257, 76);
            this.tbComment.MaxLength = 40;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(355, 22);
            this.tbComment.TabIndex = 2;
            this.tbComment.TextChanged += new System.EventHandler(this.tbComment_TextChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(257, 35);
            this.tbName.MaxLength = 40;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(355, 22);
            this.tbName.TabIndex = 1;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            this.tbName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbName_KeyPress);
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(12, 195);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(200, 22);
            this.labelLength.TabIndex = 11;
            this.labelLength.Text = "Length";
            this.labelLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDataType
            // 
            this.labelDataType.Location = new System.Drawing.Point(12, 155);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(200, 22);
            this.labelDataType.TabIndex = 10;
            this.labelDataType.Text = "Data Type";
            this.labelDataType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelIOType
            // 
            this.labelIOType.Location = new System.Drawing.Point(12, 115);
            this.labelIOType.Name = "labelIOType";
            this.labelIOType.Size = new System.Drawing.Size(200, 22);
            this.labelIOType.TabIndex = 9;
            this.labelIOType.Text = "I/O Type";
            this.labelIOType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(12, 75);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(200, 22);
            this.labelComment.TabIndex = 8;
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 35);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(200, 22);
            this.labelName.TabIndex = 7;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelBlockListView
            // 
            this.panelBlockListView.Controls.Add(this.listViewBlock);
            this.panelBlockListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBlockListView.Location = new System.Drawing.Point(0, 0);
            this.panelBlockListView.Name = "panelBlockListView";
            this.panelBlockListView.Size = new System.Drawing.Size(704, 205);
            this.panelBlockListView.TabIndex = 0;
            // 
            // listViewBlock
            // 
            this.listViewBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewBlock.FullRowSelect = true;
            this.listViewBlock.GridLines = true;
            this.listViewBlock.HideSelection = false;
            this.listViewBlock.Location = new System.Drawing.Point(0, 0);
            this.listViewBlock.MultiSelect = false;
            this.listViewBlock.Name = "listViewBlock";
            this.listViewBlock.Size = new System.Drawing.Size(704, 205);
            this.listViewBlock.TabIndex = 0;
            this.listViewBlock.UseCompatibleStateImageBehavior = false;
            this.listViewBlock.View = System.Windows.Forms.View.Details;
            this.listViewBlock.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewBlock_ItemSelectionChanged);
            // 
            // panelBlockFun
            // 
            this.panelBlockFun.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBlockFun.Controls.Add(this.btnApply);
            this.panelBlockFun.Controls.Add(this.btnDeleteAll);
            this.panelBlockFun.Controls.Add(this.btnDelete);
            this.panelBlockFun.Controls.Add(this.btnNewBlock);
            this.panelBlockFun.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBlockFun.Location = new System.Drawing.Point(711, 3);
            this.panelBlockFun.Name = "panelBlockFun";
            this.panelBlockFun.Size = new System.Drawing.Size(150, 487);
            this.panelBlockFun.TabIndex = 3;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(25, 185);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(100, 32);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Location = new System.Drawing.Point(25, 130);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(100, 32);
            this.btnDeleteAll.TabIndex = 2;
            this.btnDeleteAll.Text = "Delete All";
            this.btnDeleteAll.UseVisualStyleBackColor = true;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(25, 75);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 32);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNewBlock
            // 
            this.btnNewBlock.Location = new System.Drawing.Point(25, 20);
            this.btnNewBlock.Name = "btnNewBlock";
            this.btnNewBlock.Size = new System.Drawing.Size(100, 32);
            this.btnNewBlock.TabIndex = 0;
            this.btnNewBlock.Text = "New Block";
            this.btnNewBlock.UseVisualStyleBackColor = true;
            this.btnNewBlock.Click += new System.EventHandler(this.btnNewBlock_Click);
            // 
            // gbDataSizeLimitInfo
            // 
            this.gbDataSizeLimitInfo.Controls.Add(this.labelWordAreaSize);
            this.gbDataSizeLimitInfo.Controls.Add(this.labelBitAreaSize);
            this.gbDataSizeLimitInfo.Controls.Add(this.labelWordArea);
            this.gbDataSizeLimitInfo.Controls.Add(this.labelBitArea);
            this.gbDataSizeLimitInfo.Location = new System.Drawing.Point(43, 290);
            this.gbDataSizeLimitInfo.Name = "gbDataSizeLimitInfo";
            this.gbDataSizeLimitInfo.Size = new System.Drawing.Size(340, 100);
            this.gbDataSizeLimitInfo.TabIndex = 13;
            this.gbDataSizeLimitInfo.TabStop = false;
            // 
            // labelBitArea
            // 
            this.labelBitArea.AutoSize = true;
            this.labelBitArea.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBitArea.Location = new System.Drawing.Point(20, 25);
            this.labelBitArea.Name = "labelBitArea";
            this.labelBitArea.Size = new System.Drawing.Size(86, 14);
            this.labelBitArea.TabIndex = 0;
            this.labelBitArea.Text = "Bit Area limit";
            // 
            // labelWordArea
            // 
            this.labelWordArea.AutoSize = true;
            this.labelWordArea.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWordArea.Location = new System.Drawing.Point(20, 60);
            this.labelWordArea.Name = "labelWordArea";
            this.labelWordArea.Size = new System.Drawing.Size(102, 14);
            this.labelWordArea.TabIndex = 1;
            this.labelWordArea.Text = "Word Area limit";
            // 
            // labelBitAreaSize
            // 
            this.labelBitAreaSize.AutoSize = true;
            this.labelBitAreaSize.Location = new System.Drawing.Point(125, 25);
            this.labelBitAreaSize.Name = "labelBitAreaSize";
            this.labelBitAreaSize.Size = new System.Drawing.Size(38, 14);
            this.labelBitAreaSize.TabIndex = 2;
            this.labelBitAreaSize.Text = "label3";
            // 
            // labelWordAreaSize
            // 
            this.labelWordAreaSize.AutoSize = true;
            this.labelWordAreaSize.Location = new System.Drawing.Point(125, 60);
            this.labelWordAreaSize.Name = "labelWordAreaSize";
            this.labelWordAreaSize.Size = new System.Drawing.Size(38, 14);
            this.labelWordAreaSize.TabIndex = 3;
            this.labelWordAreaSize.Text = "label4";
            // 
            // CC_LinkConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelCCLinkCfg);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CC_LinkConfig";
            this.Size = new System.Drawing.Size(872, 531);
            this.Load += new System.EventHandler(this.CC_LinkConfig_Load);
            this.panelCCLinkCfg.ResumeLayout(false);
            this.tabCtrlCCLinkConfig.ResumeLayout(false);
            this.tabPageCommunication.ResumeLayout(false);
            this.panelCommCfg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSlaveId)).EndInit();
            this.panelCommFun.ResumeLayout(false);
            this.tabPageBlock.ResumeLayout(false);
            this.panelBlockCfg.ResumeLayout(false);
            this.panelBlockOperate.ResumeLayout(false);
            this.panelBlockOperate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).EndInit();
            this.panelBlockListView.ResumeLayout(false);
            this.panelBlockFun.ResumeLayout(false);
            this.gbDataSizeLimitInfo.ResumeLayout(false);
            this.gbDataSizeLimitInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelCCLinkCfg;
        private System.Windows.Forms.TabControl tabCtrlCCLinkConfig;
        private System.Windows.Forms.TabPage tabPageCommunication;
        private System.Windows.Forms.ComboBox cmbExtCycles;
        private System.Windows.Forms.ComboBox cmbStations;
        private System.Windows.Forms.ComboBox cmbCCLinkVer;
        private System.Windows.Forms.Label labelExtCycles;
        private System.Windows.Forms.Label labelStations;
        private System.Windows.Forms.Label labelCCLinkVer;
        private System.Windows.Forms.NumericUpDown nudSlaveId;
        private System.Windows.Forms.Label labelSlaveId;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.TabPage tabPageBlock;
        private System.Windows.Forms.Panel panelCommFun;
        private System.Windows.Forms.Panel panelCommCfg;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Panel panelBlockCfg;
        private System.Windows.Forms.Panel panelBlockOperate;
        private System.Windows.Forms.NumericUpDown nudLength;
        private System.Windows.Forms.ComboBox cmbDataType;
        private System.Windows.Forms.ComboBox cmbIOType;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.Label labelIOType;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Panel panelBlockListView;
        private System.Windows.Forms.ListView listViewBlock;
        private System.Windows.Forms.Panel panelBlockFun;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnDeleteAll;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnNewBlock;
        private System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.GroupBox gbDataSizeLimitInfo;
        private System.Windows.Forms.Label labelWordAreaSize;
        private System.Windows.Forms.Label labelBitAreaSize;
        private System.Windows.Forms.Label labelWordArea;
        private System.Windows.Forms.Label labelBitArea;
    }
}
