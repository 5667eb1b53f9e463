namespace Analog.Views
{
    partial class ConfigPages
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
            this.tcConfig = new System.Windows.Forms.TabControl();
            this.tabConfig = new System.Windows.Forms.TabPage();
            this.spConfig = new System.Windows.Forms.SplitContainer();
            this.TVDevices = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbDevice = new System.Windows.Forms.GroupBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.cbDevice = new System.Windows.Forms.ComboBox();
            this.lblDeviceClock = new System.Windows.Forms.Label();
            this.cbDeviceClock = new System.Windows.Forms.ComboBox();
            this.lblRxChannels = new System.Windows.Forms.Label();
            this.cbRxChanSel = new System.Windows.Forms.ComboBox();
            this.lblRxProfile = new System.Windows.Forms.Label();
            this.cbRxProfileSelect = new System.Windows.Forms.ComboBox();
            this.lblTxChannels = new System.Windows.Forms.Label();
            this.cbTxChanSel = new System.Windows.Forms.ComboBox();
            this.lblTxProfile = new System.Windows.Forms.Label();
            this.cbTxProfileSelect = new System.Windows.Forms.ComboBox();
            this.lblObsRxChannels = new System.Windows.Forms.Label();
            this.cbObsRxChanSel = new System.Windows.Forms.ComboBox();
            this.lblObsProfile = new System.Windows.Forms.Label();
            this.cbObsProfileSelect = new System.Windows.Forms.ComboBox();
            this.gbRfPll = new System.Windows.Forms.GroupBox();
            this.dgvFreqLO = new System.Windows.Forms.DataGridView();
            this.gbTxAttenuation = new System.Windows.Forms.GroupBox();
            this.dgvTxAttenuation = new System.Windows.Forms.DataGridView();
            this.gbBoard = new System.Windows.Forms.GroupBox();
            this.dgvBoardInfo = new System.Windows.Forms.DataGridView();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.iptbIPAddress = new iptb.IPTextBox();
            this.lblPortNumber = new System.Windows.Forms.Label();
            this.tbPortNumber = new System.Windows.Forms.TextBox();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.cbMcsStatus = new System.Windows.Forms.CheckBox();
            this.cbPllStatus = new System.Windows.Forms.CheckBox();
            this.cbArmStatus = new System.Windows.Forms.CheckBox();
            this.cbFramerSync = new System.Windows.Forms.CheckBox();
            this.cbDeframerSync = new System.Windows.Forms.CheckBox();
            this.lblArmTestBuild = new System.Windows.Forms.Label();
            this.pbProgramming = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.gbRadio = new System.Windows.Forms.GroupBox();
            this.btRadioOn = new System.Windows.Forms.Button();
            this.btRadioOff = new System.Windows.Forms.Button();
            this.btMemDump = new System.Windows.Forms.Button();
            this.cbDebugArm = new System.Windows.Forms.CheckBox();
            this.tabJesd = new System.Windows.Forms.TabPage();
            this.gbLinks = new System.Windows.Forms.GroupBox();
            this.lblFramer = new System.Windows.Forms.Label();
            this.cbFramer = new System.Windows.Forms.ComboBox();
            this.lblOrxFramer = new System.Windows.Forms.Label();
            this.cbOrxFramer = new System.Windows.Forms.ComboBox();
            this.lblDeframer = new System.Windows.Forms.Label();
            this.cbDeframer = new System.Windows.Forms.ComboBox();
            this.cbSysRef = new System.Windows.Forms.CheckBox();
            this.ucJesdConfig1 = new Jesd.ucJesdConfig();
            this.ucJesdConfig2 = new Jesd.ucJesdConfig();
            this.ucJesdConfig3 = new Jesd.ucJesdConfig();
            this.ucJesdConfig4 = new Jesd.ucJesdConfig();
            this.RxSum = new System.Windows.Forms.TabPage();
            this.exportDataToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRxSum = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RxDdcResponse = new System.Windows.Forms.TabPage();
            this.TxSum = new System.Windows.Forms.TabPage();
            this.exportDataToFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTxSum = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ObsSum = new System.Windows.Forms.TabPage();
            this.exportDataToFileToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsObsSum = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rxDdcResponse1 = new ConfigTemplate.UserControls.RxDdc.RxDdcResponse();
            this.tabCalibrations = new System.Windows.Forms.TabPage();
            this.gbInitCals = new System.Windows.Forms.GroupBox();
            this.initCals1 = new ConfigTemplate.UserControls.initCals();
            this.cbTxBBFilter = new System.Windows.Forms.CheckBox();
            this.cbAdcTuner = new System.Windows.Forms.CheckBox();
            this.cbTia3dbCorner = new System.Windows.Forms.CheckBox();
            this.cbDCOffset = new System.Windows.Forms.CheckBox();
            this.cbTxAttenDelay = new System.Windows.Forms.CheckBox();
            this.cbRxGainDelay = new System.Windows.Forms.CheckBox();
            this.cbFlashCal = new System.Windows.Forms.CheckBox();
            this.cbRxLoDelay = new System.Windows.Forms.CheckBox();
            this.cbPathDelay = new System.Windows.Forms.CheckBox();
            this.cbLoopBackRxLo = new System.Windows.Forms.CheckBox();
            this.cbLoopbackRxRxQEC = new System.Windows.Forms.CheckBox();
            this.cbOrxTcal = new System.Windows.Forms.CheckBox();
            this.cbOrxStitching = new System.Windows.Forms.CheckBox();
            this.cbTxHd2Cal = new System.Windows.Forms.CheckBox();
            this.gbTrackingCals = new System.Windows.Forms.GroupBox();
            this.trackingCals1 = new ConfigTemplate.UserControls.trackingCals();
            this.tabDataPath = new System.Windows.Forms.TabPage();
            this.gbRxFormat = new System.Windows.Forms.GroupBox();
            this.floatingPoint1 = new ConfigTemplate.UserControls.FloatingPoint.floatingPoint();
            this.gbOrxLo = new System.Windows.Forms.GroupBox();
            this.orxLoSelect1 = new ConfigTemplate.UserControls.OrxLoSelect.orxLoSelect();
            this.gbDacPower = new System.Windows.Forms.GroupBox();
            this.rbFaster = new System.Windows.Forms.RadioButton();
            this.rbSlower = new System.Windows.Forms.RadioButton();
            this.gbxChannelControlPinMode = new System.Windows.Forms.GroupBox();
            this.rbtnSinglePinDualChannelControl = new System.Windows.Forms.RadioButton();
            this.rbtnPinPerChannel = new System.Windows.Forms.RadioButton();
            this.gbAdc = new System.Windows.Forms.GroupBox();
            this.lblAdcSettlingTime = new System.Windows.Forms.Label();
            this.nudAdcSettlingTime_us = new System.Windows.Forms.NumericUpDown();
            this.gbDac = new System.Windows.Forms.GroupBox();
            this.dacBoost1 = new ConfigTemplate.UserControls.dacBoost();
            this.Clock = new System.Windows.Forms.TabPage();
            this.gbAd9528 = new System.Windows.Forms.GroupBox();
            this.lblRefClock = new System.Windows.Forms.Label();
            this.nudRefClock = new System.Windows.Forms.NumericUpDown();
            this.lblVcxo = new System.Windows.Forms.Label();
            this.nudVcxo = new System.Windows.Forms.NumericUpDown();
            this.lblClockFreqOut = new System.Windows.Forms.Label();
            this.cbClockFreqOut = new System.Windows.Forms.ComboBox();
            this.tabAgc = new System.Windows.Forms.TabPage();
            this.ucRxAGC = new Analog.Views.AGC();
            this.gbAgcHelp = new System.Windows.Forms.GroupBox();
            this.pBxDrawing = new System.Windows.Forms.PictureBox();
            this.tbxHelp = new System.Windows.Forms.TextBox();
            this.tabGainTable = new System.Windows.Forms.TabPage();
            this.lblSelectGainTable = new System.Windows.Forms.Label();
            this.cbSelectGainTable = new System.Windows.Forms.ComboBox();
            this.btnLoadGainTable = new System.Windows.Forms.Button();
            this.btnSaveGainTable = new System.Windows.Forms.Button();
            this.WriteGainTable = new System.Windows.Forms.Button();
            this.dgvGainTable = new System.Windows.Forms.DataGridView();
            this.tabGpio = new System.Windows.Forms.TabPage();
            this.cBRxMgcPinCtrlEnable = new System.Windows.Forms.CheckBox();
            this.cBGpioInputPinLevelEnable = new System.Windows.Forms.CheckBox();
            this.cBGpioMonitorEnable = new System.Windows.Forms.CheckBox();
            this.rxgpiocontrol1 = new ConfigTemplate.UserControls.rxgpiocontrol();
            this.gpiooinputs1 = new ConfigTemplate.UserControls.gpiooinputs();
            this.monitoroutputgpio1 = new ConfigTemplate.UserControls.monitoroutputgpio();
            this.gpioactive1 = new ConfigTemplate.UserControls.gpioactive();
            this.btnCheckGPIO = new System.Windows.Forms.Button();
            this.btnProgramGPIO = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tabFreqHopping = new System.Windows.Forms.TabPage();
            this.gbFHMode = new System.Windows.Forms.GroupBox();
            this.radioButtonFHDisable = new System.Windows.Forms.RadioButton();
            this.radioFHStartStop = new System.Windows.Forms.RadioButton();
            this.radioButtonFHList = new System.Windows.Forms.RadioButton();
            this.groupBoxFHTRigSource = new System.Windows.Forms.GroupBox();
            this.radioButtonFHFPGATrig = new System.Windows.Forms.RadioButton();
            this.radioButtonFHExtTrig = new System.Windows.Forms.RadioButton();
            this.groupBoxFHRunMode = new System.Windows.Forms.GroupBox();
            this.radioButtonSingleHop = new System.Windows.Forms.RadioButton();
            this.radioButtonContHop = new System.Windows.Forms.RadioButton();
            this.labelFSDwellTime = new System.Windows.Forms.Label();
            this.numericUpDownFHDwellTime = new System.Windows.Forms.NumericUpDown();
            this.labelFHGpioPin = new System.Windows.Forms.Label();
            this.listBoxFHTrigPin = new System.Windows.Forms.ListBox();
            this.labelFHStartFreq = new System.Windows.Forms.Label();
            this.textBoxFHStartFreq = new System.Windows.Forms.TextBox();
            this.labelFHStopFreq = new System.Windows.Forms.Label();
            this.textBoxFHStopFreq = new System.Windows.Forms.TextBox();
            this.labelFHStepFreq = new System.Windows.Forms.Label();
            this.textBoxFHStepFreq = new System.Windows.Forms.TextBox();
            this.colFHFrequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewFH = new System.Windows.Forms.DataGridView();
            this.buttonFHStartStop = new System.Windows.Forms.Button();
            this.tabRegisters = new System.Windows.Forms.TabPage();
            this.gbSpi = new System.Windows.Forms.GroupBox();
            this.lblSpiRead = new System.Windows.Forms.Label();
            this.nudReadAddress = new System.Windows.Forms.NumericUpDown();
            this.btnReadSpi = new System.Windows.Forms.Button();
            this.nudReadValue = new System.Windows.Forms.NumericUpDown();
            this.lblSpiWrite = new System.Windows.Forms.Label();
            this.nudWriteAddress = new System.Windows.Forms.NumericUpDown();
            this.nudWriteValue = new System.Windows.Forms.NumericUpDown();
            this.btnWriteSpi = new System.Windows.Forms.Button();
            this.gbFpga = new System.Windows.Forms.GroupBox();
            this.lblFpgaRead = new System.Windows.Forms.Label();
            this.nudFpgaReadAddress = new System.Windows.Forms.NumericUpDown();
            this.btnReadFpga = new System.Windows.Forms.Button();
            this.nudFpgaReadValue = new System.Windows.Forms.NumericUpDown();
            this.lblFpgaWrite = new System.Windows.Forms.Label();
            this.nudFpgaWriteAddrss = new System.Windows.Forms.NumericUpDown();
            this.tbHexValue = new System.Windows.Forms.TextBox();
            this.btnWriteFPGA = new System.Windows.Forms.Button();
            this.tcConfig.SuspendLayout();
            this.tabConfig.SuspendLayout();
            this.spConfig.Panel1.SuspendLayout();
            this.spConfig.Panel2.SuspendLayout();
            this.spConfig.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbDevice.SuspendLayout();
            this.gbRfPll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFreqLO)).BeginInit();
            this.gbTxAttenuation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTxAttenuation)).BeginInit();
            this.gbBoard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBoardInfo)).BeginInit();
            this.gbStatus.SuspendLayout();
            this.gbRadio.SuspendLayout();
            this.tabJesd.SuspendLayout();
            this.gbLinks.SuspendLayout();
            this.RxDdcResponse.SuspendLayout();
            this.tabCalibrations.SuspendLayout();
            this.gbInitCals.SuspendLayout();
            this.gbTrackingCals.SuspendLayout();
            this.tabDataPath.SuspendLayout();
            this.gbRxFormat.SuspendLayout();
            this.gbOrxLo.SuspendLayout();
            this.gbDacPower.SuspendLayout();
            this.gbxChannelControlPinMode.SuspendLayout();
            this.gbAdc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAdcSettlingTime_us)).BeginInit();
            this.gbDac.SuspendLayout();
            this.Clock.SuspendLayout();
            this.gbAd9528.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefClock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVcxo)).BeginInit();
            this.tabAgc.SuspendLayout();
            this.gbAgcHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBxDrawing)).BeginInit();
            this.tabGainTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGainTable)).BeginInit();
            this.tabGpio.SuspendLayout();
            this.tabFreqHopping.SuspendLayout();
            this.gbFHMode.SuspendLayout();
            this.groupBoxFHTRigSource.SuspendLayout();
            this.groupBoxFHRunMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFHDwellTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFH)).BeginInit();
            this.tabRegisters.SuspendLayout();
            this.gbSpi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWriteAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWriteValue)).BeginInit();
            this.gbFpga.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFpgaReadAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFpgaReadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFpgaWriteAddrss)).BeginInit();
            this.SuspendLayout();
            // 
            // tcConfig
            // 
            this.tcConfig.Controls.Add(this.tabConfig);
            this.tcConfig.Controls.Add(this.tabJesd);
            this.tcConfig.Controls.Add(this.RxSum);
            this.tcConfig.Controls.Add(this.RxDdcResponse);
            this.tcConfig.Controls.Add(this.TxSum);
            this.tcConfig.Controls.Add(this.ObsSum);
            this.tcConfig.Controls.Add(this.tabCalibrations);
            this.tcConfig.Controls.Add(this.tabDataPath);
            this.tcConfig.Controls.Add(this.Clock);
            this.tcConfig.Controls.Add(this.tabAgc);
            this.tcConfig.Controls.Add(this.tabGainTable);
            this.tcConfig.Controls.Add(this.tabGpio);
            this.tcConfig.Controls.Add(this.tabFreqHopping);
            this.tcConfig.Controls.Add(this.tabRegisters);
            this.tcConfig.Name = "tcConfig";
            this.tcConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcConfig.Multiline = true;
            // 
            // tabConfig
            // 
            this.tabConfig.Controls.Add(this.spConfig);
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.Text = "Config";
            this.tabConfig.UseVisualStyleBackColor = true;
            this.tabConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabConfig.Resize += new System.EventHandler(this.tabConfig_Resize);
            // 
            // spConfig
            // 
            this.spConfig.Panel1.Controls.Add(this.TVDevices);
            this.spConfig.Panel2.Controls.Add(this.panel1);
            this.spConfig.Location = new System.Drawing.Point(3, 3);
            this.spConfig.Size = new System.Drawing.Size(980, 650);
            this.spConfig.Name = "spConfig";
            this.spConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spConfig.Panel2.AutoScroll = true;
            this.spConfig.SplitterDistance = 150;
            // 
            // TVDevices
            // 
            this.TVDevices.Name = "TVDevices";
            this.TVDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TVDevices.HideSelection = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbDevice);
            this.panel1.Controls.Add(this.gbRfPll);
            this.panel1.Controls.Add(this.gbTxAttenuation);
            this.panel1.Controls.Add(this.gbBoard);
            this.panel1.Controls.Add(this.gbStatus);
            this.panel1.Controls.Add(this.gbRadio);
            this.panel1.Location = new System.Drawing.Point(20, 0);
            this.panel1.Size = new System.Drawing.Size(680, 470);
            this.panel1.Name = "panel1";
            // 
            // gbDevice
            // 
            this.gbDevice.Controls.Add(this.lblDevice);
            this.gbDevice.Controls.Add(this.cbDevice);
            this.gbDevice.Controls.Add(this.lblDeviceClock);
            this.gbDevice.Controls.Add(this.cbDeviceClock);
            this.gbDevice.Controls.Add(this.lblRxChannels);
            this.gbDevice.Controls.Add(this.cbRxChanSel);
            this.gbDevice.Controls.Add(this.lblRxProfile);
            this.gbDevice.Controls.Add(this.cbRxProfileSelect);
            this.gbDevice.Controls.Add(this.lblTxChannels);
            this.gbDevice.Controls.Add(this.cbTxChanSel);
            this.gbDevice.Controls.Add(this.lblTxProfile);
            this.gbDevice.Controls.Add(this.cbTxProfileSelect);
            this.gbDevice.Controls.Add(this.lblObsRxChannels);
            this.gbDevice.Controls.Add(this.cbObsRxChanSel);
            this.gbDevice.Controls.Add(this.lblObsProfile);
            this.gbDevice.Controls.Add(this.cbObsProfileSelect);
            this.gbDevice.Location = new System.Drawing.Point(0, 0);
            this.gbDevice.Size = new System.Drawing.Size(345, 255);
            this.gbDevice.Name = "gbDevice";
            this.gbDevice.Text = "Device";
            // 
            // lblDevice
            // 
            this.lblDevice.Location = new System.Drawing.Point(10, 25);
            this.lblDevice.Size = new System.Drawing.Size(90, 18);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Text = "Device";
            // 
            // cbDevice
            // 
            this.cbDevice.Location = new System.Drawing.Point(100, 22);
            this.cbDevice.Size = new System.Drawing.Size(235, 21);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevice.Items.AddRange(new object[] {
            "9378-1",
            "9378-2",
            "ADRV9009"});
            this.cbDevice.SelectedIndexChanged += new System.EventHandler(this.cbDevice_SelectedIndexChanged);
            // 
            // lblDeviceClock
            // 
            this.lblDeviceClock.Location = new System.Drawing.Point(10, 53);
            this.lblDeviceClock.Size = new System.Drawing.Size(90, 18);
            this.lblDeviceClock.Name = "lblDeviceClock";
            this.lblDeviceClock.Text = "Device clock";
            // 
            // cbDeviceClock
            // 
            this.cbDeviceClock.Location = new System.Drawing.Point(100, 50);
            this.cbDeviceClock.Size = new System.Drawing.Size(130, 21);
            this.cbDeviceClock.Name = "cbDeviceClock";
            this.cbDeviceClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceClock.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbDeviceClock.SelectedIndexChanged += new System.EventHandler(this.DeviceClockSelectedIndexChanged);
            this.cbDeviceClock.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbDeviceClock_DrawItem);
            // 
            // lblRxChannels
            // 
            this.lblRxChannels.Location = new System.Drawing.Point(10, 81);
            this.lblRxChannels.Size = new System.Drawing.Size(90, 18);
            this.lblRxChannels.Name = "lblRxChannels";
            this.lblRxChannels.Text = "Rx channels";
            // 
            // cbRxChanSel
            // 
            this.cbRxChanSel.Location = new System.Drawing.Point(100, 78);
            this.cbRxChanSel.Size = new System.Drawing.Size(235, 21);
            this.cbRxChanSel.Name = "cbRxChanSel";
            this.cbRxChanSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRxChanSel.Items.AddRange(new object[] {
            "RX1 Enabled",
            "RX2 Enabled",
            "RX1 and RX2 Enabled",
            "RX Disabled"});
            this.cbRxChanSel.SelectedIndexChanged += new System.EventHandler(this.cbProfileSelect_SelectedIndexChanged);
            // 
            // lblRxProfile
            // 
            this.lblRxProfile.Location = new System.Drawing.Point(10, 109);
            this.lblRxProfile.Size = new System.Drawing.Size(90, 18);
            this.lblRxProfile.Name = "lblRxProfile";
            this.lblRxProfile.Text = "Rx profile";
            // 
            // cbRxProfileSelect
            // 
            this.cbRxProfileSelect.Location = new System.Drawing.Point(100, 106);
            this.cbRxProfileSelect.Size = new System.Drawing.Size(235, 21);
            this.cbRxProfileSelect.Name = "cbRxProfileSelect";
            this.cbRxProfileSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRxProfileSelect.DropDownWidth = 400;
            this.cbRxProfileSelect.SelectedIndexChanged += new System.EventHandler(this.cbProfileSelect_SelectedIndexChanged);
            // 
            // lblTxChannels
            // 
            this.lblTxChannels.Location = new System.Drawing.Point(10, 137);
            this.lblTxChannels.Size = new System.Drawing.Size(90, 18);
            this.lblTxChannels.Name = "lblTxChannels";
            this.lblTxChannels.Text = "Tx channels";
            // 
            // cbTxChanSel
            // 
            this.cbTxChanSel.Location = new System.Drawing.Point(100, 134);
            this.cbTxChanSel.Size = new System.Drawing.Size(235, 21);
            this.cbTxChanSel.Name = "cbTxChanSel";
            this.cbTxChanSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTxChanSel.Items.AddRange(new object[] {
            "TX1 Enabled",
            "TX2 Enabled",
            "TX1 and TX2 Enabled",
            "TX Disabled"});
            this.cbTxChanSel.SelectedIndexChanged += new System.EventHandler(this.cbTxProfileSelect_SelectedIndexChanged);
            // 
            // lblTxProfile
            // 
            this.lblTxProfile.Location = new System.Drawing.Point(10, 165);
            this.lblTxProfile.Size = new System.Drawing.Size(90, 18);
            this.lblTxProfile.Name = "lblTxProfile";
            this.lblTxProfile.Text = "Tx profile";
            // 
            // cbTxProfileSelect
            // 
            this.cbTxProfileSelect.Location = new System.Drawing.Point(100, 162);
            this.cbTxProfileSelect.Size = new System.Drawing.Size(235, 21);
            this.cbTxProfileSelect.Name = "cbTxProfileSelect";
            this.cbTxProfileSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTxProfileSelect.DropDownWidth = 400;
            this.cbTxProfileSelect.SelectedIndexChanged += new System.EventHandler(this.cbTxProfileSelect_SelectedIndexChanged);
            // 
            // lblObsRxChannels
            // 
            this.lblObsRxChannels.Location = new System.Drawing.Point(10, 193);
            this.lblObsRxChannels.Size = new System.Drawing.Size(90, 18);
            this.lblObsRxChannels.Name = "lblObsRxChannels";
            this.lblObsRxChannels.Text = "ORx channels";
            // 
            // cbObsRxChanSel
            // 
            this.cbObsRxChanSel.Location = new System.Drawing.Point(100, 190);
            this.cbObsRxChanSel.Size = new System.Drawing.Size(235, 21);
            this.cbObsRxChanSel.Name = "cbObsRxChanSel";
            this.cbObsRxChanSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbObsRxChanSel.Items.AddRange(new object[] {
            "Observation Rx1",
            "Observation Rx2",
            "Observation Rx1 and Observation Rx2",
            "Observation Off"});
            this.cbObsRxChanSel.SelectedIndexChanged += new System.EventHandler(this.cbObsRxChanSel_SelectedIndexChanged);
            // 
            // lblObsProfile
            // 
            this.lblObsProfile.Location = new System.Drawing.Point(10, 221);
            this.lblObsProfile.Size = new System.Drawing.Size(90, 18);
            this.lblObsProfile.Name = "lblObsProfile";
            this.lblObsProfile.Text = "ORx profile";
            // 
            // cbObsProfileSelect
            // 
            this.cbObsProfileSelect.Location = new System.Drawing.Point(100, 218);
            this.cbObsProfileSelect.Size = new System.Drawing.Size(235, 21);
            this.cbObsProfileSelect.Name = "cbObsProfileSelect";
            this.cbObsProfileSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbObsProfileSelect.DropDownWidth = 400;
            this.cbObsProfileSelect.SelectedIndexChanged += new System.EventHandler(this.cbObsProfileSelect_SelectedIndexChanged);
            // 
            // gbRfPll
            // 
            this.gbRfPll.Controls.Add(this.dgvFreqLO);
            this.gbRfPll.Location = new System.Drawing.Point(350, 0);
            this.gbRfPll.Size = new System.Drawing.Size(330, 85);
            this.gbRfPll.Name = "gbRfPll";
            this.gbRfPll.Text = "RF PLL";
            // 
            // dgvFreqLO
            // 
            this.dgvFreqLO.Location = new System.Drawing.Point(10, 20);
            this.dgvFreqLO.Size = new System.Drawing.Size(310, 56);
            this.dgvFreqLO.Name = "dgvFreqLO";
            this.dgvFreqLO.AllowUserToAddRows = false;
            this.dgvFreqLO.AllowUserToDeleteRows = false;
            this.dgvFreqLO.RowHeadersVisible = false;
            this.dgvFreqLO.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvFreqLO.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            // 
            // gbTxAttenuation
            // 
            this.gbTxAttenuation.Controls.Add(this.dgvTxAttenuation);
            this.gbTxAttenuation.Location = new System.Drawing.Point(350, 90);
            this.gbTxAttenuation.Size = new System.Drawing.Size(330, 100);
            this.gbTxAttenuation.Name = "gbTxAttenuation";
            this.gbTxAttenuation.Text = "Tx attenuation (dB)";
            // 
            // dgvTxAttenuation
            // 
            this.dgvTxAttenuation.Location = new System.Drawing.Point(10, 20);
            this.dgvTxAttenuation.Size = new System.Drawing.Size(310, 72);
            this.dgvTxAttenuation.Name = "dgvTxAttenuation";
            this.dgvTxAttenuation.AllowUserToAddRows = false;
            this.dgvTxAttenuation.AllowUserToDeleteRows = false;
            this.dgvTxAttenuation.RowHeadersVisible = false;
            this.dgvTxAttenuation.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTxAttenuation.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.dgvTxAttenuation.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTxAttenuation_CellValueChanged);
            // 
            // gbBoard
            // 
            this.gbBoard.Controls.Add(this.dgvBoardInfo);
            this.gbBoard.Controls.Add(this.lblIPAddress);
            this.gbBoard.Controls.Add(this.iptbIPAddress);
            this.gbBoard.Controls.Add(this.lblPortNumber);
            this.gbBoard.Controls.Add(this.tbPortNumber);
            this.gbBoard.Location = new System.Drawing.Point(350, 195);
            this.gbBoard.Size = new System.Drawing.Size(330, 205);
            this.gbBoard.Name = "gbBoard";
            this.gbBoard.Text = "Evaluation board";
            // 
            // dgvBoardInfo
            // 
            this.dgvBoardInfo.Location = new System.Drawing.Point(10, 20);
            this.dgvBoardInfo.Size = new System.Drawing.Size(310, 116);
            this.dgvBoardInfo.Name = "dgvBoardInfo";
            this.dgvBoardInfo.AllowUserToAddRows = false;
            this.dgvBoardInfo.AllowUserToDeleteRows = false;
            this.dgvBoardInfo.RowHeadersVisible = false;
            this.dgvBoardInfo.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBoardInfo.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.dgvBoardInfo.ReadOnly = true;
            this.dgvBoardInfo.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LightGray;
            this.dgvBoardInfo.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.Location = new System.Drawing.Point(10, 148);
            this.lblIPAddress.Size = new System.Drawing.Size(100, 18);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Text = "IP address";
            // 
            // iptbIPAddress
            // 
            this.iptbIPAddress.Location = new System.Drawing.Point(110, 145);
            this.iptbIPAddress.Size = new System.Drawing.Size(140, 20);
            this.iptbIPAddress.Name = "iptbIPAddress";
            // 
            // lblPortNumber
            // 
            this.lblPortNumber.Location = new System.Drawing.Point(10, 176);
            this.lblPortNumber.Size = new System.Drawing.Size(100, 18);
            this.lblPortNumber.Name = "lblPortNumber";
            this.lblPortNumber.Text = "Port";
            // 
            // tbPortNumber
            // 
            this.tbPortNumber.Location = new System.Drawing.Point(110, 173);
            this.tbPortNumber.Size = new System.Drawing.Size(80, 20);
            this.tbPortNumber.Name = "tbPortNumber";
            this.tbPortNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.cbMcsStatus);
            this.gbStatus.Controls.Add(this.cbPllStatus);
            this.gbStatus.Controls.Add(this.cbArmStatus);
            this.gbStatus.Controls.Add(this.cbFramerSync);
            this.gbStatus.Controls.Add(this.cbDeframerSync);
            this.gbStatus.Controls.Add(this.lblArmTestBuild);
            this.gbStatus.Controls.Add(this.pbProgramming);
            this.gbStatus.Controls.Add(this.lblProgress);
            this.gbStatus.Location = new System.Drawing.Point(0, 260);
            this.gbStatus.Size = new System.Drawing.Size(345, 140);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Text = "Status";
            // 
            // cbMcsStatus
            // 
            this.cbMcsStatus.Location = new System.Drawing.Point(10, 20);
            this.cbMcsStatus.Size = new System.Drawing.Size(100, 22);
            this.cbMcsStatus.Name = "cbMcsStatus";
            this.cbMcsStatus.Text = "MCS";
            this.cbMcsStatus.AutoCheck = false;
            // 
            // cbPllStatus
            // 
            this.cbPllStatus.Location = new System.Drawing.Point(115, 20);
            this.cbPllStatus.Size = new System.Drawing.Size(100, 22);
            this.cbPllStatus.Name = "cbPllStatus";
            this.cbPllStatus.Text = "PLL locked";
            this.cbPllStatus.AutoCheck = false;
            // 
            // cbArmStatus
            // 
            this.cbArmStatus.Location = new System.Drawing.Point(220, 20);
            this.cbArmStatus.Size = new System.Drawing.Size(115, 22);
            this.cbArmStatus.Name = "cbArmStatus";
            this.cbArmStatus.Text = "ARM loaded";
            this.cbArmStatus.AutoCheck = false;
            // 
            // cbFramerSync
            // 
            this.cbFramerSync.Location = new System.Drawing.Point(10, 46);
            this.cbFramerSync.Size = new System.Drawing.Size(105, 22);
            this.cbFramerSync.Name = "cbFramerSync";
            this.cbFramerSync.Text = "Framer sync";
            this.cbFramerSync.AutoCheck = false;
            // 
            // cbDeframerSync
            // 
            this.cbDeframerSync.Location = new System.Drawing.Point(115, 46);
            this.cbDeframerSync.Size = new System.Drawing.Size(120, 22);
            this.cbDeframerSync.Name = "cbDeframerSync";
            this.cbDeframerSync.Text = "Deframer sync";
            this.cbDeframerSync.AutoCheck = false;
            // 
            // lblArmTestBuild
            // 
            this.lblArmTestBuild.Location = new System.Drawing.Point(220, 49);
            this.lblArmTestBuild.Size = new System.Drawing.Size(120, 18);
            this.lblArmTestBuild.Name = "lblArmTestBuild";
            this.lblArmTestBuild.ForeColor = System.Drawing.Color.Red;
            this.lblArmTestBuild.Visible = false;
            // 
            // pbProgramming
            // 
            this.pbProgramming.Location = new System.Drawing.Point(10, 78);
            this.pbProgramming.Size = new System.Drawing.Size(325, 20);
            this.pbProgramming.Name = "pbProgramming";
            this.pbProgramming.Visible = false;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(10, 106);
            this.lblProgress.Size = new System.Drawing.Size(325, 18);
            this.lblProgress.Name = "lblProgress";
            // 
            // gbRadio
            // 
            this.gbRadio.Controls.Add(this.btRadioOn);
            this.gbRadio.Controls.Add(this.btRadioOff);
            this.gbRadio.Controls.Add(this.btMemDump);
            this.gbRadio.Controls.Add(this.cbDebugArm);
            this.gbRadio.Location = new System.Drawing.Point(0, 405);
            this.gbRadio.Size = new System.Drawing.Size(680, 60);
            this.gbRadio.Name = "gbRadio";
            this.gbRadio.Text = "Radio and debug";
            // 
            // btRadioOn
            // 
            this.btRadioOn.Location = new System.Drawing.Point(10, 22);
            this.btRadioOn.Size = new System.Drawing.Size(90, 26);
            this.btRadioOn.Name = "btRadioOn";
            this.btRadioOn.Text = "Radio On";
            this.btRadioOn.UseVisualStyleBackColor = true;
            this.btRadioOn.Click += new System.EventHandler(this.btRadioOn_Click);
            // 
            // btRadioOff
            // 
            this.btRadioOff.Location = new System.Drawing.Point(110, 22);
            this.btRadioOff.Size = new System.Drawing.Size(90, 26);
            this.btRadioOff.Name = "btRadioOff";
            this.btRadioOff.Text = "Radio Off";
            this.btRadioOff.UseVisualStyleBackColor = true;
            this.btRadioOff.Click += new System.EventHandler(this.btRadioOff_Click);
            // 
            // btMemDump
            // 
            this.btMemDump.Location = new System.Drawing.Point(210, 22);
            this.btMemDump.Size = new System.Drawing.Size(110, 26);
            this.btMemDump.Name = "btMemDump";
            this.btMemDump.Text = "Memory Dump";
            this.btMemDump.UseVisualStyleBackColor = true;
            this.btMemDump.Click += new System.EventHandler(this.btMemDump_Click);
            // 
            // cbDebugArm
            // 
            this.cbDebugArm.Location = new System.Drawing.Point(340, 24);
            this.cbDebugArm.Size = new System.Drawing.Size(180, 22);
            this.cbDebugArm.Name = "cbDebugArm";
            this.cbDebugArm.Text = "Debug ARM (JTAG)";
            // 
            // tabJesd
            // 
            this.tabJesd.Controls.Add(this.gbLinks);
            this.tabJesd.Controls.Add(this.ucJesdConfig1);
            this.tabJesd.Controls.Add(this.ucJesdConfig2);
            this.tabJesd.Controls.Add(this.ucJesdConfig3);
            this.tabJesd.Controls.Add(this.ucJesdConfig4);
            this.tabJesd.Name = "tabJesd";
            this.tabJesd.Text = "JESD204B";
            this.tabJesd.UseVisualStyleBackColor = true;
            this.tabJesd.Padding = new System.Windows.Forms.Padding(3);
            // 
            // gbLinks
            // 
            this.gbLinks.Controls.Add(this.lblFramer);
            this.gbLinks.Controls.Add(this.cbFramer);
            this.gbLinks.Controls.Add(this.lblOrxFramer);
            this.gbLinks.Controls.Add(this.cbOrxFramer);
            this.gbLinks.Controls.Add(this.lblDeframer);
            this.gbLinks.Controls.Add(this.cbDeframer);
            this.gbLinks.Controls.Add(this.cbSysRef);
            this.gbLinks.Location = new System.Drawing.Point(8, 8);
            this.gbLinks.Size = new System.Drawing.Size(820, 56);
            this.gbLinks.Name = "gbLinks";
            this.gbLinks.Text = "Links";
            // 
            // lblFramer
            // 
            this.lblFramer.Location = new System.Drawing.Point(10, 25);
            this.lblFramer.Size = new System.Drawing.Size(70, 18);
            this.lblFramer.Name = "lblFramer";
            this.lblFramer.Text = "Rx framer";
            // 
            // cbFramer
            // 
            this.cbFramer.Location = new System.Drawing.Point(80, 22);
            this.cbFramer.Size = new System.Drawing.Size(130, 21);
            this.cbFramer.Name = "cbFramer";
            this.cbFramer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFramer.Items.AddRange(new object[] {
            "Framer A",
            "Framer B",
            "Framer A and B"});
            this.cbFramer.SelectedIndexChanged += new System.EventHandler(this.cbProfileSelect_SelectedIndexChanged);
            // 
            // lblOrxFramer
            // 
            this.lblOrxFramer.Location = new System.Drawing.Point(220, 25);
            this.lblOrxFramer.Size = new System.Drawing.Size(75, 18);
            this.lblOrxFramer.Name = "lblOrxFramer";
            this.lblOrxFramer.Text = "ORx framer";
            // 
            // cbOrxFramer
            // 
            this.cbOrxFramer.Location = new System.Drawing.Point(300, 22);
            this.cbOrxFramer.Size = new System.Drawing.Size(130, 21);
            this.cbOrxFramer.Name = "cbOrxFramer";
            this.cbOrxFramer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrxFramer.Items.AddRange(new object[] {
            "Framer A",
            "Framer B",
            "Framer A and B"});
            this.cbOrxFramer.SelectedIndexChanged += new System.EventHandler(this.cbObsProfileSelect_SelectedIndexChanged);
            // 
            // lblDeframer
            // 
            this.lblDeframer.Location = new System.Drawing.Point(440, 25);
            this.lblDeframer.Size = new System.Drawing.Size(80, 18);
            this.lblDeframer.Name = "lblDeframer";
            this.lblDeframer.Text = "Tx deframer";
            // 
            // cbDeframer
            // 
            this.cbDeframer.Location = new System.Drawing.Point(525, 22);
            this.cbDeframer.Size = new System.Drawing.Size(140, 21);
            this.cbDeframer.Name = "cbDeframer";
            this.cbDeframer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeframer.Items.AddRange(new object[] {
            "Deframer A",
            "Deframer B",
            "Deframer A and B"});
            this.cbDeframer.SelectedIndexChanged += new System.EventHandler(this.cbTxProfileSelect_SelectedIndexChanged);
            // 
            // cbSysRef
            // 
            this.cbSysRef.Location = new System.Drawing.Point(680, 22);
            this.cbSysRef.Size = new System.Drawing.Size(130, 22);
            this.cbSysRef.Name = "cbSysRef";
            this.cbSysRef.Text = "External SYSREF";
            this.cbSysRef.CheckedChanged += new System.EventHandler(this.SysRefCheckedChanged);
            // 
            // ucJesdConfig1
            // 
            this.ucJesdConfig1.Location = new System.Drawing.Point(8, 72);
            this.ucJesdConfig1.Size = new System.Drawing.Size(300, 200);
            this.ucJesdConfig1.Name = "ucJesdConfig1";
            this.ucJesdConfig1.Text = "Framer A";
            // 
            // ucJesdConfig2
            // 
            this.ucJesdConfig2.Location = new System.Drawing.Point(318, 72);
            this.ucJesdConfig2.Size = new System.Drawing.Size(300, 200);
            this.ucJesdConfig2.Name = "ucJesdConfig2";
            this.ucJesdConfig2.Text = "Framer B";
            // 
            // ucJesdConfig3
            // 
            this.ucJesdConfig3.Location = new System.Drawing.Point(8, 280);
            this.ucJesdConfig3.Size = new System.Drawing.Size(300, 200);
            this.ucJesdConfig3.Name = "ucJesdConfig3";
            this.ucJesdConfig3.Text = "Deframer A";
            // 
            // ucJesdConfig4
            // 
            this.ucJesdConfig4.Location = new System.Drawing.Point(318, 280);
            this.ucJesdConfig4.Size = new System.Drawing.Size(300, 200);
            this.ucJesdConfig4.Name = "ucJesdConfig4";
            this.ucJesdConfig4.Text = "Deframer B";
            // 
            // RxSum
            // 
            this.RxSum.Name = "RxSum";
            this.RxSum.Text = "Rx Summary";
            this.RxSum.UseVisualStyleBackColor = true;
            this.RxSum.Padding = new System.Windows.Forms.Padding(3);
            this.RxSum.ContextMenuStrip = this.cmsRxSum;
            // 
            // exportDataToFileToolStripMenuItem
            // 
            this.exportDataToFileToolStripMenuItem.Name = "exportDataToFileToolStripMenuItem";
            this.exportDataToFileToolStripMenuItem.Text = "Export Data to File";
            this.exportDataToFileToolStripMenuItem.Click += new System.EventHandler(this.exportDataToFileToolStripMenuItem_Click);
            // 
            // cmsRxSum
            // 
            this.cmsRxSum.Name = "cmsRxSum";
            this.cmsRxSum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportDataToFileToolStripMenuItem});
            // 
            // RxDdcResponse
            // 
            this.RxDdcResponse.Controls.Add(this.rxDdcResponse1);
            this.RxDdcResponse.Name = "RxDdcResponse";
            this.RxDdcResponse.Text = "Rx DDC";
            this.RxDdcResponse.UseVisualStyleBackColor = true;
            this.RxDdcResponse.Padding = new System.Windows.Forms.Padding(3);
            // 
            // TxSum
            // 
            this.TxSum.Name = "TxSum";
            this.TxSum.Text = "Tx Summary";
            this.TxSum.UseVisualStyleBackColor = true;
            this.TxSum.Padding = new System.Windows.Forms.Padding(3);
            this.TxSum.ContextMenuStrip = this.cmsTxSum;
            // 
            // exportDataToFileToolStripMenuItem1
            // 
            this.exportDataToFileToolStripMenuItem1.Name = "exportDataToFileToolStripMenuItem1";
            this.exportDataToFileToolStripMenuItem1.Text = "Export Data to File";
            this.exportDataToFileToolStripMenuItem1.Click += new System.EventHandler(this.exportDataToFileToolStripMenuItem1_Click);
            // 
            // cmsTxSum
            // 
            this.cmsTxSum.Name = "cmsTxSum";
            this.cmsTxSum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportDataToFileToolStripMenuItem1});
            // 
            // ObsSum
            // 
            this.ObsSum.Name = "ObsSum";
            this.ObsSum.Text = "ObsRx Summary";
            this.ObsSum.UseVisualStyleBackColor = true;
            this.ObsSum.Padding = new System.Windows.Forms.Padding(3);
            this.ObsSum.ContextMenuStrip = this.cmsObsSum;
            // 
            // exportDataToFileToolStripMenuItem2
            // 
            this.exportDataToFileToolStripMenuItem2.Name = "exportDataToFileToolStripMenuItem2";
            this.exportDataToFileToolStripMenuItem2.Text = "Export Data to File";
            this.exportDataToFileToolStripMenuItem2.Click += new System.EventHandler(this.exportDataToFileToolStripMenuItem_Click2);
            // 
            // cmsObsSum
            // 
            this.cmsObsSum.Name = "cmsObsSum";
            this.cmsObsSum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportDataToFileToolStripMenuItem2});
            // 
            // rxDdcResponse1
            // 
            this.rxDdcResponse1.Location = new System.Drawing.Point(8, 8);
            this.rxDdcResponse1.Size = new System.Drawing.Size(470, 140);
            this.rxDdcResponse1.Name = "rxDdcResponse1";
            // 
            // tabCalibrations
            // 
            this.tabCalibrations.Controls.Add(this.gbInitCals);
            this.tabCalibrations.Controls.Add(this.gbTrackingCals);
            this.tabCalibrations.Name = "tabCalibrations";
            this.tabCalibrations.Text = "Calibrations";
            this.tabCalibrations.UseVisualStyleBackColor = true;
            this.tabCalibrations.Padding = new System.Windows.Forms.Padding(3);
            // 
            // gbInitCals
            // 
            this.gbInitCals.Controls.Add(this.initCals1);
            this.gbInitCals.Controls.Add(this.cbTxBBFilter);
            this.gbInitCals.Controls.Add(this.cbAdcTuner);
            this.gbInitCals.Controls.Add(this.cbTia3dbCorner);
            this.gbInitCals.Controls.Add(this.cbDCOffset);
            this.gbInitCals.Controls.Add(this.cbTxAttenDelay);
            this.gbInitCals.Controls.Add(this.cbRxGainDelay);
            this.gbInitCals.Controls.Add(this.cbFlashCal);
            this.gbInitCals.Controls.Add(this.cbRxLoDelay);
            this.gbInitCals.Controls.Add(this.cbPathDelay);
            this.gbInitCals.Controls.Add(this.cbLoopBackRxLo);
            this.gbInitCals.Controls.Add(this.cbLoopbackRxRxQEC);
            this.gbInitCals.Controls.Add(this.cbOrxTcal);
            this.gbInitCals.Controls.Add(this.cbOrxStitching);
            this.gbInitCals.Controls.Add(this.cbTxHd2Cal);
            this.gbInitCals.Location = new System.Drawing.Point(8, 8);
            this.gbInitCals.Size = new System.Drawing.Size(680, 215);
            this.gbInitCals.Name = "gbInitCals";
            this.gbInitCals.Text = "Init calibrations";
            // 
            // initCals1
            // 
            this.initCals1.Location = new System.Drawing.Point(8, 20);
            this.initCals1.Size = new System.Drawing.Size(390, 60);
            this.initCals1.Name = "initCals1";
            // 
            // cbTxBBFilter
            // 
            this.cbTxBBFilter.Location = new System.Drawing.Point(16, 85);
            this.cbTxBBFilter.Size = new System.Drawing.Size(200, 22);
            this.cbTxBBFilter.Name = "cbTxBBFilter";
            this.cbTxBBFilter.Text = "Tx BB filter";
            this.cbTxBBFilter.Checked = true;
            this.cbTxBBFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbAdcTuner
            // 
            this.cbAdcTuner.Location = new System.Drawing.Point(16, 109);
            this.cbAdcTuner.Size = new System.Drawing.Size(200, 22);
            this.cbAdcTuner.Name = "cbAdcTuner";
            this.cbAdcTuner.Text = "ADC tuner";
            this.cbAdcTuner.Checked = true;
            this.cbAdcTuner.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbTia3dbCorner
            // 
            this.cbTia3dbCorner.Location = new System.Drawing.Point(16, 133);
            this.cbTia3dbCorner.Size = new System.Drawing.Size(200, 22);
            this.cbTia3dbCorner.Name = "cbTia3dbCorner";
            this.cbTia3dbCorner.Text = "TIA 3 dB corner";
            this.cbTia3dbCorner.Checked = true;
            this.cbTia3dbCorner.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbDCOffset
            // 
            this.cbDCOffset.Location = new System.Drawing.Point(16, 157);
            this.cbDCOffset.Size = new System.Drawing.Size(200, 22);
            this.cbDCOffset.Name = "cbDCOffset";
            this.cbDCOffset.Text = "DC offset";
            this.cbDCOffset.Checked = true;
            this.cbDCOffset.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbTxAttenDelay
            // 
            this.cbTxAttenDelay.Location = new System.Drawing.Point(16, 181);
            this.cbTxAttenDelay.Size = new System.Drawing.Size(200, 22);
            this.cbTxAttenDelay.Name = "cbTxAttenDelay";
            this.cbTxAttenDelay.Text = "Tx atten delay";
            this.cbTxAttenDelay.Checked = true;
            this.cbTxAttenDelay.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbRxGainDelay
            // 
            this.cbRxGainDelay.Location = new System.Drawing.Point(236, 85);
            this.cbRxGainDelay.Size = new System.Drawing.Size(200, 22);
            this.cbRxGainDelay.Name = "cbRxGainDelay";
            this.cbRxGainDelay.Text = "Rx gain delay";
            this.cbRxGainDelay.Checked = true;
            this.cbRxGainDelay.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbFlashCal
            // 
            this.cbFlashCal.Location = new System.Drawing.Point(236, 109);
            this.cbFlashCal.Size = new System.Drawing.Size(200, 22);
            this.cbFlashCal.Name = "cbFlashCal";
            this.cbFlashCal.Text = "Flash cal";
            this.cbFlashCal.Checked = true;
            this.cbFlashCal.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbRxLoDelay
            // 
            this.cbRxLoDelay.Location = new System.Drawing.Point(236, 133);
            this.cbRxLoDelay.Size = new System.Drawing.Size(200, 22);
            this.cbRxLoDelay.Name = "cbRxLoDelay";
            this.cbRxLoDelay.Text = "Rx LO delay";
            // 
            // cbPathDelay
            // 
            this.cbPathDelay.Location = new System.Drawing.Point(236, 157);
            this.cbPathDelay.Size = new System.Drawing.Size(200, 22);
            this.cbPathDelay.Name = "cbPathDelay";
            this.cbPathDelay.Text = "Path delay";
            this.cbPathDelay.Checked = true;
            this.cbPathDelay.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // cbLoopBackRxLo
            // 
            this.cbLoopBackRxLo.Location = new System.Drawing.Point(236, 181);
            this.cbLoopBackRxLo.Size = new System.Drawing.Size(200, 22);
            this.cbLoopBackRxLo.Name = "cbLoopBackRxLo";
            this.cbLoopBackRxLo.Text = "Loopback Rx LO delay";
            // 
            // cbLoopbackRxRxQEC
            // 
            this.cbLoopbackRxRxQEC.Location = new System.Drawing.Point(456, 85);
            this.cbLoopbackRxRxQEC.Size = new System.Drawing.Size(200, 22);
            this.cbLoopbackRxRxQEC.Name = "cbLoopbackRxRxQEC";
            this.cbLoopbackRxRxQEC.Text = "Loopback Rx Rx QEC";
            // 
            // cbOrxTcal
            // 
            this.cbOrxTcal.Location = new System.Drawing.Point(456, 109);
            this.cbOrxTcal.Size = new System.Drawing.Size(200, 22);
            this.cbOrxTcal.Name = "cbOrxTcal";
            this.cbOrxTcal.Text = "ORx temp. compensation";
            // 
            // cbOrxStitching
            // 
            this.cbOrxStitching.Location = new System.Drawing.Point(456, 133);
            this.cbOrxStitching.Size = new System.Drawing.Size(200, 22);
            this.cbOrxStitching.Name = "cbOrxStitching";
            this.cbOrxStitching.Text = "ADC stitching (profile)";
            this.cbOrxStitching.AutoCheck = false;
            // 
            // cbTxHd2Cal
            // 
            this.cbTxHd2Cal.Location = new System.Drawing.Point(456, 157);
            this.cbTxHd2Cal.Size = new System.Drawing.Size(200, 22);
            this.cbTxHd2Cal.Name = "cbTxHd2Cal";
            this.cbTxHd2Cal.Text = "Tx HD2";
            // 
            // gbTrackingCals
            // 
            this.gbTrackingCals.Controls.Add(this.trackingCals1);
            this.gbTrackingCals.Location = new System.Drawing.Point(8, 230);
            this.gbTrackingCals.Size = new System.Drawing.Size(680, 165);
            this.gbTrackingCals.Name = "gbTrackingCals";
            this.gbTrackingCals.Text = "Tracking calibrations";
            // 
            // trackingCals1
            // 
            this.trackingCals1.Location = new System.Drawing.Point(8, 20);
            this.trackingCals1.Size = new System.Drawing.Size(390, 140);
            this.trackingCals1.Name = "trackingCals1";
            // 
            // tabDataPath
            // 
            this.tabDataPath.Controls.Add(this.gbRxFormat);
            this.tabDataPath.Controls.Add(this.gbOrxLo);
            this.tabDataPath.Controls.Add(this.gbDacPower);
            this.tabDataPath.Controls.Add(this.gbxChannelControlPinMode);
            this.tabDataPath.Controls.Add(this.gbAdc);
            this.tabDataPath.Controls.Add(this.gbDac);
            this.tabDataPath.Name = "tabDataPath";
            this.tabDataPath.Text = "Data Path";
            this.tabDataPath.UseVisualStyleBackColor = true;
            this.tabDataPath.Padding = new System.Windows.Forms.Padding(3);
            // 
            // gbRxFormat
            // 
            this.gbRxFormat.Controls.Add(this.floatingPoint1);
            this.gbRxFormat.Location = new System.Drawing.Point(8, 8);
            this.gbRxFormat.Size = new System.Drawing.Size(400, 280);
            this.gbRxFormat.Name = "gbRxFormat";
            this.gbRxFormat.Text = "Rx data format";
            // 
            // floatingPoint1
            // 
            this.floatingPoint1.Location = new System.Drawing.Point(8, 20);
            this.floatingPoint1.Size = new System.Drawing.Size(380, 250);
            this.floatingPoint1.Name = "floatingPoint1";
            // 
            // gbOrxLo
            // 
            this.gbOrxLo.Controls.Add(this.orxLoSelect1);
            this.gbOrxLo.Location = new System.Drawing.Point(416, 8);
            this.gbOrxLo.Size = new System.Drawing.Size(280, 185);
            this.gbOrxLo.Name = "gbOrxLo";
            this.gbOrxLo.Text = "ORx LO";
            // 
            // orxLoSelect1
            // 
            this.orxLoSelect1.Location = new System.Drawing.Point(8, 20);
            this.orxLoSelect1.Size = new System.Drawing.Size(260, 156);
            this.orxLoSelect1.Name = "orxLoSelect1";
            // 
            // gbDacPower
            // 
            this.gbDacPower.Controls.Add(this.rbFaster);
            this.gbDacPower.Controls.Add(this.rbSlower);
            this.gbDacPower.Location = new System.Drawing.Point(416, 200);
            this.gbDacPower.Size = new System.Drawing.Size(280, 80);
            this.gbDacPower.Name = "gbDacPower";
            this.gbDacPower.Text = "DAC power";
            // 
            // rbFaster
            // 
            this.rbFaster.Location = new System.Drawing.Point(10, 22);
            this.rbFaster.Size = new System.Drawing.Size(260, 22);
            this.rbFaster.Name = "rbFaster";
            this.rbFaster.Text = "Faster (DAC stays powered up)";
            this.rbFaster.Checked = true;
            // 
            // rbSlower
            // 
            this.rbSlower.Location = new System.Drawing.Point(10, 48);
            this.rbSlower.Size = new System.Drawing.Size(260, 22);
            this.rbSlower.Name = "rbSlower";
            this.rbSlower.Text = "Slower (DAC powered down)";
            // 
            // gbxChannelControlPinMode
            // 
            this.gbxChannelControlPinMode.Controls.Add(this.rbtnSinglePinDualChannelControl);
            this.gbxChannelControlPinMode.Controls.Add(this.rbtnPinPerChannel);
            this.gbxChannelControlPinMode.Location = new System.Drawing.Point(8, 295);
            this.gbxChannelControlPinMode.Size = new System.Drawing.Size(400, 80);
            this.gbxChannelControlPinMode.Name = "gbxChannelControlPinMode";
            this.gbxChannelControlPinMode.Text = "Channel control pin mode";
            // 
            // rbtnSinglePinDualChannelControl
            // 
            this.rbtnSinglePinDualChannelControl.Location = new System.Drawing.Point(10, 22);
            this.rbtnSinglePinDualChannelControl.Size = new System.Drawing.Size(300, 22);
            this.rbtnSinglePinDualChannelControl.Name = "rbtnSinglePinDualChannelControl";
            this.rbtnSinglePinDualChannelControl.Text = "Single pin, dual channel";
            // 
            // rbtnPinPerChannel
            // 
            this.rbtnPinPerChannel.Location = new System.Drawing.Point(10, 48);
            this.rbtnPinPerChannel.Size = new System.Drawing.Size(300, 22);
            this.rbtnPinPerChannel.Name = "rbtnPinPerChannel";
            this.rbtnPinPerChannel.Text = "One pin per channel";
            this.rbtnPinPerChannel.Checked = true;
            // 
            // gbAdc
            // 
            this.gbAdc.Controls.Add(this.lblAdcSettlingTime);
            this.gbAdc.Controls.Add(this.nudAdcSettlingTime_us);
            this.gbAdc.Location = new System.Drawing.Point(416, 288);
            this.gbAdc.Size = new System.Drawing.Size(280, 55);
            this.gbAdc.Name = "gbAdc";
            this.gbAdc.Text = "ADC";
            // 
            // lblAdcSettlingTime
            // 
            this.lblAdcSettlingTime.Location = new System.Drawing.Point(10, 25);
            this.lblAdcSettlingTime.Size = new System.Drawing.Size(150, 18);
            this.lblAdcSettlingTime.Name = "lblAdcSettlingTime";
            this.lblAdcSettlingTime.Text = "Settling time (us)";
            // 
            // nudAdcSettlingTime_us
            // 
            this.nudAdcSettlingTime_us.Location = new System.Drawing.Point(170, 22);
            this.nudAdcSettlingTime_us.Size = new System.Drawing.Size(80, 20);
            this.nudAdcSettlingTime_us.Name = "nudAdcSettlingTime_us";
            this.nudAdcSettlingTime_us.DecimalPlaces = 1;
            this.nudAdcSettlingTime_us.Maximum = new decimal(new int[] {250, 0, 0, 0});
            this.nudAdcSettlingTime_us.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // gbDac
            // 
            this.gbDac.Controls.Add(this.dacBoost1);
            this.gbDac.Location = new System.Drawing.Point(416, 350);
            this.gbDac.Size = new System.Drawing.Size(280, 55);
            this.gbDac.Name = "gbDac";
            this.gbDac.Text = "DAC";
            // 
            // dacBoost1
            // 
            this.dacBoost1.Location = new System.Drawing.Point(8, 20);
            this.dacBoost1.Size = new System.Drawing.Size(140, 30);
            this.dacBoost1.Name = "dacBoost1";
            // 
            // Clock
            // 
            this.Clock.Controls.Add(this.gbAd9528);
            this.Clock.Name = "Clock";
            this.Clock.Text = "Clock";
            this.Clock.UseVisualStyleBackColor = true;
            this.Clock.Padding = new System.Windows.Forms.Padding(3);
            // 
            // gbAd9528
            // 
            this.gbAd9528.Controls.Add(this.lblRefClock);
            this.gbAd9528.Controls.Add(this.nudRefClock);
            this.gbAd9528.Controls.Add(this.lblVcxo);
            this.gbAd9528.Controls.Add(this.nudVcxo);
            this.gbAd9528.Controls.Add(this.lblClockFreqOut);
            this.gbAd9528.Controls.Add(this.cbClockFreqOut);
            this.gbAd9528.Location = new System.Drawing.Point(8, 8);
            this.gbAd9528.Size = new System.Drawing.Size(400, 115);
            this.gbAd9528.Name = "gbAd9528";
            this.gbAd9528.Text = "AD9528 clock";
            // 
            // lblRefClock
            // 
            this.lblRefClock.Location = new System.Drawing.Point(10, 25);
            this.lblRefClock.Size = new System.Drawing.Size(180, 18);
            this.lblRefClock.Name = "lblRefClock";
            this.lblRefClock.Text = "Reference clock (MHz)";
            // 
            // nudRefClock
            // 
            this.nudRefClock.Location = new System.Drawing.Point(200, 22);
            this.nudRefClock.Size = new System.Drawing.Size(100, 20);
            this.nudRefClock.Name = "nudRefClock";
            this.nudRefClock.DecimalPlaces = 2;
            this.nudRefClock.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.nudRefClock.Value = new decimal(new int[] {3072, 0, 0, 131072});
            // 
            // lblVcxo
            // 
            this.lblVcxo.Location = new System.Drawing.Point(10, 53);
            this.lblVcxo.Size = new System.Drawing.Size(180, 18);
            this.lblVcxo.Name = "lblVcxo";
            this.lblVcxo.Text = "VCXO (MHz)";
            // 
            // nudVcxo
            // 
            this.nudVcxo.Location = new System.Drawing.Point(200, 50);
            this.nudVcxo.Size = new System.Drawing.Size(100, 20);
            this.nudVcxo.Name = "nudVcxo";
            this.nudVcxo.DecimalPlaces = 2;
            this.nudVcxo.Maximum = new decimal(new int[] {2000, 0, 0, 0});
            this.nudVcxo.Value = new decimal(new int[] {12288, 0, 0, 131072});
            // 
            // lblClockFreqOut
            // 
            this.lblClockFreqOut.Location = new System.Drawing.Point(10, 81);
            this.lblClockFreqOut.Size = new System.Drawing.Size(180, 18);
            this.lblClockFreqOut.Name = "lblClockFreqOut";
            this.lblClockFreqOut.Text = "Clock output";
            // 
            // cbClockFreqOut
            // 
            this.cbClockFreqOut.Location = new System.Drawing.Point(200, 78);
            this.cbClockFreqOut.Size = new System.Drawing.Size(100, 21);
            this.cbClockFreqOut.Name = "cbClockFreqOut";
            this.cbClockFreqOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClockFreqOut.SelectedIndexChanged += new System.EventHandler(this.cbClockFreqOut_SelectedIndexChanged);
            // 
            // tabAgc
            // 
            this.tabAgc.Controls.Add(this.ucRxAGC);
            this.tabAgc.Controls.Add(this.gbAgcHelp);
            this.tabAgc.Name = "tabAgc";
            this.tabAgc.Text = "AGC";
            this.tabAgc.UseVisualStyleBackColor = true;
            this.tabAgc.Padding = new System.Windows.Forms.Padding(3);
            // 
            // ucRxAGC
            // 
            this.ucRxAGC.Location = new System.Drawing.Point(8, 8);
            this.ucRxAGC.Size = new System.Drawing.Size(480, 560);
            this.ucRxAGC.Name = "ucRxAGC";
            // 
            // gbAgcHelp
            // 
            this.gbAgcHelp.Controls.Add(this.pBxDrawing);
            this.gbAgcHelp.Controls.Add(this.tbxHelp);
            this.gbAgcHelp.Location = new System.Drawing.Point(496, 8);
            this.gbAgcHelp.Size = new System.Drawing.Size(400, 560);
            this.gbAgcHelp.Name = "gbAgcHelp";
            this.gbAgcHelp.Text = "Help";
            // 
            // pBxDrawing
            // 
            this.pBxDrawing.Location = new System.Drawing.Point(10, 20);
            this.pBxDrawing.Size = new System.Drawing.Size(380, 250);
            this.pBxDrawing.Name = "pBxDrawing";
            this.pBxDrawing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBxDrawing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // tbxHelp
            // 
            this.tbxHelp.Location = new System.Drawing.Point(10, 280);
            this.tbxHelp.Size = new System.Drawing.Size(380, 200);
            this.tbxHelp.Name = "tbxHelp";
            this.tbxHelp.Multiline = true;
            this.tbxHelp.ReadOnly = true;
            this.tbxHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // tabGainTable
            // 
            this.tabGainTable.Controls.Add(this.lblSelectGainTable);
            this.tabGainTable.Controls.Add(this.cbSelectGainTable);
            this.tabGainTable.Controls.Add(this.btnLoadGainTable);
            this.tabGainTable.Controls.Add(this.btnSaveGainTable);
            this.tabGainTable.Controls.Add(this.WriteGainTable);
            this.tabGainTable.Controls.Add(this.dgvGainTable);
            this.tabGainTable.Name = "tabGainTable";
            this.tabGainTable.Text = "Gain Table";
            this.tabGainTable.UseVisualStyleBackColor = true;
            this.tabGainTable.Padding = new System.Windows.Forms.Padding(3);
            // 
            // lblSelectGainTable
            // 
            this.lblSelectGainTable.Location = new System.Drawing.Point(8, 13);
            this.lblSelectGainTable.Size = new System.Drawing.Size(60, 18);
            this.lblSelectGainTable.Name = "lblSelectGainTable";
            this.lblSelectGainTable.Text = "Channel";
            // 
            // cbSelectGainTable
            // 
            this.cbSelectGainTable.Location = new System.Drawing.Point(70, 10);
            this.cbSelectGainTable.Size = new System.Drawing.Size(150, 21);
            this.cbSelectGainTable.Name = "cbSelectGainTable";
            this.cbSelectGainTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectGainTable.Items.AddRange(new object[] {
            "Rx1",
            "Rx2",
            "Rx1 and Rx2",
            "ORx"});
            // 
            // btnLoadGainTable
            // 
            this.btnLoadGainTable.Location = new System.Drawing.Point(240, 8);
            this.btnLoadGainTable.Size = new System.Drawing.Size(90, 26);
            this.btnLoadGainTable.Name = "btnLoadGainTable";
            this.btnLoadGainTable.Text = "Load...";
            this.btnLoadGainTable.UseVisualStyleBackColor = true;
            this.btnLoadGainTable.Click += new System.EventHandler(this.LoadGainTableClick);
            // 
            // btnSaveGainTable
            // 
            this.btnSaveGainTable.Location = new System.Drawing.Point(340, 8);
            this.btnSaveGainTable.Size = new System.Drawing.Size(90, 26);
            this.btnSaveGainTable.Name = "btnSaveGainTable";
            this.btnSaveGainTable.Text = "Save...";
            this.btnSaveGainTable.UseVisualStyleBackColor = true;
            this.btnSaveGainTable.Click += new System.EventHandler(this.SaveGainTableClick);
            // 
            // WriteGainTable
            // 
            this.WriteGainTable.Location = new System.Drawing.Point(440, 8);
            this.WriteGainTable.Size = new System.Drawing.Size(90, 26);
            this.WriteGainTable.Name = "WriteGainTable";
            this.WriteGainTable.Text = "Write";
            this.WriteGainTable.UseVisualStyleBackColor = true;
            this.WriteGainTable.Click += new System.EventHandler(this.WriteGainTable_Click);
            // 
            // dgvGainTable
            // 
            this.dgvGainTable.Location = new System.Drawing.Point(8, 42);
            this.dgvGainTable.Size = new System.Drawing.Size(620, 500);
            this.dgvGainTable.Name = "dgvGainTable";
            this.dgvGainTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvGainTable.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GainTable_CellValidating);
            this.dgvGainTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.GainTable_CellEndEdit);
            // 
            // tabGpio
            // 
            this.tabGpio.Controls.Add(this.cBRxMgcPinCtrlEnable);
            this.tabGpio.Controls.Add(this.cBGpioInputPinLevelEnable);
            this.tabGpio.Controls.Add(this.cBGpioMonitorEnable);
            this.tabGpio.Controls.Add(this.rxgpiocontrol1);
            this.tabGpio.Controls.Add(this.gpiooinputs1);
            this.tabGpio.Controls.Add(this.monitoroutputgpio1);
            this.tabGpio.Controls.Add(this.gpioactive1);
            this.tabGpio.Controls.Add(this.btnCheckGPIO);
            this.tabGpio.Controls.Add(this.btnProgramGPIO);
            this.tabGpio.Controls.Add(this.label6);
            this.tabGpio.Name = "tabGpio";
            this.tabGpio.Text = "GPIO";
            this.tabGpio.UseVisualStyleBackColor = true;
            this.tabGpio.Padding = new System.Windows.Forms.Padding(3);
            // 
            // cBRxMgcPinCtrlEnable
            // 
            this.cBRxMgcPinCtrlEnable.Location = new System.Drawing.Point(240, 10);
            this.cBRxMgcPinCtrlEnable.Size = new System.Drawing.Size(80, 22);
            this.cBRxMgcPinCtrlEnable.Name = "cBRxMgcPinCtrlEnable";
            this.cBRxMgcPinCtrlEnable.Text = "Enable";
            this.cBRxMgcPinCtrlEnable.CheckedChanged += new System.EventHandler(this.cBRxMgcPinCtrlEnable_CheckedChanged);
            // 
            // cBGpioInputPinLevelEnable
            // 
            this.cBGpioInputPinLevelEnable.Location = new System.Drawing.Point(240, 175);
            this.cBGpioInputPinLevelEnable.Size = new System.Drawing.Size(80, 22);
            this.cBGpioInputPinLevelEnable.Name = "cBGpioInputPinLevelEnable";
            this.cBGpioInputPinLevelEnable.Text = "Enable";
            this.cBGpioInputPinLevelEnable.CheckedChanged += new System.EventHandler(this.cBGpioInputPinLevelEnable_CheckedChanged);
            // 
            // cBGpioMonitorEnable
            // 
            this.cBGpioMonitorEnable.Location = new System.Drawing.Point(240, 358);
            this.cBGpioMonitorEnable.Size = new System.Drawing.Size(80, 22);
            this.cBGpioMonitorEnable.Name = "cBGpioMonitorEnable";
            this.cBGpioMonitorEnable.Text = "Enable";
            this.cBGpioMonitorEnable.CheckedChanged += new System.EventHandler(this.cBGpioMonitorEnable_CheckedChanged);
            // 
            // rxgpiocontrol1
            // 
            this.rxgpiocontrol1.Location = new System.Drawing.Point(33, 10);
            this.rxgpiocontrol1.Size = new System.Drawing.Size(400, 132);
            this.rxgpiocontrol1.Name = "rxgpiocontrol1";
            // 
            // gpiooinputs1
            // 
            this.gpiooinputs1.Location = new System.Drawing.Point(33, 175);
            this.gpiooinputs1.Size = new System.Drawing.Size(400, 150);
            this.gpiooinputs1.Name = "gpiooinputs1";
            // 
            // monitoroutputgpio1
            // 
            this.monitoroutputgpio1.Location = new System.Drawing.Point(33, 358);
            this.monitoroutputgpio1.Size = new System.Drawing.Size(400, 150);
            this.monitoroutputgpio1.Name = "monitoroutputgpio1";
            // 
            // gpioactive1
            // 
            this.gpioactive1.Location = new System.Drawing.Point(460, 10);
            this.gpioactive1.Size = new System.Drawing.Size(426, 44);
            this.gpioactive1.Name = "gpioactive1";
            // 
            // btnCheckGPIO
            // 
            this.btnCheckGPIO.Location = new System.Drawing.Point(460, 70);
            this.btnCheckGPIO.Size = new System.Drawing.Size(120, 26);
            this.btnCheckGPIO.Name = "btnCheckGPIO";
            this.btnCheckGPIO.Text = "Check GPIO";
            this.btnCheckGPIO.UseVisualStyleBackColor = true;
            this.btnCheckGPIO.Click += new System.EventHandler(this.btnCheckGPIO_Click);
            // 
            // btnProgramGPIO
            // 
            this.btnProgramGPIO.Location = new System.Drawing.Point(590, 70);
            this.btnProgramGPIO.Size = new System.Drawing.Size(120, 26);
            this.btnProgramGPIO.Name = "btnProgramGPIO";
            this.btnProgramGPIO.Text = "Program GPIO";
            this.btnProgramGPIO.UseVisualStyleBackColor = true;
            this.btnProgramGPIO.Click += new System.EventHandler(this.btnProgramGPIO_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(90, 250);
            this.label6.Name = "label6";
            this.label6.AutoSize = true;
            // 
            // tabFreqHopping
            // 
            this.tabFreqHopping.Controls.Add(this.gbFHMode);
            this.tabFreqHopping.Controls.Add(this.groupBoxFHTRigSource);
            this.tabFreqHopping.Controls.Add(this.groupBoxFHRunMode);
            this.tabFreqHopping.Controls.Add(this.labelFSDwellTime);
            this.tabFreqHopping.Controls.Add(this.numericUpDownFHDwellTime);
            this.tabFreqHopping.Controls.Add(this.labelFHGpioPin);
            this.tabFreqHopping.Controls.Add(this.listBoxFHTrigPin);
            this.tabFreqHopping.Controls.Add(this.labelFHStartFreq);
            this.tabFreqHopping.Controls.Add(this.textBoxFHStartFreq);
            this.tabFreqHopping.Controls.Add(this.labelFHStopFreq);
            this.tabFreqHopping.Controls.Add(this.textBoxFHStopFreq);
            this.tabFreqHopping.Controls.Add(this.labelFHStepFreq);
            this.tabFreqHopping.Controls.Add(this.textBoxFHStepFreq);
            this.tabFreqHopping.Controls.Add(this.dataGridViewFH);
            this.tabFreqHopping.Controls.Add(this.buttonFHStartStop);
            this.tabFreqHopping.Name = "tabFreqHopping";
            this.tabFreqHopping.Text = "Hopping";
            this.tabFreqHopping.UseVisualStyleBackColor = true;
            this.tabFreqHopping.Padding = new System.Windows.Forms.Padding(3);
            // 
            // gbFHMode
            // 
            this.gbFHMode.Controls.Add(this.radioButtonFHDisable);
            this.gbFHMode.Controls.Add(this.radioFHStartStop);
            this.gbFHMode.Controls.Add(this.radioButtonFHList);
            this.gbFHMode.Location = new System.Drawing.Point(8, 8);
            this.gbFHMode.Size = new System.Drawing.Size(420, 50);
            this.gbFHMode.Name = "gbFHMode";
            this.gbFHMode.Text = "Hop frequencies";
            // 
            // radioButtonFHDisable
            // 
            this.radioButtonFHDisable.Location = new System.Drawing.Point(10, 20);
            this.radioButtonFHDisable.Size = new System.Drawing.Size(90, 22);
            this.radioButtonFHDisable.Name = "radioButtonFHDisable";
            this.radioButtonFHDisable.Text = "Disabled";
            this.radioButtonFHDisable.CheckedChanged += new System.EventHandler(this.radioButtonFHDisable_CheckedChanged);
            // 
            // radioFHStartStop
            // 
            this.radioFHStartStop.Location = new System.Drawing.Point(110, 20);
            this.radioFHStartStop.Size = new System.Drawing.Size(150, 22);
            this.radioFHStartStop.Name = "radioFHStartStop";
            this.radioFHStartStop.Text = "Start / stop / step";
            this.radioFHStartStop.Checked = true;
            this.radioFHStartStop.CheckedChanged += new System.EventHandler(this.radioFHStartStop_CheckedChanged);
            // 
            // radioButtonFHList
            // 
            this.radioButtonFHList.Location = new System.Drawing.Point(270, 20);
            this.radioButtonFHList.Size = new System.Drawing.Size(100, 22);
            this.radioButtonFHList.Name = "radioButtonFHList";
            this.radioButtonFHList.Text = "List";
            this.radioButtonFHList.CheckedChanged += new System.EventHandler(this.radioButtonFHList_CheckedChanged);
            // 
            // groupBoxFHTRigSource
            // 
            this.groupBoxFHTRigSource.Controls.Add(this.radioButtonFHFPGATrig);
            this.groupBoxFHTRigSource.Controls.Add(this.radioButtonFHExtTrig);
            this.groupBoxFHTRigSource.Location = new System.Drawing.Point(8, 64);
            this.groupBoxFHTRigSource.Size = new System.Drawing.Size(420, 50);
            this.groupBoxFHTRigSource.Name = "groupBoxFHTRigSource";
            this.groupBoxFHTRigSource.Text = "Trigger";
            // 
            // radioButtonFHFPGATrig
            // 
            this.radioButtonFHFPGATrig.Location = new System.Drawing.Point(10, 20);
            this.radioButtonFHFPGATrig.Size = new System.Drawing.Size(120, 22);
            this.radioButtonFHFPGATrig.Name = "radioButtonFHFPGATrig";
            this.radioButtonFHFPGATrig.Text = "FPGA";
            this.radioButtonFHFPGATrig.Checked = true;
            this.radioButtonFHFPGATrig.CheckedChanged += new System.EventHandler(this.radioButtonFHFPGATrig_CheckedChanged);
            // 
            // radioButtonFHExtTrig
            // 
            this.radioButtonFHExtTrig.Location = new System.Drawing.Point(140, 20);
            this.radioButtonFHExtTrig.Size = new System.Drawing.Size(150, 22);
            this.radioButtonFHExtTrig.Name = "radioButtonFHExtTrig";
            this.radioButtonFHExtTrig.Text = "External GPIO";
            this.radioButtonFHExtTrig.CheckedChanged += new System.EventHandler(this.radioButtonFHExtTrig_CheckedChanged);
            // 
            // groupBoxFHRunMode
            // 
            this.groupBoxFHRunMode.Controls.Add(this.radioButtonSingleHop);
            this.groupBoxFHRunMode.Controls.Add(this.radioButtonContHop);
            this.groupBoxFHRunMode.Location = new System.Drawing.Point(8, 120);
            this.groupBoxFHRunMode.Size = new System.Drawing.Size(420, 50);
            this.groupBoxFHRunMode.Name = "groupBoxFHRunMode";
            this.groupBoxFHRunMode.Text = "Run mode";
            // 
            // radioButtonSingleHop
            // 
            this.radioButtonSingleHop.Location = new System.Drawing.Point(10, 20);
            this.radioButtonSingleHop.Size = new System.Drawing.Size(120, 22);
            this.radioButtonSingleHop.Name = "radioButtonSingleHop";
            this.radioButtonSingleHop.Text = "Single";
            this.radioButtonSingleHop.Checked = true;
            // 
            // radioButtonContHop
            // 
            this.radioButtonContHop.Location = new System.Drawing.Point(140, 20);
            this.radioButtonContHop.Size = new System.Drawing.Size(150, 22);
            this.radioButtonContHop.Name = "radioButtonContHop";
            this.radioButtonContHop.Text = "Continuous";
            // 
            // labelFSDwellTime
            // 
            this.labelFSDwellTime.Location = new System.Drawing.Point(8, 183);
            this.labelFSDwellTime.Size = new System.Drawing.Size(100, 18);
            this.labelFSDwellTime.Name = "labelFSDwellTime";
            this.labelFSDwellTime.Text = "Dwell time";
            // 
            // numericUpDownFHDwellTime
            // 
            this.numericUpDownFHDwellTime.Location = new System.Drawing.Point(120, 180);
            this.numericUpDownFHDwellTime.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownFHDwellTime.Name = "numericUpDownFHDwellTime";
            this.numericUpDownFHDwellTime.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numericUpDownFHDwellTime.Maximum = new decimal(new int[] {10000, 0, 0, 0});
            this.numericUpDownFHDwellTime.Value = new decimal(new int[] {1000, 0, 0, 0});
            // 
            // labelFHGpioPin
            // 
            this.labelFHGpioPin.Location = new System.Drawing.Point(230, 183);
            this.labelFHGpioPin.Size = new System.Drawing.Size(90, 18);
            this.labelFHGpioPin.Name = "labelFHGpioPin";
            this.labelFHGpioPin.Text = "Trigger GPIO";
            // 
            // listBoxFHTrigPin
            // 
            this.listBoxFHTrigPin.Location = new System.Drawing.Point(330, 180);
            this.listBoxFHTrigPin.Size = new System.Drawing.Size(98, 82);
            this.listBoxFHTrigPin.Name = "listBoxFHTrigPin";
            this.listBoxFHTrigPin.Items.AddRange(new object[] {
            "GPIO 0",
            "GPIO 1",
            "GPIO 2",
            "GPIO 3",
            "GPIO 4",
            "GPIO 5",
            "GPIO 6",
            "GPIO 7",
            "GPIO 8",
            "GPIO 9",
            "GPIO 10",
            "GPIO 11",
            "GPIO 12",
            "GPIO 13",
            "GPIO 14",
            "GPIO 15"});
            // 
            // labelFHStartFreq
            // 
            this.labelFHStartFreq.Location = new System.Drawing.Point(8, 215);
            this.labelFHStartFreq.Size = new System.Drawing.Size(100, 18);
            this.labelFHStartFreq.Name = "labelFHStartFreq";
            this.labelFHStartFreq.Text = "Start (MHz)";
            this.labelFHStartFreq.Click += new System.EventHandler(this.labelFHStartFreq_Click);
            // 
            // textBoxFHStartFreq
            // 
            this.textBoxFHStartFreq.Location = new System.Drawing.Point(120, 212);
            this.textBoxFHStartFreq.Size = new System.Drawing.Size(80, 20);
            this.textBoxFHStartFreq.Name = "textBoxFHStartFreq";
            this.textBoxFHStartFreq.Text = "2400";
            // 
            // labelFHStopFreq
            // 
            this.labelFHStopFreq.Location = new System.Drawing.Point(8, 241);
            this.labelFHStopFreq.Size = new System.Drawing.Size(100, 18);
            this.labelFHStopFreq.Name = "labelFHStopFreq";
            this.labelFHStopFreq.Text = "Stop (MHz)";
            // 
            // textBoxFHStopFreq
            // 
            this.textBoxFHStopFreq.Location = new System.Drawing.Point(120, 238);
            this.textBoxFHStopFreq.Size = new System.Drawing.Size(80, 20);
            this.textBoxFHStopFreq.Name = "textBoxFHStopFreq";
            this.textBoxFHStopFreq.Text = "2600";
            // 
            // labelFHStepFreq
            // 
            this.labelFHStepFreq.Location = new System.Drawing.Point(8, 267);
            this.labelFHStepFreq.Size = new System.Drawing.Size(100, 18);
            this.labelFHStepFreq.Name = "labelFHStepFreq";
            this.labelFHStepFreq.Text = "Step (MHz)";
            // 
            // textBoxFHStepFreq
            // 
            this.textBoxFHStepFreq.Location = new System.Drawing.Point(120, 264);
            this.textBoxFHStepFreq.Size = new System.Drawing.Size(80, 20);
            this.textBoxFHStepFreq.Name = "textBoxFHStepFreq";
            this.textBoxFHStepFreq.Text = "100";
            // 
            // colFHFrequency
            // 
            this.colFHFrequency.Name = "colFHFrequency";
            this.colFHFrequency.HeaderText = "Frequency (MHz)";
            this.colFHFrequency.Width = 150;
            // 
            // dataGridViewFH
            // 
            this.dataGridViewFH.Location = new System.Drawing.Point(8, 212);
            this.dataGridViewFH.Size = new System.Drawing.Size(250, 200);
            this.dataGridViewFH.Name = "dataGridViewFH";
            this.dataGridViewFH.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewFH.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFHFrequency});
            this.dataGridViewFH.Visible = false;
            // 
            // buttonFHStartStop
            // 
            this.buttonFHStartStop.Location = new System.Drawing.Point(8, 420);
            this.buttonFHStartStop.Size = new System.Drawing.Size(160, 30);
            this.buttonFHStartStop.Name = "buttonFHStartStop";
            this.buttonFHStartStop.Text = "Start Freq Hopping";
            this.buttonFHStartStop.UseVisualStyleBackColor = true;
            this.buttonFHStartStop.Click += new System.EventHandler(this.buttonFHStartStop_Click);
            // 
            // tabRegisters
            // 
            this.tabRegisters.Controls.Add(this.gbSpi);
            this.tabRegisters.Controls.Add(this.gbFpga);
            this.tabRegisters.Name = "tabRegisters";
            this.tabRegisters.Text = "SPI/FPGA";
            this.tabRegisters.UseVisualStyleBackColor = true;
            this.tabRegisters.Padding = new System.Windows.Forms.Padding(3);
            // 
            // gbSpi
            // 
            this.gbSpi.Controls.Add(this.lblSpiRead);
            this.gbSpi.Controls.Add(this.nudReadAddress);
            this.gbSpi.Controls.Add(this.btnReadSpi);
            this.gbSpi.Controls.Add(this.nudReadValue);
            this.gbSpi.Controls.Add(this.lblSpiWrite);
            this.gbSpi.Controls.Add(this.nudWriteAddress);
            this.gbSpi.Controls.Add(this.nudWriteValue);
            this.gbSpi.Controls.Add(this.btnWriteSpi);
            this.gbSpi.Location = new System.Drawing.Point(8, 8);
            this.gbSpi.Size = new System.Drawing.Size(430, 95);
            this.gbSpi.Name = "gbSpi";
            this.gbSpi.Text = "SPI (hex)";
            // 
            // lblSpiRead
            // 
            this.lblSpiRead.Location = new System.Drawing.Point(10, 28);
            this.lblSpiRead.Size = new System.Drawing.Size(130, 18);
            this.lblSpiRead.Name = "lblSpiRead";
            this.lblSpiRead.Text = "Read address";
            // 
            // nudReadAddress
            // 
            this.nudReadAddress.Location = new System.Drawing.Point(150, 25);
            this.nudReadAddress.Size = new System.Drawing.Size(80, 20);
            this.nudReadAddress.Name = "nudReadAddress";
            this.nudReadAddress.Hexadecimal = true;
            this.nudReadAddress.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            // 
            // btnReadSpi
            // 
            this.btnReadSpi.Location = new System.Drawing.Point(240, 22);
            this.btnReadSpi.Size = new System.Drawing.Size(70, 26);
            this.btnReadSpi.Name = "btnReadSpi";
            this.btnReadSpi.Text = "Read";
            this.btnReadSpi.UseVisualStyleBackColor = true;
            this.btnReadSpi.Click += new System.EventHandler(this.btnReadSpi_Click);
            // 
            // nudReadValue
            // 
            this.nudReadValue.Location = new System.Drawing.Point(320, 25);
            this.nudReadValue.Size = new System.Drawing.Size(80, 20);
            this.nudReadValue.Name = "nudReadValue";
            this.nudReadValue.Hexadecimal = true;
            this.nudReadValue.Maximum = new decimal(new int[] {255, 0, 0, 0});
            // 
            // lblSpiWrite
            // 
            this.lblSpiWrite.Location = new System.Drawing.Point(10, 63);
            this.lblSpiWrite.Size = new System.Drawing.Size(130, 18);
            this.lblSpiWrite.Name = "lblSpiWrite";
            this.lblSpiWrite.Text = "Write address, value";
            // 
            // nudWriteAddress
            // 
            this.nudWriteAddress.Location = new System.Drawing.Point(150, 60);
            this.nudWriteAddress.Size = new System.Drawing.Size(80, 20);
            this.nudWriteAddress.Name = "nudWriteAddress";
            this.nudWriteAddress.Hexadecimal = true;
            this.nudWriteAddress.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            // 
            // nudWriteValue
            // 
            this.nudWriteValue.Location = new System.Drawing.Point(240, 60);
            this.nudWriteValue.Size = new System.Drawing.Size(70, 20);
            this.nudWriteValue.Name = "nudWriteValue";
            this.nudWriteValue.Hexadecimal = true;
            this.nudWriteValue.Maximum = new decimal(new int[] {255, 0, 0, 0});
            // 
            // btnWriteSpi
            // 
            this.btnWriteSpi.Location = new System.Drawing.Point(320, 57);
            this.btnWriteSpi.Size = new System.Drawing.Size(70, 26);
            this.btnWriteSpi.Name = "btnWriteSpi";
            this.btnWriteSpi.Text = "Write";
            this.btnWriteSpi.UseVisualStyleBackColor = true;
            this.btnWriteSpi.Click += new System.EventHandler(this.btnWriteSpi_Click);
            // 
            // gbFpga
            // 
            this.gbFpga.Controls.Add(this.lblFpgaRead);
            this.gbFpga.Controls.Add(this.nudFpgaReadAddress);
            this.gbFpga.Controls.Add(this.btnReadFpga);
            this.gbFpga.Controls.Add(this.nudFpgaReadValue);
            this.gbFpga.Controls.Add(this.lblFpgaWrite);
            this.gbFpga.Controls.Add(this.nudFpgaWriteAddrss);
            this.gbFpga.Controls.Add(this.tbHexValue);
            this.gbFpga.Controls.Add(this.btnWriteFPGA);
            this.gbFpga.Location = new System.Drawing.Point(8, 110);
            this.gbFpga.Size = new System.Drawing.Size(430, 95);
            this.gbFpga.Name = "gbFpga";
            this.gbFpga.Text = "FPGA (hex)";
            // 
            // lblFpgaRead
            // 
            this.lblFpgaRead.Location = new System.Drawing.Point(10, 28);
            this.lblFpgaRead.Size = new System.Drawing.Size(130, 18);
            this.lblFpgaRead.Name = "lblFpgaRead";
            this.lblFpgaRead.Text = "Read address";
            // 
            // nudFpgaReadAddress
            // 
            this.nudFpgaReadAddress.Location = new System.Drawing.Point(150, 25);
            this.nudFpgaReadAddress.Size = new System.Drawing.Size(80, 20);
            this.nudFpgaReadAddress.Name = "nudFpgaReadAddress";
            this.nudFpgaReadAddress.Hexadecimal = true;
            this.nudFpgaReadAddress.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            // 
            // btnReadFpga
            // 
            this.btnReadFpga.Location = new System.Drawing.Point(240, 22);
            this.btnReadFpga.Size = new System.Drawing.Size(70, 26);
            this.btnReadFpga.Name = "btnReadFpga";
            this.btnReadFpga.Text = "Read";
            this.btnReadFpga.UseVisualStyleBackColor = true;
            this.btnReadFpga.Click += new System.EventHandler(this.btnReadFpga_Click);
            // 
            // nudFpgaReadValue
            // 
            this.nudFpgaReadValue.Location = new System.Drawing.Point(320, 25);
            this.nudFpgaReadValue.Size = new System.Drawing.Size(100, 20);
            this.nudFpgaReadValue.Name = "nudFpgaReadValue";
            this.nudFpgaReadValue.Hexadecimal = true;
            this.nudFpgaReadValue.Maximum = new decimal(new int[] {-1, 0, 0, 0});
            // 
            // lblFpgaWrite
            // 
            this.lblFpgaWrite.Location = new System.Drawing.Point(10, 63);
            this.lblFpgaWrite.Size = new System.Drawing.Size(130, 18);
            this.lblFpgaWrite.Name = "lblFpgaWrite";
            this.lblFpgaWrite.Text = "Write address, value";
            // 
            // nudFpgaWriteAddrss
            // 
            this.nudFpgaWriteAddrss.Location = new System.Drawing.Point(150, 60);
            this.nudFpgaWriteAddrss.Size = new System.Drawing.Size(80, 20);
            this.nudFpgaWriteAddrss.Name = "nudFpgaWriteAddrss";
            this.nudFpgaWriteAddrss.Hexadecimal = true;
            this.nudFpgaWriteAddrss.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            // 
            // tbHexValue
            // 
            this.tbHexValue.Location = new System.Drawing.Point(240, 60);
            this.tbHexValue.Size = new System.Drawing.Size(75, 20);
            this.tbHexValue.Name = "tbHexValue";
            // 
            // btnWriteFPGA
            // 
            this.btnWriteFPGA.Location = new System.Drawing.Point(320, 57);
            this.btnWriteFPGA.Size = new System.Drawing.Size(70, 26);
            this.btnWriteFPGA.Name = "btnWriteFPGA";
            this.btnWriteFPGA.Text = "Write";
            this.btnWriteFPGA.UseVisualStyleBackColor = true;
            this.btnWriteFPGA.Click += new System.EventHandler(this.btnWriteFPGA_Click);
            // 
            // ConfigPages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tcConfig);
            this.Name = "ConfigPages";
            this.Size = new System.Drawing.Size(1000, 720);
            ((System.ComponentModel.ISupportInitialize)(this.nudFpgaWriteAddrss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFpgaReadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFpgaReadAddress)).EndInit();
            this.gbFpga.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudWriteValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWriteAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadAddress)).EndInit();
            this.gbSpi.ResumeLayout(false);
            this.tabRegisters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFHDwellTime)).EndInit();
            this.groupBoxFHRunMode.ResumeLayout(false);
            this.groupBoxFHTRigSource.ResumeLayout(false);
            this.gbFHMode.ResumeLayout(false);
            this.tabFreqHopping.ResumeLayout(false);
            this.tabGpio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGainTable)).EndInit();
            this.tabGainTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBxDrawing)).EndInit();
            this.gbAgcHelp.ResumeLayout(false);
            this.tabAgc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudVcxo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefClock)).EndInit();
            this.gbAd9528.ResumeLayout(false);
            this.Clock.ResumeLayout(false);
            this.gbDac.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudAdcSettlingTime_us)).EndInit();
            this.gbAdc.ResumeLayout(false);
            this.gbxChannelControlPinMode.ResumeLayout(false);
            this.gbDacPower.ResumeLayout(false);
            this.gbOrxLo.ResumeLayout(false);
            this.gbRxFormat.ResumeLayout(false);
            this.tabDataPath.ResumeLayout(false);
            this.gbTrackingCals.ResumeLayout(false);
            this.gbInitCals.ResumeLayout(false);
            this.tabCalibrations.ResumeLayout(false);
            this.RxDdcResponse.ResumeLayout(false);
            this.gbLinks.ResumeLayout(false);
            this.tabJesd.ResumeLayout(false);
            this.gbRadio.ResumeLayout(false);
            this.gbStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBoardInfo)).EndInit();
            this.gbBoard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTxAttenuation)).EndInit();
            this.gbTxAttenuation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFreqLO)).EndInit();
            this.gbRfPll.ResumeLayout(false);
            this.gbDevice.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.spConfig.Panel1.ResumeLayout(false);
            this.spConfig.Panel2.ResumeLayout(false);
            this.spConfig.ResumeLayout(false);
            this.tabConfig.ResumeLayout(false);
            this.tcConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tcConfig;
        private System.Windows.Forms.TabPage tabConfig;
        private System.Windows.Forms.SplitContainer spConfig;
        private System.Windows.Forms.TreeView TVDevices;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbDevice;
        private System.Windows.Forms.Label lblDevice;
        private System.Windows.Forms.ComboBox cbDevice;
        private System.Windows.Forms.Label lblDeviceClock;
        private System.Windows.Forms.ComboBox cbDeviceClock;
        private System.Windows.Forms.Label lblRxChannels;
        private System.Windows.Forms.ComboBox cbRxChanSel;
        private System.Windows.Forms.Label lblRxProfile;
        private System.Windows.Forms.ComboBox cbRxProfileSelect;
        private System.Windows.Forms.Label lblTxChannels;
        private System.Windows.Forms.ComboBox cbTxChanSel;
        private System.Windows.Forms.Label lblTxProfile;
        private System.Windows.Forms.ComboBox cbTxProfileSelect;
        private System.Windows.Forms.Label lblObsRxChannels;
        private System.Windows.Forms.ComboBox cbObsRxChanSel;
        private System.Windows.Forms.Label lblObsProfile;
        private System.Windows.Forms.ComboBox cbObsProfileSelect;
        private System.Windows.Forms.GroupBox gbRfPll;
        private System.Windows.Forms.DataGridView dgvFreqLO;
        private System.Windows.Forms.GroupBox gbTxAttenuation;
        private System.Windows.Forms.DataGridView dgvTxAttenuation;
        private System.Windows.Forms.GroupBox gbBoard;
        private System.Windows.Forms.DataGridView dgvBoardInfo;
        private System.Windows.Forms.Label lblIPAddress;
        private iptb.IPTextBox iptbIPAddress;
        private System.Windows.Forms.Label lblPortNumber;
        private System.Windows.Forms.TextBox tbPortNumber;
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.CheckBox cbMcsStatus;
        private System.Windows.Forms.CheckBox cbPllStatus;
        private System.Windows.Forms.CheckBox cbArmStatus;
        private System.Windows.Forms.CheckBox cbFramerSync;
        private System.Windows.Forms.CheckBox cbDeframerSync;
        private System.Windows.Forms.Label lblArmTestBuild;
        private System.Windows.Forms.ProgressBar pbProgramming;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.GroupBox gbRadio;
        private System.Windows.Forms.Button btRadioOn;
        private System.Windows.Forms.Button btRadioOff;
        private System.Windows.Forms.Button btMemDump;
        private System.Windows.Forms.CheckBox cbDebugArm;
        private System.Windows.Forms.TabPage tabJesd;
        private System.Windows.Forms.GroupBox gbLinks;
        private System.Windows.Forms.Label lblFramer;
        private System.Windows.Forms.ComboBox cbFramer;
        private System.Windows.Forms.Label lblOrxFramer;
        private System.Windows.Forms.ComboBox cbOrxFramer;
        private System.Windows.Forms.Label lblDeframer;
        private System.Windows.Forms.ComboBox cbDeframer;
        private System.Windows.Forms.CheckBox cbSysRef;
        private Jesd.ucJesdConfig ucJesdConfig1;
        private Jesd.ucJesdConfig ucJesdConfig2;
        private Jesd.ucJesdConfig ucJesdConfig3;
        private Jesd.ucJesdConfig ucJesdConfig4;
        private System.Windows.Forms.TabPage RxSum;
        private System.Windows.Forms.ToolStripMenuItem exportDataToFileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsRxSum;
        private System.Windows.Forms.TabPage RxDdcResponse;
        private System.Windows.Forms.TabPage TxSum;
        private System.Windows.Forms.ToolStripMenuItem exportDataToFileToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip cmsTxSum;
        private System.Windows.Forms.TabPage ObsSum;
        private System.Windows.Forms.ToolStripMenuItem exportDataToFileToolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip cmsObsSum;
        private ConfigTemplate.UserControls.RxDdc.RxDdcResponse rxDdcResponse1;
        private System.Windows.Forms.TabPage tabCalibrations;
        private System.Windows.Forms.GroupBox gbInitCals;
        private ConfigTemplate.UserControls.initCals initCals1;
        private System.Windows.Forms.CheckBox cbTxBBFilter;
        private System.Windows.Forms.CheckBox cbAdcTuner;
        private System.Windows.Forms.CheckBox cbTia3dbCorner;
        private System.Windows.Forms.CheckBox cbDCOffset;
        private System.Windows.Forms.CheckBox cbTxAttenDelay;
        private System.Windows.Forms.CheckBox cbRxGainDelay;
        private System.Windows.Forms.CheckBox cbFlashCal;
        private System.Windows.Forms.CheckBox cbRxLoDelay;
        private System.Windows.Forms.CheckBox cbPathDelay;
        private System.Windows.Forms.CheckBox cbLoopBackRxLo;
        private System.Windows.Forms.CheckBox cbLoopbackRxRxQEC;
        private System.Windows.Forms.CheckBox cbOrxTcal;
        private System.Windows.Forms.CheckBox cbOrxStitching;
        private System.Windows.Forms.CheckBox cbTxHd2Cal;
        private System.Windows.Forms.GroupBox gbTrackingCals;
        private ConfigTemplate.UserControls.trackingCals trackingCals1;
        private System.Windows.Forms.TabPage tabDataPath;
        private System.Windows.Forms.GroupBox gbRxFormat;
        private ConfigTemplate.UserControls.FloatingPoint.floatingPoint floatingPoint1;
        private System.Windows.Forms.GroupBox gbOrxLo;
        private ConfigTemplate.UserControls.OrxLoSelect.orxLoSelect orxLoSelect1;
        private System.Windows.Forms.GroupBox gbDacPower;
        private System.Windows.Forms.RadioButton rbFaster;
        private System.Windows.Forms.RadioButton rbSlower;
        private System.Windows.Forms.GroupBox gbxChannelControlPinMode;
        private System.Windows.Forms.RadioButton rbtnSinglePinDualChannelControl;
        private System.Windows.Forms.RadioButton rbtnPinPerChannel;
        private System.Windows.Forms.GroupBox gbAdc;
        private System.Windows.Forms.Label lblAdcSettlingTime;
        private System.Windows.Forms.NumericUpDown nudAdcSettlingTime_us;
        private System.Windows.Forms.GroupBox gbDac;
        private ConfigTemplate.UserControls.dacBoost dacBoost1;
        private System.Windows.Forms.TabPage Clock;
        private System.Windows.Forms.GroupBox gbAd9528;
        private System.Windows.Forms.Label lblRefClock;
        private System.Windows.Forms.NumericUpDown nudRefClock;
        private System.Windows.Forms.Label lblVcxo;
        private System.Windows.Forms.NumericUpDown nudVcxo;
        private System.Windows.Forms.Label lblClockFreqOut;
        private System.Windows.Forms.ComboBox cbClockFreqOut;
        private System.Windows.Forms.TabPage tabAgc;
        private Analog.Views.AGC ucRxAGC;
        private System.Windows.Forms.GroupBox gbAgcHelp;
        private System.Windows.Forms.PictureBox pBxDrawing;
        private System.Windows.Forms.TextBox tbxHelp;
        private System.Windows.Forms.TabPage tabGainTable;
        private System.Windows.Forms.Label lblSelectGainTable;
        private System.Windows.Forms.ComboBox cbSelectGainTable;
        private System.Windows.Forms.Button btnLoadGainTable;
        private System.Windows.Forms.Button btnSaveGainTable;
        private System.Windows.Forms.Button WriteGainTable;
        private System.Windows.Forms.DataGridView dgvGainTable;
        private System.Windows.Forms.TabPage tabGpio;
        private System.Windows.Forms.CheckBox cBRxMgcPinCtrlEnable;
        private System.Windows.Forms.CheckBox cBGpioInputPinLevelEnable;
        private System.Windows.Forms.CheckBox cBGpioMonitorEnable;
        private ConfigTemplate.UserControls.rxgpiocontrol rxgpiocontrol1;
        private ConfigTemplate.UserControls.gpiooinputs gpiooinputs1;
        private ConfigTemplate.UserControls.monitoroutputgpio monitoroutputgpio1;
        private ConfigTemplate.UserControls.gpioactive gpioactive1;
        private System.Windows.Forms.Button btnCheckGPIO;
        private System.Windows.Forms.Button btnProgramGPIO;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabFreqHopping;
        private System.Windows.Forms.GroupBox gbFHMode;
        private System.Windows.Forms.RadioButton radioButtonFHDisable;
        private System.Windows.Forms.RadioButton radioFHStartStop;
        private System.Windows.Forms.RadioButton radioButtonFHList;
        private System.Windows.Forms.GroupBox groupBoxFHTRigSource;
        private System.Windows.Forms.RadioButton radioButtonFHFPGATrig;
        private System.Windows.Forms.RadioButton radioButtonFHExtTrig;
        private System.Windows.Forms.GroupBox groupBoxFHRunMode;
        private System.Windows.Forms.RadioButton radioButtonSingleHop;
        private System.Windows.Forms.RadioButton radioButtonContHop;
        private System.Windows.Forms.Label labelFSDwellTime;
        private System.Windows.Forms.NumericUpDown numericUpDownFHDwellTime;
        private System.Windows.Forms.Label labelFHGpioPin;
        private System.Windows.Forms.ListBox listBoxFHTrigPin;
        private System.Windows.Forms.Label labelFHStartFreq;
        private System.Windows.Forms.TextBox textBoxFHStartFreq;
        private System.Windows.Forms.Label labelFHStopFreq;
        private System.Windows.Forms.TextBox textBoxFHStopFreq;
        private System.Windows.Forms.Label labelFHStepFreq;
        private System.Windows.Forms.TextBox textBoxFHStepFreq;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFHFrequency;
        private System.Windows.Forms.DataGridView dataGridViewFH;
        private System.Windows.Forms.Button buttonFHStartStop;
        private System.Windows.Forms.TabPage tabRegisters;
        private System.Windows.Forms.GroupBox gbSpi;
        private System.Windows.Forms.Label lblSpiRead;
        private System.Windows.Forms.NumericUpDown nudReadAddress;
        private System.Windows.Forms.Button btnReadSpi;
        private System.Windows.Forms.NumericUpDown nudReadValue;
        private System.Windows.Forms.Label lblSpiWrite;
        private System.Windows.Forms.NumericUpDown nudWriteAddress;
        private System.Windows.Forms.NumericUpDown nudWriteValue;
        private System.Windows.Forms.Button btnWriteSpi;
        private System.Windows.Forms.GroupBox gbFpga;
        private System.Windows.Forms.Label lblFpgaRead;
        private System.Windows.Forms.NumericUpDown nudFpgaReadAddress;
        private System.Windows.Forms.Button btnReadFpga;
        private System.Windows.Forms.NumericUpDown nudFpgaReadValue;
        private System.Windows.Forms.Label lblFpgaWrite;
        private System.Windows.Forms.NumericUpDown nudFpgaWriteAddrss;
        private System.Windows.Forms.TextBox tbHexValue;
        private System.Windows.Forms.Button btnWriteFPGA;
    }
}
