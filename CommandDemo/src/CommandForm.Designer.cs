namespace CommandDemo
{
    partial class CommandForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.topPanel = new System.Windows.Forms.Panel();
            this.ipRb = new System.Windows.Forms.RadioButton();
            this.comboBoxIP = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_port = new System.Windows.Forms.TextBox();
            this.buttonUpdateDevices = new System.Windows.Forms.Button();
            this.serialRb = new System.Windows.Forms.RadioButton();
            this.serialCb = new System.Windows.Forms.ComboBox();
            this.connectBtn = new System.Windows.Forms.Button();
            this.disconnectBtn = new System.Windows.Forms.Button();
            this.checkBox_enableHB = new System.Windows.Forms.CheckBox();
            this.checkBox_HBSend = new System.Windows.Forms.CheckBox();
            this.checkBox_reconnect = new System.Windows.Forms.CheckBox();
            this.checkBox_ReaderHbSend = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label_FWversion = new System.Windows.Forms.Label();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.rb_zh_CHT = new System.Windows.Forms.RadioButton();
            this.rb_zh_CHS = new System.Windows.Forms.RadioButton();
            this.rb_en_US = new System.Windows.Forms.RadioButton();
            this.btnControlPanel = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.commandListBox = new System.Windows.Forms.ListBox();
            this.clearLogBtn = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.basicGb = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.fccRb = new System.Windows.Forms.RadioButton();
            this.cccRb = new System.Windows.Forms.RadioButton();
            this.nccRb = new System.Windows.Forms.RadioButton();
            this.koreaRb = new System.Windows.Forms.RadioButton();
            this.getRegionListBtn = new System.Windows.Forms.Button();
            this.setRegionListBtn = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.cbCh = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.lbFreqency = new System.Windows.Forms.Label();
            this.buttonGetCh = new System.Windows.Forms.Button();
            this.buttonSetCh = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ant0Cb = new System.Windows.Forms.CheckBox();
            this.ant1Cb = new System.Windows.Forms.CheckBox();
            this.ant3Cb = new System.Windows.Forms.CheckBox();
            this.ant4Cb = new System.Windows.Forms.CheckBox();
            this.ant5Cb = new System.Windows.Forms.CheckBox();
            this.ant6Cb = new System.Windows.Forms.CheckBox();
            this.ant7Cb = new System.Windows.Forms.CheckBox();
            this.ant8Cb = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ant1PowerNb = new System.Windows.Forms.NumericUpDown();
            this.setAntPowerBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.inventoryRb = new System.Windows.Forms.RadioButton();
            this.readRb = new System.Windows.Forms.RadioButton();
            this.writeRb = new System.Windows.Forms.RadioButton();
            this.startInvBtn = new System.Windows.Forms.Button();
            this.stopInvBtn = new System.Windows.Forms.Button();
            this.executeBtn = new System.Windows.Forms.Button();
            this.comboBox_invType = new System.Windows.Forms.ComboBox();
            this.checkBoxTid = new System.Windows.Forms.CheckBox();
            this.accessGb = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxTargetEPC = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.accessPwdTb = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDown_epcLength = new System.Windows.Forms.NumericUpDown();
            this.ChangeEPCLengthBtn = new System.Windows.Forms.Button();
            this.accessPanel = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.reservedRb = new System.Windows.Forms.RadioButton();
            this.epcRb = new System.Windows.Forms.RadioButton();
            this.tidRb = new System.Windows.Forms.RadioButton();
            this.userRb = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.offsetNb = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.countNb = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.accessTb = new System.Windows.Forms.TextBox();
            this.listView_tag = new CommandDemo.ListViewNF();
            this.columnHeader_id = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_epc = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_ant = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_pc = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_tid = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_count = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_rssi = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.commandTb = new System.Windows.Forms.TextBox();
            this.sendBtn = new System.Windows.Forms.Button();
            this.tabControlDetails = new System.Windows.Forms.TabControl();
            this.tabProtocol = new System.Windows.Forms.TabPage();
            this.groupBoxSession = new System.Windows.Forms.GroupBox();
            this.radioButtonSessionDev = new System.Windows.Forms.RadioButton();
            this.radioButtonSession0 = new System.Windows.Forms.RadioButton();
            this.radioButtonSession1 = new System.Windows.Forms.RadioButton();
            this.radioButtonSession2 = new System.Windows.Forms.RadioButton();
            this.radioButtonSession3 = new System.Windows.Forms.RadioButton();
            this.buttonGetSession = new System.Windows.Forms.Button();
            this.buttonSetSession = new System.Windows.Forms.Button();
            this.groupBoxSel = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBoxSelTarget = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBoxSelAction = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.comboBoxSelMemBank = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbSelPointer = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbSelLength = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbSelMask = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.comboBoxSelTruncate = new System.Windows.Forms.ComboBox();
            this.buttonGetSelectParam = new System.Windows.Forms.Button();
            this.buttonSetSelectParam = new System.Windows.Forms.Button();
            this.groupBoxQry = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.comboBoxQryDr = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBoxQryM = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxQryTRext = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBoxQrySel = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxQrySession = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxQryTarget = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxQryQ = new System.Windows.Forms.ComboBox();
            this.buttonGetQueryParam = new System.Windows.Forms.Button();
            this.buttonSetQueryParam = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label32 = new System.Windows.Forms.Label();
            this.comboBoxAntiCol = new System.Windows.Forms.ComboBox();
            this.buttonGetAntiCol = new System.Windows.Forms.Button();
            this.buttonSetAntiCol = new System.Windows.Forms.Button();
            this.groupBoxQManualQ = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.textBoxQStart = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.textBoxQMin = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxQMax = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.textBoxQStep = new System.Windows.Forms.TextBox();
            this.tabFHT = new System.Windows.Forms.TabPage();
            this.groupBoxFhLbtSetting = new System.Windows.Forms.GroupBox();
            this.label33 = new System.Windows.Forms.Label();
            this.tbReadTime = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.cbFH = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.tbIdleTime = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.cbLBT = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.tbCwSenseTime = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cbFHwithLBT = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.tbLbtRfLevel = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.cbLBTwithFH = new System.Windows.Forms.CheckBox();
            this.buttonGetFhLbt = new System.Windows.Forms.Button();
            this.buttonFhLbt = new System.Windows.Forms.Button();
            this.groupBox_FHT = new System.Windows.Forms.GroupBox();
            this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.linkLabelDel = new System.Windows.Forms.LinkLabel();
            this.button_GetFHT = new System.Windows.Forms.Button();
            this.button_SetFHT = new System.Windows.Forms.Button();
            this.checkedListBoxHopping = new System.Windows.Forms.CheckedListBox();
            this.contextMenuStrip_Clear = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.basicGb.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ant1PowerNb)).BeginInit();
            this.panel1.SuspendLayout();
            this.accessGb.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_epcLength)).BeginInit();
            this.accessPanel.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.offsetNb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.countNb)).BeginInit();
            this.tabControlDetails.SuspendLayout();
            this.tabProtocol.SuspendLayout();
            this.groupBoxSession.SuspendLayout();
            this.groupBoxSel.SuspendLayout();
            this.groupBoxQry.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxQManualQ.SuspendLayout();
            this.tabFHT.SuspendLayout();
            this.groupBoxFhLbtSetting.SuspendLayout();
            this.groupBox_FHT.SuspendLayout();
            this.contextMenuStrip_Clear.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.ipRb);
            this.topPanel.Controls.Add(this.comboBoxIP);
            this.topPanel.Controls.Add(this.label6);
            this.topPanel.Controls.Add(this.textBox_port);
            this.topPanel.Controls.Add(this.buttonUpdateDevices);
            this.topPanel.Controls.Add(this.serialRb);
            this.topPanel.Controls.Add(this.serialCb);
            this.topPanel.Controls.Add(this.connectBtn);
            this.topPanel.Controls.Add(this.disconnectBtn);
            this.topPanel.Controls.Add(this.checkBox_enableHB);
            this.topPanel.Controls.Add(this.checkBox_HBSend);
            this.topPanel.Controls.Add(this.checkBox_reconnect);
            this.topPanel.Controls.Add(this.checkBox_ReaderHbSend);
            this.topPanel.Controls.Add(this.label8);
            this.topPanel.Controls.Add(this.label_FWversion);
            this.topPanel.Controls.Add(this.rightPanel);
            this.topPanel.Controls.Add(this.btnControlPanel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(774, 88);
            // 
            // ipRb
            // 
            this.ipRb.Checked = true;
            this.ipRb.Location = new System.Drawing.Point(8, 7);
            this.ipRb.Name = "ipRb";
            this.ipRb.Size = new System.Drawing.Size(70, 20);
            this.ipRb.Text = "TCP/IP";
            this.ipRb.CheckedChanged += new System.EventHandler(this.ipRb_CheckedChanged);
            // 
            // comboBoxIP
            // 
            this.comboBoxIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxIP.Location = new System.Drawing.Point(80, 6);
            this.comboBoxIP.Name = "comboBoxIP";
            this.comboBoxIP.Size = new System.Drawing.Size(140, 21);
            this.comboBoxIP.Text = "127.0.0.1";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(226, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 15);
            this.label6.Text = "Port";
            // 
            // textBox_port
            // 
            this.textBox_port.Location = new System.Drawing.Point(264, 6);
            this.textBox_port.Name = "textBox_port";
            this.textBox_port.Size = new System.Drawing.Size(50, 20);
            this.textBox_port.Text = "8899";
            // 
            // buttonUpdateDevices
            // 
            this.buttonUpdateDevices.Location = new System.Drawing.Point(320, 4);
            this.buttonUpdateDevices.Name = "buttonUpdateDevices";
            this.buttonUpdateDevices.Size = new System.Drawing.Size(76, 25);
            this.buttonUpdateDevices.Text = "Search";
            this.buttonUpdateDevices.Click += new System.EventHandler(this.buttonUpdateDevices_Click);
            // 
            // serialRb
            // 
            this.serialRb.Location = new System.Drawing.Point(406, 7);
            this.serialRb.Name = "serialRb";
            this.serialRb.Size = new System.Drawing.Size(70, 20);
            this.serialRb.Text = "Serial";
            // 
            // serialCb
            // 
            this.serialCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.serialCb.Location = new System.Drawing.Point(478, 6);
            this.serialCb.Name = "serialCb";
            this.serialCb.Size = new System.Drawing.Size(100, 21);
            // 
            // connectBtn
            // 
            this.connectBtn.Location = new System.Drawing.Point(586, 4);
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(88, 25);
            this.connectBtn.Text = "Connect";
            this.connectBtn.Click += new System.EventHandler(this.connectBtn_Click);
            // 
            // disconnectBtn
            // 
            this.disconnectBtn.Enabled = false;
            this.disconnectBtn.Location = new System.Drawing.Point(678, 4);
            this.disconnectBtn.Name = "disconnectBtn";
            this.disconnectBtn.Size = new System.Drawing.Size(88, 25);
            this.disconnectBtn.Text = "Disconnect";
            this.disconnectBtn.Click += new System.EventHandler(this.disconnectBtn_Click);
            // 
            // checkBox_enableHB
            // 
            this.checkBox_enableHB.Location = new System.Drawing.Point(8, 34);
            this.checkBox_enableHB.Name = "checkBox_enableHB";
            this.checkBox_enableHB.Size = new System.Drawing.Size(130, 20);
            this.checkBox_enableHB.Text = "Enable HB";
            this.checkBox_enableHB.CheckedChanged += new System.EventHandler(this.checkBox_enableHB_CheckedChanged);
            // 
            // checkBox_HBSend
            // 
            this.checkBox_HBSend.Location = new System.Drawing.Point(144, 34);
            this.checkBox_HBSend.Name = "checkBox_HBSend";
            this.checkBox_HBSend.Size = new System.Drawing.Size(130, 20);
            this.checkBox_HBSend.Text = "Send HB";
            this.checkBox_HBSend.CheckedChanged += new System.EventHandler(this.checkBox_HBSend_CheckedChanged);
            // 
            // checkBox_reconnect
            // 
            this.checkBox_reconnect.Location = new System.Drawing.Point(280, 34);
            this.checkBox_reconnect.Name = "checkBox_reconnect";
            this.checkBox_reconnect.Size = new System.Drawing.Size(140, 20);
            this.checkBox_reconnect.Text = "Auto reconnect";
            this.checkBox_reconnect.CheckedChanged += new System.EventHandler(this.checkBox_reconnect_CheckedChanged);
            // 
            // checkBox_ReaderHbSend
            // 
            this.checkBox_ReaderHbSend.Location = new System.Drawing.Point(426, 34);
            this.checkBox_ReaderHbSend.Name = "checkBox_ReaderHbSend";
            this.checkBox_ReaderHbSend.Size = new System.Drawing.Size(160, 20);
            this.checkBox_ReaderHbSend.Text = "Reader sends HB";
            this.checkBox_ReaderHbSend.CheckedChanged += new System.EventHandler(this.checkBox_ReaderHbSend_CheckedChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(120, 15);
            this.label8.Text = "Firmware version:";
            // 
            // label_FWversion
            // 
            this.label_FWversion.Location = new System.Drawing.Point(130, 64);
            this.label_FWversion.Name = "label_FWversion";
            this.label_FWversion.Size = new System.Drawing.Size(290, 15);
            this.label_FWversion.Text = "-";
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.rb_zh_CHT);
            this.rightPanel.Controls.Add(this.rb_zh_CHS);
            this.rightPanel.Controls.Add(this.rb_en_US);
            this.rightPanel.Location = new System.Drawing.Point(430, 58);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(270, 26);
            // 
            // rb_zh_CHT
            // 
            this.rb_zh_CHT.Location = new System.Drawing.Point(2, 3);
            this.rb_zh_CHT.Name = "rb_zh_CHT";
            this.rb_zh_CHT.Size = new System.Drawing.Size(86, 20);
            this.rb_zh_CHT.Text = "繁體中文";
            this.rb_zh_CHT.CheckedChanged += new System.EventHandler(this.rb_zh_CHT_CheckedChanged);
            // 
            // rb_zh_CHS
            // 
            this.rb_zh_CHS.Location = new System.Drawing.Point(92, 3);
            this.rb_zh_CHS.Name = "rb_zh_CHS";
            this.rb_zh_CHS.Size = new System.Drawing.Size(86, 20);
            this.rb_zh_CHS.Text = "简体中文";
            this.rb_zh_CHS.CheckedChanged += new System.EventHandler(this.rb_zh_CHS_CheckedChanged);
            // 
            // rb_en_US
            // 
            this.rb_en_US.Location = new System.Drawing.Point(182, 3);
            this.rb_en_US.Name = "rb_en_US";
            this.rb_en_US.Size = new System.Drawing.Size(86, 20);
            this.rb_en_US.Text = "English";
            this.rb_en_US.CheckedChanged += new System.EventHandler(this.rb_en_US_CheckedChanged);
            // 
            // btnControlPanel
            // 
            this.btnControlPanel.Location = new System.Drawing.Point(722, 58);
            this.btnControlPanel.Name = "btnControlPanel";
            this.btnControlPanel.Size = new System.Drawing.Size(44, 25);
            this.btnControlPanel.Text = "->";
            this.btnControlPanel.Click += new System.EventHandler(this.btnControlPanel_Click);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.commandListBox);
            this.bottomPanel.Controls.Add(this.clearLogBtn);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 560);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(774, 160);
            // 
            // commandListBox
            // 
            this.commandListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.commandListBox.ContextMenuStrip = this.contextMenuStrip_Clear;
            this.commandListBox.Location = new System.Drawing.Point(4, 2);
            this.commandListBox.Name = "commandListBox";
            this.commandListBox.Size = new System.Drawing.Size(680, 154);
            // 
            // clearLogBtn
            // 
            this.clearLogBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearLogBtn.Location = new System.Drawing.Point(690, 2);
            this.clearLogBtn.Name = "clearLogBtn";
            this.clearLogBtn.Size = new System.Drawing.Size(80, 25);
            this.clearLogBtn.Text = "Clear Log";
            this.clearLogBtn.Click += new System.EventHandler(this.clearLogBtn_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.leftPanel);
            this.mainPanel.Controls.Add(this.tabControlDetails);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Enabled = false;
            this.mainPanel.Location = new System.Drawing.Point(0, 88);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(774, 472);
            // 
            // leftPanel
            // 
            this.leftPanel.Controls.Add(this.basicGb);
            this.leftPanel.Controls.Add(this.accessGb);
            this.leftPanel.Controls.Add(this.listView_tag);
            this.leftPanel.Controls.Add(this.label1);
            this.leftPanel.Controls.Add(this.commandTb);
            this.leftPanel.Controls.Add(this.sendBtn);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(774, 472);
            // 
            // basicGb
            // 
            this.basicGb.Controls.Add(this.panel4);
            this.basicGb.Controls.Add(this.panel3);
            this.basicGb.Controls.Add(this.panel1);
            this.basicGb.Location = new System.Drawing.Point(4, 2);
            this.basicGb.Name = "basicGb";
            this.basicGb.Size = new System.Drawing.Size(766, 152);
            this.basicGb.Text = "Basic settings";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.fccRb);
            this.panel4.Controls.Add(this.cccRb);
            this.panel4.Controls.Add(this.nccRb);
            this.panel4.Controls.Add(this.koreaRb);
            this.panel4.Controls.Add(this.getRegionListBtn);
            this.panel4.Controls.Add(this.setRegionListBtn);
            this.panel4.Controls.Add(this.label30);
            this.panel4.Controls.Add(this.cbCh);
            this.panel4.Controls.Add(this.label31);
            this.panel4.Controls.Add(this.lbFreqency);
            this.panel4.Controls.Add(this.buttonGetCh);
            this.panel4.Controls.Add(this.buttonSetCh);
            this.panel4.Location = new System.Drawing.Point(6, 18);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(300, 128);
            // 
            // fccRb
            // 
            this.fccRb.Checked = true;
            this.fccRb.Location = new System.Drawing.Point(3, 3);
            this.fccRb.Name = "fccRb";
            this.fccRb.Size = new System.Drawing.Size(62, 20);
            this.fccRb.Text = "FCC";
            // 
            // cccRb
            // 
            this.cccRb.Location = new System.Drawing.Point(67, 3);
            this.cccRb.Name = "cccRb";
            this.cccRb.Size = new System.Drawing.Size(62, 20);
            this.cccRb.Text = "CCC";
            // 
            // nccRb
            // 
            this.nccRb.Location = new System.Drawing.Point(131, 3);
            this.nccRb.Name = "nccRb";
            this.nccRb.Size = new System.Drawing.Size(62, 20);
            this.nccRb.Text = "NCC";
            // 
            // koreaRb
            // 
            this.koreaRb.Location = new System.Drawing.Point(195, 3);
            this.koreaRb.Name = "koreaRb";
            this.koreaRb.Size = new System.Drawing.Size(80, 20);
            this.koreaRb.Text = "Korea";
            // 
            // getRegionListBtn
            // 
            this.getRegionListBtn.Location = new System.Drawing.Point(3, 28);
            this.getRegionListBtn.Name = "getRegionListBtn";
            this.getRegionListBtn.Size = new System.Drawing.Size(110, 25);
            this.getRegionListBtn.Text = "Get Region";
            this.getRegionListBtn.Click += new System.EventHandler(this.getRegionListBtn_Click);
            // 
            // setRegionListBtn
            // 
            this.setRegionListBtn.Location = new System.Drawing.Point(119, 28);
            this.setRegionListBtn.Name = "setRegionListBtn";
            this.setRegionListBtn.Size = new System.Drawing.Size(110, 25);
            this.setRegionListBtn.Text = "Set Region";
            this.setRegionListBtn.Click += new System.EventHandler(this.setRegionListBtn_Click);
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(3, 68);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(60, 15);
            this.label30.Text = "Channel";
            // 
            // cbCh
            // 
            this.cbCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbCh.Location = new System.Drawing.Point(66, 64);
            this.cbCh.Name = "cbCh";
            this.cbCh.Size = new System.Drawing.Size(55, 21);
            this.cbCh.SelectedIndexChanged += new System.EventHandler(this.cbCh_SelectedIndexChanged);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(130, 68);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(70, 15);
            this.label31.Text = "Freq(MHz)";
            // 
            // lbFreqency
            // 
            this.lbFreqency.Location = new System.Drawing.Point(202, 68);
            this.lbFreqency.Name = "lbFreqency";
            this.lbFreqency.Size = new System.Drawing.Size(80, 15);
            this.lbFreqency.Text = "-";
            // 
            // buttonGetCh
            // 
            this.buttonGetCh.Location = new System.Drawing.Point(3, 96);
            this.buttonGetCh.Name = "buttonGetCh";
            this.buttonGetCh.Size = new System.Drawing.Size(110, 25);
            this.buttonGetCh.Text = "Get Channel";
            this.buttonGetCh.Click += new System.EventHandler(this.buttonGetCh_Click);
            // 
            // buttonSetCh
            // 
            this.buttonSetCh.Location = new System.Drawing.Point(119, 96);
            this.buttonSetCh.Name = "buttonSetCh";
            this.buttonSetCh.Size = new System.Drawing.Size(110, 25);
            this.buttonSetCh.Text = "Set Channel";
            this.buttonSetCh.Click += new System.EventHandler(this.buttonSetCh_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ant0Cb);
            this.panel3.Controls.Add(this.ant1Cb);
            this.panel3.Controls.Add(this.ant3Cb);
            this.panel3.Controls.Add(this.ant4Cb);
            this.panel3.Controls.Add(this.ant5Cb);
            this.panel3.Controls.Add(this.ant6Cb);
            this.panel3.Controls.Add(this.ant7Cb);
            this.panel3.Controls.Add(this.ant8Cb);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.ant1PowerNb);
            this.panel3.Controls.Add(this.setAntPowerBtn);
            this.panel3.Location = new System.Drawing.Point(312, 18);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(252, 128);
            // 
            // ant0Cb
            // 
            this.ant0Cb.Checked = true;
            this.ant0Cb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ant0Cb.Location = new System.Drawing.Point(3, 3);
            this.ant0Cb.Name = "ant0Cb";
            this.ant0Cb.Size = new System.Drawing.Size(62, 20);
            this.ant0Cb.Text = "Ant1";
            this.ant0Cb.CheckedChanged += new System.EventHandler(this.ant0Cb_CheckedChanged);
            // 
            // ant1Cb
            // 
            this.ant1Cb.Location = new System.Drawing.Point(65, 3);
            this.ant1Cb.Name = "ant1Cb";
            this.ant1Cb.Size = new System.Drawing.Size(62, 20);
            this.ant1Cb.Text = "Ant2";
            this.ant1Cb.CheckedChanged += new System.EventHandler(this.ant1Cb_CheckedChanged);
            // 
            // ant3Cb
            // 
            this.ant3Cb.Location = new System.Drawing.Point(127, 3);
            this.ant3Cb.Name = "ant3Cb";
            this.ant3Cb.Size = new System.Drawing.Size(62, 20);
            this.ant3Cb.Text = "Ant3";
            // 
            // ant4Cb
            // 
            this.ant4Cb.Location = new System.Drawing.Point(189, 3);
            this.ant4Cb.Name = "ant4Cb";
            this.ant4Cb.Size = new System.Drawing.Size(62, 20);
            this.ant4Cb.Text = "Ant4";
            // 
            // ant5Cb
            // 
            this.ant5Cb.Location = new System.Drawing.Point(3, 27);
            this.ant5Cb.Name = "ant5Cb";
            this.ant5Cb.Size = new System.Drawing.Size(62, 20);
            this.ant5Cb.Text = "Ant5";
            // 
            // ant6Cb
            // 
            this.ant6Cb.Location = new System.Drawing.Point(65, 27);
            this.ant6Cb.Name = "ant6Cb";
            this.ant6Cb.Size = new System.Drawing.Size(62, 20);
            this.ant6Cb.Text = "Ant6";
            // 
            // ant7Cb
            // 
            this.ant7Cb.Location = new System.Drawing.Point(127, 27);
            this.ant7Cb.Name = "ant7Cb";
            this.ant7Cb.Size = new System.Drawing.Size(62, 20);
            this.ant7Cb.Text = "Ant7";
            // 
            // ant8Cb
            // 
            this.ant8Cb.Location = new System.Drawing.Point(189, 27);
            this.ant8Cb.Name = "ant8Cb";
            this.ant8Cb.Size = new System.Drawing.Size(62, 20);
            this.ant8Cb.Text = "Ant8";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 15);
            this.label10.Text = "Power(dBm)";
            // 
            // ant1PowerNb
            // 
            this.ant1PowerNb.Location = new System.Drawing.Point(86, 60);
            this.ant1PowerNb.Maximum = new decimal(new int[] { 33, 0, 0, 0 });
            this.ant1PowerNb.Name = "ant1PowerNb";
            this.ant1PowerNb.Size = new System.Drawing.Size(50, 20);
            this.ant1PowerNb.Value = new decimal(new int[] { 26, 0, 0, 0 });
            // 
            // setAntPowerBtn
            // 
            this.setAntPowerBtn.Location = new System.Drawing.Point(142, 58);
            this.setAntPowerBtn.Name = "setAntPowerBtn";
            this.setAntPowerBtn.Size = new System.Drawing.Size(105, 25);
            this.setAntPowerBtn.Text = "Set Power";
            this.setAntPowerBtn.Click += new System.EventHandler(this.setAntPowerBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.inventoryRb);
            this.panel1.Controls.Add(this.readRb);
            this.panel1.Controls.Add(this.writeRb);
            this.panel1.Controls.Add(this.startInvBtn);
            this.panel1.Controls.Add(this.stopInvBtn);
            this.panel1.Controls.Add(this.executeBtn);
            this.panel1.Controls.Add(this.comboBox_invType);
            this.panel1.Controls.Add(this.checkBoxTid);
            this.panel1.Location = new System.Drawing.Point(570, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(190, 128);
            // 
            // inventoryRb
            // 
            this.inventoryRb.Checked = true;
            this.inventoryRb.Location = new System.Drawing.Point(3, 3);
            this.inventoryRb.Name = "inventoryRb";
            this.inventoryRb.Size = new System.Drawing.Size(90, 20);
            this.inventoryRb.Text = "Inventory";
            this.inventoryRb.CheckedChanged += new System.EventHandler(this.inventoryRb_CheckedChanged);
            // 
            // readRb
            // 
            this.readRb.Location = new System.Drawing.Point(3, 27);
            this.readRb.Name = "readRb";
            this.readRb.Size = new System.Drawing.Size(90, 20);
            this.readRb.Text = "Read";
            this.readRb.CheckedChanged += new System.EventHandler(this.readRb_CheckedChanged);
            // 
            // writeRb
            // 
            this.writeRb.Location = new System.Drawing.Point(3, 51);
            this.writeRb.Name = "writeRb";
            this.writeRb.Size = new System.Drawing.Size(90, 20);
            this.writeRb.Text = "Write";
            this.writeRb.CheckedChanged += new System.EventHandler(this.writeRb_CheckedChanged);
            // 
            // startInvBtn
            // 
            this.startInvBtn.Location = new System.Drawing.Point(97, 0);
            this.startInvBtn.Name = "startInvBtn";
            this.startInvBtn.Size = new System.Drawing.Size(90, 25);
            this.startInvBtn.Text = "Start";
            this.startInvBtn.Click += new System.EventHandler(this.startInvBtn_Click);
            // 
            // stopInvBtn
            // 
            this.stopInvBtn.Location = new System.Drawing.Point(97, 28);
            this.stopInvBtn.Name = "stopInvBtn";
            this.stopInvBtn.Size = new System.Drawing.Size(90, 25);
            this.stopInvBtn.Text = "Stop";
            this.stopInvBtn.Click += new System.EventHandler(this.stopInvBtn_Click);
            // 
            // executeBtn
            // 
            this.executeBtn.Enabled = false;
            this.executeBtn.Location = new System.Drawing.Point(97, 56);
            this.executeBtn.Name = "executeBtn";
            this.executeBtn.Size = new System.Drawing.Size(90, 25);
            this.executeBtn.Text = "Execute";
            this.executeBtn.Click += new System.EventHandler(this.executeBtn_Click);
            // 
            // comboBox_invType
            // 
            this.comboBox_invType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_invType.Items.AddRange(new object[] {
                "SingleAnt", "ISO18k6C", "MultiAnt"});
            this.comboBox_invType.Location = new System.Drawing.Point(3, 96);
            this.comboBox_invType.Name = "comboBox_invType";
            this.comboBox_invType.Size = new System.Drawing.Size(100, 21);
            // 
            // checkBoxTid
            // 
            this.checkBoxTid.Location = new System.Drawing.Point(110, 97);
            this.checkBoxTid.Name = "checkBoxTid";
            this.checkBoxTid.Size = new System.Drawing.Size(75, 20);
            this.checkBoxTid.Text = "TID";
            // 
            // accessGb
            // 
            this.accessGb.Controls.Add(this.panel2);
            this.accessGb.Controls.Add(this.accessPanel);
            this.accessGb.Location = new System.Drawing.Point(4, 158);
            this.accessGb.Name = "accessGb";
            this.accessGb.Size = new System.Drawing.Size(766, 114);
            this.accessGb.Text = "Tag access";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.comboBoxTargetEPC);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.accessPwdTb);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.numericUpDown_epcLength);
            this.panel2.Controls.Add(this.ChangeEPCLengthBtn);
            this.panel2.Location = new System.Drawing.Point(6, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(754, 28);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(2, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 15);
            this.label7.Text = "Target EPC";
            // 
            // comboBoxTargetEPC
            // 
            this.comboBoxTargetEPC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxTargetEPC.Location = new System.Drawing.Point(74, 2);
            this.comboBoxTargetEPC.Name = "comboBoxTargetEPC";
            this.comboBoxTargetEPC.Size = new System.Drawing.Size(230, 21);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(312, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 15);
            this.label2.Text = "Password";
            // 
            // accessPwdTb
            // 
            this.accessPwdTb.Location = new System.Drawing.Point(376, 2);
            this.accessPwdTb.Name = "accessPwdTb";
            this.accessPwdTb.Size = new System.Drawing.Size(70, 20);
            this.accessPwdTb.Text = "00000000";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(454, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 15);
            this.label9.Text = "EPC length(bytes)";
            // 
            // numericUpDown_epcLength
            // 
            this.numericUpDown_epcLength.Increment = new decimal(new int[] { 2, 0, 0, 0 });
            this.numericUpDown_epcLength.Location = new System.Drawing.Point(568, 2);
            this.numericUpDown_epcLength.Maximum = new decimal(new int[] { 62, 0, 0, 0 });
            this.numericUpDown_epcLength.Name = "numericUpDown_epcLength";
            this.numericUpDown_epcLength.Size = new System.Drawing.Size(44, 20);
            this.numericUpDown_epcLength.Value = new decimal(new int[] { 12, 0, 0, 0 });
            // 
            // ChangeEPCLengthBtn
            // 
            this.ChangeEPCLengthBtn.Location = new System.Drawing.Point(618, 0);
            this.ChangeEPCLengthBtn.Name = "ChangeEPCLengthBtn";
            this.ChangeEPCLengthBtn.Size = new System.Drawing.Size(134, 25);
            this.ChangeEPCLengthBtn.Text = "Change EPC length";
            this.ChangeEPCLengthBtn.Click += new System.EventHandler(this.ChangeEPCLengthBtn_Click);
            // 
            // accessPanel
            // 
            this.accessPanel.Controls.Add(this.panel5);
            this.accessPanel.Controls.Add(this.label3);
            this.accessPanel.Controls.Add(this.offsetNb);
            this.accessPanel.Controls.Add(this.label4);
            this.accessPanel.Controls.Add(this.countNb);
            this.accessPanel.Controls.Add(this.label5);
            this.accessPanel.Controls.Add(this.accessTb);
            this.accessPanel.Enabled = false;
            this.accessPanel.Location = new System.Drawing.Point(6, 50);
            this.accessPanel.Name = "accessPanel";
            this.accessPanel.Size = new System.Drawing.Size(754, 58);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.reservedRb);
            this.panel5.Controls.Add(this.epcRb);
            this.panel5.Controls.Add(this.tidRb);
            this.panel5.Controls.Add(this.userRb);
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(290, 26);
            // 
            // reservedRb
            // 
            this.reservedRb.Location = new System.Drawing.Point(3, 3);
            this.reservedRb.Name = "reservedRb";
            this.reservedRb.Size = new System.Drawing.Size(80, 20);
            this.reservedRb.Text = "Reserved";
            // 
            // epcRb
            // 
            this.epcRb.Checked = true;
            this.epcRb.Location = new System.Drawing.Point(86, 3);
            this.epcRb.Name = "epcRb";
            this.epcRb.Size = new System.Drawing.Size(62, 20);
            this.epcRb.Text = "EPC";
            // 
            // tidRb
            // 
            this.tidRb.Location = new System.Drawing.Point(151, 3);
            this.tidRb.Name = "tidRb";
            this.tidRb.Size = new System.Drawing.Size(62, 20);
            this.tidRb.Text = "TID";
            // 
            // userRb
            // 
            this.userRb.Location = new System.Drawing.Point(216, 3);
            this.userRb.Name = "userRb";
            this.userRb.Size = new System.Drawing.Size(62, 20);
            this.userRb.Text = "User";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(300, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 15);
            this.label3.Text = "Offset(bytes)";
            // 
            // offsetNb
            // 
            this.offsetNb.Location = new System.Drawing.Point(392, 2);
            this.offsetNb.Maximum = new decimal(new int[] { 512, 0, 0, 0 });
            this.offsetNb.Name = "offsetNb";
            this.offsetNb.Size = new System.Drawing.Size(60, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(470, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 15);
            this.label4.Text = "Count(bytes)";
            // 
            // countNb
            // 
            this.countNb.Location = new System.Drawing.Point(562, 2);
            this.countNb.Maximum = new decimal(new int[] { 512, 0, 0, 0 });
            this.countNb.Name = "countNb";
            this.countNb.Size = new System.Drawing.Size(60, 20);
            this.countNb.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 15);
            this.label5.Text = "Data(hex)";
            // 
            // accessTb
            // 
            this.accessTb.Location = new System.Drawing.Point(86, 32);
            this.accessTb.Name = "accessTb";
            this.accessTb.Size = new System.Drawing.Size(666, 20);
            // 
            // listView_tag
            // 
            this.listView_tag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_tag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_id,
            this.columnHeader_epc,
            this.columnHeader_ant,
            this.columnHeader_pc,
            this.columnHeader_tid,
            this.columnHeader_count,
            this.columnHeader_rssi});
            this.listView_tag.ContextMenuStrip = this.contextMenuStrip_Clear;
            this.listView_tag.FullRowSelect = true;
            this.listView_tag.Location = new System.Drawing.Point(4, 276);
            this.listView_tag.Name = "listView_tag";
            this.listView_tag.Size = new System.Drawing.Size(766, 162);
            this.listView_tag.View = System.Windows.Forms.View.Details;
            this.listView_tag.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_tag_ColumnClick);
            // 
            // columnHeader_id
            // 
            this.columnHeader_id.Text = "No.";
            this.columnHeader_id.Width = 50;
            // 
            // columnHeader_epc
            // 
            this.columnHeader_epc.Text = "EPC";
            this.columnHeader_epc.Width = 250;
            // 
            // columnHeader_ant
            // 
            this.columnHeader_ant.Text = "Ant";
            this.columnHeader_ant.Width = 40;
            // 
            // columnHeader_pc
            // 
            this.columnHeader_pc.Text = "PC";
            this.columnHeader_pc.Width = 55;
            // 
            // columnHeader_tid
            // 
            this.columnHeader_tid.Text = "TID";
            this.columnHeader_tid.Width = 220;
            // 
            // columnHeader_count
            // 
            this.columnHeader_count.Text = "Count";
            this.columnHeader_count.Width = 55;
            // 
            // columnHeader_rssi
            // 
            this.columnHeader_rssi.Text = "RSSI";
            this.columnHeader_rssi.Width = 60;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(4, 447);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 15);
            this.label1.Text = "Command";
            // 
            // commandTb
            // 
            this.commandTb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.commandTb.Location = new System.Drawing.Point(70, 443);
            this.commandTb.Name = "commandTb";
            this.commandTb.Size = new System.Drawing.Size(580, 20);
            // 
            // sendBtn
            // 
            this.sendBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sendBtn.Location = new System.Drawing.Point(656, 441);
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new System.Drawing.Size(114, 25);
            this.sendBtn.Text = "Send";
            this.sendBtn.Click += new System.EventHandler(this.sendBtn_Click);
            // 
            // tabControlDetails
            // 
            this.tabControlDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControlDetails.Controls.Add(this.tabProtocol);
            this.tabControlDetails.Controls.Add(this.tabFHT);
            this.tabControlDetails.Location = new System.Drawing.Point(778, 4);
            this.tabControlDetails.Name = "tabControlDetails";
            this.tabControlDetails.SelectedIndex = 0;
            this.tabControlDetails.Size = new System.Drawing.Size(405, 464);
            this.tabControlDetails.Visible = false;
            // 
            // tabProtocol
            // 
            this.tabProtocol.Controls.Add(this.groupBoxSession);
            this.tabProtocol.Controls.Add(this.groupBoxSel);
            this.tabProtocol.Controls.Add(this.groupBoxQry);
            this.tabProtocol.Controls.Add(this.groupBox2);
            this.tabProtocol.Location = new System.Drawing.Point(4, 22);
            this.tabProtocol.Name = "tabProtocol";
            this.tabProtocol.Size = new System.Drawing.Size(397, 438);
            this.tabProtocol.Text = "Protocol";
            // 
            // groupBoxSession
            // 
            this.groupBoxSession.Controls.Add(this.radioButtonSessionDev);
            this.groupBoxSession.Controls.Add(this.radioButtonSession0);
            this.groupBoxSession.Controls.Add(this.radioButtonSession1);
            this.groupBoxSession.Controls.Add(this.radioButtonSession2);
            this.groupBoxSession.Controls.Add(this.radioButtonSession3);
            this.groupBoxSession.Controls.Add(this.buttonGetSession);
            this.groupBoxSession.Controls.Add(this.buttonSetSession);
            this.groupBoxSession.Location = new System.Drawing.Point(6, 4);
            this.groupBoxSession.Name = "groupBoxSession";
            this.groupBoxSession.Size = new System.Drawing.Size(385, 50);
            this.groupBoxSession.Text = "Session";
            // 
            // radioButtonSessionDev
            // 
            this.radioButtonSessionDev.Location = new System.Drawing.Point(8, 20);
            this.radioButtonSessionDev.Name = "radioButtonSessionDev";
            this.radioButtonSessionDev.Size = new System.Drawing.Size(80, 20);
            this.radioButtonSessionDev.Text = "Default";
            // 
            // radioButtonSession0
            // 
            this.radioButtonSession0.Location = new System.Drawing.Point(92, 20);
            this.radioButtonSession0.Name = "radioButtonSession0";
            this.radioButtonSession0.Size = new System.Drawing.Size(45, 20);
            this.radioButtonSession0.Text = "S0";
            // 
            // radioButtonSession1
            // 
            this.radioButtonSession1.Location = new System.Drawing.Point(140, 20);
            this.radioButtonSession1.Name = "radioButtonSession1";
            this.radioButtonSession1.Size = new System.Drawing.Size(45, 20);
            this.radioButtonSession1.Text = "S1";
            // 
            // radioButtonSession2
            // 
            this.radioButtonSession2.Location = new System.Drawing.Point(188, 20);
            this.radioButtonSession2.Name = "radioButtonSession2";
            this.radioButtonSession2.Size = new System.Drawing.Size(45, 20);
            this.radioButtonSession2.Text = "S2";
            // 
            // radioButtonSession3
            // 
            this.radioButtonSession3.Location = new System.Drawing.Point(236, 20);
            this.radioButtonSession3.Name = "radioButtonSession3";
            this.radioButtonSession3.Size = new System.Drawing.Size(45, 20);
            this.radioButtonSession3.Text = "S3";
            // 
            // buttonGetSession
            // 
            this.buttonGetSession.Location = new System.Drawing.Point(286, 17);
            this.buttonGetSession.Name = "buttonGetSession";
            this.buttonGetSession.Size = new System.Drawing.Size(45, 25);
            this.buttonGetSession.Text = "Get";
            this.buttonGetSession.Click += new System.EventHandler(this.buttonGetSession_Click);
            // 
            // buttonSetSession
            // 
            this.buttonSetSession.Location = new System.Drawing.Point(334, 17);
            this.buttonSetSession.Name = "buttonSetSession";
            this.buttonSetSession.Size = new System.Drawing.Size(45, 25);
            this.buttonSetSession.Text = "Set";
            this.buttonSetSession.Click += new System.EventHandler(this.buttonSetSession_Click);
            // 
            // groupBoxSel
            // 
            this.groupBoxSel.Controls.Add(this.label16);
            this.groupBoxSel.Controls.Add(this.comboBoxSelTarget);
            this.groupBoxSel.Controls.Add(this.label19);
            this.groupBoxSel.Controls.Add(this.comboBoxSelAction);
            this.groupBoxSel.Controls.Add(this.label21);
            this.groupBoxSel.Controls.Add(this.comboBoxSelMemBank);
            this.groupBoxSel.Controls.Add(this.label20);
            this.groupBoxSel.Controls.Add(this.tbSelPointer);
            this.groupBoxSel.Controls.Add(this.label11);
            this.groupBoxSel.Controls.Add(this.tbSelLength);
            this.groupBoxSel.Controls.Add(this.label25);
            this.groupBoxSel.Controls.Add(this.tbSelMask);
            this.groupBoxSel.Controls.Add(this.label27);
            this.groupBoxSel.Controls.Add(this.comboBoxSelTruncate);
            this.groupBoxSel.Controls.Add(this.buttonGetSelectParam);
            this.groupBoxSel.Controls.Add(this.buttonSetSelectParam);
            this.groupBoxSel.Location = new System.Drawing.Point(6, 58);
            this.groupBoxSel.Name = "groupBoxSel";
            this.groupBoxSel.Size = new System.Drawing.Size(385, 136);
            this.groupBoxSel.Text = "Select";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 24);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(48, 15);
            this.label16.Text = "Target";
            // 
            // comboBoxSelTarget
            // 
            this.comboBoxSelTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelTarget.Items.AddRange(new object[] {
                "S0", "S1", "S2", "S3", "SL", "RFU", "RFU", "RFU"});
            this.comboBoxSelTarget.Location = new System.Drawing.Point(58, 20);
            this.comboBoxSelTarget.Name = "comboBoxSelTarget";
            this.comboBoxSelTarget.Size = new System.Drawing.Size(60, 21);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(126, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(48, 15);
            this.label19.Text = "Action";
            // 
            // comboBoxSelAction
            // 
            this.comboBoxSelAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelAction.Items.AddRange(new object[] {
                "0", "1", "2", "3", "4", "5", "6", "7"});
            this.comboBoxSelAction.Location = new System.Drawing.Point(176, 20);
            this.comboBoxSelAction.Name = "comboBoxSelAction";
            this.comboBoxSelAction.Size = new System.Drawing.Size(50, 21);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(234, 24);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(62, 15);
            this.label21.Text = "MemBank";
            // 
            // comboBoxSelMemBank
            // 
            this.comboBoxSelMemBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelMemBank.Items.AddRange(new object[] {
                "RFU", "EPC", "TID", "User"});
            this.comboBoxSelMemBank.Location = new System.Drawing.Point(298, 20);
            this.comboBoxSelMemBank.Name = "comboBoxSelMemBank";
            this.comboBoxSelMemBank.Size = new System.Drawing.Size(78, 21);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 52);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(80, 15);
            this.label20.Text = "Pointer(hex)";
            // 
            // tbSelPointer
            // 
            this.tbSelPointer.Location = new System.Drawing.Point(90, 48);
            this.tbSelPointer.Name = "tbSelPointer";
            this.tbSelPointer.Size = new System.Drawing.Size(70, 20);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(176, 52);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 15);
            this.label11.Text = "Length(bits)";
            // 
            // tbSelLength
            // 
            this.tbSelLength.Location = new System.Drawing.Point(258, 48);
            this.tbSelLength.Name = "tbSelLength";
            this.tbSelLength.Size = new System.Drawing.Size(50, 20);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 80);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(80, 15);
            this.label25.Text = "Mask(hex)";
            // 
            // tbSelMask
            // 
            this.tbSelMask.Location = new System.Drawing.Point(90, 76);
            this.tbSelMask.Name = "tbSelMask";
            this.tbSelMask.Size = new System.Drawing.Size(286, 20);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 108);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(80, 15);
            this.label27.Text = "Truncate";
            // 
            // comboBoxSelTruncate
            // 
            this.comboBoxSelTruncate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelTruncate.Items.AddRange(new object[] {
                "Disable", "Enable"});
            this.comboBoxSelTruncate.Location = new System.Drawing.Point(90, 104);
            this.comboBoxSelTruncate.Name = "comboBoxSelTruncate";
            this.comboBoxSelTruncate.Size = new System.Drawing.Size(80, 21);
            // 
            // buttonGetSelectParam
            // 
            this.buttonGetSelectParam.Location = new System.Drawing.Point(270, 102);
            this.buttonGetSelectParam.Name = "buttonGetSelectParam";
            this.buttonGetSelectParam.Size = new System.Drawing.Size(50, 25);
            this.buttonGetSelectParam.Text = "Get";
            this.buttonGetSelectParam.Click += new System.EventHandler(this.buttonGetSelectParam_Click);
            // 
            // buttonSetSelectParam
            // 
            this.buttonSetSelectParam.Location = new System.Drawing.Point(326, 102);
            this.buttonSetSelectParam.Name = "buttonSetSelectParam";
            this.buttonSetSelectParam.Size = new System.Drawing.Size(50, 25);
            this.buttonSetSelectParam.Text = "Set";
            this.buttonSetSelectParam.Click += new System.EventHandler(this.buttonSetSelectParam_Click);
            // 
            // groupBoxQry
            // 
            this.groupBoxQry.Controls.Add(this.label22);
            this.groupBoxQry.Controls.Add(this.comboBoxQryDr);
            this.groupBoxQry.Controls.Add(this.label18);
            this.groupBoxQry.Controls.Add(this.comboBoxQryM);
            this.groupBoxQry.Controls.Add(this.label17);
            this.groupBoxQry.Controls.Add(this.comboBoxQryTRext);
            this.groupBoxQry.Controls.Add(this.label15);
            this.groupBoxQry.Controls.Add(this.comboBoxQrySel);
            this.groupBoxQry.Controls.Add(this.label14);
            this.groupBoxQry.Controls.Add(this.comboBoxQrySession);
            this.groupBoxQry.Controls.Add(this.label13);
            this.groupBoxQry.Controls.Add(this.comboBoxQryTarget);
            this.groupBoxQry.Controls.Add(this.label12);
            this.groupBoxQry.Controls.Add(this.comboBoxQryQ);
            this.groupBoxQry.Controls.Add(this.buttonGetQueryParam);
            this.groupBoxQry.Controls.Add(this.buttonSetQueryParam);
            this.groupBoxQry.Location = new System.Drawing.Point(6, 198);
            this.groupBoxQry.Name = "groupBoxQry";
            this.groupBoxQry.Size = new System.Drawing.Size(385, 108);
            this.groupBoxQry.Text = "Query";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 24);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(48, 15);
            this.label22.Text = "DR";
            // 
            // comboBoxQryDr
            // 
            this.comboBoxQryDr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQryDr.Items.AddRange(new object[] {
                "8", "64/3"});
            this.comboBoxQryDr.Location = new System.Drawing.Point(58, 20);
            this.comboBoxQryDr.Name = "comboBoxQryDr";
            this.comboBoxQryDr.Size = new System.Drawing.Size(62, 21);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(130, 24);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 15);
            this.label18.Text = "M";
            // 
            // comboBoxQryM
            // 
            this.comboBoxQryM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQryM.Items.AddRange(new object[] {
                "1", "2", "4", "8"});
            this.comboBoxQryM.Location = new System.Drawing.Point(180, 20);
            this.comboBoxQryM.Name = "comboBoxQryM";
            this.comboBoxQryM.Size = new System.Drawing.Size(62, 21);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(252, 24);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(44, 15);
            this.label17.Text = "TRext";
            // 
            // comboBoxQryTRext
            // 
            this.comboBoxQryTRext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQryTRext.Items.AddRange(new object[] {
                "No pilot", "Pilot"});
            this.comboBoxQryTRext.Location = new System.Drawing.Point(298, 20);
            this.comboBoxQryTRext.Name = "comboBoxQryTRext";
            this.comboBoxQryTRext.Size = new System.Drawing.Size(78, 21);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 52);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 15);
            this.label15.Text = "Sel";
            // 
            // comboBoxQrySel
            // 
            this.comboBoxQrySel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQrySel.Items.AddRange(new object[] {
                "All", "All", "~SL", "SL"});
            this.comboBoxQrySel.Location = new System.Drawing.Point(58, 48);
            this.comboBoxQrySel.Name = "comboBoxQrySel";
            this.comboBoxQrySel.Size = new System.Drawing.Size(62, 21);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(130, 52);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 15);
            this.label14.Text = "Session";
            // 
            // comboBoxQrySession
            // 
            this.comboBoxQrySession.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQrySession.Items.AddRange(new object[] {
                "S0", "S1", "S2", "S3"});
            this.comboBoxQrySession.Location = new System.Drawing.Point(180, 48);
            this.comboBoxQrySession.Name = "comboBoxQrySession";
            this.comboBoxQrySession.Size = new System.Drawing.Size(62, 21);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(252, 52);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(44, 15);
            this.label13.Text = "Target";
            // 
            // comboBoxQryTarget
            // 
            this.comboBoxQryTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQryTarget.Items.AddRange(new object[] {
                "A", "B"});
            this.comboBoxQryTarget.Location = new System.Drawing.Point(298, 48);
            this.comboBoxQryTarget.Name = "comboBoxQryTarget";
            this.comboBoxQryTarget.Size = new System.Drawing.Size(78, 21);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 15);
            this.label12.Text = "Q";
            // 
            // comboBoxQryQ
            // 
            this.comboBoxQryQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQryQ.Items.AddRange(new object[] {
                "0", "1", "2", "3", "4", "5", "6", "7", "8", "9",
                "10", "11", "12", "13", "14", "15"});
            this.comboBoxQryQ.Location = new System.Drawing.Point(58, 76);
            this.comboBoxQryQ.Name = "comboBoxQryQ";
            this.comboBoxQryQ.Size = new System.Drawing.Size(62, 21);
            // 
            // buttonGetQueryParam
            // 
            this.buttonGetQueryParam.Location = new System.Drawing.Point(270, 74);
            this.buttonGetQueryParam.Name = "buttonGetQueryParam";
            this.buttonGetQueryParam.Size = new System.Drawing.Size(50, 25);
            this.buttonGetQueryParam.Text = "Get";
            this.buttonGetQueryParam.Click += new System.EventHandler(this.buttonGetQueryParam_Click);
            // 
            // buttonSetQueryParam
            // 
            this.buttonSetQueryParam.Location = new System.Drawing.Point(326, 74);
            this.buttonSetQueryParam.Name = "buttonSetQueryParam";
            this.buttonSetQueryParam.Size = new System.Drawing.Size(50, 25);
            this.buttonSetQueryParam.Text = "Set";
            this.buttonSetQueryParam.Click += new System.EventHandler(this.buttonSetQueryParam_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label32);
            this.groupBox2.Controls.Add(this.comboBoxAntiCol);
            this.groupBox2.Controls.Add(this.buttonGetAntiCol);
            this.groupBox2.Controls.Add(this.buttonSetAntiCol);
            this.groupBox2.Controls.Add(this.groupBoxQManualQ);
            this.groupBox2.Location = new System.Drawing.Point(6, 310);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(385, 112);
            this.groupBox2.Text = "Anti-collision";
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(8, 24);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(48, 15);
            this.label32.Text = "Mode";
            // 
            // comboBoxAntiCol
            // 
            this.comboBoxAntiCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAntiCol.Items.AddRange(new object[] {
                "Fixed Q", "Dynamic Q"});
            this.comboBoxAntiCol.Location = new System.Drawing.Point(58, 20);
            this.comboBoxAntiCol.Name = "comboBoxAntiCol";
            this.comboBoxAntiCol.Size = new System.Drawing.Size(100, 21);
            // 
            // buttonGetAntiCol
            // 
            this.buttonGetAntiCol.Location = new System.Drawing.Point(270, 18);
            this.buttonGetAntiCol.Name = "buttonGetAntiCol";
            this.buttonGetAntiCol.Size = new System.Drawing.Size(50, 25);
            this.buttonGetAntiCol.Text = "Get";
            this.buttonGetAntiCol.Click += new System.EventHandler(this.buttonGetAntiCol_Click);
            // 
            // buttonSetAntiCol
            // 
            this.buttonSetAntiCol.Location = new System.Drawing.Point(326, 18);
            this.buttonSetAntiCol.Name = "buttonSetAntiCol";
            this.buttonSetAntiCol.Size = new System.Drawing.Size(50, 25);
            this.buttonSetAntiCol.Text = "Set";
            this.buttonSetAntiCol.Click += new System.EventHandler(this.buttonSetAntiCol_Click);
            // 
            // groupBoxQManualQ
            // 
            this.groupBoxQManualQ.Controls.Add(this.label29);
            this.groupBoxQManualQ.Controls.Add(this.textBoxQStart);
            this.groupBoxQManualQ.Controls.Add(this.label26);
            this.groupBoxQManualQ.Controls.Add(this.textBoxQMin);
            this.groupBoxQManualQ.Controls.Add(this.label24);
            this.groupBoxQManualQ.Controls.Add(this.textBoxQMax);
            this.groupBoxQManualQ.Controls.Add(this.label23);
            this.groupBoxQManualQ.Controls.Add(this.textBoxQStep);
            this.groupBoxQManualQ.Location = new System.Drawing.Point(8, 48);
            this.groupBoxQManualQ.Name = "groupBoxQManualQ";
            this.groupBoxQManualQ.Size = new System.Drawing.Size(369, 56);
            this.groupBoxQManualQ.Text = "Manual Q";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(8, 26);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(38, 15);
            this.label29.Text = "Start";
            // 
            // textBoxQStart
            // 
            this.textBoxQStart.Location = new System.Drawing.Point(48, 22);
            this.textBoxQStart.Name = "textBoxQStart";
            this.textBoxQStart.ReadOnly = true;
            this.textBoxQStart.Size = new System.Drawing.Size(40, 20);
            this.textBoxQStart.Text = "4";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(98, 26);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(38, 15);
            this.label26.Text = "Min";
            // 
            // textBoxQMin
            // 
            this.textBoxQMin.Location = new System.Drawing.Point(138, 22);
            this.textBoxQMin.Name = "textBoxQMin";
            this.textBoxQMin.ReadOnly = true;
            this.textBoxQMin.Size = new System.Drawing.Size(40, 20);
            this.textBoxQMin.Text = "2";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(184, 26);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(38, 15);
            this.label24.Text = "Max";
            // 
            // textBoxQMax
            // 
            this.textBoxQMax.Location = new System.Drawing.Point(224, 22);
            this.textBoxQMax.Name = "textBoxQMax";
            this.textBoxQMax.ReadOnly = true;
            this.textBoxQMax.Size = new System.Drawing.Size(40, 20);
            this.textBoxQMax.Text = "7";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(272, 26);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(38, 15);
            this.label23.Text = "Step";
            // 
            // textBoxQStep
            // 
            this.textBoxQStep.Location = new System.Drawing.Point(312, 22);
            this.textBoxQStep.Name = "textBoxQStep";
            this.textBoxQStep.ReadOnly = true;
            this.textBoxQStep.Size = new System.Drawing.Size(40, 20);
            // 
            // tabFHT
            // 
            this.tabFHT.Controls.Add(this.groupBoxFhLbtSetting);
            this.tabFHT.Controls.Add(this.groupBox_FHT);
            this.tabFHT.Location = new System.Drawing.Point(4, 22);
            this.tabFHT.Name = "tabFHT";
            this.tabFHT.Size = new System.Drawing.Size(397, 438);
            this.tabFHT.Text = "Frequency";
            // 
            // groupBoxFhLbtSetting
            // 
            this.groupBoxFhLbtSetting.Controls.Add(this.label33);
            this.groupBoxFhLbtSetting.Controls.Add(this.tbReadTime);
            this.groupBoxFhLbtSetting.Controls.Add(this.label37);
            this.groupBoxFhLbtSetting.Controls.Add(this.cbFH);
            this.groupBoxFhLbtSetting.Controls.Add(this.label34);
            this.groupBoxFhLbtSetting.Controls.Add(this.tbIdleTime);
            this.groupBoxFhLbtSetting.Controls.Add(this.label38);
            this.groupBoxFhLbtSetting.Controls.Add(this.cbLBT);
            this.groupBoxFhLbtSetting.Controls.Add(this.label35);
            this.groupBoxFhLbtSetting.Controls.Add(this.tbCwSenseTime);
            this.groupBoxFhLbtSetting.Controls.Add(this.label39);
            this.groupBoxFhLbtSetting.Controls.Add(this.cbFHwithLBT);
            this.groupBoxFhLbtSetting.Controls.Add(this.label36);
            this.groupBoxFhLbtSetting.Controls.Add(this.tbLbtRfLevel);
            this.groupBoxFhLbtSetting.Controls.Add(this.label40);
            this.groupBoxFhLbtSetting.Controls.Add(this.cbLBTwithFH);
            this.groupBoxFhLbtSetting.Controls.Add(this.buttonGetFhLbt);
            this.groupBoxFhLbtSetting.Controls.Add(this.buttonFhLbt);
            this.groupBoxFhLbtSetting.Location = new System.Drawing.Point(6, 4);
            this.groupBoxFhLbtSetting.Name = "groupBoxFhLbtSetting";
            this.groupBoxFhLbtSetting.Size = new System.Drawing.Size(385, 160);
            this.groupBoxFhLbtSetting.Text = "FH / LBT";
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(8, 24);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(110, 15);
            this.label33.Text = "Read time";
            // 
            // tbReadTime
            // 
            this.tbReadTime.Location = new System.Drawing.Point(120, 20);
            this.tbReadTime.Name = "tbReadTime";
            this.tbReadTime.Size = new System.Drawing.Size(60, 20);
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(184, 24);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(36, 15);
            this.label37.Text = "ms";
            // 
            // cbFH
            // 
            this.cbFH.Location = new System.Drawing.Point(236, 20);
            this.cbFH.Name = "cbFH";
            this.cbFH.Size = new System.Drawing.Size(140, 20);
            this.cbFH.Text = "FH";
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(8, 50);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(110, 15);
            this.label34.Text = "Idle time";
            // 
            // tbIdleTime
            // 
            this.tbIdleTime.Location = new System.Drawing.Point(120, 46);
            this.tbIdleTime.Name = "tbIdleTime";
            this.tbIdleTime.Size = new System.Drawing.Size(60, 20);
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(184, 50);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(36, 15);
            this.label38.Text = "ms";
            // 
            // cbLBT
            // 
            this.cbLBT.Location = new System.Drawing.Point(236, 46);
            this.cbLBT.Name = "cbLBT";
            this.cbLBT.Size = new System.Drawing.Size(140, 20);
            this.cbLBT.Text = "LBT";
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(8, 76);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(110, 15);
            this.label35.Text = "CW sense time";
            // 
            // tbCwSenseTime
            // 
            this.tbCwSenseTime.Location = new System.Drawing.Point(120, 72);
            this.tbCwSenseTime.Name = "tbCwSenseTime";
            this.tbCwSenseTime.Size = new System.Drawing.Size(60, 20);
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(184, 76);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(36, 15);
            this.label39.Text = "ms";
            // 
            // cbFHwithLBT
            // 
            this.cbFHwithLBT.Location = new System.Drawing.Point(236, 72);
            this.cbFHwithLBT.Name = "cbFHwithLBT";
            this.cbFHwithLBT.Size = new System.Drawing.Size(140, 20);
            this.cbFHwithLBT.Text = "FH with LBT";
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(8, 102);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(110, 15);
            this.label36.Text = "LBT RF level";
            // 
            // tbLbtRfLevel
            // 
            this.tbLbtRfLevel.Location = new System.Drawing.Point(120, 98);
            this.tbLbtRfLevel.Name = "tbLbtRfLevel";
            this.tbLbtRfLevel.Size = new System.Drawing.Size(60, 20);
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(184, 102);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(36, 15);
            this.label40.Text = "dBm";
            // 
            // cbLBTwithFH
            // 
            this.cbLBTwithFH.Location = new System.Drawing.Point(236, 98);
            this.cbLBTwithFH.Name = "cbLBTwithFH";
            this.cbLBTwithFH.Size = new System.Drawing.Size(140, 20);
            this.cbLBTwithFH.Text = "LBT with FH";
            // 
            // buttonGetFhLbt
            // 
            this.buttonGetFhLbt.Location = new System.Drawing.Point(8, 126);
            this.buttonGetFhLbt.Name = "buttonGetFhLbt";
            this.buttonGetFhLbt.Size = new System.Drawing.Size(80, 25);
            this.buttonGetFhLbt.Text = "Get";
            this.buttonGetFhLbt.Click += new System.EventHandler(this.buttonGetFhLbt_Click);
            // 
            // buttonFhLbt
            // 
            this.buttonFhLbt.Enabled = false;
            this.buttonFhLbt.Location = new System.Drawing.Point(94, 126);
            this.buttonFhLbt.Name = "buttonFhLbt";
            this.buttonFhLbt.Size = new System.Drawing.Size(80, 25);
            this.buttonFhLbt.Text = "Set";
            this.buttonFhLbt.Click += new System.EventHandler(this.buttonFhLbt_Click);
            // 
            // groupBox_FHT
            // 
            this.groupBox_FHT.Controls.Add(this.checkBoxSelectAll);
            this.groupBox_FHT.Controls.Add(this.linkLabelDel);
            this.groupBox_FHT.Controls.Add(this.button_GetFHT);
            this.groupBox_FHT.Controls.Add(this.button_SetFHT);
            this.groupBox_FHT.Controls.Add(this.checkedListBoxHopping);
            this.groupBox_FHT.Location = new System.Drawing.Point(6, 168);
            this.groupBox_FHT.Name = "groupBox_FHT";
            this.groupBox_FHT.Size = new System.Drawing.Size(385, 262);
            this.groupBox_FHT.Text = "Hopping table";
            // 
            // checkBoxSelectAll
            // 
            this.checkBoxSelectAll.Location = new System.Drawing.Point(8, 20);
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.Size = new System.Drawing.Size(95, 20);
            this.checkBoxSelectAll.Text = "Select all";
            this.checkBoxSelectAll.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkBoxSelectAll_MouseUp);
            // 
            // linkLabelDel
            // 
            this.linkLabelDel.Location = new System.Drawing.Point(108, 23);
            this.linkLabelDel.Name = "linkLabelDel";
            this.linkLabelDel.Size = new System.Drawing.Size(70, 15);
            this.linkLabelDel.Text = "Clear";
            this.linkLabelDel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDel_LinkClicked);
            // 
            // button_GetFHT
            // 
            this.button_GetFHT.Location = new System.Drawing.Point(240, 17);
            this.button_GetFHT.Name = "button_GetFHT";
            this.button_GetFHT.Size = new System.Drawing.Size(65, 25);
            this.button_GetFHT.Text = "Get";
            this.button_GetFHT.Click += new System.EventHandler(this.button_GetFHT_Click);
            // 
            // button_SetFHT
            // 
            this.button_SetFHT.Location = new System.Drawing.Point(311, 17);
            this.button_SetFHT.Name = "button_SetFHT";
            this.button_SetFHT.Size = new System.Drawing.Size(65, 25);
            this.button_SetFHT.Text = "Set";
            this.button_SetFHT.Click += new System.EventHandler(this.button_SetFHT_Click);
            // 
            // checkedListBoxHopping
            // 
            this.checkedListBoxHopping.CheckOnClick = true;
            this.checkedListBoxHopping.ColumnWidth = 52;
            this.checkedListBoxHopping.Items.AddRange(new object[] {
                "1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
                "11", "12", "13", "14", "15", "16", "17", "18", "19", "20",
                "21", "22", "23", "24", "25", "26", "27", "28", "29", "30",
                "31", "32", "33", "34", "35", "36", "37", "38", "39", "40",
                "41", "42", "43", "44", "45", "46", "47", "48", "49", "50"});
            this.checkedListBoxHopping.Location = new System.Drawing.Point(8, 46);
            this.checkedListBoxHopping.MultiColumn = true;
            this.checkedListBoxHopping.Name = "checkedListBoxHopping";
            this.checkedListBoxHopping.Size = new System.Drawing.Size(368, 208);
            this.checkedListBoxHopping.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxHopping_ItemCheck);
            // 
            // contextMenuStrip_Clear
            // 
            this.contextMenuStrip_Clear.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem});
            this.contextMenuStrip_Clear.Name = "contextMenuStrip_Clear";
            this.contextMenuStrip_Clear.Size = new System.Drawing.Size(102, 26);
            this.contextMenuStrip_Clear.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Clear_Opening);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // CommandForm
            // 
            this.ClientSize = new System.Drawing.Size(774, 720);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "CommandForm";
            this.Text = "UHF RFID Command Demo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommandForm_FormClosing);
            this.Load += new System.EventHandler(this.CommandForm_Load);
            this.groupBox_FHT.ResumeLayout(false);
            this.groupBox_FHT.PerformLayout();
            this.groupBoxFhLbtSetting.ResumeLayout(false);
            this.groupBoxFhLbtSetting.PerformLayout();
            this.tabFHT.ResumeLayout(false);
            this.groupBoxQManualQ.ResumeLayout(false);
            this.groupBoxQManualQ.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxQry.ResumeLayout(false);
            this.groupBoxQry.PerformLayout();
            this.groupBoxSel.ResumeLayout(false);
            this.groupBoxSel.PerformLayout();
            this.groupBoxSession.ResumeLayout(false);
            this.groupBoxSession.PerformLayout();
            this.tabProtocol.ResumeLayout(false);
            this.tabControlDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.countNb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetNb)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.accessPanel.ResumeLayout(false);
            this.accessPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_epcLength)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.accessGb.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ant1PowerNb)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.basicGb.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.leftPanel.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.rightPanel.ResumeLayout(false);
            this.rightPanel.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.contextMenuStrip_Clear.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
