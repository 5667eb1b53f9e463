/*
 * Copies the configuration page's current control states into the persisted ConfigTemplate
 * settings, and switches individual controls, calibration options and summary tabs on or off.
 * SaveSettings reads combo box indices, grid cells, check boxes and values exposed by the child
 * calibration, DAC boost and JESD controls. It assigns each one to a Settings.Default property
 * inside its own try/catch, so a failed read falls back to a default while the rest continue, then
 * writes everything with one Save. SaveIPAddress does the same for the TCP address and port. The
 * Enable/Disable helpers each set one flag on initCals1, trackingCals1, a profile combo box or a
 * Tx attenuation grid row. The summary tab helpers share the tabTxPos and tabObsPos fields: the Rx
 * helpers decide where the Tx summary goes, and InsertTxSummaryTab uses whatever tabTxPos the last
 * Rx helper left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;



using AdiCmdServerClient;
using Jesd;
using System.ComponentModel.Composition;

namespace Analog.Views
{
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        #region Private properties and methods

        #region Plugin Settings

        /// <summary>
        /// Snapshots every configuration control into ConfigTemplate.Properties.Settings.Default
        /// and persists them with a single Save at the end. Each assignment sits in its own
        /// try/catch, so an exception from one control is logged through
        /// apiCalls.API_LogGUIException and replaced by a fixed default. Examples are a null child
        /// control, a bad cast or an out-of-range grid index. That failure does not stop the
        /// remaining settings from being captured.
        /// </summary>
        public void SaveSettings()
        { 
            try
            {
                // The radio button maps directly: a checked rbFaster stores true for HigherPower,
                // and the fallback is false.
                ConfigTemplate.Properties.Settings.Default.HigherPower = rbFaster.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.HigherPower = false;
            }

            try
            {
                // The combo box index is stored as a Byte. Under C#'s default unchecked
                // conversion, a SelectedIndex of -1 (no item selected) becomes 255 instead of
                // throwing, so the catch does not see that case unless the project enables checked
                // arithmetic.
                ConfigTemplate.Properties.Settings.Default.DeviceClock = (Byte)cbDeviceClock.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeviceClock = 0x0;
            }

            try
            {
                // The same Byte conversion rules as DeviceClock apply to the channel and profile
                // indices stored below.
                ConfigTemplate.Properties.Settings.Default.ObsRxChannel = (Byte)cbObsRxChanSel.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.ObsRxChannel = 0x0;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.RxChannel = (Byte)cbRxChanSel.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.RxChannel = 0x0;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.TxChannel = (Byte)cbTxChanSel.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.TxChannel = 0x0;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.RxProfile = (Byte)cbRxProfileSelect.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.RxProfile = 0x0;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.TxProfile = (Byte)cbTxProfileSelect.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.TxProfile = 0x0;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.ObsProfile = (Byte)cbObsProfileSelect.SelectedIndex;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.ObsProfile = 0x0;
            }

            try
            {
                // DataGridView indexers take [column, row], so this reads column 1 of the first
                // row of the LO frequency grid. The cast throws InvalidCastException when the cell
                // holds a non-string value, and the indexer throws when the grid has too few
                // columns or rows; both cases fall back to "0". A null cell value casts without
                // error and is stored as null.
                ConfigTemplate.Properties.Settings.Default.TxPll = (String)dgvFreqLO[1, 0].Value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.TxPll = "0";
            }

            try
            {
                // Column 2 of the same row holds the external LO choice as text; its fallback is
                // the string "NO".
                ConfigTemplate.Properties.Settings.Default.TxPll_ExtLo = (String)dgvFreqLO[2, 0].Value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.TxPll_ExtLo = "NO";
            }

            try
            {
                // Column 3 of the same row holds the RF PLL sync choice as text, falling back to
                // "Disable".
                ConfigTemplate.Properties.Settings.Default.RfPllSync = (String)dgvFreqLO[3, 0].Value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.RfPllSync = "Disable";
            }

            try
            {
                // From here the values come from properties exposed by child user controls; how
                // those properties compute their values is up to those controls, and any exception
                // they throw is logged and replaced by false.
                ConfigTemplate.Properties.Settings.Default.DacBoost = dacBoost1.DAC_BOOST_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DacBoost = false;
            }

            try
            {
                // Each tracking calibration flag below is read from trackingCals1 and stored under
                // its own setting, one per receiver, transmitter or observation path, all with
                // false as the fallback.
                ConfigTemplate.Properties.Settings.Default.Rx1QECTracking = trackingCals1.TrkCalsRx1QEC_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Rx1QECTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Rx2QECTracking = trackingCals1.TrkCalsRx2QEC_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Rx2QECTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Rx1Hd2Tracking = trackingCals1.TrkCalsRx1Hd2_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Rx1Hd2Tracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Rx2Hd2Tracking = trackingCals1.TrkCalsRx2Hd2_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Rx2Hd2Tracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Hd2PosNeg = trackingCals1.TrkCalsHd2PosNeg_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Hd2PosNeg = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Tx1QECTracking = trackingCals1.TrkCalsTx1QEC_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Tx1QECTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Tx2QECTracking = trackingCals1.TrkCalsTx2QEC_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Tx2QECTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Tx1LOLTracking = trackingCals1.TrkCalsTx1LOL_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Tx1LOLTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Tx2LOLTracking = trackingCals1.TrkCalsTx2LOL_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Tx2LOLTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Orx1QECTracking = trackingCals1.TrkCalsOrx1QEC_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Orx1QECTracking = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.Orx2QECTracking = trackingCals1.TrkCalsOrx2QEC_value;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.Orx2QECTracking = false;
            }

            // External sysref
            try
            {
                // The checked state of cbSysRef decides UseExtSysref; the fallback is false.
                ConfigTemplate.Properties.Settings.Default.UseExtSysref = cbSysRef.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.UseExtSysref = false;
            }

            // Rx Framer
            try
            {
                // UseExtSysref is assigned again from the same check box, so it ends with the same
                // value as the block above.
                ConfigTemplate.Properties.Settings.Default.UseExtSysref = cbSysRef.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.UseExtSysref = false;
            }
            try
            {
                // Framer A settings come from ucJesdConfig1: four lane-enable check boxes, then
                // scrambling and relink, each falling back to false.
                ConfigTemplate.Properties.Settings.Default.FramerALane0 = ucJesdConfig1.cbSelectedFrameLane0.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerALane0 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerALane1 = ucJesdConfig1.cbSelectedFrameLane1.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerALane1 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerALane2 = ucJesdConfig1.cbSelectedFrameLane2.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerALane2 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerALane3 = ucJesdConfig1.cbSelectedFrameLane3.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerALane3 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerAScrambling = ucJesdConfig1.cbSelectedFrameScram.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerAScrambling = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerARelink = ucJesdConfig1.cbSelectedFrameRelink.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerARelink = false;
            }


            try
            {
                // The numeric JESD parameters for framer A (K, LMFC offset, S and Np) come from
                // ucJesdConfig1 properties and fall back to 0 when reading them throws.
                ConfigTemplate.Properties.Settings.Default.JesdFramerAK = ucJesdConfig1.KValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdFramerAK = 0;
            }
            try
            {
                // The LmfcOffsetValue property is stored under the JesdFramerAKOffset setting
                // name, and the same pairing recurs for framer B and both deframers.
                ConfigTemplate.Properties.Settings.Default.JesdFramerAKOffset = ucJesdConfig1.LmfcOffsetValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdFramerAKOffset = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerASValue = ucJesdConfig1.SValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerASValue = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerANp = ucJesdConfig1.NpValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerANp = 0;
            }

            try
            {
                // Framer B uses the same field layout, read from ucJesdConfig2 and stored under
                // the FramerB and JesdFramerB settings.
                ConfigTemplate.Properties.Settings.Default.FramerBLane0 = ucJesdConfig2.cbSelectedFrameLane0.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBLane0 = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBLane1 = ucJesdConfig2.cbSelectedFrameLane1.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBLane1 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBLane2 = ucJesdConfig2.cbSelectedFrameLane2.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBLane2 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBLane3 = ucJesdConfig2.cbSelectedFrameLane3.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBLane3 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBScrambling = ucJesdConfig2.cbSelectedFrameScram.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBScrambling = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBRelink = ucJesdConfig2.cbSelectedFrameRelink.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBRelink = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.JesdFramerBK = ucJesdConfig2.KValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdFramerBK = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.JesdFramerBKOffset = ucJesdConfig2.LmfcOffsetValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdFramerBKOffset = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBSValue = ucJesdConfig2.SValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBSValue = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.FramerBNp = ucJesdConfig2.NpValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.FramerBNp = 0;
            }


            // Rx DeFramer
            try
            {
                // Deframer A settings come from ucJesdConfig3, in the same lane, scrambling,
                // relink, K, offset, S and Np order as the framers.
                ConfigTemplate.Properties.Settings.Default.DeframerALane0 = ucJesdConfig3.cbSelectedFrameLane0.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerALane0 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerALane1 = ucJesdConfig3.cbSelectedFrameLane1.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerALane1 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerALane2 = ucJesdConfig3.cbSelectedFrameLane2.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerALane2 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerALane3 = ucJesdConfig3.cbSelectedFrameLane3.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerALane3 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerAScrambling = ucJesdConfig3.cbSelectedFrameScram.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerAScrambling = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerARelink = ucJesdConfig3.cbSelectedFrameRelink.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerARelink = false;
            }

            try
            {
                ConfigTemplate.Properties.Settings.Default.JesdDeframerAK = ucJesdConfig3.KValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdDeframerAK = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.JesdDeframerAKOffset = ucJesdConfig3.LmfcOffsetValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdDeframerAKOffset = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerASValue = ucJesdConfig3.SValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerASValue = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerANp = ucJesdConfig3.NpValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerANp = 0;
            }


            // OBS Rx DeFramer
            try
            {
                // Deframer B settings come from ucJesdConfig4, with the same layout as the other
                // three JESD controls.
                ConfigTemplate.Properties.Settings.Default.DeframerBLane0 = ucJesdConfig4.cbSelectedFrameLane0.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBLane0 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBLane1 = ucJesdConfig4.cbSelectedFrameLane1.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBLane1 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBLane2 = ucJesdConfig4.cbSelectedFrameLane2.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBLane2 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBLane3 = ucJesdConfig4.cbSelectedFrameLane3.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBLane3 = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBScrambling = ucJesdConfig4.cbSelectedFrameScram.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBScrambling = false;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBRelink = ucJesdConfig4.cbSelectedFrameRelink.Checked;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBRelink = false;
            }


            try
            {
                ConfigTemplate.Properties.Settings.Default.JesdDeframerBK = ucJesdConfig4.KValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdDeframerBK = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.JesdDeframerBKOffset = ucJesdConfig4.LmfcOffsetValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.JesdDeframerBKOffset = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBSValue = ucJesdConfig4.SValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBSValue = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.DeframerBNp = ucJesdConfig4.NpValue;
            }
            catch (Exception e)
            {
                apiCalls.API_LogGUIException(e);
                ConfigTemplate.Properties.Settings.Default.DeframerBNp = 0;
            }

            // Framer Types
            try
            {
                // These three catches have no exception variable and do not call
                // API_LogGUIException, so a failure here stores 0 without any log entry. The Byte
                // conversion of SelectedIndex behaves as it does for the profile combo boxes.
                ConfigTemplate.Properties.Settings.Default.RxFramer = (Byte)cbFramer.SelectedIndex;
            }
            catch
            {
                ConfigTemplate.Properties.Settings.Default.RxFramer = 0;
            }
            try
            {
                // The cbDeframer combo box feeds the TxFramer setting.
                ConfigTemplate.Properties.Settings.Default.TxFramer = (Byte)cbDeframer.SelectedIndex;
            }
            catch
            {
                ConfigTemplate.Properties.Settings.Default.TxFramer = 0;
            }
            try
            {
                ConfigTemplate.Properties.Settings.Default.OrxFramer = (Byte)cbOrxFramer.SelectedIndex;
            }
            catch
            {
                ConfigTemplate.Properties.Settings.Default.OrxFramer = 0;
            }

            // Reference Clocks
            try
            {
                // NumericUpDown.Value is already a decimal, so it is stored unchanged. The
                // fallback casts a double literal to decimal, which yields 30.72 exactly because
                // that conversion rounds to 15 significant digits. This catch is also unlogged.
                ConfigTemplate.Properties.Settings.Default.RefClk = nudRefClock.Value;
            }
            catch
            {
                ConfigTemplate.Properties.Settings.Default.RefClk = (decimal)30.72;
            }
            try
            {
                // The VCXO value follows the same pattern, with 122.88 as the unlogged fallback.
                ConfigTemplate.Properties.Settings.Default.Vcxo = nudVcxo.Value;
            }
            catch
            {
                ConfigTemplate.Properties.Settings.Default.Vcxo = (decimal)122.88;
            }





            // This single persist step sits outside any try block, so if writing the settings
            // store throws, the exception reaches the caller. The in-memory values assigned above
            // stay set either way.
            ConfigTemplate.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Persists the TCP connection target from the address and port text boxes, using the same
        /// try/fallback pattern as SaveSettings but without logging, and then saves the settings
        /// store.
        /// </summary>
        public void SaveIPAddress()
        {
            try
            {
                // IPAddress.Parse throws FormatException on text that is not a valid address,
                // which jumps to the fallback. On success, the tcp_ipAddress field is updated
                // first, and the setting stores the parsed address's ToString form rather than the
                // raw text box contents.
                tcp_ipAddress = System.Net.IPAddress.Parse(this.iptbIPAddress.Text);
                ConfigTemplate.Properties.Settings.Default.TCPIPAddress = tcp_ipAddress.ToString();
                
            }
            catch
            {
                // On a parse failure only the setting falls back to this fixed address. The
                // tcp_ipAddress field keeps whatever value it held before, so the field and the
                // saved setting can differ.
                ConfigTemplate.Properties.Settings.Default.TCPIPAddress = "192.168.1.10";
                
            }
            try
            {
                // Convert.ToInt32 parses the port text, so "8080" stores 8080. Non-numeric text
                // throws FormatException and a value beyond Int32 range throws OverflowException;
                // both lead to the fixed fallback port.
                ConfigTemplate.Properties.Settings.Default.TCPIPPort = System.Convert.ToInt32(tbPortNumber.Text);

            }
            catch
            {
                ConfigTemplate.Properties.Settings.Default.TCPIPPort = 55555;
            }
            // Saving here as well means that calling SaveIPAddress alone persists the connection
            // target without going through SaveSettings.
            ConfigTemplate.Properties.Settings.Default.Save();
        }

        #endregion

        #region Rx Profiles handler calls

        #region Rx Functions
        /// <summary>
        /// Enables or disables Rx profile selection by toggling the combo box whose index
        /// SaveSettings stores as RxProfile. A disabled combo box keeps its current SelectedIndex,
        /// so that index is still saved.
        /// </summary>
        private void DisableRxProfile()
        {
            cbRxProfileSelect.Enabled = false;
        }

        private void EnableRxProfile()
        {
            cbRxProfileSelect.Enabled = true;
        }

        /// <summary>
        /// The Rx QEC initial calibration option lives in initCals1. This pair only sets its
        /// CalsRxQEC_Enable property; what the control does with it is handled inside that control.
        /// </summary>
        private void DisableRxQECInit()
        {
            initCals1.CalsRxQEC_Enable = false;
        }

        private void EnableRxQECInit()
        {
            initCals1.CalsRxQEC_Enable = true;
        }

        /// <summary>
        /// Each tracking calibration pair below sets one *_enable property on trackingCals1 for a
        /// single path. These enable names differ from the *_value properties SaveSettings reads,
        /// for example TrkCalsRxQEC1_enable here versus TrkCalsRx1QEC_value there, so both names
        /// are needed when tracing one option.
        /// </summary>
        private void DisableRx1QECTracking()
        {
            trackingCals1.TrkCalsRxQEC1_enable = false;
        }

        private void EnableRx1QECTracking()
        {
            trackingCals1.TrkCalsRxQEC1_enable = true;
        }

        private void DisableRx2QECTracking()
        {
            trackingCals1.TrkCalsRxQEC2_enable = false;
        }

        private void EnableRx2QECTracking()
        {
            trackingCals1.TrkCalsRxQEC2_enable = true;
        }

        private void DisableRx1Hd2Tracking()
        {
            trackingCals1.TrkCalsRx1Hd2_enable = false;
        }

        private void EnableRx1Hd2Tracking()
        {
            trackingCals1.TrkCalsRx1Hd2_enable = true;
        }

        private void DisableRx2Hd2Tracking()
        {
            trackingCals1.TrkCalsRx2Hd2_enable = false;
        }

        private void EnableRx2Hd2Tracking()
        {
            trackingCals1.TrkCalsRx2Hd2_enable = true;
        }

        private void DisableHd2PosNegTracking()
        {
            trackingCals1.TrkCalsHd2PosNeg_enable = false;
        }

        private void EnableHd2PosNegTracking()
        {
            trackingCals1.TrkCalsHd2PosNeg_enable = true;
        }

        /// <summary>
        /// Removes both the Rx summary and the Rx DDC response tabs when the Rx summary is present.
        /// The Contains guard makes a repeated call a no-op, so the position fields change at most
        /// once per removal. tabTxPos is reset to 2, the index where InsertRxSummaryTab places the
        /// Rx summary, so a later InsertTxSummaryTab puts the Tx summary there.
        /// </summary>
        private void RemoveRxSummaryTab()
        {
            if (tcConfig.TabPages.Contains(RxSum))
            {
                tcConfig.TabPages.Remove(RxSum);
                tcConfig.TabPages.Remove(RxDdcResponse);
                tabTxPos = 2;
                tabObsPos--;
            }
        }

        /// <summary>
        /// Puts the Rx summary back at index 2 and the DDC response tab right after it at index 3,
        /// only when the Rx summary is absent. The Contains check looks only at RxSum, so the two
        /// tabs are treated as a pair. The positions are fixed rather than derived: afterwards the
        /// Tx summary slot is 4 and the observation slot is 5.
        /// </summary>
        private void InsertRxSummaryTab()
        {
            if (!tcConfig.TabPages.Contains(RxSum))
            {

                tcConfig.TabPages.Insert(2, RxSum);
                tcConfig.TabPages.Insert(3,RxDdcResponse); 
                tabTxPos = 4;
                tabObsPos = 5;
            }
        }
        #endregion

        #endregion

        #region Tx Profiles handler calls
        #region Tx Functions
        /// <summary>
        /// Follows the same enable/disable pattern as the Rx profile combo box, for the Tx profile
        /// selection that SaveSettings stores as TxProfile.
        /// </summary>
        private void DisableTxProfile()
        {
            cbTxProfileSelect.Enabled = false;
        }

        private void EnableTxProfile()
        {
            cbTxProfileSelect.Enabled = true;
        }

        /// <summary>
        /// Sets the Tx QEC initial calibration option on initCals1; as with the Rx pair, the effect
        /// is up to that control.
        /// </summary>
        private void DisableTxQECInit()
        {
            initCals1.CalsTxQEC_Enable = false;
        }

        private void EnableTxQECInit()
        {
            initCals1.CalsTxQEC_Enable = true;
        }

        private void DisableTx1QECTracking()
        {
            trackingCals1.TrkCalsTxQEC1_enable = false;
        }

        private void EnableTx1QECTracking()
        {
            trackingCals1.TrkCalsTxQEC1_enable = true;
        }

        private void DisableTx2QECTracking()
        {
            trackingCals1.TrkCalsTxQEC2_enable = false;
        }

        private void EnableTx2QECTracking()
        {
            trackingCals1.TrkCalsTxQEC2_enable = true;
        }

        private void DisableTx1LOLTracking()
        {
            trackingCals1.TrkCalsTx1LOL_enable = false;
        }

        private void EnableTx1LOLTracking()
        {
            trackingCals1.TrkCalsTx1LOL_enable = true;
        }

        private void DisableTx2LOLTracking()
        {
            trackingCals1.TrkCalsTx2LOL_enable = false;
        }

        private void EnableTx2LOLTracking()
        {
            trackingCals1.TrkCalsTx2LOL_enable = true;
        }

        /// <summary>
        /// The observation Rx QEC tracking pairs sit in this Tx group but act on trackingCals1 the
        /// same way as the other tracking pairs.
        /// </summary>
        private void DisableOrx1QECTracking()
        {
            trackingCals1.TrkCalsOrx1QEC_enable = false;
        }

        private void EnableOrx1QECTracking()
        {
            trackingCals1.TrkCalsOrx1QEC_enable = true;
        }

        private void DisableOrx2QECTracking()
        {
            trackingCals1.TrkCalsOrx2QEC_enable = false;
        }

        private void EnableOrx2QECTracking()
        {
            trackingCals1.TrkCalsOrx2QEC_enable = true;
        }

        /// <summary>
        /// In these helpers, row 0 of dgvTxAttenuation is Tx1 and row 1 is Tx2. Enabling whitens
        /// both cells of the row but makes only column 1 editable; column 0 only changes colour, so
        /// its read-only state stays however the grid was set up.
        /// </summary>
        private void EnableTx1Attenuation()
        {
            dgvTxAttenuation[0, 0].Style.BackColor = Color.White;
            dgvTxAttenuation[1, 0].Style.BackColor = Color.White;
            dgvTxAttenuation[1, 0].ReadOnly = false;
        }

        /// <summary>
        /// Disabling greys both cells and locks column 1. The grey background is the only visual
        /// cue, and the cell value is left untouched.
        /// </summary>
        private void DisableTx1Attenuation()
        {
            dgvTxAttenuation[0, 0].Style.BackColor = Color.LightGray;
            dgvTxAttenuation[1, 0].Style.BackColor = Color.LightGray;
            dgvTxAttenuation[1, 0].ReadOnly = true;
        }

        private void EnableTx2Attenuation()
        {
            dgvTxAttenuation[0, 1].Style.BackColor = Color.White;
            dgvTxAttenuation[1, 1].Style.BackColor = Color.White;
            dgvTxAttenuation[1, 1].ReadOnly = false;
        }

        private void DisableTx2Attenuation()
        {
            dgvTxAttenuation[0, 1].Style.BackColor = Color.LightGray;
            dgvTxAttenuation[1, 1].Style.BackColor = Color.LightGray;
            dgvTxAttenuation[1, 1].ReadOnly = true;
        }

        /// <summary>
        /// Removes the Tx summary tab if present and moves the observation slot down by one.
        /// tabTxPos is left alone, so a later InsertTxSummaryTab puts the tab back at the same
        /// index.
        /// </summary>
        private void RemoveTxSummaryTab()
        {
            if (tcConfig.TabPages.Contains(TxSum))
            {
                tcConfig.TabPages.Remove(TxSum);
                tabObsPos--;
            }
        }

        /// <summary>
        /// Inserts the Tx summary at tabTxPos and sets the observation slot just after it. For
        /// example, after InsertRxSummaryTab tabTxPos is 4, so TxSum goes to index 4 and tabObsPos
        /// becomes 5. After RemoveRxSummaryTab tabTxPos is 2, giving index 2 and tabObsPos 3.
        /// </summary>
        private void InsertTxSummaryTab()
        {
            if (!tcConfig.TabPages.Contains(TxSum))
            {
                tcConfig.TabPages.Insert(tabTxPos, TxSum);
                tabObsPos = tabTxPos + 1;
            }
        }

        /// <summary>
        /// The internal and external Tx LOL initial calibration options on initCals1 are switched
        /// by separate pairs, so changing one does not touch the other.
        /// </summary>
        private void DisableInternalTxLOLInit()
        {
            initCals1.CalsIntTx_Enable = false;
        }

        private void EnableInternalTxLOLInit()
        {
            initCals1.CalsIntTx_Enable = true;
        }

        private void DisableExternalTxLOLInit()
        {
            initCals1.CalsExtTx_Enable = false;
        }

        private void EnableExternalTxLOLInit()
        {
            initCals1.CalsExtTx_Enable = true;
        }

        private void DisableExternalTx1LOLTracking()
        {
        }

        private void EnableExternalTx1LOLTracking()
        {
        }

        private void DisableExternalTx2LOLTracking()
        {
        }

        private void EnableExternalTx2LOLTracking()
        {
        }
        #endregion

        #endregion
        #endregion Private properties and methods
    }
}
