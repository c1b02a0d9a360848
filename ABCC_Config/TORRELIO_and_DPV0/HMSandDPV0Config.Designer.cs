using System.Collections.Generic;
using System.Windows.Forms;

namespace ABCC_Config.TORRELIO_and_DPV0
{
    partial class HMSandDPV0Config
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HMSandDPV0Config));
            this.tabCtrlCfg = new System.Windows.Forms.TabControl();
            this.tabPageCommunication = new System.Windows.Forms.TabPage();
            this.panelCommCfg = new System.Windows.Forms.Panel();
            this.panelDHCP = new System.Windows.Forms.Panel();
            this.cmbDHCP = new System.Windows.Forms.ComboBox();
            this.labelDHCP = new System.Windows.Forms.Label();
            this.panelGateway = new System.Windows.Forms.Panel();
            this.ipCtrlGateway = new ABCC_Config.IPAddressCtrl(this.components);
            this.labelGateway = new System.Windows.Forms.Label();
            this.panelSubnet = new System.Windows.Forms.Panel();
            this.ipCtrlSubnet = new ABCC_Config.IPAddressCtrl(this.components);
            this.labelSubnet = new System.Windows.Forms.Label();
            this.panelIP = new System.Windows.Forms.Panel();
            this.labelIP = new System.Windows.Forms.Label();
            this.ipCtrlIP = new ABCC_Config.IPAddressCtrl(this.components);
            this.panelDeviceMode = new System.Windows.Forms.Panel();
            this.cmbDeviceMode = new System.Windows.Forms.ComboBox();
            this.labelDeviceMode = new System.Windows.Forms.Label();
            this.panelLSS = new System.Windows.Forms.Panel();
            this.labelLSS = new System.Windows.Forms.Label();
            this.checkBoxLSS = new System.Windows.Forms.CheckBox();
            this.panelParity = new System.Windows.Forms.Panel();
            this.cmbParity = new System.Windows.Forms.ComboBox();
            this.labelParity = new System.Windows.Forms.Label();
            this.panelStop = new System.Windows.Forms.Panel();
            this.cmbStop = new System.Windows.Forms.ComboBox();
            this.labelStop = new System.Windows.Forms.Label();
            this.panelBaudRate = new System.Windows.Forms.Panel();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.panelSlaveId = new System.Windows.Forms.Panel();
            this.numudSlaveId = new System.Windows.Forms.NumericUpDown();
            this.labelSlaveId = new System.Windows.Forms.Label();
            this.panelCommFun = new System.Windows.Forms.Panel();
            this.btnDefault = new System.Windows.Forms.Button();
            this.tabPageBlock = new System.Windows.Forms.TabPage();
            this.panelBlockCfg = new System.Windows.Forms.Panel();
            this.panelBlockOperate = new System.Windows.Forms.Panel();
            this.numudLength = new System.Windows.Forms.NumericUpDown();
            this.cmbExtend = new System.Windows.Forms.ComboBox();
            this.cmbDataType = new System.Windows.Forms.ComboBox();
            this.cmbIOType = new System.Windows.Forms.ComboBox();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelExtend = new System.Windows.Forms.Label();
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
            this.panelAbccCfg = new System.Windows.Forms.Panel();
            this.tabCtrlCfg.SuspendLayout();
            this.tabPageCommunication.SuspendLayout();
            this.panelCommCfg.SuspendLayout();
            this.panelDHCP.SuspendLayout();
            this.panelGateway.SuspendLayout();
            this.panelSubnet.SuspendLayout();
            this.panelIP.SuspendLayout();
            this.panelDeviceMode.SuspendLayout();
            this.panelLSS.SuspendLayout();
            this.panelParity.SuspendLayout();
            this.panelStop.SuspendLayout();
            this.panelBaudRate.SuspendLayout();
            this.panelSlaveId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numudSlaveId)).BeginInit();
            this.panelCommFun.SuspendLayout();
            this.tabPageBlock.SuspendLayout();
            this.panelBlockCfg.SuspendLayout();
            this.panelBlockOperate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numudLength)).BeginInit();
            this.panelBlockListView.SuspendLayout();
            this.panelBlockFun.SuspendLayout();
            this.panelAbccCfg.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlCfg
            // 
            this.tabCtrlCfg.Controls.Add(this.tabPageCommunication);
            this.tabCtrlCfg.Controls.Add(this.tabPageBlock);
            this.tabCtrlCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlCfg.ItemSize = new System.Drawing.Size(90, 30);
            this.tabCtrlCfg.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlCfg.Name = "tabCtrlCfg";
            this.tabCtrlCfg.SelectedIndex = 0;
            this.tabCtrlCfg.Size = new System.Drawing.Size(872, 531);
            this.tabCtrlCfg.TabIndex = 2;
            this.tabCtrlCfg.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtrlCfg_Selecting);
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
            this.panelCommCfg.Controls.Add(this.panelDHCP);
            this.panelCommCfg.Controls.Add(this.panelGateway);
            this.panelCommCfg.Controls.Add(this.panelSubnet);
            this.panelCommCfg.Controls.Add(this.panelIP);
            this.panelCommCfg.Controls.Add(this.panelDeviceMode);
            this.panelCommCfg.Controls.Add(this.panelLSS);
            this.panelCommCfg.Controls.Add(this.panelParity);
            this.panelCommCfg.Controls.Add(this.panelStop);
            this.panelCommCfg.Controls.Add(this.panelBaudRate);
            this.panelCommCfg.Controls.Add(this.panelSlaveId);
            this.panelCommCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCommCfg.Location = new System.Drawing.Point(3, 3);
            this.panelCommCfg.Name = "panelCommCfg";
            this.panelCommCfg.Size = new System.Drawing.Size(708, 487);
            this.panelCommCfg.TabIndex = 0;
            // 
            // panelDHCP
            // 
            this.panelDHCP.Controls.Add(this.cmbDHCP);
            this.panelDHCP.Controls.Add(this.labelDHCP);
            this.panelDHCP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDHCP.Location = new System.Drawing.Point(0, 540);
            this.panelDHCP.Name = "panelDHCP";
            this.panelDHCP.Size = new System.Drawing.Size(708, 0);
            this.panelDHCP.TabIndex = 30;
            // 
            // cmbDHCP
            // 
            this.cmbDHCP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDHCP.FormattingEnabled = true;
            this.cmbDHCP.Location = new System.Drawing.Point(235, 19);
            this.cmbDHCP.Name = "cmbDHCP";
            this.cmbDHCP.Size = new System.Drawing.Size(150, 22);
            this.cmbDHCP.TabIndex = 2;
            this.cmbDHCP.Tag = "DHCP";
            // 
            // labelDHCP
            // 
            this.labelDHCP.Location = new System.Drawing.Point(5, 19);
            this.labelDHCP.Name = "labelDHCP";
            this.labelDHCP.Size = new System.Drawing.Size(200, 22);
            this.labelDHCP.TabIndex = 1;
            this.labelDHCP.Text = "DHCP";
            this.labelDHCP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelGateway
            // 
            this.panelGateway.Controls.Add(this.ipCtrlGateway);
            this.panelGateway.Controls.Add(this.labelGateway);
            this.panelGateway.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGateway.Location = new System.Drawing.Point(0, 480);
            this.panelGateway.Name = "panelGateway";
            this.panelGateway.Size = new System.Drawing.Size(708, 60);
            this.panelGateway.TabIndex = 29;
            // 
            // ipCtrlGateway
            // 
            this.ipCtrlGateway.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ipCtrlGateway.IPAddress = ((System.Net.IPAddress)(resources.GetObject("ipCtrlGateway.IPAddress")));
            this.ipCtrlGateway.Location = new System.Drawing.Point(235, 19);
            this.ipCtrlGateway.Name = "ipCtrlGateway";
            this.ipCtrlGateway.Size = new System.Drawing.Size(150, 22);
            this.ipCtrlGateway.TabIndex = 23;
            this.ipCtrlGateway.Tag = "DefGateway";
            this.ipCtrlGateway.Text = "255.255.255.0";
            // 
            // labelGateway
            // 
            this.labelGateway.Location = new System.Drawing.Point(5, 19);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(200, 22);
            this.labelGateway.TabIndex = 1;
            this.labelGateway.Text = "Gateway";
            this.labelGateway.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelSubnet
            // 
            this.panelSubnet.Controls.Add(this.ipCtrlSubnet);
            this.panelSubnet.Controls.Add(this.labelSubnet);
            this.panelSubnet.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSubnet.Location = new System.Drawing.Point(0, 420);
            this.panelSubnet.Name = "panelSubnet";
            this.panelSubnet.Size = new System.Drawing.Size(708, 60);
            this.panelSubnet.TabIndex = 28;
            // 
            // ipCtrlSubnet
            // 
            this.ipCtrlSubnet.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ipCtrlSubnet.IPAddress = ((System.Net.IPAddress)(resources.GetObject("ipCtrlSubnet.IPAddress")));
            this.ipCtrlSubnet.Location = new System.Drawing.Point(235, 19);
            this.ipCtrlSubnet.Name = "ipCtrlSubnet";
            this.ipCtrlSubnet.Size = new System.Drawing.Size(150, 22);
            this.ipCtrlSubnet.TabIndex = 23;
            this.ipCtrlSubnet.Tag = "SubnetMask";
            this.ipCtrlSubnet.Text = "255.255.255.0";
            // 
            // labelSubnet
            // 
            this.labelSubnet.Location = new System.Drawing.Point(5, 19);
            this.labelSubnet.Name = "labelSubnet";
            this.labelSubnet.Size = new System.Drawing.Size(200, 22);
            this.labelSubnet.TabIndex = 1;
            this.labelSubnet.Text = "Subnet Mask";
            this.labelSubnet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelIP
            // 
            this.panelIP.Controls.Add(this.labelIP);
            this.panelIP.Controls.Add(this.ipCtrlIP);
            this.panelIP.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelIP.Location = new System.Drawing.Point(0, 360);
            this.panelIP.Name = "panelIP";
            this.panelIP.Size = new System.Drawing.Size(708, 60);
            this.panelIP.TabIndex = 27;
            // 
            // labelIP
            // 
            this.labelIP.Location = new System.Drawing.Point(5, 19);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(200, 22);
            this.labelIP.TabIndex = 1;
            this.labelIP.Text = "IP Address";
            this.labelIP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ipCtrlIP
            // 
            this.ipCtrlIP.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ipCtrlIP.IPAddress = ((System.Net.IPAddress)(resources.GetObject("ipCtrlIP.IPAddress")));
            this.ipCtrlIP.Location = new System.Drawing.Point(235, 19);
            this.ipCtrlIP.Name = "ipCtrlIP";
            this.ipCtrlIP.Size = new System.Drawing.Size(150, 22);
            this.ipCtrlIP.TabIndex = 22;
            this.ipCtrlIP.Tag = "IPAddress";
            this.ipCtrlIP.Text = "255.255.255.0";
            // 
            // panelDeviceMode
            // 
            this.panelDeviceMode.Controls.Add(this.cmbDeviceMode);
            this.panelDeviceMode.Controls.Add(this.labelDeviceMode);
            this.panelDeviceMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDeviceMode.Location = new System.Drawing.Point(0, 300);
            this.panelDeviceMode.Name = "panelDeviceMode";
            this.panelDeviceMode.Size = new System.Drawing.Size(708, 60);
            this.panelDeviceMode.TabIndex = 26;
            // 
            // cmbDeviceMode
            // 
            this.cmbDeviceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeviceMode.FormattingEnabled = true;
            this.cmbDeviceMode.Location = new System.Drawing.Point(235, 19);
            this.cmbDeviceMode.Name = "cmbDeviceMode";
            this.cmbDeviceMode.Size = new System.Drawing.Size(150, 22);
            this.cmbDeviceMode.TabIndex = 2;
            this.cmbDeviceMode.Tag = "DeviceMode";
            this.cmbDeviceMode.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceMode_SelectedIndexChanged);
            // 
            // labelDeviceMode
            // 
            this.labelDeviceMode.Location = new System.Drawing.Point(5, 19);
            this.labelDeviceMode.Name = "labelDeviceMode";
            this.labelDeviceMode.Size = new System.Drawing.Size(200, 22);
            this.labelDeviceMode.TabIndex = 1;
            this.labelDeviceMode.Text = "Device Mode";
            this.labelDeviceMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelLSS
            // 
            this.panelLSS.Controls.Add(this.labelLSS);
            this.panelLSS.Controls.Add(this.checkBoxLSS);
            this.panelLSS.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLSS.Location = new System.Drawing.Point(0, 240);
            this.panelLSS.Name = "panelLSS";
            this.panelLSS.Size = new System.Drawing.Size(708, 60);
            this.panelLSS.TabIndex = 25;
            // 
            // labelLSS
            // 
            this.labelLSS.Location = new System.Drawing.Point(5, 19);
            this.labelLSS.Name = "labelLSS";
            this.labelLSS.Size = new System.Drawing.Size(200, 22);
            this.labelLSS.TabIndex = 2;
            this.labelLSS.Text = "Enforce LSS at Startup";
            this.labelLSS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxLSS
            // 
            this.checkBoxLSS.Location = new System.Drawing.Point(235, 19);
            this.checkBoxLSS.Name = "checkBoxLSS";
            this.checkBoxLSS.Size = new System.Drawing.Size(30, 22);
            this.checkBoxLSS.TabIndex = 0;
            this.checkBoxLSS.Tag = "LSS";
            this.checkBoxLSS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxLSS.UseVisualStyleBackColor = true;
            this.checkBoxLSS.CheckedChanged += new System.EventHandler(this.checkBoxLSS_CheckedChanged);
            // 
            // panelParity
            // 
            this.panelParity.Controls.Add(this.cmbParity);
            this.panelParity.Controls.Add(this.labelParity);
            this.panelParity.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParity.Location = new System.Drawing.Point(0, 180);
            this.panelParity.Name = "panelParity";
            this.panelParity.Size = new System.Drawing.Size(708, 60);
            this.panelParity.TabIndex = 24;
            // 
            // cmbParity
            // 
            this.cmbParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParity.FormattingEnabled = true;
            this.cmbParity.Location = new System.Drawing.Point(235, 19);
            this.cmbParity.Name = "cmbParity";
            this.cmbParity.Size = new System.Drawing.Size(150, 22);
            this.cmbParity.TabIndex = 3;
            this.cmbParity.Tag = "Parity";
            // 
            // labelParity
            // 
            this.labelParity.Location = new System.Drawing.Point(5, 19);
            this.labelParity.Name = "labelParity";
            this.labelParity.Size = new System.Drawing.Size(200, 22);
            this.labelParity.TabIndex = 1;
            this.labelParity.Text = "Parity";
            this.labelParity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelStop
            // 
            this.panelStop.Controls.Add(this.cmbStop);
            this.panelStop.Controls.Add(this.labelStop);
            this.panelStop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelStop.Location = new System.Drawing.Point(0, 120);
            this.panelStop.Name = "panelStop";
            this.panelStop.Size = new System.Drawing.Size(708, 60);
            this.panelStop.TabIndex = 23;
            // 
            // cmbStop
            // 
            this.cmbStop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStop.FormattingEnabled = true;
            this.cmbStop.Location = new System.Drawing.Point(235, 19);
            this.cmbStop.Name = "cmbStop";
            this.cmbStop.Size = new System.Drawing.Size(150, 22);
            this.cmbStop.TabIndex = 3;
            this.cmbStop.Tag = "Stop";
            // 
            // labelStop
            // 
            this.labelStop.Location = new System.Drawing.Point(5, 19);
            this.labelStop.Name = "labelStop";
            this.labelStop.Size = new System.Drawing.Size(200, 22);
            this.labelStop.TabIndex = 1;
            this.labelStop.Text = "Stop";
            this.labelStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelBaudRate
            // 
            this.panelBaudRate.Controls.Add(this.cmbBaudRate);
            this.panelBaudRate.Controls.Add(this.labelBaudRate);
            this.panelBaudRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBaudRate.Location = new System.Drawing.Point(0, 60);
            this.panelBaudRate.Name = "panelBaudRate";
            this.panelBaudRate.Size = new System.Drawing.Size(708, 60);
            this.panelBaudRate.TabIndex = 22;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Location = new System.Drawing.Point(235, 19);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(150, 22);
            this.cmbBaudRate.TabIndex = 2;
            this.cmbBaudRate.Tag = "BaudRate";
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.Location = new System.Drawing.Point(5, 19);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(200, 22);
            this.labelBaudRate.TabIndex = 1;
            this.labelBaudRate.Text = "Baud Rate";
            this.labelBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelSlaveId
            // 
            this.panelSlaveId.Controls.Add(this.numudSlaveId);
            this.panelSlaveId.Controls.Add(this.labelSlaveId);
            this.panelSlaveId.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSlaveId.Location = new System.Drawing.Point(0, 0);
            this.panelSlaveId.Name = "panelSlaveId";
            this.panelSlaveId.Size = new System.Drawing.Size(708, 60);
            this.panelSlaveId.TabIndex = 21;
            // 
            // numudSlaveId
            // 
            this.numudSlaveId.Location = new System.Drawing.Point(235, 19);
            this.numudSlaveId.Name = "numudSlaveId";
            this.numudSlaveId.Size = new System.Drawing.Size(150, 22);
            this.numudSlaveId.TabIndex = 1;
            this.numudSlaveId.Tag = "SlaveId";
            this.numudSlaveId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSlaveId
            // 
            this.labelSlaveId.Location = new System.Drawing.Point(5, 19);
            this.labelSlaveId.Name = "labelSlaveId";
            this.labelSlaveId.Size = new System.Drawing.Size(200, 22);
            this.labelSlaveId.TabIndex = 0;
            this.labelSlaveId.Text = "ID Address";
            this.labelSlaveId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelCommFun
            // 
            this.panelCommFun.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCommFun.Controls.Add(this.btnDefault);
            this.panelCommFun.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCommFun.Location = new System.Drawing.Point(711, 3);
            this.panelCommFun.Name = "panelCommFun";
            this.panelCommFun.Size = new System.Drawing.Size(150, 487);
            this.panelCommFun.TabIndex = 0;
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(25, 20);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(100, 32);
            this.btnDefault.TabIndex = 0;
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
            this.panelBlockOperate.Controls.Add(this.numudLength);
            this.panelBlockOperate.Controls.Add(this.cmbExtend);
            this.panelBlockOperate.Controls.Add(this.cmbDataType);
            this.panelBlockOperate.Controls.Add(this.cmbIOType);
            this.panelBlockOperate.Controls.Add(this.textBoxComment);
            this.panelBlockOperate.Controls.Add(this.textBoxName);
            this.panelBlockOperate.Controls.Add(this.labelExtend);
            this.panelBlockOperate.Controls.Add(this.labelLength);
            this.panelBlockOperate.Controls.Add(this.labelDataType);
            this.panelBlockOperate.Controls.Add(this.labelIOType);
            this.panelBlockOperate.Controls.Add(this.labelComment);
            this.panelBlockOperate.Controls.Add(this.labelName);
            this.panelBlockOperate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBlockOperate.Location = new System.Drawing.Point(0, 205);
            this.panelBlockOperate.Name = "panelBlockOperate";
            this.panelBlockOperate.Size = new System.Drawing.Size(704, 278);
            this.panelBlockOperate.TabIndex = 1;
            // 
            // numudLength
            // 
            this.numudLength.Location = new System.Drawing.Point(257, 195);
            this.numudLength.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.numudLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numudLength.Name = "numudLength";
            this.numudLength.Size = new System.Drawing.Size(150, 22);
            this.numudLength.TabIndex = 14;
            this.numudLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numudLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numudLength.ValueChanged += new System.EventHandler(this.numudLength_ValueChanged);
            this.numudLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numudLength_KeyPress);
            // 
            // cmbExtend
            // 
            this.cmbExtend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExtend.FormattingEnabled = true;
            this.cmbExtend.Location = new System.Drawing.Point(257, 235);
            this.cmbExtend.Name = "cmbExtend";
            this.cmbExtend.Size = new System.Drawing.Size(150, 22);
            this.cmbExtend.TabIndex = 13;
            this.cmbExtend.SelectedIndexChanged += new System.EventHandler(this.cmbExtend_SelectedIndexChanged);
            // 
            // cmbDataType
            // 
            this.cmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataType.FormattingEnabled = true;
            this.cmbDataType.Location = new System.Drawing.Point(257, 155);
            this.cmbDataType.Name = "cmbDataType";
            this.cmbDataType.Size = new System.Drawing.Size(150, 22);
            this.cmbDataType.TabIndex = 12;
            this.cmbDataType.SelectedIndexChanged += new System.EventHandler(this.cmbDataType_SelectedIndexChanged);
            // 
            // cmbIOType
            // 
            this.cmbIOType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIOType.FormattingEnabled = true;
            this.cmbIOType.Location = new System.Drawing.Point(257, 115);
            this.cmbIOType.Name = "cmbIOType";
            this.cmbIOType.Size = new System.Drawing.Size(150, 22);
            this.cmbIOType.TabIndex = 11;
            this.cmbIOType.SelectedIndexChanged += new System.EventHandler(this.cmbIOType_SelectedIndexChanged);
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(257, 76);
            this.textBoxComment.MaxLength = 40;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(355, 22);
            this.textBoxComment.TabIndex = 10;
            this.textBoxComment.TextChanged += new System.EventHandler(this.textBoxComment_TextChanged);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(257, 35);
            this.textBoxName.MaxLength = 40;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(355, 22);
            this.textBoxName.TabIndex = 9;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
            // 
            // labelExtend
            // 
            this.labelExtend.Location = new System.Drawing.Point(12, 235);
            this.labelExtend.Name = "labelExtend";
            this.labelExtend.Size = new System.Drawing.Size(200, 22);
            this.labelExtend.TabIndex = 5;
            this.labelExtend.Text = "Consistency";
            this.labelExtend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(12, 195);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(200, 22);
            this.labelLength.TabIndex = 4;
            this.labelLength.Text = "Length";
            this.labelLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDataType
            // 
            this.labelDataType.Location = new System.Drawing.Point(12, 155);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(200, 22);
            this.labelDataType.TabIndex = 3;
            this.labelDataType.Text = "Data Type";
            this.labelDataType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelIOType
            // 
            this.labelIOType.Location = new System.Drawing.Point(12, 115);
            this.labelIOType.Name = "labelIOType";
            this.labelIOType.Size = new System.Drawing.Size(200, 22);
            this.labelIOType.TabIndex = 2;
            this.labelIOType.Text = "I/O Type";
            this.labelIOType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(12, 75);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(200, 22);
            this.labelComment.TabIndex = 1;
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 35);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(200, 22);
            this.labelName.TabIndex = 0;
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
            this.listViewBlock.TabIndex = 1;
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
            this.panelBlockFun.TabIndex = 0;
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
            // panelAbccCfg
            // 
            this.panelAbccCfg.Controls.Add(this.tabCtrlCfg);
            this.panelAbccCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAbccCfg.Location = new System.Drawing.Point(0, 0);
            this.panelAbccCfg.Name = "panelAbccCfg";
            this.panelAbccCfg.Size = new System.Drawing.Size(872, 531);
            this.panelAbccCfg.TabIndex = 3;
            // 
            // HMSandDPV0Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelAbccCfg);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HMSandDPV0Config";
            this.Size = new System.Drawing.Size(872, 531);
            this.Load += new System.EventHandler(this.HMSandDPV0Config_Load);
            this.tabCtrlCfg.ResumeLayout(false);
            this.tabPageCommunication.ResumeLayout(false);
            this.panelCommCfg.ResumeLayout(false);
            this.panelDHCP.ResumeLayout(false);
            this.panelGateway.ResumeLayout(false);
            this.panelGateway.PerformLayout();
            this.panelSubnet.ResumeLayout(false);
            this.panelSubnet.PerformLayout();
            this.panelIP.ResumeLayout(false);
            this.panelIP.PerformLayout();
            this.panelDeviceMode.ResumeLayout(false);
            this.panelLSS.ResumeLayout(false);
            this.panelParity.ResumeLayout(false);
            this.panelStop.ResumeLayout(false);
            this.panelBaudRate.ResumeLayout(false);
            this.panelSlaveId.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numudSlaveId)).EndInit();
            this.panelCommFun.ResumeLayout(false);
            this.tabPageBlock.ResumeLayout(false);
            this.panelBlockCfg.ResumeLayout(false);
            this.panelBlockOperate.ResumeLayout(false);
            this.panelBlockOperate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numudLength)).EndInit();
            this.panelBlockListView.ResumeLayout(false);
            this.panelBlockFun.ResumeLayout(false);
            this.panelAbccCfg.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private readonly MainConfigForm m_formParent = null;
        private TabControl tabCtrlCfg;
        private TabPage tabPageCommunication;
        private Panel panelCommCfg;
        private Panel panelDHCP;
        private ComboBox cmbDHCP;
        private Label labelDHCP;
        private Panel panelGateway;
        private IPAddressCtrl ipCtrlGateway;
        private Label labelGateway;
        private Panel panelSubnet;
        private IPAddressCtrl ipCtrlSubnet;
        private Label labelSubnet;
        private Panel panelIP;
        private Label labelIP;
        private IPAddressCtrl ipCtrlIP;
        private Panel panelDeviceMode;
        private ComboBox cmbDeviceMode;
        private Label labelDeviceMode;
        private Panel panelLSS;
        private Label labelLSS;
        private CheckBox checkBoxLSS;
        private Panel panelParity;
        private ComboBox cmbParity;
        private Label labelParity;
        private Panel panelStop;
        private ComboBox cmbStop;
        private Label labelStop;
        private Panel panelBaudRate;
        private ComboBox cmbBaudRate;
        private Label labelBaudRate;
        private Panel panelSlaveId;
        private NumericUpDown numudSlaveId;
        private Label labelSlaveId;
        private Panel panelCommFun;
        private Button btnDefault;
        private TabPage tabPageBlock;
        private Panel panelBlockCfg;
        private Panel panelBlockOperate;
        private NumericUpDown numudLength;
        private ComboBox cmbExtend;
        private ComboBox cmbDataType;
        private ComboBox cmbIOType;
        private TextBox textBoxComment;
        private TextBox textBoxName;
        private Label labelExtend;
        private Label labelLength;
        private Label labelDataType;
        private Label labelIOType;
        private Label labelComment;
        private Label labelName;
        private Panel panelBlockListView;
        private ListView listViewBlock;
        private Panel panelBlockFun;
        private Button btnApply;
        private Button btnDeleteAll;
        private Button btnDelete;
        private Button btnNewBlock;
        private Panel panelAbccCfg;
        private readonly Control[] m_cntCommCfgCtrl = null;
        private readonly Control[] m_cntBlockCfgCtrl = null;
        public List<sBlock> m_BlockList = null;
        public List<sBlock> m_BlockListTmp = null;
        private bool m_bMappingNoError = true;
        private bool m_bStringModify = false;
        private bool m_bValueModify = false;
        private bool m_bAddingState = false;
        private bool m_bDeletingState = false;
        private bool m_bReadFull = false;
        private bool m_bCopyRegisterError = false;
        private bool m_bCopyRegisterState = false;
        private bool m_fCancelSave = false;
        private string m_strBlockNameTmp = null;
        private int m_iBlockCntMax = 0;
        private int m_iRWCntMax = 0;
        private int m_iElementMax = 0;
        private int m_iDefIOType = 0;
        private int m_iDataTypeScale = 0;
        private int m_iDefDataType = 0;
        private int m_iModuleDataSize = 0;
        private int m_iModuleTotalSize = 0;
        private readonly string[] m_pDataTypeString = new string[] { "Boolean", "Byte", "Int16", "Int32", "UByte", "UInt16", "UInt32", "Float" };
    }
}
