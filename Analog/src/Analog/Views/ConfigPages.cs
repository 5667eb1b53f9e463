/*
 * Programs and configures a transceiver through apiCalls, using the settings on this configuration
 * page. InitTalise reads the device, framer, deframer and observation selections from the combo
 * boxes on the UI thread and fills a JesdSettings for the chosen device mode. It then runs
 * API_SetupJesd, API_InitTalise and multichip sync. Next it picks ARM firmware and builds a stream
 * file through the AutoGenerate methods, which call streamSetupHelper and calculateArmClock_kHz,
 * and it programs the device. On success it sets the LO and aux LO PLLs and updates the lock and
 * ARM indicators. The remaining methods build bit masks from checkboxes for init and tracking
 * calibrations, or send the DAC boost value; their errors are logged through API_LogGUIException
 * and rethrown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using System.Xml.XPath;
using iptb;
using AdiCmdServerClient;
using static AdiCmdServerClient.FpgaTalise;
using static AdiCmdServerClient.Talise;

using System.ComponentModel.Composition;
using TaliseApiCommands;
using TaliseStreamGen;
using Analog.Generic;
using System.Configuration;
using ConfigTemplate.UserControls.OrxLoSelect;

namespace Analog.Views
{
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        /// <summary>
        /// Runs the whole bring-up in a fixed order: JESD setup, init, multichip sync, ORx
        /// oversampler, ARM and stream programming, then PLL setup. Each step relies on the ones
        /// before it, and any exception is logged and rethrown to the caller.
        /// </summary>
        private void InitTalise()
        {
            try
            {
                // Stays false unless the Rx checking block below runs and API_ProgramTalise
                // returns true, and this flag alone decides whether the PLL and ARM tail runs or
                // the device is marked unprogrammed.
                bool arm_programming_success = false;

                // Retrieve the framer info from the GUI

                bool isDualBand = false;
                byte status =0;
                
                string delFramer = String.Empty;
                // Invoke runs the delegate on the control's UI thread and blocks until it returns,
                // so the captured text is set before the next line; each selection is read this
                // way so the method can run off the UI thread.
                this.Invoke(new MethodInvoker(delegate()
                {
                    delFramer = cbFramer.Text;
                })); // Invokes

                string delDeframer = String.Empty;
                this.Invoke(new MethodInvoker(delegate()
                {
                    delDeframer = cbDeframer.Text;
                })); // Invokes

                string delOrxFramer = String.Empty;
                this.Invoke(new MethodInvoker(delegate()
                {
                    delOrxFramer = cbOrxFramer.Text;
                })); // Invokes

                string deviceSelect = String.Empty;

                this.Invoke(new MethodInvoker(delegate()
                {
                    deviceSelect = cbDevice.Text;
                })); // Invokes
                string obsChannel =string.Empty;
                this.Invoke(new MethodInvoker(delegate()
                {
                    obsChannel = cbObsRxChanSel.Text;
                })); // Invokes

                // Declare JESD struct
                JesdSettings jesdSettings = new JesdSettings();

                //Single Chip Rx
                if (deviceSelect.Contains("-1"))
                {
                    // Branch for device text containing "-1" (marked single chip Rx): only the Rx
                    // IQ rate is assigned, so the Tx and ORx rates are not set in this branch.
                    jesdSettings.RxIqRate_kHz = rxIqRatekHz;
                    // Exactly "Framer A" maps Rx to ucJesdConfig1, framerALanes and FPGA deframer
                    // B; any other text, Framer B included, takes the else path with
                    // ucJesdConfig2, framerBLanes and deframer C.
                    if (delFramer.Equals("Framer A"))
                    {
                        jesdSettings.ObsRxDeframer = FpgaDeframerSelect.DeframerB;
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerB;
                        jesdSettings.TxFramer = FpgaFramerSelect.FramerB;

                        jesdSettings.FramerAM = ucJesdConfig1.MValue;
                        jesdSettings.RxLanes = framerALanes;
                        jesdSettings.RxK = ucJesdConfig1.KValue;
                        jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                        jesdSettings.RxFramerNp = ucJesdConfig1.NpValue;
                        jesdSettings.RxS = ucJesdConfig1.SValue;
                    }
                    else
                    {
                        jesdSettings.ObsRxDeframer = FpgaDeframerSelect.DeframerB;
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerC;
                        jesdSettings.TxFramer = FpgaFramerSelect.FramerB;

                        jesdSettings.FramerAM = ucJesdConfig2.MValue;
                        jesdSettings.RxLanes = framerBLanes;
                        jesdSettings.RxK = ucJesdConfig2.KValue;
                        jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                        jesdSettings.RxFramerNp = ucJesdConfig2.NpValue;
                        jesdSettings.RxS = ucJesdConfig2.SValue;
                    }
                }
                //Single Chip Tx
                else if (deviceSelect.Contains("-2"))
                {

                    // Branch for device text containing "-2" (marked single chip Tx): the Rx path
                    // is zeroed (Rx IQ rate, M and lanes set to 0), while Rx K and scrambling are
                    // still copied from the config that also feeds the ORx fields.
                    jesdSettings.TxIqRate_kHz = txIqRatekHz;
                    jesdSettings.ObsRxIqRate_kHz = obsRxIqRatekHz;
                    // ORx framer text other than "Framer A" or "Framer B" leaves the ORx fields
                    // and both FPGA deframer selects unassigned in this branch.
                    if (delOrxFramer.Equals("Framer A"))
                    {
                        jesdSettings.ObsRxDeframer = FpgaDeframerSelect.DeframerB;
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerB;
                        jesdSettings.RxIqRate_kHz = 0;

                        jesdSettings.FramerAM = 0;
                        jesdSettings.RxLanes = 0;
                        jesdSettings.RxK = ucJesdConfig1.KValue;
                        jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);

                        jesdSettings.ObsLanes = orxFramerALanes;
                        jesdSettings.ObsFramerM = ucJesdConfig1.MValue;
                        jesdSettings.FramerBK = ucJesdConfig1.KValue;
                        jesdSettings.FramerBScrambling = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                        jesdSettings.ObsFramerNp = ucJesdConfig1.NpValue;
                        jesdSettings.ObsRxS = ucJesdConfig1.SValue;
                    }
                    else if (delOrxFramer.Equals("Framer B"))
                    {
                        // With ORx on Framer B, both the ORx and Rx FPGA deframer selects point at
                        // deframer C, and every ORx value comes from ucJesdConfig2 and
                        // orxFramerBLanes.
                        jesdSettings.ObsRxDeframer = FpgaDeframerSelect.DeframerC;
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerC;
                        jesdSettings.RxIqRate_kHz = 0;

                        jesdSettings.FramerAM = 0;
                        jesdSettings.RxLanes = 0;
                        jesdSettings.RxK = ucJesdConfig2.KValue;
                        jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);


                        jesdSettings.ObsLanes = orxFramerBLanes;
                        jesdSettings.ObsFramerM = ucJesdConfig2.MValue;
                        jesdSettings.FramerBK = ucJesdConfig2.KValue;
                        jesdSettings.FramerBScrambling = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                        jesdSettings.ObsFramerNp = ucJesdConfig2.NpValue;
                        jesdSettings.ObsRxS = ucJesdConfig2.SValue;

                    }

                    // Deframer A maps Tx to ucJesdConfig3, deframerALanes and FPGA framer B;
                    // Deframer B maps it to ucJesdConfig4, deframerBLanes and framer C. Any other
                    // text leaves the Tx fields unassigned; the TDD branch below uses the same
                    // mapping.
                    if (delDeframer.Equals("Deframer A"))
                    {
                        jesdSettings.TxFramer = FpgaFramerSelect.FramerB;
                        jesdSettings.TxM = ucJesdConfig3.MValue;
                        jesdSettings.TxLanes = deframerALanes;
                        jesdSettings.DeframerAK = ucJesdConfig3.KValue;
                        jesdSettings.DeframerAScrambling = Convert.ToByte(ucJesdConfig3.cbSelectedFrameScram.Checked);
                        jesdSettings.TxFramerNp = ucJesdConfig3.NpValue;
                        
                    }
                    else if (delDeframer.Equals("Deframer B"))
                    {
                        jesdSettings.TxFramer = FpgaFramerSelect.FramerC;
                        jesdSettings.TxM = ucJesdConfig4.MValue;
                        jesdSettings.TxLanes = deframerBLanes;
                        jesdSettings.DeframerAK = ucJesdConfig4.KValue;
                        jesdSettings.DeframerAScrambling = Convert.ToByte(ucJesdConfig4.cbSelectedFrameScram.Checked);
                        jesdSettings.TxFramerNp = ucJesdConfig4.NpValue;
                       
                    }
                }
                else
                {
                    // Set up the API variables
                    jesdSettings.RxIqRate_kHz = rxIqRatekHz;
                    // Remaining device text (TDD) sets all three IQ rates; the Rx, ORx and Tx
                    // selections are then resolved independently and in that order, so the later
                    // ORx block can change Rx-derived choices.
                    jesdSettings.TxIqRate_kHz = txIqRatekHz;
                    jesdSettings.ObsRxIqRate_kHz = obsRxIqRatekHz;

                    // Unlike the single chip Rx branch, text that is neither "Framer A" nor
                    // "Framer B" leaves every Rx field unassigned here.
                    if (delFramer.Equals("Framer A"))
                    {
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerB;
                        jesdSettings.FramerAM = ucJesdConfig1.MValue;
                        jesdSettings.RxLanes = framerALanes;
                        jesdSettings.RxK = ucJesdConfig1.KValue;
                        jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerB;
                         jesdSettings.RxFramerNp = ucJesdConfig1.NpValue;
                        jesdSettings.RxS = ucJesdConfig1.SValue;
                    }
                    else if (delFramer.Equals("Framer B"))
                    {
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerC;
                        jesdSettings.FramerAM = ucJesdConfig2.MValue;
                        jesdSettings.RxLanes = framerBLanes;
                        jesdSettings.RxK = ucJesdConfig2.KValue;
                        jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                        jesdSettings.RxDeframer = FpgaDeframerSelect.DeframerC;
                        jesdSettings.RxFramerNp = ucJesdConfig2.NpValue;
                        jesdSettings.RxS = ucJesdConfig2.SValue;
                        // When Rx and ORx both use Framer B, the Rx M, K, scrambling, Np and S
                        // values are taken from ucJesdConfig1 instead, while Rx lanes and deframer
                        // C stay as set from Framer B.
                        if (delOrxFramer.Equals("Framer B"))
                        {

                            jesdSettings.FramerAM = ucJesdConfig1.MValue;
                            jesdSettings.RxK = ucJesdConfig1.KValue;
                            jesdSettings.FramerAScrambling = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                            jesdSettings.RxFramerNp = ucJesdConfig1.NpValue;
                            jesdSettings.RxS = ucJesdConfig1.SValue;
                        }
                    }

                    if (delOrxFramer.Equals("Framer A"))
                    {
                        // ORx on Framer A takes deframer B, orxFramerALanes and ucJesdConfig1
                        // values, and it also clears the rxIqRatekHz field; the jesdSettings Rx
                        // rate was already copied above, so this line affects later readers of the
                        // field.
                        jesdSettings.ObsRxDeframer = FpgaDeframerSelect.DeframerB;
                        // If we are observation only, zero out the rx iq rate
                       rxIqRatekHz = 0;
                        jesdSettings.ObsLanes = orxFramerALanes;
                        jesdSettings.ObsFramerM = ucJesdConfig1.MValue;
                        jesdSettings.FramerBK = ucJesdConfig1.KValue;
                        jesdSettings.FramerBScrambling = Convert.ToByte(ucJesdConfig1.cbSelectedFrameScram.Checked);
                        jesdSettings.ObsFramerNp = ucJesdConfig1.NpValue;
                        jesdSettings.ObsRxS = ucJesdConfig1.SValue;

                       

                        // Mirror of the Framer B case: when Rx and ORx both use Framer A, the ORx
                        // M, K, scrambling, Np and S values come from ucJesdConfig2, while the
                        // lane count stays orxFramerALanes.
                        if (delFramer.Equals("Framer A"))
                        {
                            jesdSettings.ObsFramerM = ucJesdConfig2.MValue;
                            jesdSettings.FramerBK = ucJesdConfig2.KValue;
                            jesdSettings.FramerBScrambling = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                            jesdSettings.ObsFramerNp = ucJesdConfig2.NpValue;
                            jesdSettings.ObsRxS = ucJesdConfig2.SValue;

                        }
                    }
                    else if (delOrxFramer.Equals("Framer B"))
                    {
                        // ORx on Framer B always uses deframer C, orxFramerBLanes and
                        // ucJesdConfig2, whatever Rx framer was chosen.
                        jesdSettings.ObsRxDeframer = FpgaDeframerSelect.DeframerC;
                        jesdSettings.ObsLanes = orxFramerBLanes;
                        jesdSettings.ObsFramerM = ucJesdConfig2.MValue;
                        jesdSettings.FramerBK = ucJesdConfig2.KValue;
                        jesdSettings.FramerBScrambling = Convert.ToByte(ucJesdConfig2.cbSelectedFrameScram.Checked);
                        jesdSettings.ObsFramerNp = ucJesdConfig2.NpValue;
                        jesdSettings.ObsRxS = ucJesdConfig2.SValue;
                    }

                    if (delDeframer.Equals("Deframer A"))
                    {
                        jesdSettings.TxFramer = FpgaFramerSelect.FramerB;
                        jesdSettings.TxM = ucJesdConfig3.MValue;
                        jesdSettings.TxLanes = deframerALanes;
                        jesdSettings.DeframerAK = ucJesdConfig3.KValue;
                        jesdSettings.DeframerAScrambling = Convert.ToByte(ucJesdConfig3.cbSelectedFrameScram.Checked);
                        jesdSettings.TxFramerNp = ucJesdConfig3.NpValue;
                       
                    }
                    else if (delDeframer.Equals("Deframer B"))
                    {
                        jesdSettings.TxFramer = FpgaFramerSelect.FramerC;
                        jesdSettings.TxM = ucJesdConfig4.MValue;
                        jesdSettings.TxLanes = deframerBLanes;
                        jesdSettings.DeframerAK = ucJesdConfig4.KValue;
                        jesdSettings.DeframerAScrambling = Convert.ToByte(ucJesdConfig4.cbSelectedFrameScram.Checked);
                        jesdSettings.TxFramerNp = ucJesdConfig4.NpValue;
                        
                    }
                }                                
                // DDC modes 4, 5, 6 and 7 mark the profile as dual band; isDualBand goes to
                // API_SetupJesd and the Rx framer M is halved by integer division, e.g. M 4
                // becomes 2 and M 3 becomes 1. This runs after every device branch.
                if (RxProfile.DdcMode == 4 || 
                    RxProfile.DdcMode == 7 || 
                    RxProfile.DdcMode == 5 || 
                    RxProfile.DdcMode == 6)
                {
                    isDualBand = true;
                    jesdSettings.FramerAM=(byte)(jesdSettings.FramerAM/2);
                }
                // Exact text match; it runs after the branch assignments, so "Observation Off"
                // zeroes ORx M and lanes in every device mode, overriding values set above.
                if (obsChannel == "Observation Off")
                {
                    jesdSettings.ObsFramerM =0;
                    jesdSettings.ObsLanes =0;
                }

                // Use the setup jesd API function to calculate the SERDES rates and lane rate
                apiCalls.API_SetupJesd(deviceClockkHz,
                                       jesdSettings.RxIqRate_kHz,
                                       jesdSettings.FramerAM,
                                       jesdSettings.RxLanes,
                                       jesdSettings.RxK,
                                       jesdSettings.FramerAScrambling,
                                       jesdSettings.RxS,
                                       jesdSettings.RxFramerNp,
                                       jesdSettings.TxIqRate_kHz,
                                       jesdSettings.TxM,
                                       jesdSettings.TxLanes,
                                       jesdSettings.DeframerAK,
                                       jesdSettings.DeframerAScrambling,
                                       jesdSettings.TxFramerNp,
                                       jesdSettings.ObsRxIqRate_kHz,
                                       jesdSettings.ObsFramerM,
                                       jesdSettings.ObsLanes,
                                       jesdSettings.FramerBK,
                                       jesdSettings.FramerBScrambling,
                                       jesdSettings.ObsRxS,
                                       jesdSettings.ObsFramerNp,
                                       jesdSettings.TxFramer,
                                       jesdSettings.RxDeframer,
                                       jesdSettings.ObsRxDeframer,
                                       isDualBand);
                
                // Do the initialisation                
                status = apiCalls.API_InitTalise(dacBoost1.DAC_BOOST_value, deviceSelect.Contains("-1"));
                // Init statuses 0 and 2 are treated as an unlocked PLL and abort before multichip
                // sync; the outer catch logs the exception and rethrows it.
                if (status == 0 || status == 2)
                {
                    string errmsg = "Error - Pll not Locked. Status read back as: " + status.ToString();
                    throw new Exception(errmsg);
                }
                // Set up multichip sync
                if (apiCalls.API_MultiChipSync() == 11)
                {
                    // Only a return value of 11 lights the multichip sync indicator, and any other
                    // value clears it without stopping the bring-up.
                    SetMCS(true);
                }
                else
                {
                    SetMCS(false);
                }

                // The ORx oversampler is set with decimation disabled before any firmware is
                // loaded, on every path that reaches this line.
                apiCalls.API_SetupObsRxOverSampler(FpgaSampleDecimation.DecimationDisabled, 0);

                // Rx checking
                if ((status & 0x01) > 0 || replaceText.ProgramDevice == PlaceHolder.UserInstruction.DoTxandRx || replaceText.ProgramDevice == PlaceHolder.UserInstruction.DoRxonly)
                {
                    // The block runs when bit 0 of the init status is set or the placeholder
                    // instruction asks for Tx and Rx or Rx only; otherwise nothing is programmed
                    // and arm_programming_success stays false.
                    string baseDir = System.AppDomain.CurrentDomain.BaseDirectory;
                    string armFile = string.Empty;
                    string stream_file = string.Empty; // custom for profile
                    // Firmware and stream come from the same device text test as the JESD
                    // branches. "-1" uses Rx firmware and the Rx stream on the Rx framer, "-2"
                    // uses Tx firmware and the Tx stream on the ORx framer, and all other text
                    // uses TDD firmware with both framers. Firmware paths are relative to the
                    // application base directory.
                    if (deviceSelect.Contains("-1"))
                    {
                        armFile = Path.Combine(baseDir, "Resources\\arm_firmware\\TaliseRxArmFirmware.bin");
                        stream_file = AutoGenerateRxStreamFile(delFramer);
                    }
                    else if (deviceSelect.Contains("-2"))
                    {
                        armFile = Path.Combine(baseDir, "Resources\\arm_firmware\\TaliseTxArmFirmware.bin");
                        stream_file = AutoGenerateTxStreamFile(delOrxFramer);
                    }
                    else
                    {
                        armFile = Path.Combine(baseDir, "Resources\\arm_firmware\\TaliseTDDArmFirmware.bin");
                        stream_file = AutoGenerateTddStreamFile(delFramer, delOrxFramer);
                    }

                    // A missing DEBUG setting reads as null, which is not "false", so the text
                    // file is kept. Replace swaps every ".bin" in the path, directory names
                    // included. File.Delete does not throw when the file is absent. Only the .bin
                    // path is passed to programming. A custom stream is the user's own and is kept.
                    if (ConfigurationManager.AppSettings["DEBUG"] == "false")
                        {
                            // Debug off: cleanup generated txt stream file
                            if (stream_file !=string.Empty && customStream != true) 
                            {
                                File.Delete(stream_file.Replace(".bin", ".txt"));
                            }
                        }

                    try
                    {
                        // A failure here is logged and shown in a message box, then rethrown, so
                        // the outer catch logs it a second time before it reaches the caller.
                        arm_programming_success = apiCalls.API_ProgramTalise(armFile, stream_file);
                    }
                    catch (Exception fault)
                    {
                        apiCalls.API_LogGUIException(fault);
                        MessageBox.Show(fault.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); // Show exception
                        throw;
                    }

                }

                if (arm_programming_success)
                {                    
                    // The loop filter is set before the LO PLL frequency, and setupAuxLo runs
                    // afterwards because it sets the loop filter again before tuning the aux PLL.
                    apiCalls.API_SetRfPllLoopFilter(rfPllFrequencyHz);
                    // Set the LO frequencies
                    apiCalls.API_SetRFPLLFrequencyHelper(PllName.LoPll, rfPllFrequencyHz, false, false);
                    setupAuxLo();

                    // Sleep for 200ms to allow PLL to lock
                    Thread.Sleep(200);

                    // Read back the PLL State at the Altera digital level
                    status = apiCalls.API_GetTalisePllLockStatus();

                    // Only bit 0 of the read-back lock status drives the PLL indicator; other bits
                    // are ignored.
                    if ((status & 0x01) > 0)
                    {
                        SetPll(true);
                    }
                    else
                    {
                        SetPll(false);
                    }

                    // Sleep for 10ms to allow CGS bit to be set
                    Thread.Sleep(10);

                    // Set device programmed to true
                    taliseVariables.DeviceProgrammed = true;
                    // DeviceProgrammed and the ARM indicator become true only on this path; every
                    // failed or skipped programming sets both to false in the else branch.
                    SetARM(true);
                }
                else
                {
                    taliseVariables.DeviceProgrammed = false;
                    // Set ARM firmware state
                    SetARM(false);
                }
            }
            catch (Exception exc)
            {                
                apiCalls.API_LogGUIException(exc);
                throw;
            }
        }
        /// <summary>
        /// Runs only when the ORx LO select checkbox is on. It tunes the aux PLL, writes an ORx LO
        /// config with aux relocking disabled, and selects the external ORx LO source. When a GPIO
        /// is chosen, it also drives that FPGA pin as an output at level 1.
        /// </summary>
        private void setupAuxLo()
        {
            try
            {
                if (orxLoSelect1.cbEnableOrxLoSelect.Checked)
                {
                    ulong auxPllHz = 0;

                    // The AuxPll value is scaled by 1,000,000 before conversion, e.g. 2400 becomes
                    // 2,400,000,000, which is passed as the aux PLL frequency in Hz.
                    auxPllHz = Convert.ToUInt64(orxLoSelect1.AuxPll * 1000000);

                    apiCalls.API_SetRfPllLoopFilter(rfPllFrequencyHz);
                    apiCalls.API_SetRFPLLFrequencyHelper(PllName.AuxPll, auxPllHz, false, false);

                    OrxLoCfg orxLoCfg = new OrxLoCfg();
                    //Disable locking of AUXPLL based on LOPLL state change
                    orxLoCfg.DisableAuxPllRelocking = 1;
                    // This local is used only for the console trace; the config takes its own cast
                    // of the same Gpio value on the following line.
                    GpioSel sel=(GpioSel)orxLoSelect1.Gpio;
                    Console.WriteLine(sel);
                    orxLoCfg.GpioSelect = (GpioSel)orxLoSelect1.Gpio;

                    apiCalls.API_SetOrxLoCfg(orxLoCfg);

                    // With GPIO disabled only the ORx LO source is set and no FPGA GPIO register
                    // is written.
                    if (orxLoCfg.GpioSelect == GpioSel.Gpio_Disabled)
                    {
                        apiCalls.API_SetOrxLoSource(ObsRxLoSource.EXT_ORXLO);
                    }
                    else if ((uint)orxLoCfg.GpioSelect >= 0 && (uint)orxLoCfg.GpioSelect <= 15)
                    {
                        // Level 1 means the chosen pin's output level bit is set, not cleared, in
                        // the write below.
                        uint level = 1;

                        apiCalls.API_SetOrxLoSource(ObsRxLoSource.EXT_ORXLO);
                        Console.WriteLine(@"*****************************************");
                        Console.WriteLine(@" Set FPGA GPIO" + " " + orxLoCfg.GpioSelect + " for output with level = " + level);
                        Console.WriteLine(@"*****************************************");

                        // This will override the inputEnableGpio and OutputEnableGpio.
                        // We must write talise specific bits with updated values
                        uint mask = (uint)(1 << (byte)orxLoCfg.GpioSelect);
                        // For GPIO 5 the mask is 0x20 and unmask is 0xFFFFFFDF, so ANDing with
                        // unmask clears bit 5 alone and leaves all other pins' bits as read.
                        uint unmask = ~mask;
                        // Clear the Input Enable for specified Gpio Pin
                        uint currentMask = apiCalls.API_FpgaRead((ushort)DEVICE_REG_MAP_TALISE.TALISE_INPUT_ENABLE_GPIO);
                        currentMask &= unmask;  // Clears first
                        // A read-modify-write clears only this pin's input enable, so every other
                        // pin keeps its current input enable state.
                        apiCalls.API_FpgaWrite((ushort)DEVICE_REG_MAP_TALISE.TALISE_INPUT_ENABLE_GPIO, currentMask);

                        // Finally, set the specified output level bit
                        uint outputLevelMask = apiCalls.API_FpgaRead((ushort)DEVICE_REG_MAP_TALISE.TALISE_SET_OUTPUT_LEVEL_GPIO);
                        //cler bit first
                        outputLevelMask &= unmask;
                        // Shifts the level into the pin's bit, e.g. level 1 on GPIO 5 ORs in 0x20,
                        // after that bit was cleared above.
                        outputLevelMask |= level << (byte)orxLoCfg.GpioSelect;
                        apiCalls.API_FpgaWrite((ushort)DEVICE_REG_MAP_TALISE.TALISE_SET_OUTPUT_LEVEL_GPIO, outputLevelMask);
                    }
                }
            }
            catch (Exception exc)
            {
                apiCalls.API_LogGUIException(exc);
                // The exception is logged before leaving, so a caller such as InitTalise sees it
                // after the log entry is written.
                throw exc;
            }
        }

        /// <summary>
        /// Turns a clock PLL frequency and HS divider into an ARM clock in kHz. The PLL frequency
        /// is halved and divided by the factor mapped from the divider, then the result is halved
        /// repeatedly until it is at most 250000. A result above 2,000,000 is logged and 0 is
        /// returned.
        /// </summary>
        private uint calculateArmClock_kHz(uint clkPllFreq_kHz, HsDiv clkPllHsDiv)
        {
            uint hsDiv = 0;
            uint tempArmClock_kHz = 0;
            uint armClock_kHz = 0;

            switch (clkPllHsDiv)
            {
                case HsDiv.DIV_2:
                    hsDiv = 10;
                    break;

                case HsDiv.DIV_3:
                    hsDiv = 10;
                    break;

                case HsDiv.DIV_5:
                    hsDiv = 15;
                    break;

                case HsDiv.DIV_6:
                    hsDiv = 20;
                    break;

                case HsDiv.DIV_8:
                    hsDiv = 20;
                    break;

                default:
                    apiCalls.API_LogGUIException(new ArgumentException("Invalid hsDiv used to calculate ARM clock."));
                    break;
            }

            // Worked case: 9,830,400 kHz with DIV_2 (factor 10) gives 4,915,200 / 10 = 491,520,
            // which falls in the 250,000 to 500,000 band and is shifted once to 245,760.
            tempArmClock_kHz = (clkPllFreq_kHz >> 1) / hsDiv;

            // Each band shifts one more time than the previous one (by 1, 2 or 3 bits), so any
            // in-range input ends up at or below 250,000.
            if (tempArmClock_kHz <= 250000)
            {
                armClock_kHz = tempArmClock_kHz;
            }
            else if (tempArmClock_kHz > 250000 && tempArmClock_kHz <= 500000)
            {
                armClock_kHz = tempArmClock_kHz >> 1;
            }
            else if (tempArmClock_kHz > 500000 && tempArmClock_kHz <= 1000000)
            {
                armClock_kHz = tempArmClock_kHz >> 2;
            }
            else if (tempArmClock_kHz > 1000000 && tempArmClock_kHz <= 2000000)
            {
                armClock_kHz = tempArmClock_kHz >> 3;
            }
            else
            {
                // armClock_kHz is still 0 on this path, so the caller's settling delay computes to
                // 0.
                apiCalls.API_LogGUIException(new InvalidOperationException("ARM clock calculated to be out of range."));
            }

            return armClock_kHz;
        }
        /// <summary>
        /// Copies the framer choices, M and S values, data format and ORx LO override into the
        /// generator's settings. It then adds the ADC stitching, DAC power-down and ADC delay
        /// settings taken from this page. It assembles the stream into a fixed file in the temp
        /// folder and returns that path. streamGen is passed by ref and its settings are changed in
        /// place.
        /// </summary>
        private string streamSetupHelper(ref TaliseStreamGenerator streamGen, 
            TaliseStreamSettings.Framer rxFramer, 
            TaliseStreamSettings.Framer orxFramer, 
            byte rxMValue, 
            byte rxSValue, 
            byte orxMValue, 
            byte orxSValue, 
            TaliseStreamSettings.DataFormat floatingPoint, 
            Boolean overRideOrxLo)
        {
            string file = string.Empty;
            uint calculatedArmClock_kHz = 0;
            uint selectedPllFreq_kHz = 0;
            HsDiv selectedPllHsDiv = HsDiv.DIV_2;

            // Set up the stream gen settings - With bools and ints
            streamGen.TaliseSettings.RxFramerSelect = rxFramer;
            streamGen.TaliseSettings.OrxFramerSelect = orxFramer;
            streamGen.TaliseSettings.RxM = rxMValue;
            streamGen.TaliseSettings.RxS = rxSValue;
            streamGen.TaliseSettings.OrxM = orxMValue;
            streamGen.TaliseSettings.OrxS = orxSValue;
            

            // Reads the same checkbox that initCals uses for the ADC stitching bit, so the stream
            // and the init calibration mask agree.
            streamGen.TaliseSettings.AdcStitchingEnabled = cbOrxStitching.Checked;

            // The faster option keeps the DAC powered; any other selection enables DAC power-down
            // in the stream.
            if (rbFaster.Checked)
            {
                streamGen.TaliseSettings.DacPowerDownEnabled = false;
            }
            else
            {
                streamGen.TaliseSettings.DacPowerDownEnabled = true;
            }

            streamGen.TaliseSettings.RxFormatting = floatingPoint;
            streamGen.TaliseSettings.OverrideOrxLoSelect = overRideOrxLo;

            // ---------------------------------------------------
            // Calculated values - depending on configuration above
            // Set stream gen according to preset values
            if (rbtnSinglePinDualChannelControl.Checked)
            {
                // Presets exist only for Rx/Tx IQ rates 153600/307200 and 368640/368640 kHz; with
                // any other pair the dual-channel flag and both ADC delays are not assigned on
                // this generator. The non-short-circuit & evaluates both comparisons.
                if (RxProfile.IqRate_kHz == 153600 &
                    TxProfile.IqRate_kHz == 307200)
                {
                    streamGen.TaliseSettings.DualChannelStreamEnabled = true;
                    streamGen.TaliseSettings.AdcPowerupDelay = 154;
                    streamGen.TaliseSettings.AdcSettlingDelay = 272;
                }
                else if (RxProfile.IqRate_kHz == 368640 &
                        TxProfile.IqRate_kHz == 368640)
                {
                    streamGen.TaliseSettings.DualChannelStreamEnabled = true;
                    streamGen.TaliseSettings.AdcPowerupDelay = 185;
                    streamGen.TaliseSettings.AdcSettlingDelay = 272;
                }
            }
            else
            {
                streamGen.TaliseSettings.DualChannelStreamEnabled = false;
                // Without single-pin dual-channel control the power-up delay is fixed at 240, and
                // the settling delay is converted from the user's microseconds into ARM clocks.
                streamGen.TaliseSettings.AdcPowerupDelay = 240;
                // User defined delay
                // Calculate the arm clock so we can calulcate the settling time in ArmClks
                string devString = string.Empty;
                this.Invoke(new MethodInvoker(delegate()
                {
                    devString = cbDevice.Text;
                })); // Invokes
                // The clock PLL comes from the Rx profile only for "-1" device text; Tx-only and
                // TDD devices both use the Tx profile.
                if (devString.Contains("-1"))
                {
                    selectedPllFreq_kHz = RxProfile.ClkPllFrequency_kHz;
                    selectedPllHsDiv = RxProfile.ClkPllHsDiv;
                }
                else
                {
                    selectedPllFreq_kHz = TxProfile.ClkPllFrequency_kHz;
                    selectedPllHsDiv = TxProfile.ClkPllHsDiv;
                }
                calculatedArmClock_kHz =
                    calculateArmClock_kHz(selectedPllFreq_kHz, selectedPllHsDiv);
                // Worked case: 245,760 kHz times 20 us / 1000 gives 4,915.2, truncated to 4,915.
                // The product is a decimal, so a result above 65,535, e.g. 300 us at that clock,
                // makes the ushort cast throw OverflowException.
                streamGen.TaliseSettings.AdcSettlingDelay =
                    (ushort)(calculatedArmClock_kHz * nudAdcSettlingTime_us.Value / 1000);
            }

            // Every call writes to the same temp path, so each generated stream overwrites the
            // previous one.
            file =  Path.Combine(Path.GetTempPath(), "TaliseStream.bin");

            streamGen.AssembleStreams("", file);

            return file;
        }
        /// <summary>
        /// Returns the custom stream name when customStream is set. Otherwise it generates a stream
        /// with Rx on the given framer and ORx fixed to the other framer at M 2, S 1. A framer name
        /// other than "Framer A" or "Framer B" returns an empty string. Errors are logged, shown
        /// and rethrown, so programming stops there.
        /// </summary>
        private string AutoGenerateRxStreamFile(string Framer)
        {
            // A new generator per call means no settings carry over from an earlier stream.
            TaliseStreamGenerator streamGen = new TaliseStreamGenerator();
            string file = String.Empty;

            try
            {
                if (customStream != true)
                {
                    if (Framer == "Framer A")
                    {
                        // ORx is fixed to the framer Rx does not use, with M 2 and S 1, and the
                        // ORx LO override is always off for Rx-only streams.
                        file = streamSetupHelper(ref streamGen,
                            TaliseStreamSettings.Framer.FramerA,
                            TaliseStreamSettings.Framer.FramerB,
                            ucJesdConfig1.MValue,
                            ucJesdConfig1.SValue,
                            2,
                            1,
                            floatingPoint1.Mode,
                            false);
                    }
                    else if (Framer == "Framer B")
                    {
                        file = streamSetupHelper(ref streamGen,
                            TaliseStreamSettings.Framer.FramerB,
                            TaliseStreamSettings.Framer.FramerA,
                            ucJesdConfig2.MValue,
                            ucJesdConfig2.SValue,
                            2,
                            1,
                            floatingPoint1.Mode,
                            false);
                    }
                }
                else
                {
                    file = customStreamName;
                }
            }

            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
                MessageBox.Show(err.Message.ToString());
                throw;
            }

            return file;
        }
        /// <summary>
        /// Builds the Tx-device stream with ORx on the given framer, using that framer's config. Rx
        /// is put on the other framer with fixed M 4 and S 1 and B16N16 format, and the ORx LO
        /// override comes from orxLoSelect1. customStream returns customStreamName, and unknown
        /// framer text returns an empty string. Errors are logged, shown and rethrown.
        /// </summary>
        private string AutoGenerateTxStreamFile(string Framer)
        {
            TaliseStreamGenerator streamGen = new TaliseStreamGenerator();
            string file = String.Empty;
            try
            {
                if (customStream != true)
                {
                    if (Framer == "Framer A")
                    {
                        file = streamSetupHelper(ref streamGen,
                            TaliseStreamSettings.Framer.FramerB,
                            TaliseStreamSettings.Framer.FramerA,
                            4,
                            1,
                            ucJesdConfig1.MValue,
                            ucJesdConfig1.SValue,
                            TaliseStreamSettings.DataFormat.B16N16,
                            orxLoSelect1.overRideOrxLo);
                    }
                    else if (Framer == "Framer B")
                    {
                        file = streamSetupHelper(ref streamGen,
                           TaliseStreamSettings.Framer.FramerA,
                           TaliseStreamSettings.Framer.FramerB,
                           4,
                           1,
                           ucJesdConfig2.MValue,
                           ucJesdConfig2.SValue,
                           TaliseStreamSettings.DataFormat.B16N16,
                           orxLoSelect1.overRideOrxLo);
                    }
                }
                else
                {
                    file = customStreamName;
                }
            }
            catch(Exception err)
            {
                apiCalls.API_LogGUIException(err);
                MessageBox.Show(err.Message.ToString());
                throw;
            }

            return file;
        }
        /// <summary>
        /// Builds the TDD stream with Rx on the given framer. Rx M and S always come from
        /// ucJesdConfig1 and ORx M and S always from ucJesdConfig2, whichever framers are chosen.
        /// customStream returns customStreamName, and unknown Rx framer text returns an empty
        /// string. Errors are logged, shown and rethrown.
        /// </summary>
        private string AutoGenerateTddStreamFile(string rxFramer, string orxFramer)
        {
            TaliseStreamGenerator streamGen = new TaliseStreamGenerator();
            string file = String.Empty;
            try
            {
                if (customStream != true)
                {
                    if (rxFramer == "Framer A")
                    {
                        //Rx = Framer A 
                        TaliseStreamSettings.Framer orxFramerSelect = TaliseStreamSettings.Framer.FramerA;
                        // ORx framer text that matches neither name keeps the default of Framer A.
                        if (orxFramer == "Framer A")
                        {
                            orxFramerSelect = TaliseStreamSettings.Framer.FramerA;
                        }
                        else if (orxFramer == "Framer B")
                        {
                            orxFramerSelect = TaliseStreamSettings.Framer.FramerB;
                        }
                        file = streamSetupHelper(ref streamGen,
                            TaliseStreamSettings.Framer.FramerA,
                            orxFramerSelect,
                            ucJesdConfig1.MValue,
                            ucJesdConfig1.SValue,
                            ucJesdConfig2.MValue,
                            ucJesdConfig2.SValue,
                            floatingPoint1.Mode,
                            orxLoSelect1.overRideOrxLo);
                    }
                    else if (rxFramer == "Framer B")
                    {
                        //Rx = Framer B 
                        TaliseStreamSettings.Framer orxFramerSelect = TaliseStreamSettings.Framer.FramerA;
                        if (orxFramer == "Framer A")
                        {
                            orxFramerSelect = TaliseStreamSettings.Framer.FramerA;
                        }
                        else if (orxFramer == "Framer B")
                        {
                            orxFramerSelect = TaliseStreamSettings.Framer.FramerB;
                        }
                        file = streamSetupHelper(ref streamGen,
                            TaliseStreamSettings.Framer.FramerB,
                            orxFramerSelect,
                            ucJesdConfig1.MValue,
                            ucJesdConfig1.SValue,
                            ucJesdConfig2.MValue,
                            ucJesdConfig2.SValue,
                            floatingPoint1.Mode,
                            orxLoSelect1.overRideOrxLo);
                    }
                }
                else
                {
                    file = customStreamName;
                }
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
                MessageBox.Show(err.Message.ToString());
                throw;
            }

            return file;
        }
        /// <summary>
        /// ORs one tracking calibration bit into the mask for each ticked option and sends the
        /// mask; with nothing ticked a mask of 0 is still sent.
        /// </summary>
        private void TrackingCals()
        {
            try
            {
                ushort trkCalMask = 0;
                if (trackingCals1.TrkCalsRx1QEC_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_RX1_QEC_TRACKING; }
                if (trackingCals1.TrkCalsRx2QEC_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_RX2_QEC_TRACKING; }
                if (trackingCals1.TrkCalsTx1LOL_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_TX1_LOL_TRACKING; }
                if (trackingCals1.TrkCalsTx2LOL_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_TX2_LOL_TRACKING; }
                if (trackingCals1.TrkCalsTx1QEC_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_TX1_QEC_TRACKING; }
                if (trackingCals1.TrkCalsTx2QEC_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_TX2_QEC_TRACKING; }
                if (trackingCals1.TrkCalsOrx1QEC_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_ORX1_QEC_TRACKING; }
                if (trackingCals1.TrkCalsOrx2QEC_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_ORX2_QEC_TRACKING; }
                if (trackingCals1.TrkCalsRx1Hd2_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_RX1_HD2_TRACKING; }
                if (trackingCals1.TrkCalsRx2Hd2_value) { trkCalMask |= (ushort)ADI_TALISE_TRACKING_CALS.ADI_TALISE_TC_RX2_HD2_TRACKING; }

                apiCalls.API_TrackingCals(trkCalMask);

                // The HD2 polarity is sent only when Rx1 or Rx2 HD2 tracking is in the mask.
                if (trackingCals1.TrkCalsRx1Hd2_value || trackingCals1.TrkCalsRx2Hd2_value)
                {
                    apiCalls.API_HD2PosNeg(trackingCals1.TrkCalsHd2PosNeg_value);
                }
            }
            catch (Exception error)
            {
                apiCalls.API_LogGUIException(error);
                // Flags the programming error before rethrowing; the new InvalidOperationException
                // keeps only the message, and the original was logged above.
                errorProgramming = 1;
                throw new InvalidOperationException(error.Message);
            }
        }

        /// <summary>
        /// Sends the DAC boost value from the same control InitTalise passes to API_InitTalise; a
        /// failure sets errorProgramming and is rethrown as InvalidOperationException.
        /// </summary>
        private void DacBoost()
        {
            try
            {
                apiCalls.API_DacBoost(dacBoost1.DAC_BOOST_value);
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
                errorProgramming = 1;
                throw new InvalidOperationException(err.Message);
            }
        }
        /// <summary>
        /// Builds the init calibration mask from two sources, the initCals1 control and the
        /// checkboxes on this page, then sends it in one API_InitCals call.
        /// </summary>
        private void initCals()
        {
            try
            {
                UInt32 initCalMask = 0;
                if (initCals1.InitCalsRxQEC_value) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_RX_QEC_INIT; }
                if (initCals1.InitCalsTxQEC_value) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TX_QEC_INIT; }
                if (initCals1.InitCalsInTxLOL_value) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TX1_LOL; }
                if (initCals1.InitCalsExTxLOL_value) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TX2_LOL; }
                if (initCals1.InitCalsRxPhaseCor_value) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_RX_LO_PHASE_INIT; }

                // These page checkboxes add bits independently of initCals1, so a calibration is
                // included if either source selects it.
                if (cbTxBBFilter.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TX_BB_FILTER; }
                if (cbAdcTuner.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_ADC_TUNER; }
                if (cbTia3dbCorner.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TIA_3DB_CORNER; }
                if (cbDCOffset.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_DC_OFFSET; }
                if (cbTxAttenDelay.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TX_ATTEN_DELAY; }
                if (cbRxGainDelay.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_RX_GAIN_DELAY; }
                if (cbFlashCal.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_FLASH_CAL; }
                if (cbRxLoDelay.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_RX_LO_DELAY; }
                if (cbPathDelay.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_PATH_DELAY; }
                if (cbLoopBackRxLo.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_LOOPBACK_RX_LO_DELAY; }
                if (cbLoopbackRxRxQEC.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_LOOPBACK_RX_RX_QEC_INIT; }
                if (cbOrxTcal.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_ADC_TEMP_COMPENSATION; }
                if (cbOrxStitching.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_ADC_STITCHING; }
                if (cbTxHd2Cal.Checked) { initCalMask |= (UInt32)ADI_TALISE_INIT_CALS.ADI_TALISE_TX_HD2; }

                apiCalls.API_InitCals(initCalMask);
            }
            catch (Exception error)
            {
                apiCalls.API_LogGUIException(error);

                string status = string.Empty;
                string errMsg = string.Empty;

                // The init calibration status is read only after a failure; non-empty text from
                // the API is shown to the user, otherwise a generic message points to the log.
                status = apiCalls.API_GetInitCals();
                errorProgramming = 1;

                // Status Will exist if the error is created in the API
                if (status != string.Empty)
                {
                    errMsg = "The following error occured during Initialisation:\n" + status.ToString();
                }
                else
                {
                    errMsg = "An error occured while programming the device. Please see the log window for more details";
                }
                MessageBox.Show(errMsg,
                                "Init Cals Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // Rethrows as InvalidOperationException after the message box, so the caller stops
                // after the user dismisses the dialog.
                throw new InvalidOperationException(error.Message);
            }
        }
    }
}
