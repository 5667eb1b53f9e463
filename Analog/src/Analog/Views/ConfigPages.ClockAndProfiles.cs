/*
 * Turns the form's clock, LO, channel and profile settings into calls on apiCalls that set up the
 * transceiver. initStructures sets the order: it may check an FPGA status register, then clears
 * old profiles and programs the clock settings through ProgramAd9528ClockChip. It then sets the RF
 * PLL options, loads the Rx, Tx and ObsRx profiles that the device index asks for, and ends with
 * the clock script and PLL phase sync. Each Load*Profile method calls its Setup*Profile partner,
 * which fills the shared RxProfile, TxProfile or ObsRxProfile field, before reading channel,
 * framer and ADC profile data. Most control reads go through Invoke, so values are read on the
 * controls' owning thread.
 */
namespace Analog.Views
{
    #region Imports

    using System;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Windows.Forms;
    using AdiCmdServerClient;
    using Analog.Generic;
    using ConfigTemplate.UserControls.RxDdc;

    #endregion Imports

    [Export(typeof(IConfigInterface))]
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        /// <summary>
        /// Converts the device clock combo and the reference and VCXO numeric fields to Hz and
        /// passes them to API_InitAD9528. It returns true on success; any exception is logged, a
        /// warning box is shown and it returns false instead of throwing.
        /// </summary>
        private bool initAD9528()
        {
            try
            {
                decimal delRefClk = 0;
                decimal delVcxo = 0;
                string delParseClockOut = string.Empty;
                string[] parseClockOut = null;
                uint clockOut = 0;

                // The text before the first 'M' is read as MHz, so "122.88M" splits to "122.88"
                // and gives 122.88 * 1000000 = 122880000 Hz. Text that does not parse as a number
                // throws, and the catch below handles it.
                this.Invoke((MethodInvoker)(delegate
                {
                    delParseClockOut = cbDeviceClock.Text;
                    parseClockOut = delParseClockOut.Split('M');
                    clockOut = (uint)(Convert.ToDouble(parseClockOut[0]) * 1000000);
                }));

                // The numeric up-downs hold MHz, so 30 becomes 30000000. Convert.ToUInt32 below
                // rounds any fraction and throws OverflowException above uint.MaxValue, which the
                // catch also handles.
                this.Invoke((MethodInvoker)(delegate { delRefClk = nudRefClock.Value * 1000000; }));

                this.Invoke((MethodInvoker)(delegate { delVcxo = nudVcxo.Value * 1000000; }));


                apiCalls.API_InitAD9528(Convert.ToUInt32(delVcxo), Convert.ToUInt32(delRefClk), clockOut);
                return true;



            }
            catch (Exception err)
            {

                apiCalls.API_LogGUIException(err);
                MessageBox.Show("AD9528 Clock not Syncronised. Please check the setup and refer to quickstart guide for extra information", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            return false;
        }

        /// <summary>
        /// Sets the deviceClockkHz field and taliseVariables.DeviceClock_KHz, then picks the Rx or
        /// Tx profile and returns its CLK PLL VCO frequency and HS divider through the ref
        /// parameters. initStructures reuses those two values in API_InitClocksScript, so this call
        /// has to run before that one.
        /// </summary>
        private void ProgramAd9528ClockChip(ref uint clkPllVcoFreq_kHz, ref Talise.HsDiv clkPllHsDiv)
        {
            String[] parseClockOut;
            const byte TCXOBuffAMP = 0x02;
            string delDeviceClock = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delDeviceClock = cbDeviceClock.Text; }));
            string delClock = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delClock = cbDevice.Text; }));

            // Parse the clock provided (e.g. '122.88M') into kHz.
            parseClockOut = delDeviceClock.Split('M');
            // The cast drops any fraction of a kHz, so "122.88M" gives 122880.
            deviceClockkHz = (uint)(double.Parse(parseClockOut[0]) * 1000.0);

            // SetupRxProfile and SetupTxProfile read this value when they load a built-in profile,
            // so it must be set before the branch below.
            taliseVariables.DeviceClock_KHz = deviceClockkHz;

            // The Rx or Tx profile is set up here from the current selection, as the Load*Profile
            // calls of initStructures set it up again after this.
            if (delClock.Contains("-1"))
            {
                RxProfile = SetupRxProfile();
                clkPllVcoFreq_kHz = RxProfile.ClkPllFrequency_kHz;
                clkPllHsDiv = RxProfile.ClkPllHsDiv;
            }
            else
            {
                TxProfile = SetupTxProfile();
                clkPllVcoFreq_kHz = TxProfile.ClkPllFrequency_kHz;
                clkPllHsDiv = TxProfile.ClkPllHsDiv;
            }

            // TCXOBuffAMP is a fixed buffer amplitude passed on unchanged; it is not taken from
            // any control.
            apiCalls.API_InitClocks(deviceClockkHz, clkPllVcoFreq_kHz, TCXOBuffAMP, clkPllHsDiv);
        }

        /// <summary>
        /// Fills and returns the shared RxProfile field, and writes the profile's DDC settings into
        /// the rxDdcResponse1 control. If reading the controls throws, the error is logged and the
        /// method goes on with an empty profile name and a fresh RxDdcResponse object.
        /// </summary>
        private TaliseProfileData SetupRxProfile()
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            string delRxProfileName = string.Empty;
            
            RxDdcResponse delRxDdcResponse = new RxDdcResponse();


            try
            {
                this.Invoke((MethodInvoker)(delegate { delRxProfileName = cbRxProfileSelect.Text; }));
                // The object reference is copied, not the values, so the field writes further down
                // change rxDdcResponse1 itself.
                this.Invoke((MethodInvoker)(delegate {  delRxDdcResponse = rxDdcResponse1; }));

            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
            }

            if (customProfile)
            {
                // If a custom profile is active but marked invalid, no load happens and RxProfile
                // keeps its earlier value. The API call can clear validCustomProfile through the
                // ref argument.
                if (validCustomProfile)
                {
                    RxProfile = apiCalls.API_LoadCustomProfile(customPath, "Rx", false, ref validCustomProfile);
                }

            }
            else
            {
                // Built-in profiles are looked up by their combo text under the Resources folder
                // of the application base directory, using the device clock set in
                // ProgramAd9528ClockChip.
                RxProfile = apiCalls.API_SetupProfile(path + "Resources\\", delRxProfileName, taliseVariables.DeviceClock_KHz);                                  // Rx Profile selection
            }

            // Update RxDDC MODE
            if (RxProfile.DdcMode != 0)
            {
                delRxDdcResponse.rxOutputRate_kHz = RxProfile.IqRate_kHz;
                delRxDdcResponse.rxRfBw_kHz = RxProfile.PrimarySigBw_Hz / 1000;
                delRxDdcResponse.rxDdcMode = (Talise.RxDdcMode)RxProfile.DdcMode;
                enableNco = true;
                if (configctrl.Enabled)
                {
                    // The graph is only switched on while configctrl is enabled. Otherwise
                    // enableGraph keeps its current value.
                    delRxDdcResponse.enableGraph = true;
                } 

            }
            else
            {
                delRxDdcResponse.enableGraph = false;
                delRxDdcResponse.rxOutputRate_kHz = 0;
                delRxDdcResponse.rxRfBw_kHz = 0;
                enableNco = false;
            }

            return RxProfile;
        }

        /// <summary>
        /// Builds the Rx init data from the Rx profile and form choices and passes it to
        /// API_InitRxStructure. It also records the Rx IQ rate and bandwidth for use elsewhere.
        /// </summary>
        private void LoadRxProfile()
        {
            ushort[] analogRow0 = new ushort[42];
            ushort[] analogRow4 = new ushort[42];
            short[] analogRow5 = new short[42];
            Talise.FramerSelect framerSelect = Talise.FramerSelect.FrmrA;
            Talise.RxChannel rxChannelSelect = Talise.RxChannel.RxOff;
            int deviceSelect = 0;
            bool obsFramerSelect = false;


            RxProfile = SetupRxProfile();



            string delRxChannelSelect = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delRxChannelSelect = cbRxChanSel.Text; }));

            rxIqRatekHz = RxProfile.IqRate_kHz;
            uint bw = RxProfile.PrimarySigBw_Hz;
            taliseVariables.Bw = bw;

            string path = System.AppDomain.CurrentDomain.BaseDirectory;

            string firFilePath = RxProfile.FirFilterFileName;
            string digitalFilters = System.IO.Path.Combine(path, "Resources\\DigitalFilters\\" + firFilePath);

            string adcProfileFilePath = RxProfile.AdcProfileFileName;
            string adcFilePath = System.IO.Path.Combine(path, "Resources\\adcProfiles\\" + adcProfileFilePath);

            // Custom profiles take their ADC profile and FIR files from the system temp folder, by
            // the file names stored in the profile, rather than from Resources.
            if (customProfile)
            {
                string uploadPath = Path.GetTempPath();

                adcFilePath = Path.Combine(uploadPath, adcProfileFilePath);
                digitalFilters = Path.Combine(uploadPath, firFilePath);
            }

            string delFramer = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delFramer = cbFramer.Text; }));



            // Framer text that matches none of these options leaves the default FrmrA in place.
            if (delFramer.Equals("Framer A"))
            {
                framerSelect = Talise.FramerSelect.FrmrA;
            }
            else if (delFramer.Equals("Framer B"))
            {
                framerSelect = Talise.FramerSelect.FrmrB;
            }
            else if (delFramer.Equals("Framer A and B"))
            {
                framerSelect = Talise.FramerSelect.FrmrABoth;
            }
            string delObsRxFramer = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delObsRxFramer = cbOrxFramer.Text; }));

            this.Invoke((MethodInvoker)(delegate { deviceSelect = cbDevice.SelectedIndex; }));
            // For device index 1 or 2, the observation path is flagged as sharing a framer when
            // the ORx framer text is the same as the Rx framer text.
            if (deviceSelect == 1 | deviceSelect == 2)
            {

                if (delObsRxFramer == delFramer)
                {
                    obsFramerSelect = true;
                }
            }

            // The Rx channel is set only for device index 0 or 2, and otherwise stays RxOff. Text
            // that matches no option enables both Rx1 and Rx2.
            if (deviceSelect == 0 | deviceSelect == 2)
            {
                if (delRxChannelSelect.Equals("RX Disabled"))
                {
                    rxChannelSelect = Talise.RxChannel.RxOff;
                }
                else if (delRxChannelSelect.Equals("RX1 Enabled"))
                {
                    rxChannelSelect = Talise.RxChannel.Rx1;
                }
                else if (delRxChannelSelect.Equals("RX2 Enabled"))
                {
                    rxChannelSelect = Talise.RxChannel.Rx2;
                }
                else
                {
                    rxChannelSelect = Talise.RxChannel.Rx1Rx2;
                }

            }

            // readAdcProfileFile assigns all three rows through out parameters; with no split
            // table only row 0 is passed to the API.
            readAdcProfileFile(adcFilePath, false, out analogRow0, out analogRow4, out analogRow5);

            apiCalls.API_InitRxStructure(rxChannelSelect, framerSelect, RxProfile, analogRow0, digitalFilters, rxDdcResponse1.BandACenterFreq, rxDdcResponse1.BandASignalBW, rxDdcResponse1.BandANco1, rxDdcResponse1.BandANco2, obsFramerSelect);
        }

        /// <summary>
        /// Fills and returns the shared TxProfile field. A custom Tx profile is reloaded only when
        /// it is valid, the device index is not 0 and isTxOff is false; otherwise the field keeps
        /// its earlier value.
        /// </summary>
        private TaliseProfileData SetupTxProfile()
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            string delTxProfileName = string.Empty;

            try
            {
                this.Invoke((MethodInvoker)(delegate { delTxProfileName = cbTxProfileSelect.Text; }));
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
            }

            if (customProfile)
            {
                int deviceSelect = -1;
                this.Invoke((MethodInvoker)(delegate { deviceSelect = cbDevice.SelectedIndex; }));
                if (validCustomProfile && deviceSelect != 0 && !isTxOff)
                {
                    TxProfile = apiCalls.API_LoadCustomProfile(customPath, "Tx", false, ref validCustomProfile);
                }
            }
            else
            {
                TxProfile = apiCalls.API_SetupProfile(path + "Resources\\", delTxProfileName, taliseVariables.DeviceClock_KHz);
            }

            return TxProfile;
        }

        /// <summary>
        /// Collects the Tx channel, deframer, attenuation, LO frequency and filter files, then
        /// calls API_InitTxStructure. The attenuation step size is always OneDb.
        /// </summary>
        private void LoadTxProfile()
        {
            Talise.DeframerSelect deframerSelect = Talise.DeframerSelect.DfrmrA;
            Talise.TxAttenStepSize attStepSize = Talise.TxAttenStepSize.OneDb;
            Talise.TxChannel txChannel;
            ushort TxAttenuationHp = 0;
            ushort TxAttenuationLp = 0;
            int deviceSelect = 0;

            ushort[] analogRow0 = new ushort[42];
            ushort[] analogRow4 = new ushort[42];
            short[] analogRow5 = new short[42];

            TxProfile = SetupTxProfile();

            string delTxChannelSelect = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delTxChannelSelect = cbTxChanSel.Text; }));

            // Text that matches none of these options enables both Tx1 and Tx2.
            if (delTxChannelSelect.Equals("TX Disabled"))
            {
                txChannel = Talise.TxChannel.TxOff;
            }
            else if (delTxChannelSelect.Equals("TX1 Enabled"))
            {
                txChannel = Talise.TxChannel.Tx1;
            }
            else if (delTxChannelSelect.Equals("TX2 Enabled"))
            {
                txChannel = Talise.TxChannel.Tx2;
            }
            else
            {
                txChannel = Talise.TxChannel.Tx1Tx2;
            }

            // The LO cell is stored here without scaling. initStructures parses the same cell and
            // scales it by 1e6 to get Hz.
            taliseVariables.TxloFreq = double.Parse((string)dgvFreqLO[1, 0].Value);
            // Attenuation cells are in dB and are scaled to milli-dB, so 10.5 becomes 10500.
            // Values that round above 65535 make Convert.ToUInt16 throw.
            TxAttenuationHp = Convert.ToUInt16(Convert.ToDouble(dgvTxAttenuation[1, 0].Value) * 1000);
            TxAttenuationLp = Convert.ToUInt16(Convert.ToDouble(dgvTxAttenuation[1, 1].Value) * 1000);

            txIqRatekHz = TxProfile.IqRate_kHz;


            // Grab the FIR file location.
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            string firFilePath = TxProfile.FirFilterFileName;
            string digitalFilters = System.IO.Path.Combine(path, "Resources\\DigitalFilters\\" + firFilePath);
            string adcProfileFilePath = TxProfile.AdcProfileFileName;
            string adcFilePath = System.IO.Path.Combine(path, "Resources\\adcProfiles\\" + adcProfileFilePath);

            // Unlike the Rx and ObsRx paths, a custom Tx profile keeps the Resources ADC profile
            // file when one exists there, and falls back to the temp folder only when it does not.
            // The FIR file always comes from the temp folder.
            if (customProfile)
            {
                string uploadPath = Path.GetTempPath();

                if (!File.Exists(adcFilePath))
                    adcFilePath = Path.Combine(uploadPath, adcProfileFilePath);
                digitalFilters = Path.Combine(uploadPath, firFilePath);
            }

            string delDeframer = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delDeframer = cbDeframer.Text; }));
            // Deframer text that matches none of these options leaves DfrmrA.
            if (delDeframer.Equals("Deframer A"))
            {
                deframerSelect = Talise.DeframerSelect.DfrmrA;
            }
            else if (delDeframer.Equals("Deframer B"))
            {
                deframerSelect = Talise.DeframerSelect.DfrmrB;
            }
            else if (delDeframer.Equals("Deframer A and B"))
            {
                deframerSelect = Talise.DeframerSelect.DfrmrAB;
            }

            this.Invoke((MethodInvoker)(delegate { deviceSelect = cbDevice.SelectedIndex; }));
            // Device index 0 forces TxOff whatever the Tx channel combo says.
            if (deviceSelect == 0)
            {
                txChannel = Talise.TxChannel.TxOff;
            }

            readAdcProfileFile(adcFilePath, false, out analogRow0, out analogRow4, out analogRow5);
            apiCalls.API_InitTxStructure(attStepSize, txChannel, deframerSelect, TxAttenuationHp, TxAttenuationLp, digitalFilters, analogRow0, TxProfile);

        }

        /// <summary>
        /// Fills and returns the shared ObsRxProfile field. A custom profile is reloaded only when
        /// it is valid and the device index is not 0, and the earlier value is kept otherwise.
        /// </summary>
        private TaliseProfileData SetupObsRxProfile()
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            string delObsRxProfileName = string.Empty;

            try
            {
                this.Invoke((MethodInvoker)(delegate { delObsRxProfileName = cbObsProfileSelect.Text; }));
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
            }

            if (customProfile)
            {
                int deviceSelect = -1;
                this.Invoke((MethodInvoker)(delegate { deviceSelect = cbDevice.SelectedIndex; }));
                if (validCustomProfile && deviceSelect != 0)
                {
                    ObsRxProfile = apiCalls.API_LoadCustomProfile(customPath, "ObsRx", false, ref validCustomProfile);
                }
            }
            else
            {
                ObsRxProfile = apiCalls.API_SetupProfile(path + "Resources\\", delObsRxProfileName, taliseVariables.DeviceClock_KHz);
            }

            return ObsRxProfile;
        }

        /// <summary>
        /// Sets the observation Rx channel, framer, LO source and ADC tables, then calls
        /// API_InitObsRxStructure. It also records the ObsRx IQ rate and RF bandwidth.
        /// </summary>
        private void LoadObsProfile()
        {
            int deviceSelect = 0;
            string delFramer = string.Empty;
            Talise.FramerSelect framerSelect = Talise.FramerSelect.FrmrA;

            ushort[] analogRow0 = new ushort[42];
            ushort[] analogRow4 = new ushort[42];
            short[] analogRow5 = new short[42];



            this.Invoke((MethodInvoker)(delegate { delFramer = cbFramer.Text; }));
            ObsRxProfile = SetupObsRxProfile();

            Talise.ObsRxChannel obsRxChannelSelect = Talise.ObsRxChannel.ObsRxOff;

            obsRxIqRatekHz = ObsRxProfile.IqRate_kHz;
            taliseVariables.ObsRxbw = ObsRxProfile.RfBw_Hz;

            string path = System.AppDomain.CurrentDomain.BaseDirectory;

            string firFilePath = ObsRxProfile.FirFilterFileName;
            string digitalFilters = System.IO.Path.Combine(path, "Resources\\DigitalFilters\\" + firFilePath);

            string adcProfileFilePath = ObsRxProfile.AdcProfileFileName;
            string adcFilePath = System.IO.Path.Combine(path, "Resources\\adcProfiles\\" + adcProfileFilePath);

            if (customProfile)
            {
                string uploadPath = Path.GetTempPath();

                adcFilePath = Path.Combine(uploadPath, adcProfileFilePath);
                digitalFilters = Path.Combine(uploadPath, firFilePath);
            }

            Talise.ObsRxLoSource obsLoSelect = Talise.ObsRxLoSource.ObsRxLo;
            bool splitTable = false;

            this.Invoke((MethodInvoker)(delegate { deviceSelect = cbDevice.SelectedIndex; }));
            // The ObsRx channel is read only for device index 1 or 2. Unmatched text, or any other
            // index, leaves ObsRxOff.
            if (deviceSelect == 1 | deviceSelect == 2)
            {
                string obsChannel = string.Empty;
                this.Invoke((MethodInvoker)(delegate { obsChannel = cbObsRxChanSel.Text; }));

                if (obsChannel.Equals("Observation Rx1"))
                {
                    obsRxChannelSelect = Talise.ObsRxChannel.ObsRx1;
                }
                else if (obsChannel.Equals("Observation Rx2"))
                {
                    obsRxChannelSelect = Talise.ObsRxChannel.ObsRx2;
                }
                else if (obsChannel.Equals("Observation Rx1 and Observation Rx2"))
                {
                    obsRxChannelSelect = Talise.ObsRxChannel.ObsRx1Rx2;
                }
                else
                {
                    obsRxChannelSelect = Talise.ObsRxChannel.ObsRxOff;
                }
            }

            // The cbFramer value read earlier is discarded; the ObsRx framer comes from
            // cbOrxFramer, and unmatched text keeps FrmrA.
            delFramer = string.Empty;
            this.Invoke((MethodInvoker)(delegate { delFramer = cbOrxFramer.Text; }));
            if (delFramer.Equals("Framer A"))
            {
                framerSelect = Talise.FramerSelect.FrmrA;
            }
            else if (delFramer.Equals("Framer B"))
            {
                framerSelect = Talise.FramerSelect.FrmrB;
            }
            else if (delFramer.Equals("Framer A and B"))
            {
                framerSelect = Talise.FramerSelect.FrmrABoth;
            }

            obsLoSelect = Talise.ObsRxLoSource.ObsRxLo;

            splitTable = false;
            // With ADC stitching the profile file is read as a split table, and rows 4 and 5 are
            // also passed to the API along with row 0.
            if (ObsRxProfile.AdcStitchingEnabled)
            {
                splitTable = true;
            }

            readAdcProfileFile(adcFilePath, splitTable, out analogRow0, out analogRow4, out analogRow5);
            apiCalls.API_InitObsRxStructure(obsRxChannelSelect, obsLoSelect, framerSelect, digitalFilters, analogRow0, analogRow4, ObsRxProfile, analogRow5);
        }

        /// <summary>
        /// Runs the full setup in the order the API needs it: clock settings, then RF PLL options,
        /// then profiles, then the clock script. It returns false only when the FPGA status check
        /// fails. Other exceptions are logged and rethrown to the caller, unlike initAD9528, which
        /// swallows them.
        /// </summary>
        private bool initStructures()
        {
            try
            {
                uint clkPllVcoFreq_kHz = 0;
                Talise.HsDiv clkPllHsDiv = Talise.HsDiv.Div2;
                byte rfPllUseExtLo = 0;

                if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.DO_NOT_PROGRAM_DEVICE)
                {
                    uint status = 0;
                    // Register 36 must read 0x01. Any other value is shown in the error message
                    // and setup stops before any profile work.
                    status = apiCalls.API_FpgaRead(36);
                    if (status != 0x01)
                    {
                        System.Windows.Forms.MessageBox.Show("Error Calibrating FPGA DDR3 memory " + status, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // Clear all of the profile data from the API.
                apiCalls.API_ClearProfiles();

                // Initialise the AD9528 clock chip in the API.
                ProgramAd9528ClockChip(ref clkPllVcoFreq_kHz, ref clkPllHsDiv);

                //Initialise if user external LO is enabled or not for RF_PLL
                if (dgvFreqLO[2, 0].Value.Equals("YES"))
                {
                    // Column 2 of the LO grid selects the external LO; only the exact value "YES"
                    // enables it.
                    rfPllUseExtLo = 1;
                }
                else
                {
                    rfPllUseExtLo = 0;
                }
                apiCalls.API_InitRfPllUserExternalLO(rfPllUseExtLo);

                // Initialise the RF PLL frequency in the API (in Hertz).
                rfPllFrequencyHz = (ulong)(double.Parse((string)dgvFreqLO[1, 0].Value) * 1e6);
                taliseVariables.RxloFreq = double.Parse((string)dgvFreqLO[1, 0].Value);

                // Initialise the profile data in the API before setting the channel selection.
                int deviceSelect = 0;
                this.Invoke((MethodInvoker)(delegate { deviceSelect = cbDevice.SelectedIndex; }));
                // Device index 0 loads only Rx, 1 loads Tx and ObsRx, and 2 loads all three. Any
                // other index loads no profile.
                if (deviceSelect == 0 | deviceSelect == 2)
                    LoadRxProfile();
                if (deviceSelect == 1 | deviceSelect == 2)
                    LoadTxProfile();
                if (deviceSelect == 1 | deviceSelect == 2)
                    LoadObsProfile();

                Talise.RfPllMcs rfPllMcsCheckLevel = Talise.RfPllMcs.RfPllMcsDisabled;

                // Column 3 of the LO grid sets the RF PLL MCS level. Text that matches none of
                // these options keeps RfPllMcsDisabled.
                if (dgvFreqLO[3, 0].Value.Equals("Disable"))
                {
                    rfPllMcsCheckLevel = Talise.RfPllMcs.RfPllMcsDisabled;
                }
                else if (dgvFreqLO[3, 0].Value.Equals("Init Only"))
                {
                    rfPllMcsCheckLevel = Talise.RfPllMcs.RfPllMcsInitOnly;
                }
                else if (dgvFreqLO[3, 0].Value.Equals("Init & Track Once"))
                {
                    rfPllMcsCheckLevel = Talise.RfPllMcs.RfPllMcsInitAndTrackOnce;
                }
                else if (dgvFreqLO[3, 0].Value.Equals("Init & Track Continuously"))
                {
                    rfPllMcsCheckLevel = Talise.RfPllMcs.RfPllMcsInitAndTrackContinuous;
                }


                //initialise Clocks with Init and Track parameters
                apiCalls.API_InitClocksScript(deviceClockkHz, clkPllVcoFreq_kHz, clkPllHsDiv, rfPllUseExtLo, rfPllMcsCheckLevel);
                // Both calls use the same MCS level. The clock values were set earlier by
                // ProgramAd9528ClockChip, so that call must stay ahead of this one.
                apiCalls.API_InitRfPLLPhaseSync(rfPllMcsCheckLevel);

                return true;
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
                throw;
            }
        }
    }
}
