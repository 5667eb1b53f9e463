/*
 * Handles the configuration page's SPI and FPGA register reads and writes, the Rx, Tx and ORx
 * profile and channel selections, and the export of filter response data to text. Selecting a
 * profile rebuilds the matching profile object, either from the profile lookup table or from a
 * custom setup. It then stores the IQ rate in MHz in taliseVariables and re-lays out the JESD
 * framer and deframer controls through UpdateRxJesdConfig, UpdateTxJesdConfig and
 * UpdateObsJesdConfig. Those methods branch on the device text ("-1", "-2" or neither) and on
 * which framer each path uses. The RxProfile, TxProfile and ObsRxProfile fields are shared state:
 * the dual-channel pin-mode check and the ORx LO bandwidth read whatever the update methods last
 * stored, so those updates must run first. ORx channel and profile changes both enforce that
 * selecting both observation channels needs a non-stitching profile.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.ComponentModel.Composition;
using AdiCmdServerClient;
using System.ComponentModel;


namespace Analog.Views
{
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        #region Private Functions

        /// <summary>
        /// Asks for a file name, then writes a header and 16384 tab-separated rows, one for each
        /// index of the filter's Composite, JW_Array, Real and GetADC arrays. Each of those must
        /// hold at least 16384 entries or the loop throws partway through. Cancelling the dialog
        /// writes nothing.
        /// </summary>
        private void exportDataToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            int i;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = @"C:\";
            saveFileDialog1.Title = "Save text Files";
            saveFileDialog1.CheckPathExists = true;
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // FilterIndex is one-based, so 2 preselects the All files entry; DefaultExt still
            // appends .txt when a name is typed with no extension.
            saveFileDialog1.FilterIndex = 2;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so the folder picked here does not change later relative paths.
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
                {
                    sw.Write("Composite\tRX TIA\tDigital\tADC STF\n");
                    for (i = 0; i < 16384; i++)
                    {
                        // Rows end in a bare line feed, not CRLF. Numbers are formatted with the
                        // current culture, so a comma decimal separator can appear; the tab
                        // separator keeps the columns apart.
                        sw.Write(filter.Composite[i] + "\t" + filter.JW_Array[i].ToString() + "\t" + filter.Real[i].ToString() + "\t" + filter.GetADC[i].ToString() + "\n");
                    }

                    sw.Close();
                }

            }

        }
        private void exportDataToFileToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the same four-column, 16384-row table as exportDataToFileToolStripMenuItem_Click,
        /// from the filter arrays as they stand when clicked.
        /// </summary>
        private void exportDataToFileToolStripMenuItem_Click2(object sender, EventArgs e)
        {

            int i;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = @"C:\";
            saveFileDialog1.Title = "Save text Files";
            saveFileDialog1.CheckPathExists = true;
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
                {
                    sw.Write("Composite\tRX TIA\tDigital\tADC STF\n");
                    for (i = 0; i < 16384; i++)
                    {
                        sw.Write(filter.Composite[i] + "\t" + filter.JW_Array[i].ToString() + "\t" + filter.Real[i].ToString() + "\t" + filter.GetADC[i].ToString() + "\n");
                    }

                    sw.Close();
                }

            }
        }
        /// <summary>
        /// Maps the ORx channel combo index to the Obsch code and to the ORx QEC tracking enables:
        /// 0 is ORx1, 1 is ORx2, 2 is both, and 3 is none.
        /// </summary>
        private void cbObsRxChanSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbObsProfileSelect.Enabled = true; // enable profile menu
            // UpdateObsJesdConfig rebuilds ObsRxProfile, so it must run before the stitching test
            // below, which reads AdcStitchingEnabled from that refreshed profile.
            UpdateObsJesdConfig();

            if (cbObsRxChanSel.SelectedIndex == 0) // Obs1 only
            {
                taliseVariables.Obsch = 1; // 0= none, 1=ORX1, 2=ORX2, 3=BOTH
                EnableOrx1QECTracking();
                DisableOrx2QECTracking();
                // The single-channel cases reload the QEC tracking value from saved settings,
                // while the both-channels case leaves trackingCals1 as it is.
                trackingCals1.TrkCalsOrx1QEC_value = ConfigTemplate.Properties.Settings.Default.Orx1QECTracking;

            }
            else if (cbObsRxChanSel.SelectedIndex == 1) // Obs2 only
            {
                taliseVariables.Obsch = 2; // 0= none, 1=ORX1, 2=ORX2, 3=BOTH
                EnableOrx2QECTracking();
                DisableOrx1QECTracking();
                trackingCals1.TrkCalsOrx2QEC_value = ConfigTemplate.Properties.Settings.Default.Orx2QECTracking;
            }

            else if (cbObsRxChanSel.SelectedIndex == 2) // Both Obs
            {
                if (ObsRxProfile.AdcStitchingEnabled == false)
                {
                    taliseVariables.Obsch = 3; // 0= none, 1=ORX1, 2=ORX2, 3=BOTH
                    EnableOrx1QECTracking();
                    EnableOrx2QECTracking();

                }
                else
                {
                    MessageBox.Show("Both Observation Channels can only be selected for non-stitching profiles", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Setting SelectedIndex to 0 raises this handler again, so the ORx1-only
                    // branch then sets Obsch to 1 and the tracking enables; until then Obsch keeps
                    // its previous value.
                    cbObsRxChanSel.SelectedIndex = 0;
                }
            }
            else if (cbObsRxChanSel.SelectedIndex == 3) // No Obs
            {
                taliseVariables.Obsch = 0; // 0= none, 1=ORX1, 2=ORX2, 3=BOTH
                DisableOrx1QECTracking();
                DisableOrx2QECTracking();

                trackingCals1.TrkCalsOrx1QEC_value = false;
                trackingCals1.TrkCalsOrx2QEC_value = false;
            }

            // Inserting only when the tab is absent keeps a single ObsRx summary tab at tabObsPos,
            // however often the selection changes.
            if (!tcConfig.TabPages.Contains(ObsSum))
                tcConfig.TabPages.Insert(tabObsPos, ObsSum);

            ObsSum.Text = "ObsRx Summary";
            tcConfig.Refresh();
        }

        private void cbClockFreqOut_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnReadSpi_Click(object sender, EventArgs e)
        {
            ushort addr = 0;
            // Convert.ToUInt16 rounds the decimal control value and throws OverflowException
            // outside 0 to 65535.
            addr = Convert.ToUInt16(nudReadAddress.Value);

            byte rdValue = apiCalls.API_SpiRead(addr, true);
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the byte lies outside the
            // control's Minimum and Maximum.
            nudReadValue.Value = rdValue; //update numericupdown
        }

        private void btnWriteSpi_Click(object sender, EventArgs e)
        {

            ushort addr = Convert.ToUInt16(nudWriteAddress.Value);
            // Convert.ToByte rounds the decimal to the nearest integer, with ties going to even,
            // and throws OverflowException above 255.
            byte dataToWrite = Convert.ToByte(nudWriteValue.Value);

            apiCalls.API_SpiWrite(addr, dataToWrite);
        }

        private void btnReadFpga_Click(object sender, EventArgs e)
        {

            ushort addr = 0;

            // A failure in the address conversion, the FPGA read or the display update is logged
            // through API_LogGUIException, and the shown value then stays as it was.
            try
            {
                addr = Convert.ToUInt16(nudFpgaReadAddress.Value);

                uint rdValue = apiCalls.API_FpgaRead(addr);
                nudFpgaReadValue.Value = rdValue;  //update numericUpdown
            }
            catch (Exception error)
            {
                apiCalls.API_LogGUIException(error);
            }

        }

        private void btnWriteFPGA_Click(object sender, EventArgs e)
        {
            try
            {
                uint dataToWrite = 0;
                ushort addr = Convert.ToUInt16(nudFpgaWriteAddrss.Value);
                // AllowHexSpecifier on its own accepts only hex digits, with no 0x prefix, sign or
                // surrounding spaces. "1F" gives 31, "0x1F" throws FormatException, and more than
                // eight significant digits throw OverflowException.
                dataToWrite = uint.Parse(tbHexValue.Text, NumberStyles.AllowHexSpecifier);

                apiCalls.API_FpgaWrite(addr, dataToWrite);

            }
            catch (Exception error)
            {              
                // Every exception, including a bad address or a failed write, gets the same
                // Incorrect Format message and clears the hex text box.
                apiCalls.API_LogGUIException(error);
                MessageBox.Show("Incorrect Format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbHexValue.Text = string.Empty;
            }
        }


        /// <summary>
        /// Rebuilds RxProfile and sets the Rx sampling rate in MHz. It then re-lays out the Rx JESD
        /// framers, sets HD2 tracking from the GSM mode flag, and rechecks dual-channel pin mode.
        /// </summary>
        private void cbProfileSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            RxProfile = SetupRxProfile();

            if (!customProfile)
            {

                    // Stock profiles are looked up by the combo's selected text, and the rate is
                    // taken from IQDataRate of the first entry in taliseProfile.RxProfile.
                    taliseProfile.PopulateProfileMembers((string)cbRxProfileSelect.SelectedItem, (byte)ProfileLUT.Profile.DIRECTION.RX);
                    taliseVariables.RxSamplingRate = taliseProfile.RxProfile[0].IQDataRate;
            }
            else
            {                
                    // Custom profiles carry the rate in kHz, so dividing by 1000.0 gives MHz:
                    // 245760 kHz becomes 245.76.
                    taliseVariables.RxSamplingRate =RxProfile.IqRate_kHz/1000.0;
            }

            // UpdateRxJesdConfig calls SetupRxProfile again and stores the result in RxProfile
            // before the GSM check below reads it.
            UpdateRxJesdConfig();

            if (RxProfile.GsmMode == 1)
            {
                // In GSM mode HD2 tracking follows the Rx channel combo: index 0 enables Rx1 only,
                // 1 enables Rx2 only, and 2 enables both, each with pos/neg tracking. Any other
                // index leaves the HD2 settings unchanged.
                switch (cbRxChanSel.SelectedIndex)
                {
                    case 2: //both
                        EnableRx1Hd2Tracking();
                        EnableRx2Hd2Tracking();
                        EnableHd2PosNegTracking();
                        break;

                    case 0:
                        EnableRx1Hd2Tracking();
                        DisableRx2Hd2Tracking();
                        EnableHd2PosNegTracking();
                        break;

                    case 1:
                        EnableRx2Hd2Tracking();
                        DisableRx1Hd2Tracking();
                        EnableHd2PosNegTracking();
                        break;
                }
            }
            else
            {
                DisableRx1Hd2Tracking();
                DisableRx2Hd2Tracking();
                DisableHd2PosNegTracking();
            }

            // The pin-mode group box depends on the Rx and Tx rates together, so it is
            // re-evaluated here and again after each Tx profile change.
            gbxChannelControlPinMode.Enabled = IsDualChanelStreamModeAllowed();
        }

        /// <summary>
        /// Chooses the ADC stitch count for the ORx path, then places ORx on ucJesdConfig1 or
        /// ucJesdConfig2 according to the device text and the ORx framer combo.
        /// </summary>
        private void UpdateObsJesdConfig()
        {
            byte ADCStitch = 1;
            // The stitch count is 1 by default. It becomes 2 when both ORx channels are selected
            // (index 2) or when the profile name contains the ORX 300MHz, IQrate 368.64MHz, Dec5,
            // 12bit text.
            if (cbObsRxChanSel.SelectedIndex == 2)
            {
                ADCStitch = 2;
            }


            ObsRxProfile = SetupObsRxProfile();
            if (ObsRxProfile.ProfileName.Contains("ORX 300MHz, IQrate 368.64MHz, Dec5, 12bit"))
            {
                ADCStitch = 2;
            }

            // The stitching check box only mirrors the profile's flag here; it does not feed back
            // into the stitch count.
            if (ObsRxProfile.AdcStitchingEnabled)
                cbOrxStitching.Checked = true;
            else
                cbOrxStitching.Checked = false;


            // The "-1" test runs first, so device text containing both markers takes this branch,
            // which changes no JESD control.
            if (cbDevice.Text.Contains("-1")) // dual
            {

            }

            else if (cbDevice.Text.Contains("-2")) // single
            {
               // Both framers get the ORx stitch count and rate. Only the framer named in
               // cbOrxFramer is enabled and lane-configured, with the other passed as its partner;
               // text matching neither name makes no enable or lane call.
               UpdateJesd(ucJesdConfig1, ADCStitch, (double)ObsRxProfile.IqRate_kHz / 1000.0);
               UpdateJesd(ucJesdConfig2, ADCStitch, (double)ObsRxProfile.IqRate_kHz / 1000.0);

               if (cbOrxFramer.Text == "Framer A")
               {
               
               ucJesdConfig1.EnableJesdGroupBox(true, ucJesdConfig1);
               ucJesdConfig2.EnableJesdGroupBox(false, ucJesdConfig2);
               ucJesdConfig1.SetupLanes((double)ObsRxProfile.IqRate_kHz / 1000.0, ObsRxProfile.ProfileName, ucJesdConfig2);
               
               }
               else if (cbOrxFramer.Text == "Framer B")
               {
               ucJesdConfig2.EnableJesdGroupBox(true, ucJesdConfig2);
               ucJesdConfig1.EnableJesdGroupBox(false, ucJesdConfig1);
               ucJesdConfig2.SetupLanes((double)ObsRxProfile.IqRate_kHz / 1000.0, ObsRxProfile.ProfileName, ucJesdConfig1);
               }
               

            }
            else // no device selected.. do something generic
            {
                // When ORx and Rx name the same framer, ORx goes on ucJesdConfig2 whichever framer
                // that is. Otherwise ucJesdConfig2 is used only when the ORx framer text contains
                // Framer B.
                if (cbOrxFramer.Text == cbFramer.Text) // ORx and Framer are right next to each other on same framer
                {
                    UpdateJesd(ucJesdConfig2, ADCStitch, (double)ObsRxProfile.IqRate_kHz / 1000.0); // put ORX on other framer
                    ucJesdConfig2.EnableJesdGroupBox(true, ucJesdConfig1);
                    ucJesdConfig2.SetupLanes((double)ObsRxProfile.IqRate_kHz / 1000.0, ObsRxProfile.ProfileName, ucJesdConfig1);

                }
                else // ORX and Framer are on different framers
                {
                    if (cbOrxFramer.Text.Contains("Framer B"))
                    {
                        UpdateJesd(ucJesdConfig2, ADCStitch, ((double)ObsRxProfile.IqRate_kHz / 1000.0));
                        ucJesdConfig2.EnableJesdGroupBox(true, ucJesdConfig1);
                        ucJesdConfig2.SetupLanes((double)ObsRxProfile.IqRate_kHz / 1000.0, ObsRxProfile.ProfileName, ucJesdConfig1);
                    }

                    else // ORX is on Framer A
                    {
                        UpdateJesd(ucJesdConfig1, ADCStitch, (double)ObsRxProfile.IqRate_kHz / 1000.0);
                        ucJesdConfig1.EnableJesdGroupBox(true, ucJesdConfig2);
                        ucJesdConfig1.SetupLanes((double)ObsRxProfile.IqRate_kHz / 1000.0, ObsRxProfile.ProfileName, ucJesdConfig2);
                    }
                }
            }



        }

        /// <summary>
        /// Places the Rx path on the framer controls, using a stitch count of 2 when both Rx
        /// channels are selected (index 2) and 1 for any other index.
        /// </summary>
        private void UpdateRxJesdConfig()
        {
            RxProfile = SetupRxProfile();


            // Here device text containing "-2" gets no JESD change, while "-1" gets the full
            // update; "-2" is checked first.
            if (cbDevice.Text.Contains("-2")) // single
            {
               
            }

            else if (cbDevice.Text.Contains("-1")) // dual
            {

                byte ADCStitch = 0;
                {
                    
                    switch (cbRxChanSel.SelectedIndex)
                    {
                        case 2: ADCStitch = 2; break;
                        default: ADCStitch = 1; break;
                    }

                }

                {
                    // Both framers receive the Rx stitch count and rate before only the one named
                    // in cbFramer is enabled and lane-configured.
                    UpdateJesd(ucJesdConfig1, ADCStitch, (double)RxProfile.IqRate_kHz / 1000.0);
                    UpdateJesd(ucJesdConfig2, ADCStitch, (double)RxProfile.IqRate_kHz / 1000.0);

                    if (cbFramer.Text == "Framer A")
                    {

                        ucJesdConfig1.EnableJesdGroupBox(true, ucJesdConfig1);
                        ucJesdConfig2.EnableJesdGroupBox(false, ucJesdConfig2);
                        ucJesdConfig1.SetupLanes((double)RxProfile.IqRate_kHz / 1000.0, RxProfile.ProfileName, ucJesdConfig2);

                    }
                    else if (cbFramer.Text == "Framer B")
                    {
                        ucJesdConfig2.EnableJesdGroupBox(true, ucJesdConfig2);
                        ucJesdConfig1.EnableJesdGroupBox(false, ucJesdConfig1);
                        ucJesdConfig2.SetupLanes((double)RxProfile.IqRate_kHz / 1000.0, RxProfile.ProfileName, ucJesdConfig1);
                    }

                }


                
            }
            else // no device selected.. do something generic
            {
                // With no device match, Rx goes on ucJesdConfig1 when it shares a framer with ORx,
                // matching UpdateObsJesdConfig, which then puts ORx on ucJesdConfig2. Otherwise
                // the Rx framer text decides.
                if (cbOrxFramer.Text == cbFramer.Text) // ORx and Framer are right next to each other on same framer
                {
                    byte ADCStitch_a = 0;
                    {
                       
                        switch (cbRxChanSel.SelectedIndex)
                        {
                            case 2: ADCStitch_a = 2; break;
                            default: ADCStitch_a = 1; break;
                        }

                    }
                    UpdateJesd(ucJesdConfig1, ADCStitch_a, ((double)RxProfile.IqRate_kHz / 1000.0));
                    ucJesdConfig1.SetupLanes((double)RxProfile.IqRate_kHz / 1000.0, RxProfile.ProfileName, ucJesdConfig2);
                    ucJesdConfig1.EnableJesdGroupBox(true, ucJesdConfig2);
                }
                else
                {

                    byte ADCStitch_b = 0;
                    {
                        switch (cbRxChanSel.SelectedIndex)
                        {
                            case 2: ADCStitch_b = 2; break;
                            default: ADCStitch_b = 1; break;
                        }

                    }
                    if (cbFramer.Text.Contains("Framer A"))
                    {
                        UpdateJesd(ucJesdConfig1, ADCStitch_b, ((double)RxProfile.IqRate_kHz / 1000.0));
                        ucJesdConfig1.SetupLanes((double)RxProfile.IqRate_kHz / 1000.0, RxProfile.ProfileName, ucJesdConfig2);
                        ucJesdConfig1.EnableJesdGroupBox(true, ucJesdConfig2);
                    }
                    else
                    {
                        UpdateJesd(ucJesdConfig2, ADCStitch_b, ((double)RxProfile.IqRate_kHz / 1000.0));
                        ucJesdConfig2.SetupLanes((double)RxProfile.IqRate_kHz / 1000.0, RxProfile.ProfileName, ucJesdConfig1);
                        ucJesdConfig2.EnableJesdGroupBox(true, ucJesdConfig1);
                    }
                }
            }

        }

        /// <summary>
        /// Places Tx on the deframer controls ucJesdConfig3 and ucJesdConfig4 for every device text
        /// except one containing "-1", which changes nothing.
        /// </summary>
        private void UpdateTxJesdConfig()
        {
            TxProfile = SetupTxProfile();


            if (cbDevice.Text.Contains("-1")) // dual
            {

            }
            else
            {
                switch (cbTxChanSel.SelectedIndex)
                {
                    // With both Tx channels selected, each deframer gets stitch count 2 and names
                    // the other as its partner for lane setup; no group box enable call is made in
                    // this case.
                    case 2: // both Tx channels
                        UpdateJesd(ucJesdConfig3, 2, (double)TxProfile.IqRate_kHz / 1000.0);
                        UpdateJesd(ucJesdConfig4, 2, (double)TxProfile.IqRate_kHz / 1000.0);
                        ucJesdConfig3.SetupLanes((double)TxProfile.IqRate_kHz / 1000.0, TxProfile.ProfileName, ucJesdConfig4);
                        ucJesdConfig4.SetupLanes((double)TxProfile.IqRate_kHz / 1000.0, TxProfile.ProfileName, ucJesdConfig3);
                        break;

                    default:
                        // A single Tx channel uses count 1, on ucJesdConfig3 when the deframer
                        // text contains Deframer A and on ucJesdConfig4 otherwise.
                        if (cbDeframer.Text.Contains("Deframer A"))
                        {
                            UpdateJesd(ucJesdConfig3, 1, (double)TxProfile.IqRate_kHz / 1000.0);
                            ucJesdConfig3.SetupLanes((double)TxProfile.IqRate_kHz / 1000.0, TxProfile.ProfileName, ucJesdConfig4);
                            ucJesdConfig3.EnableJesdGroupBox(true, ucJesdConfig4);
                        }
                        else
                        {
                            UpdateJesd(ucJesdConfig4, 1, (double)TxProfile.IqRate_kHz / 1000.0);
                            ucJesdConfig4.SetupLanes((double)TxProfile.IqRate_kHz / 1000.0, TxProfile.ProfileName, ucJesdConfig3);
                            ucJesdConfig4.EnableJesdGroupBox(true, ucJesdConfig3);
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Sets the Tx rate in MHz, then re-lays out the Tx and ORx JESD controls, sets the ORx LO
        /// bandwidth and rechecks dual-channel pin mode.
        /// </summary>
        private void cbTxProfileSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!customProfile)
            {
                // In the stock path TxProfile is not rebuilt here; UpdateTxJesdConfig does that
                // below, so it must run before TxProfile is read.
                taliseProfile.PopulateProfileMembers((string)cbTxProfileSelect.SelectedItem, (byte)ProfileLUT.Profile.DIRECTION.TX);
                taliseVariables.TxSamplingRate = taliseProfile.TxProfile[0].IQDataRate;
            }
            else
            {
                TxProfile = SetupTxProfile();
                taliseVariables.TxSamplingRate = TxProfile.IqRate_kHz/1000.0;
            }

            UpdateTxJesdConfig();

            UpdateObsJesdConfig();

            // The bandwidth is the primary signal bandwidth divided by 4 MHz, plus 5: 100000000 Hz
            // gives 25 + 5 = 30.
            orxLoSelect1.RfBandwidth = (TxProfile.PrimarySigBw_Hz / 4000000) + 5;

            gbxChannelControlPinMode.Enabled = IsDualChanelStreamModeAllowed();
        }

        /// <summary>
        /// Returns true only for two exact rate pairs in kHz: Rx 153600 with Tx 307200, or Rx and
        /// Tx both 368640. For example, Rx 245760 with Tx 491520 gives false. It reads RxProfile
        /// and TxProfile as the update methods last stored them.
        /// </summary>
        private bool IsDualChanelStreamModeAllowed()
        {
            bool isDualChannelModeAllowed_prow14 = RxProfile.IqRate_kHz == 153600 && TxProfile.IqRate_kHz == 307200;
            bool isDualChannelModeAllowed_proy16 = RxProfile.IqRate_kHz == 368640 && TxProfile.IqRate_kHz == 368640;
            return isDualChannelModeAllowed_prow14 || isDualChannelModeAllowed_proy16;
        }


        /// <summary>
        /// Sets the ORx rate in MHz, refreshes the Tx and ORx JESD layout, reloads the filter data
        /// for the chosen profile and re-applies the stitching rule.
        /// </summary>
        private void cbObsProfileSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!customProfile)
            {
                taliseProfile.PopulateProfileMembers((string)cbObsProfileSelect.SelectedItem, (byte)ProfileLUT.Profile.DIRECTION.OBS);
                taliseVariables.ObsSamplingRate = taliseProfile.ObsRxProfile[0].IQDataRate;
            }
            else
            {
                ObsRxProfile = SetupObsRxProfile();
                taliseVariables.ObsSamplingRate = ObsRxProfile.IqRate_kHz/1000.0;
            }

            UpdateTxJesdConfig();
            // UpdateObsJesdConfig rebuilds ObsRxProfile, so the filter load and the stitching
            // check below use that profile in both the stock and custom paths.
            UpdateObsJesdConfig();
            // The response curves the summary pages export follow the profile chosen, with its ADC STF.
            if (filter.Rx_OpenFileForData(cbObsProfileSelect.Text, ObsRxProfile, customProfile)) filter.Rx_DigitalFilters(ObsRxProfile.AdcProfileFileName, customPath);

            // Setting SelectedIndex to 0 raises cbObsRxChanSel_SelectedIndexChanged, which reruns
            // UpdateObsJesdConfig and selects ORx1 only.
            if (cbObsRxChanSel.SelectedIndex == 2 && ObsRxProfile.AdcStitchingEnabled)
            {
                MessageBox.Show("Both Observation Channels can only be selected for non-stitching profiles", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cbObsRxChanSel.SelectedIndex = 0;
            }
        }
        #endregion

        /// <summary>
        /// Creates a new BackgroundWorker on each call and keeps it in updateProgressBar.
        /// bgw_DoWork runs on a thread-pool thread, while progress and completion events are raised
        /// back on the starting thread when that is the UI thread.
        /// </summary>
        private void updateUserFeedback()
        {
            updateProgressBar = new BackgroundWorker();

            updateProgressBar.WorkerReportsProgress = true;
            updateProgressBar.RunWorkerCompleted += bgw_RunWorkerCompleted;
            updateProgressBar.ProgressChanged += bgw_ProgressChanged;
            updateProgressBar.DoWork += bgw_DoWork;

            updateProgressBar.RunWorkerAsync();
        }

        /// <summary>
        /// WorkerReportsProgress is set in updateUserFeedback, so ReportProgress calls made from
        /// bgw_DoWork arrive here instead of throwing InvalidOperationException.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //this method fires on the UI thread
        }
    }

}
