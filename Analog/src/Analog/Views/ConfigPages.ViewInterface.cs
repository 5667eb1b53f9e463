using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Analog.Generic;
using Com.Analog.Talise.MemoryDump;
using Jesd;

namespace Analog.Views
{
    /// <summary>
    /// The view's interface members and the helpers the other parts call: set-up of the page, the
    /// programming run's feedback, device selection, profiles and JESD link updates.
    /// </summary>
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        private readonly string viewName = "Config";
        /// <summary>1 when the last programming run failed.</summary>
        private int errorProgramming = 0;
        /// <summary>Lane masks of the links (bit n = lane n), built by InitJESD.</summary>
        private byte framerALanes, framerBLanes, deframerALanes, deframerBLanes, orxFramerALanes, orxFramerBLanes;
        private BackgroundWorker updateProgressBar = null;

        /// <summary>Raised after a successful programming run with the ORx channel selection.</summary>
        public event ValueChangedEventHandler ValueChanged;

        /// <summary>Lowest frequency of the Rx data plot in MHz.</summary>
        private decimal graphMinValue
        {
            get { return _graphMinValue; }
            set { _graphMinValue = value; }
        }

        #region IConfigInterface

        public string GetName
        {
            get { return viewName; }
        }

        /// <summary>
        /// Builds the view in the panel: the grids, the device tree, the device clocks and profiles,
        /// the AGC and hopping pages, the saved settings, then the device.
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {
            InitializeComponent();
            configctrl = this;
            Dock = DockStyle.Fill;
            panel.Controls.Add(this);
            // The handlers below read controls through Invoke, which needs the window handles.
            IntPtr handle = Handle;
            InitBoardInfodataGridView();
            InitLOFreqDataGridView();
            InitTxAttenuationGridView();
            InitTreeView(0);
            ConfigViewProfileClockRateParsing();
            BuildControls_AGC();
            InitFH();
            LoadSettings();
            // The device is chosen last: its handlers set the links and calibrations up from the
            // restored profiles, channels and framers.
            cbDevice.SelectedIndex = 2;
            updateViewGpio();
            return true;
        }

        public bool Program()
        {
            return StartProgramming(PlaceHolder.UserInstruction.None);
        }

        public void SavePythonScript()
        {
            StartProgramming(PlaceHolder.UserInstruction.Generic);
        }

        public void SaveMatlabScript()
        {
            StartProgramming(PlaceHolder.UserInstruction.Write);
        }

        public void SaveCScript()
        {
            StartProgramming(PlaceHolder.UserInstruction.InitC);
        }

        public void MemoryDump()
        {
            new TaliseMemory().SaveMemoryToFiles();
        }

        public void SaveSetupFile()
        {
            SaveXMLSettings();
        }

        public void LoadSetupFile()
        {
            LoadXMLSettings();
        }

        /// <summary>
        /// Uses the profiles of a custom profile file instead of the bundled ones until
        /// CustomProfileClear; the profile lists are locked meanwhile.
        /// </summary>
        public void CustomProfileSelect(string ProfileSelect)
        {
            customProfile = true;
            customPath = ProfileSelect;
            validCustomProfile = true;
            DisableRxProfile();
            DisableTxProfile();
            cbProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbTxProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbObsProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            if (!validCustomProfile)
            {
                MessageBox.Show("The custom profile " + ProfileSelect + " could not be read. See the log file for details.", "Custom Profile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CustomProfileClear();
            }
        }

        /// <summary>Goes back to the bundled profiles of the selected device clock.</summary>
        public void CustomProfileClear()
        {
            customProfile = false;
            customPath = string.Empty;
            validCustomProfile = false;
            DeviceClockSelectedIndexChanged(this, EventArgs.Empty);
            cbDevice_SelectedIndexChanged(this, EventArgs.Empty);
        }

        #endregion

        #region IViewsInterface

        /// <summary>Enables (true) or locks (false) the whole view.</summary>
        public void LockDisplay(bool screenEnabled)
        {
            configctrl.Enabled = screenEnabled;
        }

        public void UpdateFrequencyInfo_AllViews()
        {
        }

        public void Update(object obj)
        {
        }

        /// <summary>The board address last loaded or saved; safe to read from the programming thread.</summary>
        public string TCP_Address
        {
            get { return tcp_ipAddress.ToString(); }
        }

        public int PortNum
        {
            get { return ConfigTemplate.Properties.Settings.Default.TCPIPPort; }
        }

        #endregion

        /// <summary>
        /// Starts a programming run on a background worker (bgw_DoWork), for the device or for a
        /// script of it. The board address typed in is saved first; the menu and the view stay locked
        /// until the run completes.
        /// </summary>
        private bool StartProgramming(PlaceHolder.UserInstruction mode)
        {
            if (updateProgressBar != null && updateProgressBar.IsBusy)
            {
                return false;
            }
            replaceText.ProgramDevice = mode;
            SaveIPAddress();
            ParentForm.MainMenuStrip.Enabled = false;
            LockDisplay(false);
            Cursor = Cursors.WaitCursor;
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Iron Python Script").LockDisplay(false);
            updateUserFeedback();
            return true;
        }

        #region Programming feedback (called from the worker thread)

        private void SetMCS(bool state)
        {
            if (InvokeRequired)
            {
                Invoke(new SetMCSCheckBoxCallback(SetMCS), state);
                return;
            }
            cbMcsStatus.Checked = state;
        }

        private void SetPll(bool state)
        {
            if (InvokeRequired)
            {
                Invoke(new SetPllsCheckBoxCallback(SetPll), state);
                return;
            }
            cbPllStatus.Checked = state;
        }

        private void SetARM(bool state)
        {
            if (InvokeRequired)
            {
                Invoke(new SetARMCheckBoxCallback(SetARM), state);
                return;
            }
            cbArmStatus.Checked = state;
        }

        /// <summary>While paused the status area shows the programming progress bar.</summary>
        private void PauseStatusBar(bool pause)
        {
            Invoke((MethodInvoker)(() => pbProgramming.Visible = pause));
        }

        /// <summary>Shows a programming step; a value above 100 marks an error and leaves the bar as it is.</summary>
        private void TalupdateProgressBar(string text, int value)
        {
            Invoke((MethodInvoker)delegate
            {
                lblProgress.Text = text;
                if (value <= 100)
                {
                    pbProgramming.Value = value;
                }
            });
        }

        private void DisplayArmTestBuild(bool show, string text)
        {
            Invoke((MethodInvoker)delegate
            {
                lblArmTestBuild.Text = text;
                lblArmTestBuild.Visible = show;
            });
        }

        protected virtual void OnValueChanged(ValueChangedArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        #endregion

        #region Device selection

        /// <summary>Rx-only device: Rx profile, calibrations and summary on; Tx and ORx off.</summary>
        private void RxChipSelected()
        {
            isTxOff = true;
            EnableRxProfile();
            EnableRxQECInit();
            EnableRx1QECTracking();
            EnableRx2QECTracking();
            DisableTxProfile();
            DisableTxQECInit();
            DisableTx1QECTracking();
            DisableTx2QECTracking();
            DisableTx1LOLTracking();
            DisableTx2LOLTracking();
            DisableInternalTxLOLInit();
            DisableExternalTxLOLInit();
            DisableTx1Attenuation();
            DisableTx2Attenuation();
            DisableOrx1QECTracking();
            DisableOrx2QECTracking();
            InsertRxSummaryTab();
            RemoveTxSummaryTab();
            ucJesdConfig3.EnableJesdGroupBox(false, ucJesdConfig3);
            ucJesdConfig4.EnableJesdGroupBox(false, ucJesdConfig4);
            cbProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>Tx/ORx device: Tx and ORx profiles, calibrations and summaries on; Rx off.</summary>
        private void TxChipSelected()
        {
            isTxOff = false;
            DisableRxProfile();
            DisableRxQECInit();
            DisableRx1QECTracking();
            DisableRx2QECTracking();
            DisableRx1Hd2Tracking();
            DisableRx2Hd2Tracking();
            DisableHd2PosNegTracking();
            RemoveRxSummaryTab();
            EnableTxChain();
            cbTxProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbObsRxChanSel_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>TDD device: Rx, Tx and ORx all on.</summary>
        private void TddChipSelected()
        {
            isTxOff = false;
            EnableRxProfile();
            EnableRxQECInit();
            EnableRx1QECTracking();
            EnableRx2QECTracking();
            InsertRxSummaryTab();
            EnableTxChain();
            cbProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbTxProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbObsRxChanSel_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>The Tx side both Tx devices share; the Rx tabs must be settled first.</summary>
        private void EnableTxChain()
        {
            EnableTxProfile();
            EnableTxQECInit();
            EnableTx1QECTracking();
            EnableTx2QECTracking();
            EnableTx1LOLTracking();
            EnableTx2LOLTracking();
            EnableInternalTxLOLInit();
            EnableExternalTxLOLInit();
            EnableTx1Attenuation();
            EnableTx2Attenuation();
            InsertTxSummaryTab();
            ucJesdConfig3.EnableJesdGroupBox(true, ucJesdConfig3);
            ucJesdConfig4.EnableJesdGroupBox(true, ucJesdConfig4);
        }

        #endregion

        #region Profiles and JESD

        /// <summary>
        /// Lists the bundled Rx, Tx and ORx profiles offered at the selected device clock and selects
        /// the first of each. All three are selected before their handlers run, so that each handler
        /// sees profiles of the new clock only.
        /// </summary>
        private void LoadProfiles()
        {
            string clock = cbDeviceClock.Text;
            taliseVariables.DeviceClock_KHz = (uint)Math.Round(double.Parse(clock.Split('M')[0], CultureInfo.InvariantCulture) * 1000);
            cbRxProfileSelect.SelectedIndexChanged -= cbProfileSelect_SelectedIndexChanged;
            cbTxProfileSelect.SelectedIndexChanged -= cbTxProfileSelect_SelectedIndexChanged;
            cbObsProfileSelect.SelectedIndexChanged -= cbObsProfileSelect_SelectedIndexChanged;
            ComboBox[] lists = { cbRxProfileSelect, cbTxProfileSelect, cbObsProfileSelect };
            ProfileLUT.Profile.DIRECTION[] directions = { ProfileLUT.Profile.DIRECTION.RX, ProfileLUT.Profile.DIRECTION.TX, ProfileLUT.Profile.DIRECTION.OBS };
            for (int i = 0; i < lists.Length; i++)
            {
                lists[i].Items.Clear();
                lists[i].Items.AddRange(taliseProfile.ProfileNames(directions[i], clock).ToArray<object>());
                lists[i].SelectedIndex = lists[i].Items.Count > 0 ? 0 : -1;
            }
            cbRxProfileSelect.SelectedIndexChanged += cbProfileSelect_SelectedIndexChanged;
            cbTxProfileSelect.SelectedIndexChanged += cbTxProfileSelect_SelectedIndexChanged;
            cbObsProfileSelect.SelectedIndexChanged += cbObsProfileSelect_SelectedIndexChanged;
            cbProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbTxProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
            cbObsProfileSelect_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>Sets a link's converters (I and Q of each of adcStitch channels) and IQ rate.</summary>
        private void UpdateJesd(ucJesdConfig jesdConfig, byte adcStitch, double iqRate_MHz)
        {
            jesdConfig.MValue = (byte)(2 * adcStitch);
            jesdConfig.IqRate_MHz = iqRate_MHz;
        }

        /// <summary>
        /// Reads an ADC profile: one row of comma-separated values a line, row 0 first. Row 0 is
        /// always returned; rows 4 and 5 only for a split (ADC stitching) table. Missing values stay 0.
        /// </summary>
        private void readAdcProfileFile(string fileName, bool splitTable, out ushort[] analogRow0, out ushort[] analogRow4, out short[] analogRow5)
        {
            string[] rows = File.ReadAllLines(fileName).Where(line => line.Trim().Length > 0).ToArray();
            analogRow0 = AdcRow(rows, 0).Select(v => (ushort)v).ToArray();
            analogRow4 = splitTable ? AdcRow(rows, 4).Select(v => (ushort)v).ToArray() : new ushort[42];
            analogRow5 = splitTable ? AdcRow(rows, 5).Select(v => (short)v).ToArray() : new short[42];
        }

        private static int[] AdcRow(string[] rows, int row)
        {
            int[] values = new int[42];
            if (row < rows.Length)
            {
                string[] fields = rows[row].Split(',');
                for (int i = 0; i < fields.Length && i < values.Length; i++)
                {
                    values[i] = int.Parse(fields[i].Trim(), CultureInfo.InvariantCulture);
                }
            }
            return values;
        }

        #endregion
    }
}
