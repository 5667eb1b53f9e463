/*
 * Holds the JESD204 link setup and page-building code of the configuration user control. InitJESD
 * packs the lane checkboxes of four JESD config controls into 4-bit masks and reads the framer,
 * ORx framer, deframer and device combo boxes. It then picks Rx, ORx and Tx settings by the device
 * index and sends them through apiCalls between API_JesdStartScript and API_JesdEndScript. The
 * other methods load the device-clock combo from the profile's clock lists and reload profiles
 * when a clock is chosen. They also build the board-info, LO and Tx-attenuation grids and the
 * device tree. Lane masks, b0Bug and clkinput are fields that outlive each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Analog.Generic;
using AdiCmdServerClient;
using static AdiCmdServerClient.Talise;
using DataClass;
using TaliseApiCommands;
using static AdiCmdServerClient.FpgaTalise;
using Analog.Views;

namespace Analog.Views
{
    /// <summary>
    /// This Config page is for Talise and Tx if using a daughter card
    /// </summary>
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        #region Neccesary Methods for Tab to function

        /// <summary>
        /// Initialize the framers based on selected input
        /// </summary>
        private void InitJESD()
        {
            // Any exception below, whether from a lane check, a lane-rate mismatch, a B0 limit or
            // an API call, skips API_JesdEndScript, is logged by the catch and is then rethrown to
            // the caller.
            try
            {

                #region Build framer and deframer lane selection

                //build framer A and B lanes selection
                framerALanes = Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane0.Checked);
                // Each checkbox becomes 0 or 1 and is shifted to its lane's bit, so lane 0 is bit
                // 0 and lane 3 is bit 3. With lanes 0 and 2 checked the mask is 1 + 4 = 5, and
                // with all four checked it is 15.
                framerALanes += (byte)(Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane1.Checked) << 1);
                framerALanes += (byte)(Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane2.Checked) << 2);
                framerALanes += (byte)(Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane3.Checked) << 3);

                // The Framer B mask is built the same way, from the second JESD config control.
                framerBLanes = Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane0.Checked);
                framerBLanes += (byte)(Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane1.Checked) << 1);
                framerBLanes += (byte)(Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane2.Checked) << 2);
                framerBLanes += (byte)(Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane3.Checked) << 3);

                //build deframer A and B lanes selection
                deframerALanes = Convert.ToByte(ucJesdConfig3.cbSelectedFrameLane0.Checked);
                // The deframer masks come from the third control (Deframer A) and the fourth
                // control (Deframer B).
                deframerALanes += (byte)(Convert.ToByte(ucJesdConfig3.cbSelectedFrameLane1.Checked) << 1);
                deframerALanes += (byte)(Convert.ToByte(ucJesdConfig3.cbSelectedFrameLane2.Checked) << 2);
                deframerALanes += (byte)(Convert.ToByte(ucJesdConfig3.cbSelectedFrameLane3.Checked) << 3);

                deframerBLanes = Convert.ToByte(ucJesdConfig4.cbSelectedFrameLane0.Checked);
                deframerBLanes += (byte)(Convert.ToByte(ucJesdConfig4.cbSelectedFrameLane1.Checked) << 1);
                deframerBLanes += (byte)(Convert.ToByte(ucJesdConfig4.cbSelectedFrameLane2.Checked) << 2);
                deframerBLanes += (byte)(Convert.ToByte(ucJesdConfig4.cbSelectedFrameLane3.Checked) << 3);

                //build ORx framer A and B lanes selection
                orxFramerALanes = Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane0.Checked);
                // The ORx masks are read from the same first and second controls and the same
                // checkboxes as the framer A and B masks, so each one ends up equal to its framer
                // mask.
                orxFramerALanes += (byte)(Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane1.Checked) << 1);
                orxFramerALanes += (byte)(Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane2.Checked) << 2);
                orxFramerALanes += (byte)(Convert.ToByte(ucJesdConfig1.cbSelectedFrameLane3.Checked) << 3);

                orxFramerBLanes = Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane0.Checked);
                orxFramerBLanes += (byte)(Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane1.Checked) << 1);
                orxFramerBLanes += (byte)(Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane2.Checked) << 2);
                orxFramerBLanes += (byte)(Convert.ToByte(ucJesdConfig2.cbSelectedFrameLane3.Checked) << 3);

                #endregion

                // Every framer and deframer init below is issued after this start call, and
                // API_JesdEndScript closes the sequence only if nothing throws first.
                apiCalls.API_JesdStartScript();

                int deviceSelect = 0;
                string delFramer = string.Empty;

                // Control.Invoke runs the delegate on the thread that owns the control and blocks
                // until it returns, so delFramer holds the combo text once this call comes back.
                this.Invoke(new MethodInvoker(delegate
                {
                    delFramer = cbFramer.Text;
                }));

                string delOrxFramer = string.Empty;

                this.Invoke(new MethodInvoker(delegate
                {
                    delOrxFramer = cbOrxFramer.Text;
                }));

                // When the Rx and ORx combos name different framers, no physical lane may be set
                // in both the A and B masks. For example, A = 3 and B = 6 share bit 1 (lane 1), so
                // the AND gives 2 and the method throws.
                if (delFramer != delOrxFramer)
                {
                    if ((framerALanes & framerBLanes) > 0)
                    {
                        throw new Exception("User can only select the same physical lanes in Link Sharing mode");
                    }
                }

                // Both rates stay 0 unless a branch below sets them. The comparison for index 2
                // depends on this.
                double rxLaneRate_MHz = 0;
                double orxLaneRate_MHz = 0;

                deviceSelect = 0;
                // The device index picks the paths below: 0 sets up only the Rx framer, 1 only the
                // ORx framer, and 2 sets up both with some of their fields swapped.
                this.Invoke(new MethodInvoker(delegate
                {
                    deviceSelect = cbDevice.SelectedIndex;
                }));

                apiCalls.CheckHeader = false;

                // The single | evaluates both comparisons. The result is the same as with ||
                // because both sides are plain comparisons.
                if (deviceSelect == 0 | deviceSelect == 2)
                {
                    #region Rx Framer A
                    FramerSetup framer1 = new FramerSetup();

                    framer1.ExternalSysref = Convert.ToByte(cbSysRef.Checked);
                    framer1.SerializerLaneCrossbar = 0xE4;

                    // Only the exact text "Framer A" selects the first control's settings. Any
                    // other text, including an empty string, falls through to the Framer B
                    // settings.
                    if (delFramer.Equals("Framer A"))
                    {
                        framer1.FramerId = FramerSelect.RX1;
                        framer1.M = ucJesdConfig1.MValue;
                        framer1.K = ucJesdConfig1.KValue;
                        framer1.SerializerLanesEnabled = framerALanes;
                        framer1.ObsRxSyncbSelect = 0;
                        framer1.Scramble = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                        framer1.F = ucJesdConfig1.FValue;
                        framer1.LmfcOffset = ucJesdConfig1.LmfcOffsetValue;
                        framer1.Np = ucJesdConfig1.NpValue;
                        framer1.S = ucJesdConfig1.SValue;

                        rxLaneRate_MHz = ucJesdConfig1.LaneRateValue_MHz;
                    }
                    else
                    {
                        // The Framer B branch takes its settings from the second JESD config
                        // control and uses sync select 1. The Framer A branch uses 0.
                        framer1.FramerId = FramerSelect.RX2;
                        framer1.M = ucJesdConfig2.MValue;
                        framer1.K = ucJesdConfig2.KValue;
                        framer1.SerializerLanesEnabled = framerBLanes;
                        framer1.ObsRxSyncbSelect = 1;
                        framer1.Scramble = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                        framer1.F = ucJesdConfig2.FValue;
                        framer1.LmfcOffset = ucJesdConfig2.LmfcOffsetValue;
                        framer1.Np = ucJesdConfig2.NpValue;
                        framer1.S = ucJesdConfig2.SValue;

                        //Oddity of MicrowaveLink...
                        rxLaneRate_MHz = ucJesdConfig2.LaneRateValue_MHz;
       
                        // On index 2 with the ORx also on Framer B, the Rx framer keeps the Framer
                        // B lane mask but takes M and S from the first control. This mirrors the
                        // swap made for the ORx framer further down.
                        if(deviceSelect == 2)
                        {
                            if (delOrxFramer.Equals("Framer B"))
                            {
                                framer1.M = ucJesdConfig1.MValue;
                                framer1.SerializerLanesEnabled = framerBLanes;
                                framer1.S = ucJesdConfig1.SValue;
                            }
                        }
                    }

                    // Index 0 puts the Rx framer on bank 0. Every other index that reaches this
                    // point, which can only be 2, uses bank 1.
                    if(deviceSelect == 0)
                    {
                    framer1.BankID = 0;
                    }
                    else
                    {
                        framer1.BankID = 1;
                    }

                    //This is a check to make sure they didn't accidently select a complex profile for M=2 or M=4
                    //so the Jesd framer will match the real IQ rates in the profile (it is assumed they have 1 tone input after DDC)
                    if (RxProfile.DdcMode == 4 || RxProfile.DdcMode == 7 || RxProfile.DdcMode == 5 || RxProfile.DdcMode == 6)
                    {
                        // For DDC modes 4, 5, 6 and 7, M is halved, so a configured M of 4 is sent
                        // as 2 and an M of 2 is sent as 1.
                        framer1.M /= 2;
                    }

                    // Arguments follow API_InitFramer's parameter order. BankID, DeviceID, LaneID,
                    // NewSysrefOnRelink and OverSample keep whatever FramerSetup gives them unless
                    // they were set above.
                    apiCalls.API_InitFramer(
                        framer1.FramerId,
                        framer1.BankID, framer1.DeviceID,
                        framer1.LaneID, framer1.M,
                        framer1.K, framer1.S,
                        framer1.Np, framer1.Scramble,
                        framer1.ExternalSysref, framer1.SerializerLanesEnabled,
                        framer1.SerializerLaneCrossbar,
                        framer1.LmfcOffset,
                        framer1.NewSysrefOnRelink,
                        framer1.ObsRxSyncbSelect,
                        framer1.OverSample,
                        framer1.F);

                    // The companion framer is set up only when one path is active (index 0 or 1)
                    // and the program device is SPI. It is always the framer not chosen above,
                    // with the same fixed positional arguments each time.
                    if(deviceSelect != 2)
                    {
                        //Initialize another framer so channels are enabled, otherwise serdes get toggled and frame mark doesn't lock
                        //lock in order to establsih a valid observation path.
                        if (replaceText.ProgramDevice == Generic.PlaceHolder.UserInstruction.SPI)
                        {
                            if (framer1.FramerId == FramerSelect.RX1)
                            {
                                apiCalls.API_InitFramer(FramerSelect.RX2, 0, 0, 0, 2, 32, 4, 16, 1, 1, 12, 0xe4, 0x1f, 0, 1, 0, 0);
                            }
                            else
                            {
                                apiCalls.API_InitFramer(FramerSelect.RX1, 0, 0, 0, 2, 32, 4, 16, 1, 1, 12, 0xe4, 0x1f, 0, 1, 0, 0);
                            }
                        }
                    }

                    #endregion
                }

                if (deviceSelect == 1 | deviceSelect == 2)
                {
                    #region Orx Framer A
                    FramerSetup orxFramer1 = new FramerSetup();

                    orxFramer1.ExternalSysref = Convert.ToByte(cbSysRef.Checked);
                    orxFramer1.SerializerLaneCrossbar = 0xE4;

                    // Unlike the Rx path, the ORx path tests for "Framer A" and "Framer B"
                    // explicitly. Any other text leaves FramerId and the other fields at their
                    // FramerSetup defaults and leaves orxLaneRate_MHz at 0.
                    if (delOrxFramer.Equals("Framer A"))
                    {
                        orxFramer1.FramerId = FramerSelect.RX1;
                        orxFramer1.M = ucJesdConfig1.MValue;
                        orxFramer1.K = ucJesdConfig1.KValue;
                        orxFramer1.SerializerLanesEnabled = orxFramerALanes;
                        orxFramer1.ObsRxSyncbSelect = 0;
                        orxFramer1.Scramble = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                        orxFramer1.F = ucJesdConfig1.FValue;
                        orxFramer1.LmfcOffset = ucJesdConfig1.LmfcOffsetValue;
                        orxFramer1.Np = ucJesdConfig1.NpValue;
                        orxFramer1.S = ucJesdConfig1.SValue;

                        orxLaneRate_MHz = ucJesdConfig1.LaneRateValue_MHz;

       
                        // On index 2 with both Rx and ORx on Framer A, the ORx framer uses the
                        // Framer A lane mask but takes M and S from the second control.
                        if(deviceSelect == 2)
                        {
                            //Oddity for MicrowaveLink
                            if (delFramer.Equals("Framer A"))
                            {
                                orxFramer1.M = ucJesdConfig2.MValue;
                                orxFramer1.SerializerLanesEnabled = framerALanes;
                                orxFramer1.S = ucJesdConfig2.SValue;
                            }
                        }
                
                    }
                    else if(delOrxFramer.Equals("Framer B"))
                    {
                        // The Framer B branch fills in the ORx settings from the second control
                        // and uses sync select 1.
                        orxFramer1.FramerId = FramerSelect.RX2;
                        orxFramer1.M = ucJesdConfig2.MValue;
                        orxFramer1.K = ucJesdConfig2.KValue;
                        orxFramer1.SerializerLanesEnabled = orxFramerBLanes;
                        orxFramer1.ObsRxSyncbSelect = 1;
                        orxFramer1.Scramble = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                        orxFramer1.F = ucJesdConfig2.FValue;
                        orxFramer1.LmfcOffset = ucJesdConfig2.LmfcOffsetValue;
                        orxFramer1.Np = ucJesdConfig2.NpValue;
                        orxFramer1.S = ucJesdConfig2.SValue;

                        orxLaneRate_MHz = ucJesdConfig2.LaneRateValue_MHz;
                    }

                    // The lane-rate check runs only when both paths are active. By this point the
                    // Rx framer has already been sent, so a mismatch stops the sequence after that
                    // call and before the ORx init.
                    if(deviceSelect == 2)
                    {
                        string message = string.Empty;

                        // The rates are compared as doubles with exact equality. For example,
                        // 9830.4 against 9830.4 passes, while 9830.4 against 4915.2 shows the
                        // error box and then throws.
                        if (rxLaneRate_MHz != orxLaneRate_MHz)
                        {
                            message += ("Lane rates are different for Rx and Orx. They must be the same for a 9379 Board\n");
                        }

                        if (message != string.Empty)
                        {
                            MessageBox.Show(message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                            throw new Exception(message);
                        }
                    }

                    // The ORx framer goes through the same API_InitFramer call and argument order
                    // as the Rx framer.
                    apiCalls.API_InitFramer(
                        orxFramer1.FramerId,
                        orxFramer1.BankID, orxFramer1.DeviceID,
                        orxFramer1.LaneID, orxFramer1.M,
                        orxFramer1.K, orxFramer1.S,
                        orxFramer1.Np, orxFramer1.Scramble,
                        orxFramer1.ExternalSysref, orxFramer1.SerializerLanesEnabled,
                        orxFramer1.SerializerLaneCrossbar,
                        orxFramer1.LmfcOffset,
                        orxFramer1.NewSysrefOnRelink,
                        orxFramer1.ObsRxSyncbSelect,
                        orxFramer1.OverSample,
                        orxFramer1.F);

                    // This repeats the companion-framer rule from the Rx path, keyed on the ORx
                    // framer's id.
                    if(deviceSelect != 2)
                    {
                        //Initialize another framer so channels are enabled, otherwise serdes get toggled and frame mark doesn't lock
                        //lock in order to establsih a valid observation path.
                        if (replaceText.ProgramDevice == Generic.PlaceHolder.UserInstruction.SPI)
                        {
                            if (orxFramer1.FramerId == FramerSelect.RX1)
                            {
                                apiCalls.API_InitFramer(FramerSelect.RX2, 0, 0, 0, 2, 32, 4, 16, 1, 1, 12, 0xe4, 0x1f, 0, 1, 0, 0);
                            }
                            else
                            {
                                apiCalls.API_InitFramer(FramerSelect.RX1, 0, 0, 0, 2, 32, 4, 16, 1, 1, 12, 0xe4, 0x1f, 0, 1, 0, 0);
                            }
                        }
                    }
                    #endregion
                }
                
                // The Tx crossbar is set for both TX1 and TX2 on every run, whatever the device
                // index.
                string delTxChannelSelect = string.Empty;

                this.Invoke(new MethodInvoker(delegate
                {
                    delTxChannelSelect = cbTxChanSel.Text;
                }));


                // "TX1 Enabled" sends 0xE4 to both crossbars and "TX2 Enabled" sends 0x4E to both.
                // Any other text, such as a both-channels choice, also sends 0xE4.
                if (delTxChannelSelect.Equals("TX1 Enabled"))
                {
                    apiCalls.API_SetupTxCrossbar(FpgaFramerSelect.TX1, 0xE4);
                    apiCalls.API_SetupTxCrossbar(FpgaFramerSelect.TX2, 0xE4);
                }
                else if (delTxChannelSelect.Equals("TX2 Enabled"))
                {
                    apiCalls.API_SetupTxCrossbar(FpgaFramerSelect.TX1, 0x4E);
                    apiCalls.API_SetupTxCrossbar(FpgaFramerSelect.TX2, 0x4E);
                }
                else
                {
                    apiCalls.API_SetupTxCrossbar(FpgaFramerSelect.TX1, 0xE4);
                    apiCalls.API_SetupTxCrossbar(FpgaFramerSelect.TX2, 0xE4);
                }

                #region Init Tx Deframers
                // The deframer is set up from the "Deframer A" or "Deframer B" text. Any other
                // text leaves every field except sysref, crossbar and bank at the DeframerSetup
                // defaults.
                string delDeframer = string.Empty;

                this.Invoke(new MethodInvoker(delegate
                {
                    delDeframer = cbDeframer.Text;
                }));

                // All deframer paths use bank 0 and crossbar 0xE4. Sysref follows the same
                // checkbox as the framers.
                DeframerSetup deframer = new DeframerSetup();

                deframer.ExternalSysref = Convert.ToByte(cbSysRef.Checked);
                deframer.DeserializerLaneCrossbar = 0xE4;
                deframer.BankID = 0;

                // Deframer A takes its values from the third control with sync select 0. Deframer
                // B takes them from the fourth control with sync select 1.
                if (delDeframer.Equals("Deframer A"))
                {
                    deframer.DeframerId = DeframerSelect.TX1;
                    deframer.M = ucJesdConfig3.MValue;
                    deframer.K = ucJesdConfig3.KValue;
                    deframer.Scramble = Convert.ToByte(ucJesdConfig3.cbSelectedFrameScram.Checked);
                    deframer.DeserializerLanesEnabled = deframerALanes;
                    deframer.NewSysrefOnRelink = Convert.ToByte(ucJesdConfig3.cbSelectedFrameRelink.Checked);
                    deframer.SyncbSelect = 0;
                    deframer.Np = ucJesdConfig3.NpValue;
                    deframer.S = ucJesdConfig3.SValue;
                    deframer.LmfcOffset = ucJesdConfig3.LmfcOffsetValue;                    
                }
                else if (delDeframer.Equals("Deframer B"))
                {
                    deframer.DeframerId = DeframerSelect.TX2;
                    deframer.M = ucJesdConfig4.MValue;
                    deframer.K = ucJesdConfig4.KValue;
                    deframer.Scramble = Convert.ToByte(ucJesdConfig4.cbSelectedFrameScram.Checked);
                    deframer.DeserializerLanesEnabled = deframerBLanes;
                    deframer.NewSysrefOnRelink = Convert.ToByte(ucJesdConfig4.cbSelectedFrameRelink.Checked);
                    deframer.SyncbSelect = 1;
                    deframer.Np = ucJesdConfig4.NpValue;
                    deframer.S = ucJesdConfig4.SValue;
                    deframer.LmfcOffset = ucJesdConfig4.LmfcOffsetValue;
                }

                // The device index is read again from the combo just before the Tx branch.
                deviceSelect = 0;
                this.Invoke(new MethodInvoker(delegate
                {
                    deviceSelect = cbDevice.SelectedIndex;
                }));

                //this bug is when in Tx1Tx2 mode only; use the lanes 2 and 3 for the second tx channel,
                //won't work when single tx mode; must leave 2,3, and 4 enabled
                b0Bug = false;

                // On indexes 1 and 2 the chosen deframer is sent, after the B0 checks. Index 0
                // takes the else branch, which sends only fixed deframer settings.
                if (deviceSelect == 1 | deviceSelect == 2)
                {
                    if(apiCalls.API_CheckB0() == true)
                    {
                        // On B0 silicon a 4-lane mask (15) is cut to lanes 0 and 1 (3). If M is 2,
                        // meaning a single Tx channel, the method shows a warning and throws
                        // instead of continuing.
                        if(deframer.DeserializerLanesEnabled == 15)
                        {
                            deframer.DeserializerLanesEnabled = 3;

                            if(deframer.M == 2)
                            {
                            MessageBox.Show("For B0 Silicon, 4 Lanes cannot be selected for single transmit channel",
                                "Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                            throw new Exception("For B0 Silicon 4 Lanes cannot be selected for single transmit channel");
                            }
                        }

                        // On B0 silicon with M = 4, b0Bug is raised and M is dropped to 2. The
                        // warning explains that Tx1 data will then feed both transmitters over
                        // lanes 0 and 1.
                        if (deframer.M == 4)
                        {
                            b0Bug = true;
                            MessageBox.Show("For B0 Silicon, due to an issue with lanes 2 and 3, only lanes 0 and 1 will be used for Tx1Tx2, and Tx1 JESD204b data will be routed to both transmitters.",
                                "Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                            deframer.M = 2;
                        }
                        
                    }
                    // The deframer argument order differs from the framer call: DeviceID and
                    // LaneID come before BankID, and Np is last.
                    apiCalls.API_InitDeframer(
                         deframer.DeframerId,
                         deframer.DeviceID, deframer.LaneID,
                         deframer.BankID, deframer.M,
                         deframer.K, deframer.S,
                         deframer.Scramble, deframer.ExternalSysref,
                         deframer.DeserializerLanesEnabled, deframer.DeserializerLaneCrossbar,
                         deframer.LmfcOffset, deframer.NewSysrefOnRelink,
                         deframer.SyncbSelect, deframer.Np);


                    // In SPI mode the other Tx deframer also gets fixed positional settings,
                    // chosen by the id of the deframer sent above.
                    if (replaceText.ProgramDevice == Generic.PlaceHolder.UserInstruction.SPI)
                    {
                        if (deframer.DeframerId == DeframerSelect.TX1)
                        {
                            apiCalls.API_InitDeframer(DeframerSelect.TX2, 0, 0, 0, 0, 32, 1, 1, 1, 0, 0xe4, 0, 0, 1, 16);
                        }
                        else
                        {
                            apiCalls.API_InitDeframer(DeframerSelect.TX1, 0, 0, 0, 0, 32, 1, 1, 1, 0, 0xe4, 0, 0, 1, 16);
                        }
                    }
                }
                else
                {
                    // In the Rx-only case, TX1 gets its fixed settings only in SPI mode, while TX2
                    // is always sent with M 4 and lane mask 15.
                    if (replaceText.ProgramDevice == Generic.PlaceHolder.UserInstruction.SPI)
                    {
                        apiCalls.API_InitDeframer(DeframerSelect.TX1, 0, 0, 0, 0, 32, 1, 1, 1, 0, 0xe4, 0, 0, 1, 16);
                    }
                    apiCalls.API_InitDeframer(DeframerSelect.TX2, 0, 0, 0, 4, 32, 1, 1, 1, 15, 0xe4, 0, 0, 0, 16);
                }

                #endregion

                // The end call is reached only when every step above has succeeded.
                apiCalls.API_JesdEndScript();
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown unchanged, so the caller still sees
                // the failure.
                apiCalls.API_LogGUIException(e);
                throw;
            }
        }

        /// <summary>
        ///Change Clk Input source based on selected value of cbSysRef
        /// <param name="sender">
        /// object sender</param>
        /// <param name="e">
        /// EventArgs e</param>
        /// </summary>
        private void SysRefCheckedChanged(object sender, EventArgs e)
        {
           // The clkinput field becomes 1 when external sysref is checked and 0 otherwise.
           clkinput = (byte)(cbSysRef.Checked ? 1:0);
        }

        /// <summary>
        /// Parse Profile and pull out the different device clocks
        /// </summary>
        private void ConfigViewProfileClockRateParsing()
        {

            // Any failure here is logged and not rethrown. In that case the combo's data source
            // keeps its previous value.
            int i = 0;

            try
            {
                //holds the parsed device clocks
                List<string> no_duplicates = new List<string>();
                string temp = null;

                List<string> value = new List<string>();

                // Each DeviceClocks entry is a space-separated list of rates, and every token from
                // every entry is collected in order.
                for (i = 0; i < taliseProfile.DeviceClocks.Count; i++)
                {
                    temp = taliseProfile.DeviceClocks[i];

                    //show all clock frequencies available by adding them to an array 
                    string[] arr = temp.Split(' ');

                    for (int j = 0; j < arr.Length; j++)
                    {
                        value.Add(arr[j]);
                    }
                }

                //remove any duplicates
                for (i = 0; i < value.Count; i++)
                {
                    // Duplicates are dropped while first-seen order is kept. For example, "122.88
                    // 245.76" and "245.76" give 122.88 and 245.76.
                    if (!no_duplicates.Contains(value[i]))
                    {
                        no_duplicates.Add(value[i]);
                    }
                }

                // The "MHz" suffix is added after de-duplication, so the comparison above works on
                // the bare tokens.
                for (i = 0; i < no_duplicates.Count; i++)
                {
                    no_duplicates[i] += ("MHz");
                }

                // OrderBy sorts by text, not by number, so "245.76MHz" comes before "61.44MHz".
                // The sorted list becomes the combo's data source.
                List<string> ordernodups =
                    no_duplicates.OrderBy(v => v).ToList();

                //select the device clocks rate to use
                cbDeviceClock.DataSource = ordernodups;
                
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
            }
        }
        /// <summary>
        /// Initialize the device clock
        /// </summary>
        private void DeviceClockSelectedIndexChanged(object sender, EventArgs e)
        {
                // With a custom profile the handler does nothing, so any device clock edits the
                // user made are kept.
                if (customProfile)
                {
                    //If none is selected, keep custom changes for device clock
                }
                else
                {
                    // Profiles are reloaded first. Then the members for each direction are filled
                    // from the selected Rx, Tx and ORx profile names, and this must happen before
                    // the sampling rates are read below.
                    LoadProfiles();

                    taliseProfile.PopulateProfileMembers((string)cbRxProfileSelect.SelectedItem, (byte)ProfileLUT.Profile.DIRECTION.RX);
                    taliseProfile.PopulateProfileMembers((string)cbTxProfileSelect.SelectedItem, (byte)ProfileLUT.Profile.DIRECTION.TX);
                    taliseProfile.PopulateProfileMembers((string)cbObsProfileSelect.SelectedItem, (byte)ProfileLUT.Profile.DIRECTION.OBS);

                    // Each sampling rate is copied from the first entry of its profile list, so
                    // each list needs at least one entry.
                    taliseVariables.RxSamplingRate = taliseProfile.RxProfile[0].IQDataRate;
                    taliseVariables.TxSamplingRate = taliseProfile.TxProfile[0].IQDataRate;
                    taliseVariables.ObsSamplingRate = taliseProfile.ObsRxProfile[0].IQDataRate;
                }
        }


        #endregion

        #region Auto generated methods

        /// <summary>
        /// This method when invoked will allow the tabpage to resize precisely in the center
        /// <param name="sender">
        /// object sender</param>
        /// <param name="e">
        /// EventArgs e</param>
        /// </summary>
        private void tabConfig_Resize(object sender, System.EventArgs e)
        {
            // This centers panel1 horizontally on every resize and pins the splitter at 150. For
            // example, a width of 800 with a 400-wide panel gives an x of 200, and the panel's y
            // is left unchanged.
            int xPos = (this.Width / 2) - (panel1.Width / 2);
            spConfig.SplitterDistance = 150;
            Point tempPoint = new Point(xPos, panel1.Location.Y);
            panel1.Location = tempPoint;
        }

                /// <summary>
        /// This method draws the deviceclock combo box so it can be programmed to draw differnet colored
        /// Strings and backgrounds etc. For future revisions
        /// <param name="sender">
        /// object sender</param>
        /// <param name="e">
        /// DrawItemsEventArgs e</param>
        /// </summary>
        private void cbDeviceClock_DrawItem(object sender, DrawItemEventArgs e)
        {

            // The index is negative when there is no item to draw, for example in an empty combo,
            // so drawing stops there.
            if (e.Index < 0) { return; }

            // Draw the Bacground to selected color
            e.DrawBackground();

            // Draw the text starting using the forecolor and font
            e.Graphics.DrawString(this.cbDeviceClock.Items[e.Index].ToString(), this.cbDeviceClock.Font, Brushes.Black, e.Bounds);


            // Draw the focus rectangle if the control has the focus
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// This method when invoked will allow the GUI to display and verify that it's a digit or control key
        /// and not alphabets and reject the request
        /// <param name="sender">object sender
        /// KeyPressEventArgs e</param></summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control keys such as Backspace go through. Every other key is marked
            // handled, which stops it from reaching the text box.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Initialize the Daughter card board info
        /// </summary>
        private void InitBoardInfodataGridView()
        {
            // One row is added per daughter card label. Both columns are read-only and gray, so
            // the grid only displays values.
            int i = 0;
            //Setup the dgv
            dgvBoardInfo.ColumnCount = 2;
            dgvBoardInfo.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvBoardInfo.AllowUserToResizeRows = false;
            
            //add rows
            for (i = 0; i < daughterCardLabels.Length; i++)
            {
                // Rows.Add with a single value puts the label in column 0 and leaves column 1
                // empty for the board value.
                dgvBoardInfo.Rows.Add(daughterCardLabels[i]);
                dgvBoardInfo[0, i].ReadOnly = true;
                dgvBoardInfo[1, i].ReadOnly = true;
                dgvBoardInfo[0, i].Style.BackColor = Color.LightGray;
                dgvBoardInfo[1, i].Style.BackColor = Color.LightGray;
                dgvBoardInfo.Rows[i].MinimumHeight = 16;
            }

            //headings
            dgvBoardInfo.ColumnHeadersVisible = false;

            dgvBoardInfo.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvBoardInfo.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgvBoardInfo.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvBoardInfo.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Initialize the Lo Frequency panel for the user
        /// </summary>                
        private void InitLOFreqDataGridView()
        {
            // One row is added per PLL label, and only the label column is locked. The frequency
            // and option columns stay editable.
            int i = 0;
            //Setup the dgv
            dgvFreqLO.ColumnCount = 4;
            dgvFreqLO.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvFreqLO.AllowUserToResizeRows = false;

            //add rows
            for (i = 0; i < pllLabels.Length; i++)
            {
                dgvFreqLO.Rows.Add(pllLabels[i]);
                dgvFreqLO[0, i].ReadOnly = true;
                dgvFreqLO.Rows[i].MinimumHeight = 16;
            }

            //headings
            dgvFreqLO.ColumnHeadersVisible = true;

            dgvFreqLO.Columns[0].HeaderText = "LO PLL";
            dgvFreqLO.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvFreqLO.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvFreqLO.Columns[0].Width = 45;

            dgvFreqLO.Columns[1].HeaderText = "Freq(MHz)";
            dgvFreqLO.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvFreqLO.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The format "0.00" applies to numeric cell values, so 2400 is shown as 2400.00.
            dgvFreqLO.Columns[1].DefaultCellStyle.Format = "0.00";
            dgvFreqLO.Columns[1].Width = 45;

            dgvFreqLO.Columns[2].HeaderText = "Ext. LO";
            dgvFreqLO.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvFreqLO.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvFreqLO.Columns[2].Width = 45;

            dgvFreqLO.Columns[3].HeaderText = "RFPLL Phase Sync";
            dgvFreqLO.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvFreqLO.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvFreqLO.Columns[3].Width = 150;

            // Combo-box cells replace only the first row's Ext. LO and phase-sync cells. The other
            // rows keep plain text cells, and pllLabels needs at least one entry for this indexing
            // to work.
            DataGridViewComboBoxCell comboboxCell0 = new DataGridViewComboBoxCell();
            comboboxCell0.Items.AddRange(configYesNo);
            comboboxCell0.FlatStyle = FlatStyle.Flat;
            dgvFreqLO[2, 0] = comboboxCell0;

            DataGridViewComboBoxCell comboboxCell1 = new DataGridViewComboBoxCell();
            comboboxCell1.Items.AddRange(rfPllMcs);
            comboboxCell1.FlatStyle = FlatStyle.Flat;

            dgvFreqLO[3, 0] = comboboxCell1;
        }

        /// <summary>
        /// Initialize the Tx Attenuation gridview on the form for the user
        /// </summary>                
        private void InitTxAttenuationGridView()
        {
            // The attenuation grid has one row per Tx label, with the label column locked.
            int i = 0;
            //Setup the dgv
            dgvTxAttenuation.ColumnCount = 2;
            dgvTxAttenuation.AutoSizeRowsMode =
                DataGridViewAutoSizeRowsMode.None;
            dgvTxAttenuation.AllowUserToResizeRows = false;
            
            //add rows
            for (i = 0; i < txAttenuationLabels.Length; i++)
            {
                dgvTxAttenuation.Rows.Add(txAttenuationLabels[i]);
                dgvTxAttenuation[0, i].ReadOnly = true;
                dgvTxAttenuation.Rows[i].MinimumHeight = 16;        
            }

            //headings
            dgvTxAttenuation.ColumnHeadersVisible = true;

            dgvTxAttenuation.Columns[0].HeaderText = "Tx Channel";
            dgvTxAttenuation.Columns[0].SortMode = 
                DataGridViewColumnSortMode.NotSortable;                        
            dgvTxAttenuation.Columns[0].HeaderCell.Style.Alignment = 
                DataGridViewContentAlignment.MiddleCenter;

            dgvTxAttenuation.Columns[1].HeaderText = "Attenuation";
            dgvTxAttenuation.Columns[1].SortMode = 
                DataGridViewColumnSortMode.NotSortable;
            dgvTxAttenuation.Columns[1].HeaderCell.Style.Alignment = 
                DataGridViewContentAlignment.MiddleCenter;

            // Both attenuation cells start at 0.00, which requires at least two labels in
            // txAttenuationLabels.
            dgvTxAttenuation[1, 0].Value = 0.00;
            dgvTxAttenuation[1, 1].Value = 0.00;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Initialize the TreeView based on the board
        /// </summary>
        /// <param name="state">0 shows only the daughter card node, any other value adds the device nodes
        /// </param>
        private void InitTreeView(byte state)
        {
            // A state of 0 leaves only the DaughterCard root. Any other state adds device nodes
            // based on the PCB name and board type.
            int tempSelected = 0;

            // BeginUpdate holds back redrawing while nodes are cleared and rebuilt. Each matching
            // EndUpdate below lets the tree redraw.
            TVDevices.BeginUpdate();

            #region Add Devices

            //clear out the tree nodes 
            TVDevices.Nodes.Clear();

            //Add all main device configs
            TVDevices.Nodes.Add("DaughterCard");

            TVDevices.Select();

            //Select the Instructions Node
            TVDevices.SelectedNode = TVDevices.Nodes[0];

            #endregion

            // The device nodes are added under the root, and the root stays selected until a child
            // is chosen below.
            if (state != 0)
            {
                if (taliseVariables.PcbName != string.Empty)
                {
                    // This matches when the PCB name contains any string from the txChip or rxChip
                    // lists. The matched case adds the device combo's current text as a child
                    // node.
                    if (txChip.Any(taliseVariables.PcbName.Contains) ||
                        rxChip.Any(taliseVariables.PcbName.Contains))
                    {
                        string devices = cbDevice.SelectedItem.ToString();
                        //Add all device configurations
                        TVDevices.Nodes[0].Nodes.Add(devices);

                        // The Clock tab is removed only if it is present, so a repeated call does
                        // nothing here.
                        if (tcConfig.TabPages.Contains(Clock))
                        {
                            tcConfig.TabPages.Remove(Clock);
                        }

                        // The device-clock index is saved before the tree selection changes and
                        // then written back afterwards, so the combo keeps the user's choice.
                        tempSelected = cbDeviceClock.SelectedIndex;

                        TVDevices.SelectedNode =
                            TVDevices.Nodes[0].FirstNode;
                        try
                        {
                            // If the saved index cannot be set, for example when it is out of
                            // range, the error is logged and the first clock is selected instead.
                            cbDeviceClock.SelectedIndex = tempSelected;
                        }
                        catch (Exception E)
                        {
                            apiCalls.API_LogGUIException(E);
                            cbDeviceClock.SelectedIndex = 0;
                        }

                        TVDevices.EndUpdate();
                        TVDevices.ExpandAll();
                        TVDevices.Focus();
                    }

                    // Board types containing "CE" also get an AD9528 node, whether or not the chip
                    // match above succeeded.
                    if (taliseVariables.BoardType.Contains("CE"))
                    {
                        //Add all device configurations
                        TVDevices.Nodes[0].Nodes.Add("AD9528");
                    }

                }
                else
                {
                    // With no PCB name, the fixed ADRV9009 label is shown as the device node.
                    //Add all device configurations
                    TVDevices.Nodes[0].Nodes.Add(GuiVersions.TDD_ADRV9009);

                    if (tcConfig.TabPages.Contains(Clock))
                    {
                        tcConfig.TabPages.Remove(Clock);
                    }

                    tempSelected = cbDeviceClock.SelectedIndex;

                    TVDevices.SelectedNode =
                        TVDevices.Nodes[0].FirstNode;

                    // In this branch the saved index is set again without a fallback, so any error
                    // goes straight to the caller.
                    cbDeviceClock.SelectedIndex = tempSelected;

                    TVDevices.EndUpdate();
                    TVDevices.ExpandAll();
                    TVDevices.Focus();
                }
                //Make sure the device is highlighted as selected
                TVDevices.SelectedNode.Expand();

            }
            else
            {
                // State 0 only finishes the update and expands and focuses the single root node.
                TVDevices.EndUpdate();
                TVDevices.ExpandAll();
                TVDevices.Focus();

            }
        }

        #endregion
    }
}
