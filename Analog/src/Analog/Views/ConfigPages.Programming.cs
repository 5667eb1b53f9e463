/*
 * Programs the attached board from this configuration page on a background worker, then brings the
 * rest of the GUI in line on the UI thread. bgw_DoWork opens a script session to this view's TCP
 * address and port, fills the board grid, and then runs a fixed sequence: clock device if needed,
 * API structures and NCO, JESD, transceiver, init cals, framer and deframer setup for the selected
 * device, tracking cals, data formatter, gains and attenuation, and an ARM version check. A false
 * result from clock or structure setup, or any exception, sets the shared errorProgramming field
 * to 1. bgw_RunWorkerCompleted always stops the script and re-enables the menu, but it locks other
 * views, writes script or InitC files, shows sync status and saves settings only when that field
 * is still 0. The worker reads and writes controls through Invoke, and the control handlers send
 * radio on/off, dump memory, snap Tx attenuation to 0.05 dB steps and react to device changes.
 */
#region Using Directives

using ConfigTemplate.UserControls.FloatingPoint;
using ConfigTemplate.UserControls.RxDdc;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using AdiCmdServerClient;
using TaliseApiCommands;
using DataClass;
using System.Configuration;
using Analog.Generic;
using Com.Analog.Talise.SaveScript;
using Com.Analog.Talise.MemoryDump;

#endregion

namespace Analog.Views
{
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        #region Private Methods
        //background worker. This operation runs when bgw.RunWorkerAsync() is called
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The outer try catches anything not handled by the inner try further down, so any
            // exception in the sequence is logged and marked as a failure instead of escaping the
            // worker.
            try
            {
                // The status bar stays paused for the whole programming run and is resumed only in
                // bgw_RunWorkerCompleted, which runs whether this method succeeds, returns early
                // or catches an exception.
                PauseStatusBar(true);

                //i've added an arbitrary delay to ensure subsequent functions have the luxury of the CPU and bus
                //without danger of being bumped off by another thread (i.e. the recovery action)
                //XVC drivers are finnicky especially on low latency loop back
                System.Threading.Thread.Sleep(250);

                // Starts false and is set only by initStructures, so the JESD, transceiver and
                // calibration steps run only when structure setup returned true.
                bool isInitSuccessful = false;
                // Reset at the start of each run so that a failure left over from an earlier run
                // does not make bgw_RunWorkerCompleted report an error for this one.
                errorProgramming = 0;

                // The view registered under viewName supplies the TCP address and port for the
                // script session, and API_StopScript in bgw_RunWorkerCompleted ends that session.
                IViewsInterface viewsInspector = ViewsMEFHandler.Instance.GetViewFromConfigViews(viewName);
                apiCalls.API_StartScript(viewsInspector.TCP_Address.ToString(), viewsInspector.PortNum);
                // Tx data is stopped before anything is reprogrammed, once the script session is
                // open.
                apiCalls.API_StopTxData();

                // The board reports itself: its labels are filled and the tree shows its devices.
                string[] boardInfo = apiCalls.API_GetBoardInfo();
                // Invoke runs the delegate on the UI thread and blocks the worker until it
                // returns, so the grid and tree are filled before programming continues.
                this.Invoke((MethodInvoker)(() =>
                {
                    // Entry i goes into column 1 of row i, so the grid needs at least as many rows
                    // as boardInfo has entries; an extra entry throws, and the outer catch turns
                    // that into a programming error.
                    for (int i = 0; i < boardInfo.Length; i++)
                    {
                        dgvBoardInfo[1, i].Value = boardInfo[i];
                    }
                    // Rebuilds the tree view after the board info is in place, still on the UI
                    // thread.
                    InitTreeView(1);
                }));

                #region Block to Check Subchannel Mode
                // DDC modes 4, 5, 6 and 7 start the graph at zero; every other mode gets a span
                // centred on zero.
                if (RxProfile.DdcMode == 4 || RxProfile.DdcMode == 7 || RxProfile.DdcMode == 5 || RxProfile.DdcMode == 6)
                {
                    graphMinValue = 0;
                }
                else
                {
                    // Half the Rx sampling rate, negated: a rate of 200 gives a minimum of -100.
                    // The division and negation happen before the cast to decimal.
                    graphMinValue = (decimal)-(taliseVariables.RxSamplingRate / 2);
                }
                #endregion

                #region AD9528 Clocking Device
               
                //if statement to program AD9528. All CGEM Boards are using this clocking device
                if (taliseVariables.BoardType.Contains("CE") || replaceText.ProgramDevice == PlaceHolder.UserInstruction.InitC)
                {
                    // Runs for boards whose type contains "CE" and whenever an InitC file is being
                    // produced. A false result ends the worker at once, skipping every later step.
                    if (!initAD9528())
                    {
                        // Set before the return so that bgw_RunWorkerCompleted shows the error
                        // dialog and skips the follow-up work.
                        errorProgramming = 1;
                        TalupdateProgressBar("Error: See Log File for details", 150);
                        return;
                    }
                }
                #endregion

                #region Init API Structures
                // Progress moves through 0, 20, 40, 60, 80 and 100 as each stage begins, and error
                // paths pass 150 instead.
                TalupdateProgressBar("Initialising Structures", 0);
                isInitSuccessful = initStructures();
                // initNco runs whether or not initStructures succeeded, and it runs before the
                // isInitSuccessful check.
                initNco();
                #endregion

                if (isInitSuccessful)
                {
                    #region Init JESD
                    TalupdateProgressBar("Initialising JESD", 20);
                    InitJESD();
                    #endregion

                    #region Init Transceiver                  
                    // Starts empty and is set inside the Invoke, which blocks until the UI thread
                    // has read the combo box, so the value is ready for the next line. A null
                    // SelectedItem throws, and the outer catch handles it.
                    string selectedString = "";
                    this.Invoke((MethodInvoker)(() =>
                        {
                            selectedString = cbDevice.SelectedItem.ToString();
                        }));
                    TalupdateProgressBar("Initialising " + selectedString, 40);
                    InitTalise();
                    #endregion

                    #region Debug Mode
                    // In ARM debug mode a fixed FPGA register value is written. The message box
                    // then blocks the worker until it is acknowledged, so init cals do not start
                    // until the user confirms.
                    if (cbDebugArm.Checked)
                    {
                        apiCalls.API_FpgaWrite(0x100, 0x05000001);
                        MessageBox.Show("Please Conect JTAG Interface", "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    #endregion
                    #region Init Cals
                    TalupdateProgressBar("Running Init Cals", 60);
                    // Each API_AddHeader call marks, through the API, the name of the section that
                    // follows: "InitCals", "Framer/Deframer" and later "Tracking Cals".
                    apiCalls.API_AddHeader("InitCals");
                    initCals();
                    #endregion
                    #region Framer Deframer Select
                    apiCalls.API_AddHeader("Framer/Deframer");

                    // The device, observation channel and framer combo texts are each read on the
                    // UI thread through a blocking Invoke. The blocks below compare these plain
                    // strings to fixed texts, so the combo items must match them exactly.
                    string deviceSelect = string.Empty;
                    this.Invoke((MethodInvoker)(() =>
                        {
                            deviceSelect = cbDevice.Text;
                        }));

                    string obsChannelSelect = string.Empty;
                    this.Invoke((MethodInvoker)(() =>
                        {
                            obsChannelSelect = cbObsRxChanSel.Text;
                        }));

                    // Holds the deframer chosen by the "-2" or transceiver block for the later
                    // API_SetDacXbar call. If only the "-1" block runs, it keeps the enum's
                    // default value.
                    Talise.DeframerSelect DeframerSelect = new Talise.DeframerSelect();

                    // These three device checks are separate if statements, not else-if, so a
                    // device text containing more than one marker runs every matching block in
                    // turn.
                    if (deviceSelect.Contains("-2"))
                    {
                        string delFramer = string.Empty;
                        this.Invoke((MethodInvoker)(() =>
                        {
                            delFramer = cbOrxFramer.Text;
                        }));
                        string delDeframer = string.Empty;
                        this.Invoke((MethodInvoker)(() =>
                        {
                            delDeframer = cbDeframer.Text;
                        }));

                        Talise.FramerSelect FramerSelect = new Talise.FramerSelect();
                        FpgaTalise.FpgaFramerSelect FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_0;
                        Talise.DeframerSelect Select = new Talise.DeframerSelect();
                        FpgaTalise.FpgaDeframerSelect FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;

                        // Each device deframer is paired with an FPGA framer: A with FRAMER_0 and
                        // B with FRAMER_1. Text matching none of the cases keeps the default
                        // deframer value and FRAMER_0.
                        if (delDeframer.Equals("Deframer A"))
                        {
                            Select = Talise.DeframerSelect.DEFRAMER_A;
                            FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_0;
                        }
                        else if (delDeframer.Equals("Deframer B"))
                        {
                            Select = Talise.DeframerSelect.DEFRAMER_B;
                            FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_1;
                        }
                        else if (delDeframer.Equals("Deframer A and B"))
                        {
                            Select = Talise.DeframerSelect.DEFRAMER_A;
                            FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_0;
                        }
                        DeframerSelect = Select;
                        // The deframer is set up before any framer, and API_FinalSysref is called
                        // last in every branch.
                        apiCalls.API_SetupTalDeframer(Select, FpgaFramerSelect);

                        // check if the obsrx channel select value is not observation session off
                        if (obsChannelSelect != "Observation Off")
                        {
                            // set the select and fpga framer select equal to what ever is set in framer combo
                            if (delFramer.Equals("Framer A"))
                            {
                                FramerSelect = Talise.FramerSelect.FRAMER_A;
                                FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;

                            }
                            else if (delFramer.Equals("Framer B"))
                            {
                                FramerSelect = Talise.FramerSelect.FRAMER_B;
                                FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_1;
                            }
                            else if (delFramer.Equals("Framer A and B"))
                            {
                                FramerSelect = Talise.FramerSelect.FRAMER_A_AND_B;
                                FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0_AND_1;
                            }
                            apiCalls.API_SetupTalFramer(FramerSelect, FpgaDeframerSelect);
                            // API_FinalSysref receives the framer and deframer as their enum
                            // names; a null argument stands for a side that is not set up in this
                            // branch.
                            apiCalls.API_FinalSysref(FramerSelect.ToString(), Select.ToString());
                        }

                        else //else check if the obsrx channel select value is observation session off
                        {
                            apiCalls.API_FinalSysref(null, Select.ToString());
                        }
                    }
                    // The "-1" branch sets up only a device framer, from cbFramer, and sends no
                    // deframer to API_FinalSysref. Text matching none of the cases keeps the
                    // initial FRAMER_B and DEFRAMER_0.
                    if (deviceSelect.Contains("-1"))
                    {
                        string delFramer = string.Empty;
                        this.Invoke((MethodInvoker)(() =>
                        {
                            delFramer = cbFramer.Text;

                        }));

                        Talise.FramerSelect FramerSelect = Talise.FramerSelect.FRAMER_B;
                        FpgaTalise.FpgaDeframerSelect FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;

                        if (delFramer.Equals("Framer A"))
                        {
                            FramerSelect = Talise.FramerSelect.FRAMER_A;
                            FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;
                        }
                        else if (delFramer.Equals("Framer B"))
                        {
                            FramerSelect = Talise.FramerSelect.FRAMER_B;
                            FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_1;
                        }
                        else if (delFramer.Equals("Framer A and B"))
                        {
                            FramerSelect = Talise.FramerSelect.FRAMER_A;
                            FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;
                        }

                        apiCalls.API_SetupTalFramer(FramerSelect, FpgaDeframerSelect);
                        apiCalls.API_FinalSysref(FramerSelect.ToString(), null);

                    }

                    // The transceiver branch reads three combos: cbDeframer for the deframer, and
                    // both cbFramer and cbOrxFramer to decide which device framers are enabled.
                    if (deviceSelect.Contains("9379") || deviceSelect.Contains(GuiVersions.TDD_ADRV9009))
                    {
                        string delFramer = string.Empty;
                        this.Invoke((MethodInvoker)(() =>
                        {
                            delFramer = cbFramer.Text;
                        }));
                        string delDeframer = string.Empty;
                        this.Invoke((MethodInvoker)(() =>
                        {
                            delDeframer = cbDeframer.Text;
                        }));
                        string delOrxFramer = string.Empty;
                        this.Invoke((MethodInvoker)(() =>
                        {
                            delOrxFramer = cbOrxFramer.Text;
                        }));

                        Talise.FramerSelect FramerSelect = new Talise.FramerSelect();
                        FpgaTalise.FpgaFramerSelect FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_0;
                        Talise.DeframerSelect Select = new Talise.DeframerSelect();
                        FpgaTalise.FpgaDeframerSelect FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;

                        // Uses the same deframer-to-FPGA-framer pairing as the "-2" branch: A with
                        // FRAMER_0 and B with FRAMER_1.
                        if (delDeframer.Equals("Deframer A"))
                        {
                            Select = Talise.DeframerSelect.DEFRAMER_A;
                            FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_0;
                        }
                        else if (delDeframer.Equals("Deframer B"))
                        {
                            Select = Talise.DeframerSelect.DEFRAMER_B;
                            FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_1;
                        }
                        else if (delDeframer.Equals("Deframer A and B"))
                        {
                            Select = Talise.DeframerSelect.DEFRAMER_A;
                            FpgaFramerSelect = FpgaTalise.FpgaFramerSelect.FRAMER_0;
                        }
                        DeframerSelect = Select;
                        apiCalls.API_SetupTalDeframer(Select, FpgaFramerSelect);
                        // With observation off, only the Rx framer counts: "Framer A" selects
                        // framer A with DEFRAMER_0, and any other text selects framer B with
                        // DEFRAMER_1.
                        if (obsChannelSelect == "Observation Off")
                        {

                            if (delFramer.Equals("Framer A"))
                            {
                                FramerSelect = Talise.FramerSelect.FRAMER_A;
                                FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;
                            }
                            else
                            {
                                FramerSelect = Talise.FramerSelect.FRAMER_B;
                                FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_1;
                            }

                        }
                        else
                        {
                            // With observation on and different Rx and ORx framers, for example Rx
                            // on "Framer A" and ORx on "Framer B", both framers are enabled with
                            // FRAMER_A_AND_B and DEFRAMER_0_AND_1. If both texts are the same,
                            // that single framer is used.
                            if (delOrxFramer != delFramer)
                            {
                                FramerSelect = Talise.FramerSelect.FRAMER_A_AND_B;
                                FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0_AND_1;
                            }                            
                            else
                            {
                                if (delOrxFramer.Equals("Framer A"))
                                {
                                    FramerSelect = Talise.FramerSelect.FRAMER_A;
                                    FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_0;
                                }
                                else
                                {
                                    FramerSelect = Talise.FramerSelect.FRAMER_B;
                                    FpgaDeframerSelect = FpgaTalise.FpgaDeframerSelect.DEFRAMER_1;
                                }

                                // This fixed FPGA register write is made only when observation is
                                // on and the Rx and ORx paths share one framer.
                                apiCalls.API_FpgaWrite(0x300, 0x00070000);
                            }
                        }
                        apiCalls.API_SetupTalFramer(FramerSelect, FpgaDeframerSelect);
                        apiCalls.API_FinalSysref(FramerSelect.ToString(), Select.ToString());
                    }
                    #endregion

                    //  Exception handle after 1 full sequence run
                    //   encountered in multiple sessions with latency or other bus traffic
                    //   XVC failures pause attempts to complete and 
                    //   user cannot recover without restarting the software
                    try
                    {
                        #region Tracking Cals
                        // An exception from here to the ARM check is caught by the inner catch,
                        // which logs it, sets errorProgramming and shows the error on the progress
                        // bar.
                        TalupdateProgressBar("Running Tracking Cals", 80);
                        apiCalls.API_AddHeader("Tracking Cals");
                        TrackingCals();
                        #endregion

                        // The formatter is configured after tracking cals and before gains;
                        // SetupFormatter itself does nothing for "-2" devices.
                        SetupFormatter(deviceSelect);

                        #region Setup Gains
                        if (deviceSelect.Contains("-1") == true)
                        {
                            // Rx gains come from taliseVariables, but Tx attenuation is taken from
                            // the grid at this point, so the values last typed into
                            // dgvTxAttenuation are what get programmed.
                            apiCalls.API_SetRx1Gain(taliseVariables.Rx1Gain);
                            apiCalls.API_SetRx2Gain(taliseVariables.Rx2Gain);
                        }

                        if (deviceSelect.Contains("-2") == true)
                        {
                            apiCalls.API_SetObsGain(Talise.ObsRxChannel.OBSRX_CHANNEL_1, taliseVariables.ObsRx1Gain);
                            apiCalls.API_SetObsGain(Talise.ObsRxChannel.OBSRX_CHANNEL_2, taliseVariables.ObsRx2Gain);

                            // Column 1, rows 0 and 1, hold Tx1 and Tx2 attenuation. They are
                            // stored in taliseVariables before being sent, so later readers see
                            // the programmed values. A null cell converts to 0.
                            taliseVariables.Tx1Attenuation = Convert.ToDouble(dgvTxAttenuation[1, 0].Value);
                            taliseVariables.Tx2Attenuation = Convert.ToDouble(dgvTxAttenuation[1, 1].Value);

                            apiCalls.API_SetTx1Attenuation(taliseVariables.Tx1Attenuation);
                            apiCalls.API_SetTx2Attenuation(taliseVariables.Tx2Attenuation);
                        }

                        // The transceiver device sets both Rx gains, both ObsRx gains and both Tx
                        // attenuations, which combines the "-1" and "-2" cases.
                        if (deviceSelect.Contains("9379") || deviceSelect.Contains(GuiVersions.TDD_ADRV9009))
                        {
                            apiCalls.API_SetRx1Gain(taliseVariables.Rx1Gain);
                            apiCalls.API_SetRx2Gain(taliseVariables.Rx2Gain);
                            apiCalls.API_SetObsGain(Talise.ObsRxChannel.OBSRX_CHANNEL_1, taliseVariables.ObsRx1Gain);
                            apiCalls.API_SetObsGain(Talise.ObsRxChannel.OBSRX_CHANNEL_2, taliseVariables.ObsRx2Gain);

                            taliseVariables.Tx1Attenuation = Convert.ToDouble(dgvTxAttenuation[1, 0].Value);
                            taliseVariables.Tx2Attenuation = Convert.ToDouble(dgvTxAttenuation[1, 1].Value);

                            apiCalls.API_SetTx1Attenuation(taliseVariables.Tx1Attenuation);
                            apiCalls.API_SetTx2Attenuation(taliseVariables.Tx2Attenuation);
                        }
                        #endregion

                        // The success message is shown before the ARM version check and the b0Bug
                        // step, and an exception in either of them replaces it with the error
                        // text.
                        TalupdateProgressBar("Programmed Successfully", 100);

                        // Read from the application's configuration file. It is used only in the
                        // version check below, which needs the key to be present; a missing key
                        // throws there and the inner catch reports a programming error.
                        string version = System.Configuration.ConfigurationManager.AppSettings["ARM_VERSION"];

                        #region Fetch and Verify Arm Version
                        // The ARM version is checked only for a normal program run. Script and
                        // InitC generation runs skip it.
                        if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.None)
                        {
                            au = AutoUpdate.Instance;

                            string s = au.AppArmVersion;
                            // A "(" after the first character marks a test build. An index of 0 or
                            // -1 counts as a normal build.
                            int index = s.IndexOf("(");

                            if (index > 0)
                            {
                                if (s.Contains("Debug"))
                                {
                                    DisplayArmTestBuild(true, "***ARM Debug***");
                                }
                                else
                                {
                                    DisplayArmTestBuild(true, "***ARM Test Object***");
                                }
                                // Keeps only the text before "(". For "A.B (Debug)" the Debug
                                // banner is shown, s becomes "A.B " and the split below yields
                                // "A.B".
                                s = s.Substring(0, index);
                            }
                            else
                            {
                                DisplayArmTestBuild(false, string.Empty);
                            }

                            // The first word of the ARM version only has to appear somewhere
                            // inside ARM_VERSION, since Contains is a substring match. A mismatch
                            // only warns and does not set errorProgramming.
                            if (!version.Contains(s.Split(' ')[0]))
                            {
                                MessageBox.Show("This GUI (" + au.AppVerMajor + ") does not Support the Arm Version being used (" + au.AppArmVersion + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            }
                        }
                        #endregion

                        if (b0Bug)
                        {
                            // Uses the deframer saved from the framer/deframer step above, so this
                            // call must stay after that step.
                            apiCalls.API_SetDacXbar(DeframerSelect);
                        }

                    }
                    catch (Exception ex)
                    {
                        errorProgramming = 1;
                        apiCalls.API_LogGUIException(ex);
                        TalupdateProgressBar("Error: See Log File for details", 150);
                    }
                }

                else
                {
                    // A false result from initStructures is not logged here; it only marks the run
                    // as failed and shows the error text.
                    errorProgramming = 1;
                    TalupdateProgressBar("Error: See Log File for details", 150);
                }
            }
            catch (Exception ex)
            {
                errorProgramming = 1;
                apiCalls.API_LogGUIException(ex);
                // Progress is reported as 100 before the error text, and only in this outer catch.
                updateProgressBar.ReportProgress(100);
                TalupdateProgressBar("Error: See Log File for details", 150);
            }
        }

        /// <summary>
        /// Configures the data formatter options on FPGA
        /// </summary>
        /// <param name="deviceSelect"></param>
        private void SetupFormatter(string deviceSelect)
        {
            // Devices whose text contains "-2" get no formatter configuration at all, because the
            // first branch is empty.
            if (deviceSelect.Contains("-2") == true)
            {

            }
            else
            {
                // Each switch below maps a display string from floatingPoint1 to an enum or flag.
                // A string matching none of the cases leaves that field as the constructor set it.
                TaliseRxDataFormat fpFormat = new TaliseRxDataFormat();

                #region Setup Format Configuration
                // The format mode chosen here also decides, after the formatter is sent, whether a
                // gain table file is loaded.
                switch (floatingPoint1.FpMode)
                {
                    case "GainWithNoCompensation":
                        {
                            fpFormat.FormatSelect = TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_10_BIT_IQ;
                            break;
                        }
                    case "FloatingPoint":
                        {
                            fpFormat.FormatSelect = TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_FLOATING_POINT;
                            break;
                        }
                    case "IntSlicerNoGpio":
                        {
                            fpFormat.FormatSelect = TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_INTEGER_NO_GPIO;
                            break;
                        }
                    case "IntSlicer":
                        {
                            fpFormat.FormatSelect = TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_INTEGER_WITH_GPIO;
                            break;
                        }
                    case "ExtSlicer":
                        {
                            fpFormat.FormatSelect = TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_EXT_SLICER;
                            break;
                        }
                }

                switch (floatingPoint1.Exponent)
                {
                    case "Two Bits":
                        {
                            fpFormat.FpNumExpBits = TaliseRxDataFormat.FpExponentModes.TALISE_FP_2_EXP_BITS;
                            break;
                        }
                    case "Three Bits":
                        {
                            fpFormat.FpNumExpBits = TaliseRxDataFormat.FpExponentModes.TALISE_FP_3_EXP_BITS;
                            break;
                        }
                    case "Four Bits":
                        {
                            fpFormat.FpNumExpBits = TaliseRxDataFormat.FpExponentModes.TALISE_FP_4_EXP_BITS;
                            break;
                        }
                    case "Five Bits":
                        {
                            fpFormat.FpNumExpBits = TaliseRxDataFormat.FpExponentModes.TALISE_FP_5_EXP_BITS;
                            break;
                        }
                }

                switch (floatingPoint1.Round)
                {
                    case "Round To Even":
                        {
                            fpFormat.FpRoundMode = TaliseRxDataFormat.FpRoundingModes.TALISE_FP_ROUND_TO_EVEN;
                            break;
                        }
                    case "Round Towards Positive":
                        {
                            fpFormat.FpRoundMode = TaliseRxDataFormat.FpRoundingModes.TALISE_FP_ROUND_UP;
                            break;
                        }
                    case "Round Towards Negative":
                        {
                            fpFormat.FpRoundMode = TaliseRxDataFormat.FpRoundingModes.TALISE_FP_ROUND_DOWN;
                            break;
                        }
                    case "Round Towards Zero":
                        {
                            fpFormat.FpRoundMode = TaliseRxDataFormat.FpRoundingModes.TALISE_FP_ROUND_TO_ZERO;
                            break;
                        }
                    case "Round From Even":
                        {
                            fpFormat.FpRoundMode = TaliseRxDataFormat.FpRoundingModes.TALISE_FP_ROUND_AWAY_FROM_ZERO;
                            break;
                        }
                }
                // Rx1 and Rx2 use the same eight attenuation strings in 6 dB steps from 24 dB down
                // to -18 dB, but each has its own setting.
                switch (floatingPoint1.Rx1Atten)
                {
                    case "24 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_24DB_ATTEN;
                            break;
                        }
                    case "18 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_18DB_ATTEN;
                            break;
                        }
                    case "12 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_12DB_ATTEN;
                            break;
                        }
                    case "6 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_6DB_ATTEN;
                            break;
                        }
                    case "0 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_0DB_ATTEN;
                            break;
                        }
                    case "-6 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_NEG_6DB_ATTEN;
                            break;
                        }
                    case "-12 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_NEG_12DB_ATTEN;
                            break;
                        }
                    case "-18 dB Attenuation":
                        {
                            fpFormat.FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_NEG_18DB_ATTEN;
                            break;
                        }
                }
                switch (floatingPoint1.Rx2Atten)
                {
                    case "24 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_24DB_ATTEN;
                            break;
                        }
                    case "18 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_18DB_ATTEN;
                            break;
                        }
                    case "12 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_12DB_ATTEN;
                            break;
                        }
                    case "6 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_6DB_ATTEN;
                            break;
                        }
                    case "0 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_0DB_ATTEN;
                            break;
                        }
                    case "-6 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_NEG_6DB_ATTEN;
                            break;
                        }
                    case "-12 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_NEG_12DB_ATTEN;
                            break;
                        }
                    case "-18 dB Attenuation":
                        {
                            fpFormat.FpRx2Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_NEG_18DB_ATTEN;
                            break;
                        }
                }
                // Only "Yes" and "No" are recognised; any other text leaves FpHideLeadingOne
                // unchanged.
                switch (floatingPoint1.HideLeadingOne)
                {
                    case "Yes":
                        {
                            fpFormat.FpHideLeadingOne = 1;
                            break;
                        }
                    case "No":
                        {
                            fpFormat.FpHideLeadingOne = 0;
                            break;
                        }
                }
                switch (floatingPoint1.IntEmbeddedBits)
                {
                    case "Embed1SlicerBitAtLsb":
                        {
                            fpFormat.IntEmbeddedBits = TaliseRxDataFormat.EmbeddedBits.EMBED_1_SLICER_BIT_AT_LSB;
                            break;
                        }
                    case "Embed1SlicerBitAtMsb":
                        {
                            fpFormat.IntEmbeddedBits = TaliseRxDataFormat.EmbeddedBits.EMBED_1_SLICER_BIT_AT_MSB;
                            break;
                        }
                    case "Embed2SlicerBitsAtLsb":
                        {
                            fpFormat.IntEmbeddedBits = TaliseRxDataFormat.EmbeddedBits.EMBED_2_SLICER_BITS_AT_LSB;
                            break;
                        }
                    case "Embed2SlicerBitsAtMsb":
                        {
                            fpFormat.IntEmbeddedBits = TaliseRxDataFormat.EmbeddedBits.EMBED_2_SLICER_BITS_AT_MSB;
                            break;
                        }
                    case "NoEmbeddedSlicerBits":
                        {
                            fpFormat.IntEmbeddedBits = TaliseRxDataFormat.EmbeddedBits.NO_EMBEDDED_SLICER_BITS;
                            break;
                        }
                }
                switch (floatingPoint1.IntSampleResolution)
                {
                    case "Integer12Bit2sComp":
                        {
                            fpFormat.IntSampleResolution = TaliseRxDataFormat.IntSampleRes.INT_12_BIT_2s_COMPLIMENT;
                            break;
                        }
                    case "Integer12BitSigned":
                        {
                            fpFormat.IntSampleResolution = TaliseRxDataFormat.IntSampleRes.INT_12_BIT_SIGNED;
                            break;
                        }
                    case "Integer16Bit2sComp":
                        {
                            fpFormat.IntSampleResolution = TaliseRxDataFormat.IntSampleRes.INT_16_BIT_2s_COMPLIMENT;
                            break;
                        }
                    case "Integer16BitSigned":
                        {
                            fpFormat.IntSampleResolution = TaliseRxDataFormat.IntSampleRes.INT_16_BIT_SIGNED;
                            break;
                        }
                    case "Integer24Bit2sComp":
                        {
                            fpFormat.IntSampleResolution = TaliseRxDataFormat.IntSampleRes.INT_24_BIT_2s_COMPLIMENT;
                            break;
                        }
                    case "Integer24BitSigned":
                        {
                            fpFormat.IntSampleResolution = TaliseRxDataFormat.IntSampleRes.INT_24_BIT_SIGNED;
                            break;
                        }
                }
                #endregion

                // The formatter is sent first; only afterwards, for the integer and external
                // slicer modes, is a gain table loaded for both Rx channels.
                apiCalls.API_SetFloatingPointFormatter(fpFormat);

                if ((fpFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_EXT_SLICER) ||
                    (fpFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_INTEGER_WITH_GPIO) ||
                    (fpFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.TALISE_RX_FORMAT_INTEGER_NO_GPIO))
                {
                   // The path is taken from the text box on floatingPoint1 as typed, and the table
                   // is loaded for both channels at once through TALISE_RX1RX2.
                   apiCalls.API_LoadGainTable(floatingPoint1.tbLoadFile.Text, Talise.RxChannel.TALISE_RX1RX2);
                }
            }
        }
        /// <summary>
        /// writes ddc phase offset values needed for band A NCO
        /// </summary>
        private void initNco()
        {
            // When enableNco is set, the band A signal bandwidth, centre frequency and two NCO
            // values from rxDdcResponse1 are sent, with zeros in the remaining four arguments.
            // Otherwise all eight arguments are zero.
            if (enableNco == true)
            {
                apiCalls.API_InitNco(rxDdcResponse1.BandASignalBW, rxDdcResponse1.BandACenterFreq, rxDdcResponse1.BandANco1, rxDdcResponse1.BandANco2, 0, 0, 0, 0);
            }
            else
            {
                apiCalls.API_InitNco(0, 0, 0, 0, 0, 0, 0, 0);
            }
        }

        //when the background worker is done executing (program successfully has completed), RunWorkerCompleted is called
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // These steps run on every completion, failed or not: the menu is re-enabled, the
            // display and cursor are restored, the status bar is resumed and the script session
            // opened in bgw_DoWork is stopped.
            ParentForm.MainMenuStrip.Enabled = true;
            LockDisplay(true);
            Cursor = Cursors.Arrow;
            PauseStatusBar(false);
            apiCalls.API_StopScript();
            // The "Iron Python Script" view is unlocked even when programming failed.
            IViewsInterface viewsInspector = ViewsMEFHandler.Instance.GetViewFromConfigViews("Iron Python Script");
            viewsInspector.LockDisplay(true);
        
            // On failure the error is shown and nothing below this runs: the Tx, ObsRx, Rx and
            // switching views are left as they were, no script or InitC file is written, the sync
            // boxes keep their previous state and settings are not saved.
            if (errorProgramming == 1)
            {
                MessageBox.Show("Error Programming Device. Please ensure device is powered up correctly and configuration settings are correct", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        
        	#region Lock Controls in Tx and OrxRx Windows 
        	// Selection index 1 refreshes the Transmit and ObsRx views. The TDD/FDD Switching view
        	// gets LockDisplay(false), the opposite argument, and only on a normal program run.
        	if (cbDevice.SelectedIndex == 1)
            {
                IViewsInterface viewsInspectorTx = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
                viewsInspectorTx.LockDisplay(true);
                viewsInspectorTx.UpdateFrequencyInfo_AllViews();
                viewsInspectorTx.Update(false);
        
                IViewsInterface viewsInspectorObsRx = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data");
                viewsInspectorObsRx.LockDisplay(true);
                viewsInspectorObsRx.UpdateFrequencyInfo_AllViews();
                viewsInspectorObsRx.Update(false);
        
                if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.None)
                {
                    IViewsInterface viewsInspectorSwitch = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("TDD/FDD Switching");
                    viewsInspectorSwitch.LockDisplay(false);
                    viewsInspectorSwitch.UpdateFrequencyInfo_AllViews();
                    viewsInspectorSwitch.Update(false);
                }
            }
            #endregion
            #region Lock Controls in Receive Data Window
            // Selection index 0 refreshes only the Receive Data view, plus the switching view on a
            // normal program run.
            if (cbDevice.SelectedIndex == 0)
            {
                IViewsInterface viewsInspectorRx = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
                viewsInspectorRx.LockDisplay(true);
                viewsInspectorRx.UpdateFrequencyInfo_AllViews();
                viewsInspectorRx.Update(false);

                if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.None)
                {
                    IViewsInterface viewsInspectorSwitch = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("TDD/FDD Switching");
                    viewsInspectorSwitch.LockDisplay(false);
                    viewsInspectorSwitch.UpdateFrequencyInfo_AllViews();
                    viewsInspectorSwitch.Update(false);
                }
            }
            #endregion
            #region Lock Controls in Receive Data, Transmit Data, ObsRx Data Windows. 
            // Selection index 2 refreshes all four views, and here the switching view gets
            // LockDisplay(true) whatever ProgramDevice is.
            if (cbDevice.SelectedIndex == 2)
            {
                IViewsInterface viewsInspectorTx = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
                viewsInspectorTx.LockDisplay(true);
                viewsInspectorTx.UpdateFrequencyInfo_AllViews();
                viewsInspectorTx.Update(false);

                IViewsInterface viewsInspectorObsRx = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data");
                viewsInspectorObsRx.LockDisplay(true);
                viewsInspectorObsRx.UpdateFrequencyInfo_AllViews();
                viewsInspectorObsRx.Update(false);

                IViewsInterface viewsInspectorRx = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
                viewsInspectorRx.LockDisplay(true);
                viewsInspectorRx.UpdateFrequencyInfo_AllViews();
                viewsInspectorRx.Update(false);

                IViewsInterface viewsInspectorSwitch = ViewsMEFHandler.Instance.GetViewFromTransceiverViews("TDD/FDD Switching");
                viewsInspectorSwitch.LockDisplay(true);
                viewsInspectorSwitch.UpdateFrequencyInfo_AllViews();
                viewsInspectorSwitch.Update(false);
            }
            #endregion

            //hide or show clock tabs based on RFPLL VCO configuration
            OnValueChanged(new ValueChangedArgs(this.cbObsRxChanSel.Text.ToString()));

            // ProgramDevice holds one value, so at most one of these three outputs is produced.
            // The generic script is written with true or false, and the InitC file is written
            // separately.
            if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.Generic)
            {
                SaveScript save = SaveScript.Instance;
                save.GenerateGenericScriptFile(true);
            }
            if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.Write)
            {
                SaveScript save = SaveScript.Instance;
                save.GenerateGenericScriptFile(false);
            }
            if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.InitC)
            {
                SaveScript save = SaveScript.Instance;
                save.GenerateInitCFile();
            }

            //displays a green LED if the receive leg of device is synced. This checks the value of the ARM memory that is
            // written to when the arm has finished programming
            if (taliseVariables.RxSyncStatus == true)
            {
                // The Rx and Tx sync boxes simply mirror the two status flags in taliseVariables
                // after a successful run.
                cbFramerSync.Checked = true;
            }
            else
            {
                cbFramerSync.Checked = false;
            }
            //displays a green LED if the transmitt leg of device is synced. This checks the value of the ARM memory that is
            // written to when the arm has finished programming
            if (taliseVariables.TxSyncStatus == true)
            {
                cbDeframerSync.Checked = true;
            }
            else
            {
                cbDeframerSync.Checked = false;
            }

            //Update ACG Controls
            UpdateACGControls();

            //Save configuration settings
            SaveSettings();
            
        }         
        #endregion
        
        #region Control Events
        /// <summary>
        /// Each radio button sends a single API call and takes no other action.
        /// </summary>
        private void btRadioOn_Click(object sender, EventArgs e)
        {
            apiCalls.API_RadioOn();
        }
        private void btRadioOff_Click(object sender, EventArgs e)
        {
            apiCalls.API_RadioOff();
        }
        private void btMemDump_Click(object sender, EventArgs e)
        {
            // A new TaliseMemory is created on every click, and the memory is written to files
            // from it.
            TaliseMemory memory = new TaliseMemory();
            memory.SaveMemoryToFiles();
        }
        /// <summary>
        /// Whichever cell changed, both rows are snapped, and each row has its own try so a failure
        /// in row 0 does not stop row 1.
        /// </summary>
        private void dgvTxAttenuation_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            double attenValueChanged = 0;
            try
            {
                // Multiplying by 20 and taking the ceiling rounds up to the next 0.05 dB. For
                // example, 10.02 becomes 200.4, then 201, then 10.05.
                attenValueChanged = Convert.ToDouble(dgvTxAttenuation[1, 0].Value);
                //divide by 0.05dB and Round up to closest value
                // Only a changed value is written: Mono raises CellValueChanged on every write,
                // equal or not, which would call this handler without end.
                if (!((decimal)Math.Ceiling(attenValueChanged * 20) / 20).Equals(dgvTxAttenuation[1, 0].Value))
                dgvTxAttenuation[1, 0].Value =
                   (decimal)Math.Ceiling(attenValueChanged * 20) / 20;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Both catch blocks only log, so a bad entry stays in the cell as typed and the
                // handler carries on.
                apiCalls.API_LogGUIException(ex);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            try
            {
                // Row 1 holds Tx2 attenuation and is snapped to 0.05 dB steps in the same way as
                // row 0.
                attenValueChanged = Convert.ToDouble(dgvTxAttenuation[1, 1].Value);
                // Only a changed value is written: Mono raises CellValueChanged on every write,
                // equal or not, which would call this handler without end.
                if (!((decimal)Math.Ceiling(attenValueChanged * 20) / 20).Equals(dgvTxAttenuation[1, 1].Value))
                dgvTxAttenuation[1, 1].Value =
                   (decimal)Math.Ceiling(attenValueChanged * 20) / 20;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }
        private void cbDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects Rx, 1 selects Tx and 2 selects TDD. Any other index, including -1
            // when nothing is selected, calls none of them.
            if (cbDevice.SelectedIndex == 0)
            {
                RxChipSelected();
            }
            else if (cbDevice.SelectedIndex == 1)
            {
                TxChipSelected();
            }
            if (cbDevice.SelectedIndex == 2)
            {
                TddChipSelected();
            }
        }
        #endregion
    }
}
