/*
 * Wires up the Rx AGC panel, drives the frequency-hopping controls and their worker thread, checks
 * and programs GPIO pin usage, and provides temp-file helpers and a gain-table loader for the
 * ConfigPages view. BuildControls_AGC has to run before UpdateACGControls or any AGC event,
 * because they use the rules and values objects it creates. For GPIO, checkGpio clears
 * gpioCtrlClassIns and rebuilds it from the monitor-output, GPIO in/out and Rx gain-pin panels,
 * and programGpio then writes that shared state to the device through the Api singleton. For
 * frequency hopping, the Start/Stop click copies the UI values into a new FrequencyHppingThread
 * object and runs its ThreadProc. Its static oThread, isRunning and runMode fields are shared with
 * ResetThread and with the thread's end handler.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Collections.Generic; // for lists and dictionaries etc
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TaliseApiCommands;
using A = TaliseApiCommands.Api;
using Talise_enum = TaliseApiCommands.Talise_enum;
using TaliseDevice = AdiCmdServerClient.Talise;

namespace Analog.Views
{
    public partial class ConfigPages : UserControl, IConfigInterface, IViewsInterface
    {
        #region Rx AGC

        
        /// <summary>
        /// Connects ucRxAGC to the shared drawing box and help box, then creates the extended-rules
        /// and values helpers for RxProfile and hooks the mode and level events. Later calls such
        /// as UpdateACGControls expect these fields to be set.
        /// </summary>
        public void BuildControls_AGC()
        {
            ucRxAGC.pBxDrawing = pBxDrawing;
            ucRxAGC.tbxHelp = tbxHelp;
            ucRxAGC.DllAccess = "DllAccess";


            // The rules object is attached before the first ReCalcPmdMeasDurationUs call and
            // before the ModeChanged and LevelChanged hooks, so those handlers always find
            // ucRxAGC.agcExtendedRules set.
            rxExtendedRules = new AGCExtendedRules(ucRxAGC, RxProfile);
            ucRxAGC.agcExtendedRules = rxExtendedRules;
            ucRxAGC.agcExtendedRules.ReCalcPmdMeasDurationUs();
            ucRxAGC.ModeChanged += ucRxAGC_ModeChanged;
            ucRxAGC.LevelChanged += ucRxAGC_LevelChanged;
            
            rxAGCValues = new RxAGCValues(ucRxAGC, RxProfile);
            ucRxAGC.agcValues = rxAGCValues;
            

            // Defaults are loaded only after agcExtendedRules and agcValues are both attached to
            // the control.
            ucRxAGC.LoadDefaultDbValues();
            // The embedded newline puts each button caption on two lines.
            ucRxAGC.btnUpdate.Text = "Update\nRx chl";
            ucRxAGC.btnSave.Text = "Save\nRx chl";
            ucRxAGC.btnLoad.Text = "Load\nRx chl";
            
        }
        
                     
        /// <summary>
        /// Reads the chip into the AGC display, then gives both helper objects the current
        /// RxProfile. Any exception is logged and printed but not rethrown, so the caller continues
        /// either way.
        /// </summary>
        public void UpdateACGControls()
        {
            try
            {
                    ucRxAGC.ReadChipAndUpdateDisplay();

                // Only rxAGCValues is null-checked. Both helpers are created together in
                // BuildControls_AGC, so this test skips the profile refresh when that setup has
                // not run.
                if (rxAGCValues != null)
                {
                    rxAGCValues.Profile = RxProfile;
                    rxExtendedRules.Profile = RxProfile;
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine("Exception message: {0}", ex.Message);
            }
        }

        #region Sniffer AGC
        #endregion
        /// <summary>
        /// Sniffer AGC level and mode events are accepted and ignored. Both handlers return at
        /// once.
        /// </summary>
        private void ucSnifferAGC_LevelChanged(AGC.AgcLevel obj)
        {
            return;
        }



        private void ucSnifferAGC_ModeChanged(AGC.AgcMode obj)
        {
            return;
        }

        /// <summary>
        /// Applies the Advanced-level limits to the gain index spin boxes, then recalculates the
        /// PMD measurement duration. ModeChanged also calls this directly.
        /// </summary>
        private void ucRxAGC_LevelChanged(AGC.AgcLevel obj)
        {
            if (obj == AGC.AgcLevel.Advanced)
            {
                // Both limits are 195, and the & 0xff mask leaves that value unchanged because it
                // fits in a byte.
                Int16 RxMinMin = 195;
                Int16 RxMaxMax = 195;

                // Controls are looked up by their label text. A missing entry is skipped, and a
                // found one is assumed to be a NumericUpDown by the cast.
                Control ctrl = ucRxAGC.GetDictCtrl("AGC Rx1 Max Gain Index");
                if (ctrl != null)
                {
                    NumericUpDown numUpDn = (NumericUpDown)ctrl;
                    // Raising Minimum on a NumericUpDown also raises its Value when that is lower,
                    // so an index of, say, 100 becomes 195 here.
                    numUpDn.Minimum = (RxMaxMax & 0xff);
                }
                ctrl = ucRxAGC.GetDictCtrl("AGC Rx1 Min Gain Index");
                if (ctrl != null)
                {
                    NumericUpDown numUpDn = (NumericUpDown)ctrl;
                    numUpDn.Minimum = (RxMinMin & 0xff);
                }

                ctrl = ucRxAGC.GetDictCtrl("AGC Rx2 Max Gain Index");
                if (ctrl != null)
                {
                    NumericUpDown numUpDn = (NumericUpDown)ctrl;
                    numUpDn.Minimum = (RxMaxMax & 0xff);
                }
                ctrl = ucRxAGC.GetDictCtrl("AGC Rx2 Min Gain Index");
                if (ctrl != null)
                {
                    NumericUpDown numUpDn = (NumericUpDown)ctrl;
                    numUpDn.Minimum = (RxMinMin & 0xff);
                }

                // At Advanced level the observation-receiver gain index fields are disabled and
                // greyed out. Nothing in this method turns them back on for other levels.
                ctrl = ucRxAGC.GetDictCtrl("AGC ObsRx Max Gain Index");
                if (ctrl != null)
                {
                    ctrl.Enabled = false;
                    ctrl.BackColor = Color.LightGray;
                }
                ctrl = ucRxAGC.GetDictCtrl("AGC ObsRx Min Gain Index");
                if (ctrl != null)
                {
                    ctrl.Enabled = false;
                    ctrl.BackColor = Color.LightGray;
                }

            }
            // The recalculation runs on every level change, whether or not the level is Advanced.
            ucRxAGC.agcExtendedRules.ReCalcPmdMeasDurationUs();
        }

        /// <summary>
        /// Recalculates the PMD duration on a mode change, then re-applies the Advanced limits
        /// whenever the basic radio button is not checked. In that case the recalculation runs a
        /// second time inside ucRxAGC_LevelChanged.
        /// </summary>
        private void ucRxAGC_ModeChanged(AGC.AgcMode obj)
        {
            rxExtendedRules.ReCalcPmdMeasDurationUs();
            if (!ucRxAGC.rBtnBasic.Checked)
                ucRxAGC_LevelChanged(AGC.AgcLevel.Advanced);
        }
        #endregion

        #region FHM

        private void labelFHStartFreq_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With FPGA triggering the hop timing comes from the dwell time and run mode, so those
        /// controls are shown while this radio is checked and hidden otherwise. The
        /// external-trigger handler manages the GPIO pin list.
        /// </summary>
        private void radioButtonFHFPGATrig_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (((RadioButton)sender).Checked)
                {
                    numericUpDownFHDwellTime.Show();
                    labelFSDwellTime.Show();
                    groupBoxFHRunMode.Show();
                }
                else
                {
                    numericUpDownFHDwellTime.Hide();
                    labelFSDwellTime.Hide();
                    groupBoxFHRunMode.Hide();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Updating FH GUI controls: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the default hop state and attaches the input filters and validators. Exceptions are
        /// printed rather than thrown, so a failure part-way leaves the later handlers unattached.
        /// </summary>
        private void InitFH()
        {
            try
            {
                // Default selection: FPGA trigger, start/stop range mode and single hop. The GPIO
                // pin picker stays hidden until external trigger is chosen.
                radioButtonFHFPGATrig.Select();
                radioFHStartStop.Select();
                radioButtonSingleHop.Select();
                listBoxFHTrigPin.Hide();
                labelFHGpioPin.Hide();
                dataGridViewFH.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridViewFH_CellValidating);
                dataGridViewFH.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridViewFH_EditingControlShowing);

                // The three frequency boxes share one validator and one key filter. The validator
                // tells the step box apart by its Name.
                textBoxFHStartFreq.Validating += new CancelEventHandler(FHHopFreqtextBox_Validating);
                textBoxFHStopFreq.Validating += new CancelEventHandler(FHHopFreqtextBox_Validating);
                textBoxFHStepFreq.Validating += new CancelEventHandler(FHHopFreqtextBox_Validating);
                textBoxFHStartFreq.KeyPress += new KeyPressEventHandler(FHHopFreqtextBox_KeyPress);
                textBoxFHStopFreq.KeyPress += new KeyPressEventHandler(FHHopFreqtextBox_KeyPress);
                textBoxFHStepFreq.KeyPress += new KeyPressEventHandler(FHHopFreqtextBox_KeyPress);
                numericUpDownFHDwellTime.Validating += FHHopFreqSpinBox_Validating;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ErrorUpdating Initializing FH GUI controls: Error detail:" + ex.Message);
            }
        }

        #region FH Hoop List UI Functions
        /// <summary>
        /// Clamps hop-list frequencies, in MHz, typed into the first nine rows. Text that does not
        /// parse as an unsigned integer, including an empty cell, is left as typed. For example,
        /// 100 becomes 255, 7000 becomes 6000 and 2400 is kept.
        /// </summary>
        private void dataGridViewFH_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Rows 0 to 8 are clamped. Validating a cell in row 9 or later switches off
                // AllowUserToAddRows instead, so the grid stops offering a new row and values in
                // those rows are not clamped.
                if (e.RowIndex < 9)
                {
                    string newValue = (string)e.FormattedValue;
                    uint FreqValue = 0;
                    if (uint.TryParse((string)e.FormattedValue, out FreqValue))
                    {
                        if (FreqValue < 255)
                        {
                            // The clamped value is written to the cell and, where an editor is open
                            // (RefreshEdit returns true), to the editor, and the validation is
                            // cancelled: the grid would commit the typed text over the cell, and a
                            // new row keeps no value written while it is edited. The user sees the
                            // clamped value, and the next commit takes it.
                            dataGridViewFH.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "255";
                            e.Cancel = dataGridViewFH.RefreshEdit();
                            if (e.Cancel)
                            {
                                dataGridViewFH.EditingControl.Text = "255";
                            }
                        }
                        else if (FreqValue > 6000)
                        {
                            dataGridViewFH.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "6000";
                            e.Cancel = dataGridViewFH.RefreshEdit();
                            if (e.Cancel)
                            {
                                dataGridViewFH.EditingControl.Text = "6000";
                            }
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }
                else
                {
                    dataGridViewFH.AllowUserToAddRows = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error validating user input: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// The grid reuses its editing control across cells, so the digit filter is removed first.
        /// Without that, each edit would add another copy, and cells outside column 0 would keep
        /// filtering.
        /// </summary>
        private void dataGridViewFH_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(dataGridViewFHColumn0_KeyPress);
            // Only column 0, the frequency column, gets the digit-only key filter, and only when
            // its editor is a TextBox.
            if (dataGridViewFH.CurrentCell.ColumnIndex == 0) //Desired Column
            {
                TextBox tb = e.Control as TextBox;
                if (tb != null)
                {
                    tb.KeyPress += new KeyPressEventHandler(dataGridViewFHColumn0_KeyPress);
                }
            }
        }

        /// <summary>
        /// Drops any key that is neither a digit nor a control key such as Backspace, so column 0
        /// takes only unsigned digits.
        /// </summary>
        private void dataGridViewFHColumn0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter for the three frequency text boxes. Handled is set to false explicitly so
        /// that digits and control keys go through.
        /// </summary>
        private void FHHopFreqtextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!char.IsDigit(e.KeyChar)) && (!char.IsControl(e.KeyChar)))
                e.Handled = true;
            else
                e.Handled = false;
        }

        /// <summary>
        /// Keeps the start and stop boxes within 255 to 6000 and the step box within 100 to 900,
        /// all in MHz as the Start/Stop click reads them. e.Cancel is never set, so focus always
        /// moves on after the correction.
        /// </summary>
        private void FHHopFreqtextBox_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                uint FreqValue = 0;
                // Text that does not parse, such as an empty box or a number too large for uint,
                // becomes 255 in any of the three boxes. That value also lies inside the step
                // range.
                if (uint.TryParse(((TextBox)sender).Text, out FreqValue))
                {
                    if (((TextBox)sender).Name == textBoxFHStepFreq.Name)
                    {
                        if (FreqValue < 100)
                            ((TextBox)sender).Text = "100";
                        else if (FreqValue > 900)
                            ((TextBox)sender).Text = "900";
                        else
                        {
                        }
                    }
                    else
                    {
                        // For start and stop, 100 becomes 255, 7000 becomes 6000, and 3500 is
                        // kept.
                        if (FreqValue < 255)
                            ((TextBox)sender).Text = "255";
                        else if (FreqValue > 6000)
                            ((TextBox)sender).Text = "6000";
                        else
                        {
                        }
                    }
                }
                else
                    ((TextBox)sender).Text = "255";
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error validating user input: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// Corrects the dwell-time spin box text: below 1 becomes 1, above 10000 becomes 10000, and
        /// text that does not parse becomes 1000. Values in range, fractions included, are left as
        /// typed.
        /// </summary>
        private void FHHopFreqSpinBox_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                float FreqValue = 0;
                if (float.TryParse(((NumericUpDown)sender).Text, out FreqValue))
                {
                    if (FreqValue < 1)
                        ((NumericUpDown)sender).Text = "1";
                    else if (FreqValue > 10000)
                        ((NumericUpDown)sender).Text = "10000";
                    else
                    {
                    }
                }
                else
                    ((NumericUpDown)sender).Text = "1000";
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error validating user input: Error detail:" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// External triggering shows the GPIO pin picker and hides dwell time and run mode.
        /// Unchecking reverses both, which matches what the FPGA-trigger handler shows when it
        /// becomes checked.
        /// </summary>
        private void radioButtonFHExtTrig_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (((RadioButton)sender).Checked)
                {
                    listBoxFHTrigPin.Show();
                    labelFHGpioPin.Show();
                    numericUpDownFHDwellTime.Hide();
                    labelFSDwellTime.Hide();
                    groupBoxFHRunMode.Hide();
                }
                else
                {
                    listBoxFHTrigPin.Hide();
                    labelFHGpioPin.Hide();
                    numericUpDownFHDwellTime.Show();
                    labelFSDwellTime.Show();
                    groupBoxFHRunMode.Show();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Updating FH GUI controls: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// Any running hop thread is stopped whenever this radio changes state, checked or
        /// unchecked. When checked, every hop control is hidden. When unchecked, the trigger group
        /// and Start button come back and FPGA triggering is selected again.
        /// </summary>
        private void radioButtonFHDisable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ResetThread(sender);
                if (((RadioButton)sender).Checked)
                {
                    groupBoxFHTRigSource.Hide();
                    groupBoxFHRunMode.Hide();
                    buttonFHStartStop.Hide();
                    labelFHStartFreq.Hide();
                    textBoxFHStartFreq.Hide();
                    labelFHStopFreq.Hide();
                    textBoxFHStopFreq.Hide();
                    labelFHStepFreq.Hide();
                    textBoxFHStepFreq.Hide();
                    dataGridViewFH.Hide();
                }
                else
                {
                    groupBoxFHTRigSource.Show();
                    // Run mode is shown only when the trigger is not external, the same rule the
                    // other mode handlers follow.
                    if (!radioButtonFHExtTrig.Checked) groupBoxFHRunMode.Show();
                    radioButtonFHFPGATrig.Select();
                    buttonFHStartStop.Show();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Updating FH GUI controls: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// Start/stop range mode shows the three frequency boxes and hides the list grid. Only the
        /// checked side acts. The unchecked side only stops the thread, and the newly checked
        /// radio's handler sets up its own controls.
        /// </summary>
        private void radioFHStartStop_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ResetThread(sender);
                if (((RadioButton)sender).Checked)
                {
                    labelFHStartFreq.Show();
                    textBoxFHStartFreq.Show();
                    labelFHStopFreq.Show();
                    textBoxFHStopFreq.Show();
                    labelFHStepFreq.Show();
                    textBoxFHStepFreq.Show();
                    dataGridViewFH.Hide();
                    if (!radioButtonFHExtTrig.Checked) groupBoxFHRunMode.Show();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Updating FH GUI controls: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// List mode shows the grid and hides the range boxes. Like the range handler, it first
        /// stops any running hop thread.
        /// </summary>
        private void radioButtonFHList_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ResetThread(sender);
                if (((RadioButton)sender).Checked)
                {
                    dataGridViewFH.Show();
                    labelFHStartFreq.Hide();
                    textBoxFHStartFreq.Hide();
                    labelFHStopFreq.Hide();
                    textBoxFHStopFreq.Hide();
                    labelFHStepFreq.Hide();
                    textBoxFHStepFreq.Hide();
                    if (!radioButtonFHExtTrig.Checked) groupBoxFHRunMode.Show();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Updating FH GUI controls: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// The thread and its running flag are static on FrequencyHppingThread, so this stops
        /// whichever thread any click started and puts the button caption back to its start text.
        /// sender is not used.
        /// </summary>
        private void ResetThread(Object sender)
        {
            try
            {
                if (FrequencyHppingThread.oThread != null)
                {
                    FrequencyHppingThread.oThread.Abort();
                    FrequencyHppingThread.oThread = null;
                    FrequencyHppingThread.isRunning = false;
                    buttonFHStartStop.Text = "Start Freq Hopping";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in FH thread reset: Error detail:" + ex.Message);
            }
        }

        /// <summary>
        /// Builds a hop configuration from the UI and starts a hop thread, or stops the running
        /// one. Both hop modes read frequencies in MHz and store them in Hz. Every failure is
        /// printed to the console and the button keeps its caption.
        /// </summary>
        private void buttonFHStartStop_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is built or started until the device has been programmed.
                if (!taliseVariables.DeviceProgrammed)
                {
                    MessageBox.Show("Device need to be programmed first for using Frequency Hopping.");
                    return;
                }
                FrequencyHppingThread localThread = new FrequencyHppingThread();
                // runMode is a static field set here before the thread exists. The thread's end
                // handler resets it to single shot.
                FrequencyHppingThread.runMode = radioButtonContHop.Checked ? TaliseApiCommands.Talise_enum.FH_RUN_MODE.FH_RUN_MODE_CONTINUOUS : TaliseApiCommands.Talise_enum.FH_RUN_MODE.FH_RUN_MODE_SINGLE_SHOT;
                localThread.isExtenTrigger = radioButtonFHExtTrig.Checked;
                localThread.dwellTime = int.Parse(numericUpDownFHDwellTime.Text);

                int indexSelected = listBoxFHTrigPin.SelectedIndex;
                // The trigger pin is assigned only with external trigger and a selected index of 0
                // to 15. Otherwise GpioSelect is not set here.
                if (localThread.isExtenTrigger && indexSelected >= 0 && indexSelected <= 15)
                {
                    localThread.GpioSelect = (AdiCmdServerClient.GpioSel)indexSelected;
                }

                // Range mode builds a step list that starts at the start frequency. For example,
                // start 1000, stop 1250 and step 100 give 1000, 1100 and 1200 MHz, because 1300
                // would pass the stop value, so 1250 itself is not added.
                if (radioFHStartStop.Checked)
                {
                    localThread.isStepList = true;
                    localThread.HopFrequencyListStep.Clear();
                    // Casting to ulong before multiplying keeps start and stop in 64-bit
                    // arithmetic. The step is multiplied as uint, where the 900 MHz cap stays in
                    // range (900,000,000 < 4,294,967,295).
                    localThread.HopFrequencyListStep.Add((ulong)uint.Parse(textBoxFHStartFreq.Text) * 1000000);
                    localThread.startFrequencyHz = (ulong)uint.Parse(textBoxFHStartFreq.Text) * 1000000;
                    localThread.stopFrequencyHz = (ulong)uint.Parse(textBoxFHStopFreq.Text) * 1000000;
                    localThread.stepFrequencyHz = uint.Parse(textBoxFHStepFreq.Text) * 1000000;
                    ulong CurrentFrequencyHz = localThread.startFrequencyHz;

                    // Equal or reversed limits are refused before the loop runs and before any
                    // thread is touched.
                    if (localThread.startFrequencyHz >= localThread.stopFrequencyHz)
                    {
                        MessageBox.Show("Stop Hop Frequency should be greater than Start Hop Frequency.");
                        return;
                    }

                    // The loop stops before going past stop. Inside it CurrentFrequencyHz can be
                    // at most stopFrequencyHz, so the else branch runs only when a step lands
                    // exactly on stop. Start 1000, stop 1200 and step 100 end with 1200 added
                    // there.
                    while (CurrentFrequencyHz + localThread.stepFrequencyHz <= localThread.stopFrequencyHz)
                    {
                        CurrentFrequencyHz += localThread.stepFrequencyHz;
                        if (CurrentFrequencyHz < localThread.stopFrequencyHz)
                        {
                            localThread.HopFrequencyListStep.Add(CurrentFrequencyHz);
                        }
                        else
                        {
                            localThread.HopFrequencyListStep.Add(localThread.stopFrequencyHz);
                        }
                    }
                }
                else if (radioButtonFHList.Checked)
                {
                    // List mode clears the range fields and fills HopFrequencyList instead.
                    // isStepList tells the thread which list to use.
                    localThread.isStepList = false;
                    localThread.startFrequencyHz = 0;
                    localThread.stopFrequencyHz = 0;
                    localThread.stepFrequencyHz = 0;
                    localThread.HopFrequencyList.Clear();
                    for (int i = 0; i < dataGridViewFH.Rows.Count; i++)
                    {
                        ulong freqValue = 0;
                        try
                        {
                            // A row whose Value is null, such as the grid's new-row placeholder,
                            // throws on ToString, and the inner catch skips just that row. Text
                            // that fails TryParse is skipped without a message.
                            if (ulong.TryParse(dataGridViewFH.Rows[i].Cells[0].Value.ToString(), out freqValue))
                            {
                                localThread.HopFrequencyList.Add(freqValue * 1000000);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Error parsing Frequency List: Error detail:" + ex.Message);
                        }
                    }
                }
                else
                {
                }
                // The parsing and range check above run before this test, so a click meant to stop
                // hopping still needs valid fields to reach the stop branch.
                if (!FrequencyHppingThread.isRunning)
                {
                    FrequencyHppingThread.isRunning = true;
                    // A thread left over from an earlier run is aborted before the new one
                    // replaces it in the static field.
                    if (FrequencyHppingThread.oThread != null)
                    {
                        FrequencyHppingThread.oThread.Abort();
                        FrequencyHppingThread.oThread = null;
                    }

                    FrequencyHppingThread.oThread = new System.Threading.Thread(localThread.ThreadProc);
                    // The thread raises ProgressUpdate as it ends. The handler updates the caption
                    // on the UI thread and clears the shared static state, so the next click
                    // starts fresh.
                    localThread.ProgressUpdate +=
                        (s, fheargs) =>
                        {
                            // Invoke marshals the caption change to the UI thread and waits for it
                            // to run. A Running value of 0 selects the start caption.
                            Invoke(new Action(() =>
                                {
                                    buttonFHStartStop.Text = ((FHEventArgs)fheargs).Running == 0 ? "Start Freq Hopping" : "Stop Freq Hopping";
                                }
                            ));
                            // This runs on the hop thread as it ends, so it only clears the state.
                            FrequencyHppingThread.isRunning = false;
                            FrequencyHppingThread.oThread = null;
                            FrequencyHppingThread.runMode = Talise_enum.FH_RUN_MODE.FH_RUN_MODE_SINGLE_SHOT; //Reset loop
                        };
                    FrequencyHppingThread.oThread.Start();
                    // As a background thread it does not keep the process alive when the
                    // application exits.
                    FrequencyHppingThread.oThread.IsBackground = true;
                }
                else
                {
                    // Stopping clears the flag and aborts the thread from the UI thread.
                    FrequencyHppingThread.isRunning = false;
                    FrequencyHppingThread.oThread.Abort();
                    FrequencyHppingThread.oThread = null;
                }
                // The caption follows isRunning as it is after this click.
                string TxtStr = FrequencyHppingThread.isRunning ? "Stop Freq Hopping" : "Start Freq Hopping";
                ((Button)sender).Text = TxtStr;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error during Start/Stop Frequency Hopping: Error detail:" + ex.Message);
            }
        }

        #endregion

        #region GPIO

        /// <summary>
        /// Clears gpioCtrlClassIns and rebuilds it from the three GPIO panels in a fixed order:
        /// monitor outputs first, then GPIO in/out, then Rx gain pins. Each later panel is checked
        /// against the pins already claimed. Conflicts are reported in a message box but still
        /// return 1; only an exception returns 0. programGpio writes the state this leaves behind.
        /// </summary>
        public int checkGpio()
        {
            int retCode = 1;
            gpioCtrlClassIns.clearGpioSettings();
            uint setPins = 0;
            uint gpioActiveBitMap = 0;
            uint gpioInputBitMap = 0;
            uint gpioOutputBitMap = 0;
            int OeMask = 0;
            // The array index is the nibble number. Nibble i covers pins 4i to 4i+3, so five
            // nibbles cover bits 0 to 19, and bit i of GpioSrcCtrlInt marks nibble i as claimed.
            int[] gpioCtrlSource = new int[] { 0, 1, 2, 3, 4 };
            byte monitorIndex = 0;
            byte monitorsel = 0;
            try
            {
                #region Monitor Outputs
                if (monitoroutputgpio1.getEnableMonitorOutputs())
                {
                    monitorIndex = (byte)monitoroutputgpio1.getIndex();
                    monitorsel = (byte)monitoroutputgpio1.getSelectedCells();
                    // Each nibble holding a selected monitor pin gets source 0 and is marked
                    // claimed. For example, monitorsel 0x03 claims nibble 0 only.
                    for (int i = 0; i < 5; i++)
                    {
                        // monitorsel is a byte, so only nibbles 0 and 1 can match here.
                        if ((monitorsel & (0x0F << 4 * i)) > 0)
                        {
                            gpioCtrlClassIns.set_nibble(gpioCtrlSource[i], 0);
                            gpioCtrlClassIns.GpioSrcCtrlInt |= (1 << i);
                        }
                    }
                    gpioCtrlClassIns.GPIO_active_1p8 |= monitorsel;
                    gpioCtrlClassIns.Gpio_output |= monitorsel;
                    gpioCtrlClassIns.setGpioMonOutObj(monitorsel, monitorIndex);
                }
                #endregion

                #region GPIO OUT/IN
                if (gpiooinputs1.getEnableGPIOOIN())
                {
                    setPins = gpiooinputs1.getGpioPinSet();
                    gpioActiveBitMap = gpiooinputs1.getGpioActive();
                    gpioInputBitMap = gpiooinputs1.getGpioInputs();
                    gpioOutputBitMap = gpiooinputs1.getGpioOutputs();
                    // OeMask collects the nibbles touched by any input or output pin. For example,
                    // inputs 0x10 and outputs 0x100 give OeMask 0b110.
                    for (int i = 0; i < 5; i++)
                    {
                        if (((gpioInputBitMap | gpioOutputBitMap) & (0x0F << 4 * i)) > 0)
                        {
                            OeMask |= (1 << i);
                        }
                    }
                    // If any of those nibbles is already claimed by the monitor outputs, the
                    // in/out bitmaps are not merged and only a message is shown.
                    if ((gpioCtrlClassIns.GpioSrcCtrlInt & OeMask) > 0)
                    {
                        MessageBox.Show("Problem in GPIO config IN/OUT", "GPIO Setup check", MessageBoxButtons.OK);
                    }
                    else
                    {
                        gpioCtrlClassIns.GPIO_active_1p8 |= gpioActiveBitMap;
                        gpioCtrlClassIns.Gpio_input |= gpioInputBitMap;
                        gpioCtrlClassIns.Gpio_output |= gpioOutputBitMap;
                    }
                    // This loop runs whether or not a conflict was reported, so every nibble
                    // touched by in/out pins ends with source 3 and is marked claimed.
                    for (int i = 0; i < 5; i++)
                    {
                        if (((gpioInputBitMap | gpioOutputBitMap) & (0x0F << 4 * i)) > 0)
                        {
                            gpioCtrlClassIns.set_nibble(gpioCtrlSource[i], 3);
                            gpioCtrlClassIns.GpioSrcCtrlInt |= (1 << i);
                        }
                    }
                }
                #endregion

                #region Rx Gain Control
                // Gain-control pins are merged only when the panel reports its configuration as
                // valid and none of its pins is already active.
                if (rxgpiocontrol1.isRxMGCEnable())
                {
                    if (rxgpiocontrol1.isConfOk())
                    {
                        UInt32 pinMask = 0;
                        pinMask = rxgpiocontrol1.getMgcGpioSetupPin();
                        // The message shows the overlapping bits in hex. For example, active 0x0F
                        // and mask 0x0C show C.
                        if ((gpioCtrlClassIns.GPIO_active_1p8 & pinMask) != 0)
                        {
                            MessageBox.Show("Problem in GPIO config for RX gain pin control bit " + (gpioCtrlClassIns.GPIO_active_1p8 & pinMask).ToString("X"), "GPIO Setup check", MessageBoxButtons.OK);
                        }
                        else
                        {
                            gpioCtrlClassIns.GPIO_active_1p8 |= pinMask;
                            gpioCtrlClassIns.Gpio_input |= pinMask;
                        }
                    }
                }
                #endregion
                // The active-pin display is refreshed from the final input and output maps,
                // conflicts or not.
                gpioactive1.setActiveGpio(gpioCtrlClassIns.Gpio_input, gpioCtrlClassIns.Gpio_output);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show(ex.Message.ToString(), "Error");
                retCode = 0;
            }
            return retCode;
        }

        /// <summary>
        /// Writes the state left by checkGpio to the device, so checkGpio has to run first. Rx gain
        /// pins are written per channel, then output enables, then nibble sources, then the monitor
        /// output. Returns 1, or 0 after an exception, which also stops the remaining writes.
        /// </summary>
        public int programGpio()
        {
            int retCode = 1;
            try
            {
                #region Rx Gain Control
                if (rxgpiocontrol1.isRxMGCEnable())
                {
                    // Bit 0 of the channel value selects RX1 and bit 1 selects RX2. Channel 3
                    // enables both, and channel 2 enables RX2 while writing a disabled RX1
                    // setting.
                    if ((rxgpiocontrol1.getChannel() & 0x01) > 0)
                    {
                        AdiCmdServerClient.RxGainCtrlPin ctrlPin = new AdiCmdServerClient.RxGainCtrlPin();
                        AdiCmdServerClient.RxGainCtrlPin readBackPin = new AdiCmdServerClient.RxGainCtrlPin();
                        ctrlPin.Enable = 1;
                        ctrlPin.IncStep = rxgpiocontrol1.getIncStep();
                        ctrlPin.DecStep = rxgpiocontrol1.getDecStep();
                        ctrlPin.RxGainIncPin = rxgpiocontrol1.getRx1IncPin();
                        ctrlPin.RxGainDecPin = rxgpiocontrol1.getRx1DecPin();
                        A.Instance.API_SetRxGainCtrlPin(TaliseDevice.RxChannel.RX1, ctrlPin);
                        A.Instance.API_GetRxGainCtrlPin(TaliseDevice.RxChannel.RX1, ref readBackPin);
                    }
                    else
                    {
                        AdiCmdServerClient.RxGainCtrlPin ctrlPin = new AdiCmdServerClient.RxGainCtrlPin();
                        /*Make the structure default to zeros for clearing the GPIO*/
                        ctrlPin.Enable = 0;
                        A.Instance.API_SetRxGainCtrlPin(TaliseDevice.RxChannel.RX1, ctrlPin);

                    }
                    if ((rxgpiocontrol1.getChannel() & 0x02) > 0)
                    {
                        AdiCmdServerClient.RxGainCtrlPin ctrlPin = new AdiCmdServerClient.RxGainCtrlPin();
                        AdiCmdServerClient.RxGainCtrlPin readBackPin = new AdiCmdServerClient.RxGainCtrlPin();
                        ctrlPin.Enable = 1;
                        ctrlPin.IncStep = rxgpiocontrol1.getIncStep();
                        ctrlPin.DecStep = rxgpiocontrol1.getDecStep();
                        ctrlPin.RxGainIncPin = rxgpiocontrol1.getRx2IncPin();
                        ctrlPin.RxGainDecPin = rxgpiocontrol1.getRx2DecPin();
                        A.Instance.API_SetRxGainCtrlPin(TaliseDevice.RxChannel.RX2, ctrlPin);
                        A.Instance.API_GetRxGainCtrlPin(TaliseDevice.RxChannel.RX2, ref readBackPin);
                    }
                    else
                    {
                        AdiCmdServerClient.RxGainCtrlPin ctrlPin = new AdiCmdServerClient.RxGainCtrlPin();
                        /*Make the structure default to zeros for clearing the GPIO*/
                        ctrlPin.Enable = 0;
                        A.Instance.API_SetRxGainCtrlPin(TaliseDevice.RxChannel.RX2, ctrlPin);

                    }
                }
                else
                {
                    // With pin control off, a disabled setting is written to both channels.
                    AdiCmdServerClient.RxGainCtrlPin ctrlPin = new AdiCmdServerClient.RxGainCtrlPin();
                    /*Make the structure default to zeros for clearing the GPIO*/
                    ctrlPin.Enable = 0;
                    A.Instance.API_SetRxGainCtrlPin(TaliseDevice.RxChannel.RX1, ctrlPin);
                    A.Instance.API_SetRxGainCtrlPin(TaliseDevice.RxChannel.RX2, ctrlPin);
                }
                #endregion

                #region GPIO OUT/IN
                // The output map is passed as the first argument and the union of input and output
                // pins as the second.
                UInt32 gpioOE = gpioCtrlClassIns.Gpio_output | gpioCtrlClassIns.Gpio_input;
                A.Instance.API_SetGpioOe(gpioCtrlClassIns.Gpio_output, gpioOE);
                #endregion

                #region GPIO controls
                // The five nibble sources are packed four bits apart, first in bits 0 to 3 up to
                // fifth in bits 16 to 19. For example, first 0 and second 3 give 0x30.
                UInt32 gpioCtrl = (UInt32)gpioCtrlClassIns.Gpio_first_nibble;
                gpioCtrl |= (UInt32)(gpioCtrlClassIns.Gpio_second_nibble << 4);
                gpioCtrl |= (UInt32)(gpioCtrlClassIns.Gpio_third_nibble << 8);
                gpioCtrl |= (UInt32)(gpioCtrlClassIns.Gpio_fourth_nibble << 12);
                gpioCtrl |= (UInt32)(gpioCtrlClassIns.Gpio_fifth_nibble << 16);
                A.Instance.API_SetGpioSourceCtrl(gpioCtrl);
                #endregion

                #region GPIO Monitor Output
                // Index and pins come from what setGpioMonOutObj stored during checkGpio.
                if (monitoroutputgpio1.getEnableMonitorOutputs())
                {
                    A.Instance.API_SetGpioMonitorOut((byte)gpioCtrlClassIns.monOut.monitor_index, (byte)gpioCtrlClassIns.monOut.monitor_gpio_pins);
                }
                #endregion
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show(ex.Message.ToString(), "Error");
                retCode = 0;
            }
            return retCode;
        }

        /// <summary>
        /// Stacks the GPIO panels below the Rx gain control. The in/out panel sits 33 px below its
        /// bottom edge and the monitor panel 33 px below the in/out panel, with their enable check
        /// boxes at x 240 on the same rows.
        /// </summary>
        private void updateViewGpio()
        {
            int start_X = 33;
            int start_X2 = 240;
            int interval = 33;
            int start_Y = this.gpiooinputs1.Location.Y;
            int height = this.gpiooinputs1.Size.Height;
            int start_Y2 = this.monitoroutputgpio1.Location.Y;
            int height2 = this.monitoroutputgpio1.Size.Height;
            int start_Y3 = 0;
            int actRxGainCtrlPosY = this.rxgpiocontrol1.Location.Y + this.rxgpiocontrol1.Height;

            gpiooinputs1.Location = new Point(start_X, (actRxGainCtrlPosY + interval));
            cBGpioInputPinLevelEnable.Location = new Point(start_X2, (actRxGainCtrlPosY + interval));
            int actPosY = gpiooinputs1.Location.Y + gpiooinputs1.Height;

            monitoroutputgpio1.Location = new Point(start_X, actPosY + interval);
            cBGpioMonitorEnable.Location = new Point(start_X2, actPosY + interval);

            // start_Y3 is 0, so label6 sits at 100 px plus the monitor panel's height from the
            // top.
            label6.Location = new Point(90, start_Y3 + height2 + 100);
        }


        /// <summary>
        /// Runs the check only. Its return code is ignored, and results appear through message
        /// boxes and the active-pin display.
        /// </summary>
        private void btnCheckGPIO_Click(object sender, EventArgs e)
        {
            checkGpio();
        }

        /// <summary>
        /// The panel gets the whole control state object, and the layout is redone because the
        /// panel's height can change.
        /// </summary>
        private void cBGpioInputPinLevelEnable_CheckedChanged(object sender, EventArgs e)
        {
            gpiooinputs1.enableGpioIO(cBGpioInputPinLevelEnable.Checked, gpioCtrlClassIns);
            updateViewGpio();
        }

        /// <summary>
        /// The loop body runs once: checkGpio rebuilds the shared state, then programGpio writes
        /// it. programGpio runs even if the check reported a conflict or returned 0.
        /// </summary>
        private void btnProgramGPIO_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 1; i++)
            {
                checkGpio();
                programGpio();
            }
        }

        /// <summary>
        /// The monitor panel gets the nibbles claimed by the last check so that it can take them
        /// into account.
        /// </summary>
        private void cBGpioMonitorEnable_CheckedChanged(object sender, EventArgs e)
        {
            monitoroutputgpio1.enableGpioMonitor(cBGpioMonitorEnable.Checked, gpioCtrlClassIns.GpioSrcCtrlInt);
            updateViewGpio();
        }

        /// <summary>
        /// Turns the Rx gain pin panel on or off, then redoes the layout.
        /// </summary>
        private void cBRxMgcPinCtrlEnable_CheckedChanged(object sender, EventArgs e)
        {
            // The union of input and output pins is passed; it holds the gain pins of the last
            // check too, so their overlap with the other panels is left to checkGpio.
            rxgpiocontrol1.enableGpioRx(cBRxMgcPinCtrlEnable.Checked, ((int)(gpioCtrlClassIns.Gpio_input | gpioCtrlClassIns.Gpio_output)));
            updateViewGpio();
        }

        //************************
        #region FILE SAVE LOAD
        //************************

        private static String CreateTmpFile()
        {
            // Returns String.Empty only if GetTempFileName itself fails. If only setting the
            // attribute fails, the path of the file already created is still returned.
            String tmpFile = String.Empty;
            try
            {
                tmpFile = Path.GetTempFileName();
                FileInfo fi = new FileInfo(tmpFile);
                fi.Attributes = FileAttributes.Temporary;
                Console.WriteLine("TEMP file created at: " + tmpFile);
            }
            catch (Exception ex)
            {
                A.Instance.API_LogGUIException(ex);
                Console.WriteLine("Unable to create TEMP file or set its attributes: " + ex.Message);
            }

            return tmpFile;
        }

        /// <summary>
        /// Reads the whole file into one string and writes it to the console. Errors are logged and
        /// printed, not thrown.
        /// </summary>
        private static void ReadTmpFile(String tmpFile)
        {
            try
            {
                StreamReader sr = File.OpenText(tmpFile);
                Console.WriteLine("TEMP file contents: " + sr.ReadToEnd());
                sr.Close();
            }
            catch (Exception ex)
            {
                A.Instance.API_LogGUIException(ex);
                Console.WriteLine("Error reading TEMP file: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the file only if it exists, so an empty or already removed path is ignored.
        /// </summary>
        private static void DeleteTmpFile(String tmpFile)
        {
            try
            {
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                    Console.WriteLine("TEMP file deleted.");
                }
            }
            catch (Exception ex)
            {
                A.Instance.API_LogGUIException(ex);
                Console.WriteLine("Error deleteing TEMP file: " + ex.Message);
            }
        }

        //************************
        #endregion
        //************************

        private void LoadGainTableClick(object sender, EventArgs e)
        {
            // Lets the user pick one CSV file and binds its parsed rows to the gain table grid.
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "csv Files (.csv)|*.csv";
            fileDialog.Title = "Load Gain File";
            fileDialog.FilterIndex = 1;
            fileDialog.Multiselect = false;

            if ((fileDialog.ShowDialog() == DialogResult.OK))
            {
                try
                {
                    // The grid's DataSource is replaced only when loading succeeds. On any
                    // exception the old table stays and an error box is shown.
                    dgvGainTable.DataSource = User.LoadUserListFromFile(fileDialog.FileName);
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    MessageBox.Show("Error Opening Gain File Or File Is Corrupt", "Error", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }
        }
        #endregion

    }
}
