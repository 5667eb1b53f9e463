/*
 * Edits, checks and exports a gain table grid, and fills the configuration pages from stored
 * application settings. Cell edits in the gain table are parsed as bytes and checked against
 * per-column upper limits; the row error text set on a bad entry is cleared when editing of that
 * cell ends. Saving writes the grid as comma-separated rows, either to a file the user picks or to
 * a temporary file that is then passed to ReadTmpFile and deleted. LoadSettings copies each stored
 * setting into its control, mostly inside its own try block, so a bad value is logged and replaced
 * by a default while the remaining settings still load.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Properties = ConfigTemplate.Properties;

namespace Analog.Views
{
    public partial class ConfigPages : System.Windows.Forms.UserControl, IConfigInterface, IViewsInterface

    {
        #region "GainTable"

        /// <summary>
        /// Runs before a gain table cell edit is committed; setting e.Cancel keeps the user in the
        /// cell until the value passes. Every cell must hold a byte (0 to 255), and columns 1, 2
        /// and 3 also have upper limits of 48, 64 and 1. Column 0 and any higher column get only
        /// the byte check. For example "49" in column 1 is rejected with the range message, "48" is
        /// accepted, "300" or "abc" fails the byte parse, and "1" is the largest value column 3
        /// takes.
        /// </summary>
        private void GainTable_CellValidating(Object sender, DataGridViewCellValidatingEventArgs e) // catches bad value entries
        {
            byte val;
            // TryParse covers text that is not a number and numbers outside 0 to 255, such as "-1"
            // or "256"; execution still falls through to the column checks below.
            if (!Byte.TryParse(e.FormattedValue.ToString(), out val))
            {
                dgvGainTable.Rows[e.RowIndex].ErrorText = "Error - Only numbers can be put into the table";
                e.Cancel = true;
            }
            // check that attenuations are < 48 dB and <=64 steps
            if (e.ColumnIndex == 1)
            {
                // When the byte check above has already failed, byte.Parse throws here, so the
                // catch logs the exception and cancels again; the row keeps the "Only numbers"
                // message because the catch does not overwrite ErrorText.
                try
                {
                    if (byte.Parse(e.FormattedValue.ToString()) > 48)
                    {
                        dgvGainTable.Rows[e.RowIndex].ErrorText = "Error in Column 1 - Out of Range Value Entered. Number cannot be more than " + (48);
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    e.Cancel = true;
                }
            }
            // Same pattern as column 1 with a limit of 64: a parse failure is logged and cancels
            // the edit, and a value of 65 to 255 sets the range message.
            if (e.ColumnIndex == 2)
            {
                try
                {
                    if (byte.Parse(e.FormattedValue.ToString()) > 64)
                    {
                        dgvGainTable.Rows[e.RowIndex].ErrorText = "Error in Column 2 - Out of Range Value Entered. Number cannot be more than " + (64);
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    e.Cancel = true;
                }
            }
            // Column 3 accepts only 0 or 1; any other byte value, such as 2, is rejected with the
            // range message.
            if (e.ColumnIndex == 3)
            {
                try
                {
                    if (byte.Parse(e.FormattedValue.ToString()) > 1)
                    {
                        dgvGainTable.Rows[e.RowIndex].ErrorText = "Error in Column 3- Out of Range Value Entered. Number cannot be more than " + (1);
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Clears the row error set by GainTable_CellValidating. Editing only ends once validation
        /// stops cancelling, so the message stays visible while a bad value is still in the cell.
        /// </summary>
        private void GainTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dgvGainTable.Rows[e.RowIndex].ErrorText = String.Empty;
        }


        /// <summary>
        /// Saving is offered only when the grid has columns; with no columns nothing is shown.
        /// SaveFile is called only when the dialog returns OK, so cancelling writes nothing.
        /// </summary>
        private void SaveGainTableClick(object sender, EventArgs e)
        {
            if (dgvGainTable.ColumnCount != 0)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "csv Files (.csv)|*.csv|All Files (*.*)|*.*";
                saveFileDialog1.Title = "Save Gain Table To File";
                DialogResult fileDialog = saveFileDialog1.ShowDialog();
                if (fileDialog == DialogResult.OK)
                {
                    SaveFile(saveFileDialog1.FileName);
                }
            }
        }
        /// <summary>
        /// Writes the grid to fileName as plain comma-separated text, one grid row per line, with
        /// cell values written through their ToString form and no header row. Any failure while
        /// opening or writing is logged and reported in a message box instead of being thrown, so
        /// callers cannot tell from the call whether the file was written. The writer is closed in
        /// finally, so the file handle is released on both the success and the error path.
        /// </summary>
        private void SaveFile(string fileName)
        {
            System.IO.StreamWriter writefile = null;
            try
            {
                writefile = new System.IO.StreamWriter(fileName);
                // Rows are written in grid order, and the cells of each row in column order,
                // separated by commas with no comma after the last column; with three columns a
                // row such as 5, 10, 0 becomes "5,10,0".
                foreach (System.Windows.Forms.DataGridViewRow dataRow in dgvGainTable.Rows)
                {
                    for (int i = 0; i < dgvGainTable.Columns.Count; i++)
                    {
                        writefile.Write(dataRow.Cells[i].Value);
                        if (i != dgvGainTable.Columns.Count - 1)
                        {
                            writefile.Write(",");
                        }
                    }
                    // Stops right after the row whose index is Rows.Count - 2, before its line
                    // break, so the grid's last row (index Rows.Count - 1) is never written and
                    // the file ends without a trailing newline. For example, with 4 grid rows,
                    // rows 0, 1 and 2 are written and row 2 is the final line. With a single grid
                    // row the index never matches, so row 0 is written followed by a newline.
                    if (dataRow.Index == dgvGainTable.Rows.Count - 2)
                        break;
                    writefile.Write(writefile.NewLine);
                }
                // Flush and Close here finish the file on the normal path; the finally block calls
                // Close again on the same writer.
                writefile.Flush();
                writefile.Close();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show("Error Saving File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (writefile != null) writefile.Close();
            }
        }
        /// <summary>
        /// Sends the grid through a temporary file: the table is written as CSV, the same path is
        /// handed to ReadTmpFile, and the file is then removed. The order matters, since SaveFile
        /// has closed the file before ReadTmpFile gets the path, and DeleteTmpFile must come last.
        /// SaveFile reports its own errors and does not throw, so ReadTmpFile and DeleteTmpFile
        /// still run when the save failed. Nothing happens when the grid has no columns.
        /// </summary>
        private void WriteGainTable_Click(object sender, EventArgs e)
        {
            if (dgvGainTable.ColumnCount != 0)
            {
                string tempFile = CreateTmpFile();
                SaveFile(tempFile);
                ReadTmpFile(tempFile);
                DeleteTmpFile(tempFile);
            }
        }
        #endregion

        #region "Configuration Settings"

        /// <summary>
        /// Fills the configuration pages from Properties.Settings.Default. Most settings sit in
        /// their own try block, so a missing or unusable value is logged and replaced by a fixed
        /// default, and the settings after it still load. Combo boxes take the stored value cast to
        /// int as SelectedIndex, and an index outside the list throws, which the catch turns into
        /// index 0. The DAC boost and tracking calibration assignments have no try block, so an
        /// exception there leaves LoadSettings and skips everything after it.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                // The two radio buttons are set to opposite states from one boolean, and the
                // fallback selects rbFaster.
                rbFaster.Checked = Properties.Settings.Default.HigherPower;
                rbSlower.Checked = !Properties.Settings.Default.HigherPower;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                rbFaster.Checked = true;
                rbSlower.Checked = false;
            }
            try
            { cbObsRxChanSel.SelectedIndex = (int)Properties.Settings.Default.ObsRxChannel; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbObsRxChanSel.SelectedIndex = 0;
            }
            try
            { cbDeviceClock.SelectedIndex = (int)Properties.Settings.Default.DeviceClock; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbDeviceClock.SelectedIndex = 0;
            }
            try
            { cbRxChanSel.SelectedIndex = (int)Properties.Settings.Default.RxChannel; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbRxChanSel.SelectedIndex = 0;
            }
            try
            { cbTxChanSel.SelectedIndex = (int)Properties.Settings.Default.TxChannel; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbTxChanSel.SelectedIndex = 0;
            }
            try
            { cbRxProfileSelect.SelectedIndex = (int)Properties.Settings.Default.RxProfile; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbRxProfileSelect.SelectedIndex = 0;
            }
            try
            { cbTxProfileSelect.SelectedIndex = (int)Properties.Settings.Default.TxProfile; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbTxProfileSelect.SelectedIndex = 0;
            }
            try
            { cbObsProfileSelect.SelectedIndex = (int)Properties.Settings.Default.ObsProfile; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbObsProfileSelect.SelectedIndex = 0;
            }
            try
            {
                // The stored TxPll value goes to column 1 of the first LO grid row and, converted
                // to decimal, to both AuxPll and RfPll of orxLoSelect1. If the conversion throws,
                // the grid cell may already hold the stored value before the catch resets it to
                // "0".
                dgvFreqLO[1, 0].Value = Properties.Settings.Default.TxPll;
                orxLoSelect1.AuxPll = Convert.ToDecimal(Properties.Settings.Default.TxPll);
                orxLoSelect1.RfPll = orxLoSelect1.AuxPll; 
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                dgvFreqLO[1, 0].Value = "0";
                orxLoSelect1.AuxPll = 0;
                
            }
            // Column 2 of the same LO row holds the external LO flag, falling back to the text
            // "NO".
            try
            { dgvFreqLO[2, 0].Value = Properties.Settings.Default.TxPll_ExtLo; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                dgvFreqLO[2, 0].Value = "NO";
            }
            // Column 3 holds the RF PLL sync setting, falling back to the text "Disable".
            try
            { dgvFreqLO[3, 0].Value = Properties.Settings.Default.RfPllSync; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                dgvFreqLO[3, 0].Value = "Disable";
            }
            try
            {
                // The stored text must parse as an IP address; a malformed string makes
                // IPAddress.Parse throw, and the catch then loads the fixed fallback address
                // instead. tcp_ipAddress and the address box are always set together, so they show
                // the same value.
                tcp_ipAddress = IPAddress.Parse(Properties.Settings.Default.TCPIPAddress);
                ((Control)iptbIPAddress).Text = tcp_ipAddress.ToString();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                tcp_ipAddress = IPAddress.Parse("192.168.1.10"); 
                ((Control)iptbIPAddress).Text = tcp_ipAddress.ToString();
            }
            // The port box gets the stored port's text form, falling back to "55555" if reading
            // the setting throws.
            try
            {tbPortNumber.Text = Properties.Settings.Default.TCPIPPort.ToString();}
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                tbPortNumber.Text = "55555";
            }
            // Assigned with no try block, so an exception here ends LoadSettings before the
            // tracking calibration, JESD, gain table and clock settings below are loaded.
            dacBoost1.DAC_BOOST_value = Properties.Settings.Default.DacBoost;

            #region Tracking Calibrations
            //TrackingCals Tab
            trackingCals1.TrkCalsRx1QEC_value = Properties.Settings.Default.Rx1QECTracking;
            // Each tracking calibration checkbox value on the trackingCals1 page is copied
            // directly from its stored setting, again without a try block.
            trackingCals1.TrkCalsRx2QEC_value = Properties.Settings.Default.Rx2QECTracking;
            trackingCals1.TrkCalsRx1Hd2_value = Properties.Settings.Default.Rx1Hd2Tracking;
            trackingCals1.TrkCalsRx2Hd2_value = Properties.Settings.Default.Rx2Hd2Tracking;
            trackingCals1.TrkCalsHd2PosNeg_value = Properties.Settings.Default.Hd2PosNeg;

            // Transmit QEC and LOL tracking values, one per transmit channel.
            trackingCals1.TrkCalsTx1QEC_value = Properties.Settings.Default.Tx1QECTracking;
            trackingCals1.TrkCalsTx2QEC_value = Properties.Settings.Default.Tx2QECTracking;
            trackingCals1.TrkCalsTx1LOL_value = Properties.Settings.Default.Tx1LOLTracking;
            trackingCals1.TrkCalsTx2LOL_value = Properties.Settings.Default.Tx2LOLTracking;

            // Observation receive QEC tracking values, one per observation channel.
            trackingCals1.TrkCalsOrx1QEC_value = Properties.Settings.Default.Orx1QECTracking;
            trackingCals1.TrkCalsOrx2QEC_value = Properties.Settings.Default.Orx2QECTracking;
            #endregion
            try
            { cbSysRef.Checked = Properties.Settings.Default.UseExtSysref; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbSysRef.Checked = false;
            }
            #region "JESD Setup"
            try
            { cbSysRef.Checked = Properties.Settings.Default.UseExtSysref; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbSysRef.Checked = false;
            }
            // The framer, deframer and observation framer selectors follow the same pattern as the
            // other combo boxes: the stored value cast to int is the list index, with index 0 as
            // the fallback.
            try
            { cbFramer.SelectedIndex = (int)Properties.Settings.Default.RxFramer; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbFramer.SelectedIndex = 0;
            }
            try
            { cbDeframer.SelectedIndex = (int)Properties.Settings.Default.TxFramer; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbDeframer.SelectedIndex = 0;
            }
            try
            { cbOrxFramer.SelectedIndex = (int)Properties.Settings.Default.OrxFramer; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbOrxFramer.SelectedIndex = 0;
            }
            // ucJesdConfig1 through ucJesdConfig4 are each filled from their own group of
            // settings: four lane checkboxes, scrambling, relink, K, LMFC offset, S and Np. A
            // failed read leaves the checkbox unchecked or the number at 0. ucJesdConfig1 takes
            // the FramerA settings.
            try
            { ucJesdConfig1.cbSelectedFrameLane0.Checked = Properties.Settings.Default.FramerALane0; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.cbSelectedFrameLane0.Checked = false;
            }
            try
            { ucJesdConfig1.cbSelectedFrameLane1.Checked = Properties.Settings.Default.FramerALane1; }
            catch
            {ucJesdConfig1.cbSelectedFrameLane1.Checked = false;}
            try
            { ucJesdConfig1.cbSelectedFrameLane2.Checked = Properties.Settings.Default.FramerALane2; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.cbSelectedFrameLane2.Checked = false;
            }
            try
            { ucJesdConfig1.cbSelectedFrameLane3.Checked = Properties.Settings.Default.FramerALane3; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.cbSelectedFrameLane3.Checked = false;
            }
            // The scrambling checkbox is changed only between Jesd204bDisableEvents and
            // Jesd204bEnableEvents on the control. If the assignment throws after events were
            // disabled, the catch repeats the disable, sets the box to false and enables again, so
            // the control's events are turned back on along both paths.
            try
            { 
                ucJesdConfig1.Jesd204bDisableEvents();
                ucJesdConfig1.cbSelectedFrameScram.Checked = Properties.Settings.Default.FramerAScrambling;
                ucJesdConfig1.Jesd204bEnableEvents();
                    
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.Jesd204bDisableEvents();
                ucJesdConfig1.cbSelectedFrameScram.Checked = false;
                ucJesdConfig1.Jesd204bEnableEvents();
            }
            try
            { ucJesdConfig1.cbSelectedFrameRelink.Checked = Properties.Settings.Default.FramerARelink; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.cbSelectedFrameRelink.Checked = false;
            }
            // KValue takes the stored JesdFramerAK and LmfcOffsetValue the stored
            // JesdFramerAKOffset; both fall back to 0.
            try
            { ucJesdConfig1.KValue = Properties.Settings.Default.JesdFramerAK; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.KValue = 0;
            }
            try
            { ucJesdConfig1.LmfcOffsetValue = Properties.Settings.Default.JesdFramerAKOffset; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.LmfcOffsetValue = 0;
            }
            try
            { ucJesdConfig1.SValue = Properties.Settings.Default.FramerASValue; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.SValue = 0;
            }
            try
            { ucJesdConfig1.NpValue = Properties.Settings.Default.FramerANp; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig1.NpValue = 0;
            }
            // ucJesdConfig2 takes the FramerB settings in the same order and with the same
            // defaults as ucJesdConfig1.
            try
            { ucJesdConfig2.cbSelectedFrameLane0.Checked = Properties.Settings.Default.FramerBLane0; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.cbSelectedFrameLane0.Checked = false;
            }
            try
            { ucJesdConfig2.cbSelectedFrameLane1.Checked = Properties.Settings.Default.FramerBLane1; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.cbSelectedFrameLane1.Checked = false;
            }
            try
            { ucJesdConfig2.cbSelectedFrameLane2.Checked = Properties.Settings.Default.FramerBLane2; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.cbSelectedFrameLane2.Checked = false;
            }
            try
            { ucJesdConfig2.cbSelectedFrameLane3.Checked = Properties.Settings.Default.FramerBLane3; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.cbSelectedFrameLane3.Checked = false;
            }
            // Same event bracketing as for FramerA scrambling, applied to ucJesdConfig2.
            try
            {
                ucJesdConfig2.Jesd204bDisableEvents();
                ucJesdConfig2.cbSelectedFrameScram.Checked = Properties.Settings.Default.FramerBScrambling;
                ucJesdConfig2.Jesd204bEnableEvents();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.Jesd204bDisableEvents();
                ucJesdConfig2.cbSelectedFrameScram.Checked = false;
                ucJesdConfig2.Jesd204bEnableEvents();
            }
            try
            { ucJesdConfig2.cbSelectedFrameRelink.Checked = Properties.Settings.Default.FramerBRelink; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.cbSelectedFrameRelink.Checked = false;
            }
            try
            { ucJesdConfig2.KValue = Properties.Settings.Default.JesdFramerBK; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.KValue = 0;
            }
            try
            { ucJesdConfig2.LmfcOffsetValue = Properties.Settings.Default.JesdFramerBKOffset; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.LmfcOffsetValue = 0;
            }
            try
            { ucJesdConfig2.SValue = Properties.Settings.Default.FramerBSValue; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.SValue = 0;
            }
            try
            { ucJesdConfig2.NpValue = Properties.Settings.Default.FramerBNp; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig2.NpValue = 0;
            }
            // ucJesdConfig3 takes the DeframerA settings in the same order and with the same
            // defaults.
            try
            { ucJesdConfig3.cbSelectedFrameLane0.Checked = Properties.Settings.Default.DeframerALane0; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.cbSelectedFrameLane0.Checked = false;
            }
            try
            { ucJesdConfig3.cbSelectedFrameLane1.Checked = Properties.Settings.Default.DeframerALane1; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.cbSelectedFrameLane1.Checked = false;
            }
            try
            { ucJesdConfig3.cbSelectedFrameLane2.Checked = Properties.Settings.Default.DeframerALane2; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.cbSelectedFrameLane2.Checked = false;
            }
            try
            { ucJesdConfig3.cbSelectedFrameLane3.Checked = Properties.Settings.Default.DeframerALane3; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.cbSelectedFrameLane3.Checked = false;
            }
            // Same event bracketing as for the framers, applied to the DeframerA scrambling
            // checkbox.
            try
            {
                ucJesdConfig3.Jesd204bDisableEvents();
                ucJesdConfig3.cbSelectedFrameScram.Checked = Properties.Settings.Default.DeframerAScrambling;
                ucJesdConfig3.Jesd204bEnableEvents();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.Jesd204bDisableEvents();
                ucJesdConfig3.cbSelectedFrameScram.Checked = false;
                ucJesdConfig3.Jesd204bEnableEvents();
            }
            try
            { ucJesdConfig3.cbSelectedFrameRelink.Checked = Properties.Settings.Default.DeframerARelink; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.cbSelectedFrameRelink.Checked = false;
            }
            try
            { ucJesdConfig3.KValue = Properties.Settings.Default.JesdDeframerAK; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.KValue = 0;
            }
            try
            { ucJesdConfig3.LmfcOffsetValue = Properties.Settings.Default.JesdDeframerAKOffset; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.LmfcOffsetValue = 0;
            }
            try
            { ucJesdConfig3.SValue = Properties.Settings.Default.DeframerASValue; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.SValue = 0;
            }
            try
            { ucJesdConfig3.NpValue = Properties.Settings.Default.DeframerANp; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig3.NpValue = 0;
            }
            // ucJesdConfig4 takes the DeframerB settings, with DeframerBRelink read both here and
            // after scrambling, so its final state comes from the later read.
            try
            { ucJesdConfig4.cbSelectedFrameRelink.Checked = Properties.Settings.Default.DeframerBRelink; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.cbSelectedFrameRelink.Checked = false;
            }
            try
            { ucJesdConfig4.cbSelectedFrameLane0.Checked = Properties.Settings.Default.DeframerBLane0; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.cbSelectedFrameLane0.Checked = false;
            }
            try
            { ucJesdConfig4.cbSelectedFrameLane1.Checked = Properties.Settings.Default.DeframerBLane1; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.cbSelectedFrameLane1.Checked = false;
            }
            try
            { ucJesdConfig4.cbSelectedFrameLane2.Checked = Properties.Settings.Default.DeframerBLane2; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.cbSelectedFrameLane2.Checked = false;
            }
            try
            { ucJesdConfig4.cbSelectedFrameLane3.Checked = Properties.Settings.Default.DeframerBLane3; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.cbSelectedFrameLane3.Checked = false;
            }
            // Same event bracketing as for the other JESD pages, applied to the DeframerB
            // scrambling checkbox.
            try
            {
                ucJesdConfig4.Jesd204bDisableEvents();
                ucJesdConfig4.cbSelectedFrameScram.Checked = Properties.Settings.Default.DeframerBScrambling;
                ucJesdConfig4.Jesd204bEnableEvents();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.Jesd204bDisableEvents();
                ucJesdConfig4.cbSelectedFrameScram.Checked = false;
                ucJesdConfig4.Jesd204bEnableEvents();
            }
            try
            { ucJesdConfig4.cbSelectedFrameRelink.Checked = Properties.Settings.Default.DeframerBRelink; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.cbSelectedFrameRelink.Checked = false;
            }
            try
            { ucJesdConfig4.KValue = Properties.Settings.Default.JesdDeframerBK; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.KValue = 0;
            }
            try
            { ucJesdConfig4.LmfcOffsetValue = Properties.Settings.Default.JesdDeframerBKOffset; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.LmfcOffsetValue = 0;
            }
            try
            { ucJesdConfig4.SValue = Properties.Settings.Default.DeframerBSValue; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.SValue = 0;
            }
            try
            { ucJesdConfig4.NpValue = Properties.Settings.Default.DeframerBNp; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                ucJesdConfig4.NpValue = 0;
            }
            #endregion
            #region "Gain Tables"
            // Both Tx attenuation cells are set to "0" without reading any stored setting, so
            // loaded settings never change them.
            try
            {
                dgvTxAttenuation[1, 0].Value = "0";
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                dgvTxAttenuation[1, 0].Value = "0";
            }
            try
            {
                dgvTxAttenuation[1, 1].Value = "0";
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                dgvTxAttenuation[1, 1].Value = "0";
            }
            try
            {
                // The gain table selector always starts at index 2 rather than a stored value; a
                // list with fewer than three items throws and the catch selects index 0.
                cbSelectGainTable.SelectedIndex = 2;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                cbSelectGainTable.SelectedIndex = 0;
            }
            #endregion
            // NumericUpDown.Value throws when the stored value is outside the control's Minimum to
            // Maximum range, and the catch then sets the fallback reference clock value.
            try
            { nudRefClock.Value = Properties.Settings.Default.RefClk; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                nudRefClock.Value = (decimal)30.72;
            }
            // Same range handling for the VCXO value, with its own fallback; this is the last
            // setting loaded.
            try
            { nudVcxo.Value = Properties.Settings.Default.Vcxo; }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                nudVcxo.Value = (decimal)122.88;
            }
        }

        #endregion
    }
}
