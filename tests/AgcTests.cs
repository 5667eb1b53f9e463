/*
 * Drives the Rx AGC page of an opened configuration view through its NumericUpDown rows, which are
 * looked up by row label, and checks two things: the colours that mark each row's state, and what
 * Update writes to a simulated board. The level and loop radio buttons are set before any row is
 * touched, since they decide the rows' limits and which rows apply. Yellow marks an edited value
 * not yet written. Red marks a value that breaks a rule, which disables Update and Save. White
 * marks a value the board holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AdiCmdServerClient;
using Analog.Views;
using Xunit;

namespace Tests
{
    // The Rx AGC page of the configuration view: its rows from Talise.db, its rules, and the board's AGC registers.
    [Collection("WinForms")]
    public class AgcTests : ConfigViewTest
    {
        /// <summary>
        /// Rows are found by their label through GetDictCtrl, and the cast assumes each one is a
        /// NumericUpDown.
        /// </summary>
        private static decimal Value(AGC agc, string key)
        {
            return ((NumericUpDown)agc.GetDictCtrl(key)).Value;
        }

        private static void Set(AGC agc, string key, decimal value)
        {
            ((NumericUpDown)agc.GetDictCtrl(key)).Value = value;
        }

        [Fact]
        public void AfterProgrammingThePageShowsTheBoardAndUpdateWritesTheShownValues()
        {
            ConfigPages view = Open();
            AGC agc = Find<AGC>(view, "ucRxAGC");
            SimulatedBoard board = ConfigJobsTests.Board(50200);
            // The AGC tab is selected first, because page buttons act only on the shown page.
            Find<TabControl>(view, "tcConfig").SelectedTab = Find<TabPage>(view, "tabAgc");
            Find<RadioButton>(agc, "rBtnAdvanced").Checked = true;
            Find<RadioButton>(agc, "rBtnPower").Checked = true;
            // The register is set on the simulated board directly, so the -3.06 dBFS row value can
            // only come from UpdateACGControls reading the board back.
            board.AgcPeak.hb2HighThresh = 180;
            view.UpdateACGControls();
            Assert.Equal(-3.06m, Math.Round(Value(agc, "HB2 High Thresh [dBFS]"), 2));

            // Three edits, one in each register group the board exposes (control, peak, power),
            // each inside its allowed range.
            Set(agc, "AGC Rx1 Max Gain Index", 250);
            Set(agc, "HB2 Under Range High Thresh [dBFS]", -7);
            Set(agc, "Under Range Low Power Threshold [dBFS]", -20);
            Assert.Equal(Color.Yellow, agc.GetDictCtrl("AGC Rx1 Max Gain Index").BackColor);
            agc.btnUpdate.PerformClick();
            // The typed -7 dBFS is written as the register value 114, and Update also switches the
            // board's Rx gain mode to AGC.
            Assert.Equal(new object[] { (byte)250, (byte)114, (byte)5, Talise.GainMode.AGC },
                new object[] { board.AgcControl.agcRx1MaxGainIndex, board.AgcPeak.hb2UnderRangeHighThresh, board.AgcPower.underRangeLowPowerThresh, board.RxGainMode });
            // After the write, the dBFS row shows the register's own step, -7.03 rather than the
            // -7 typed, its raw twin reads 114, and the edited row is white again.
            Assert.Equal(new object[] { -7.03m, 114m, Color.White },
                new object[] { Math.Round(Value(agc, "HB2 Under Range High Thresh [dBFS]"), 2), Value(agc, "HB2 Under Range High Thresh"), agc.GetDictCtrl("AGC Rx1 Max Gain Index").BackColor });
        }

        [Fact]
        public void AdvancedLevelLimitsTheGainIndexesAndInvalidValuesBlockUpdateAndSave()
        {
            ConfigPages view = Open();
            AGC agc = Find<AGC>(view, "ucRxAGC");
            Find<RadioButton>(agc, "rBtnAdvanced").Checked = true;
            Find<RadioButton>(agc, "rBtnPeak").Checked = true;
            // At the advanced level the Rx2 maximum gain index cannot go below 195, and the ObsRx
            // minimum gain index row is disabled.
            Assert.Equal(new object[] { 195m, false }, new object[] { ((NumericUpDown)agc.GetDictCtrl("AGC Rx2 Max Gain Index")).Minimum, agc.GetDictCtrl("AGC ObsRx Min Gain Index").Enabled });

            // An under-range high threshold below the mid one, then a minimum gain index above the maximum.
            Set(agc, "HB2 Under Range High Thresh [dBFS]", -9);
            // The value -9 sits below the mid threshold, so both rows of the broken pair turn red
            // and both buttons are disabled.
            Assert.Equal(new object[] { Color.Red, Color.Red, false, false }, new object[] { agc.GetDictCtrl("HB2 Under Range High Thresh [dBFS]").BackColor,
                agc.GetDictCtrl("HB2 Under Range Mid Threshold [dBFS]").BackColor, agc.btnUpdate.Enabled, agc.btnSave.Enabled });
            // Restoring an order that holds lifts the block on Update.
            Set(agc, "HB2 Under Range High Thresh [dBFS]", -7);
            Assert.True(agc.btnUpdate.Enabled);
            Set(agc, "AGC Rx1 Max Gain Index", 200);
            // A minimum of 210 above the maximum of 200 marks the maximum row red, and the help
            // box names the broken rule.
            Set(agc, "AGC Rx1 Min Gain Index", 210);
            Assert.Equal(new object[] { Color.Red, false }, new object[] { agc.GetDictCtrl("AGC Rx1 Max Gain Index").BackColor, agc.btnUpdate.Enabled });
            Assert.Contains("must be Less than AGC Rx1 Max Gain Index", Find<TextBox>(view, "tbxHelp").Text);
            // A minimum of 195 is below the maximum again, so Save comes back.
            Set(agc, "AGC Rx1 Min Gain Index", 195);
            Assert.True(agc.btnSave.Enabled);

            // The power loop's under-range threshold has no HB2 partner.
            Find<RadioButton>(agc, "rBtnPower").Checked = true;
            // The value 204 only marks the row as edited (yellow) and leaves Update enabled.
            Set(agc, "Under Range High Power Threshold", 204);
            Assert.Equal(new object[] { Color.Yellow, true }, new object[] { agc.GetDictCtrl("Under Range High Power Threshold").BackColor, agc.btnUpdate.Enabled });
        }
    }
}
