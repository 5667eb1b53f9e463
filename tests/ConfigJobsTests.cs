/*
 * Runs four jobs of an opened configuration view end to end: the gain table's load, cell checks,
 * save and temporary-file write; frequency hopping; GPIO programming with its conflict check; and
 * the export of filter responses. Direct DigFilter runs on Rx and Tx profiles sit alongside them.
 * Board-facing tests connect the program's single Api instance to a SimulatedBoard on a local
 * port, then read the board's fields to see what the buttons sent. Buttons are clicked only after
 * their tab is selected. File prompts get their path through WithDialogs, and the paths point into
 * the test folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AdiCmdServerClient;
using Analog.Generic;
using Analog.Views;
using DigitalFilter;
using TaliseApiCommands;
using Xunit;

namespace Tests
{
    // The configuration view's gain table, frequency hopping, GPIO and filter-response export pages.
    [Collection("WinForms")]
    public class ConfigJobsTests : ConfigViewTest
    {
        /// <summary>Buttons click only on the page shown.</summary>
        private static void Show(ConfigPages view, string page)
        {
            Find<TabControl>(view, "tcConfig").SelectedTab = Find<TabPage>(view, page);
        }

        /// <summary>Connects the program to the board at this port of this machine, as programming does.</summary>
        internal static SimulatedBoard Board(int port)
        {
            // The Api is started on this local port before the board object is taken, so later
            // clicks reach that board; each test here uses a port of its own.
            Api.Instance.API_StartScript("127.0.0.1", port);
            return SimulatedBoard.At("127.0.0.1", port);
        }

        [Fact]
        public void GainTableLoadsRejectsOutOfRangeCellsSavesAndWritesThroughATemporaryFile()
        {
            ConfigPages view = Open();
            string table = Path.Combine(folder, "gain.csv"), saved = Path.Combine(folder, "saved.csv");
            // Two rows of four comma-separated columns.
            File.WriteAllText(table, "255,0,0,0\n254,1,2,1\n");
            Show(view, "tabGainTable");
            WithDialogs(() => Find<Button>(view, "btnLoadGainTable").PerformClick(), table);
            DataGridView grid = Find<DataGridView>(view, "dgvGainTable");
            // The grid counts three rows for the two lines read, and its cells hold text, so row 1
            // column 0 is the string 254.
            Assert.Equal(new object[] { 3, "254" }, new object[] { grid.Rows.Count, grid[0, 1].Value });

            // Column limits: 0 a byte, 1 up to 48, 2 up to 64, 3 up to 1.
            foreach (string[] cell in new[] { new[] { "0", "255", "256", "x" }, new[] { "1", "48", "49" }, new[] { "2", "64", "65" }, new[] { "3", "1", "2" } })
            {
                // The first value of each list is the only one that column accepts, and it is
                // tried first, so the cell ends on it; in column 0, 255 passes while 256 and the
                // non-number x are refused.
                foreach (string value in cell.Skip(1))
                {
                    grid.CurrentCell = grid[int.Parse(cell[0]), 0];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = value;
                    // EndEdit returns false when the cell's check refuses the value, and the row's
                    // ErrorText is set in exactly that case.
                    bool accepted = grid.EndEdit();
                    Assert.True(accepted == (value == cell[1]), "column " + cell[0] + " value " + value);
                    Assert.Equal(accepted, grid.Rows[0].ErrorText == string.Empty);
                    // CancelEdit drops a refused value so the next try starts from the last
                    // accepted one; after an accepted EndEdit there is no edit left to cancel.
                    grid.CancelEdit();
                }
            }
            // Row 0 now holds each column's top accepted value: 255, 48, 64 and 1.
            Assert.Equal(new object[] { "255", "48", "64", "1" }, Enumerable.Range(0, 4).Select(c => grid[c, 0].Value));

            WithDialogs(() => Find<Button>(view, "btnSaveGainTable").PerformClick(), saved);
            // Saving writes each row as a comma-separated line, joined by the platform newline
            // with none after the last line; the second row keeps its loaded values.
            Assert.Equal("255,48,64,1" + Environment.NewLine + "254,1,2,1", File.ReadAllText(saved));
            // The write reports the temporary file on standard output, so Console.Out is swapped
            // for a StringWriter and restored in finally even if the click throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Find<Button>(view, "WriteGainTable").PerformClick();
            }
            finally
            {
                Console.SetOut(console);
            }
            // The first output line carries the temporary path after its fixed prefix. The printed
            // contents match the saved table, and the file no longer exists once the click
            // returns.
            string tmp = output.ToString().Split('\n')[0].Substring("TEMP file created at: ".Length).Trim();
            Assert.Contains("TEMP file contents: " + File.ReadAllText(saved), output.ToString());
            Assert.False(File.Exists(tmp));
        }

        [Fact]
        public void HoppingRunsOnTheBoardUntilStoppedAndOnTheChosenTriggerPin()
        {
            ConfigPages view = Open();
            SimulatedBoard board = Board(50201);
            Show(view, "tabFreqHopping");
            Button start = Find<Button>(view, "buttonFHStartStop");
            Variables.Instance.DeviceProgrammed = false;
            // With DeviceProgrammed false, the start button only shows a dialog and sends no hop
            // list to the board.
            Assert.Equal(new[] { "" }, WithDialogs(start.PerformClick));
            Assert.Null(board.HopFrequencies_Hz);

            // Variables.Instance is shared by the whole program, so the flag set here is cleared
            // again in finally for later tests.
            Variables.Instance.DeviceProgrammed = true;
            try
            {
                foreach (string[] entry in new[] { new[] { "textBoxFHStartFreq", "100", "255" }, new[] { "textBoxFHStopFreq", "7000", "6000" }, new[] { "textBoxFHStepFreq", "5", "100" } })
                {
                    TextBox box = Find<TextBox>(view, entry[0]);
                    box.Text = entry[1];
                    // The private Validating handler is called through reflection for each box. It
                    // raises a start of 100 to 255, lowers a stop of 7000 to 6000 and raises a
                    // step of 5 to 100.
                    typeof(ConfigPages).GetMethod("FHHopFreqtextBox_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { box, new CancelEventArgs() });
                    Assert.Equal(entry[2], box.Text);
                }
                // The step box keeps the 100 left by the check above, so 2400 to 2600 gives three
                // hop frequencies.
                Find<TextBox>(view, "textBoxFHStartFreq").Text = "2400";
                Find<TextBox>(view, "textBoxFHStopFreq").Text = "2600";
                Find<NumericUpDown>(view, "numericUpDownFHDwellTime").Value = 5;
                Find<RadioButton>(view, "radioButtonContHop").Checked = true;
                start.PerformClick();
                // Hopping runs on its own thread; the sleep lets it start and tune the board's PLL
                // at least once.
                Thread.Sleep(100);
                Assert.Equal(new object[] { "Stop Freq Hopping", true, 5 }, new object[] { start.Text, board.HopContinuous, board.HopDwellTime });
                // The three frequencies in hertz are the start, the start plus one 100 MHz step,
                // and the stop.
                Assert.Equal(new ulong[] { 2400000000, 2500000000, 2600000000 }, board.HopFrequencies_Hz);
                Assert.Contains(board.RfPllFrequency_Hz, board.HopFrequencies_Hz);
                // After Stop, two PLL readings taken 50 ms apart match, so the thread no longer
                // retunes, and the button text is back to start.
                start.PerformClick();
                Thread.Sleep(50);
                ulong last = board.RfPllFrequency_Hz;
                Thread.Sleep(50);
                Assert.Equal(new object[] { "Start Freq Hopping", last }, new object[] { start.Text, board.RfPllFrequency_Hz });

                // External trigger on list entry 5 sends GPIO_5 to the board. This run ends on its
                // own, so the loop pumps messages for up to about one second until isRunning
                // clears; after that the thread field is null and the button is reset.
                Find<RadioButton>(view, "radioButtonFHExtTrig").Checked = true;
                Find<ListBox>(view, "listBoxFHTrigPin").SelectedIndex = 5;
                start.PerformClick();
                for (int i = 0; i < 100 && FrequencyHppingThread.isRunning; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(new object[] { GpioSel.GPIO_5, "Start Freq Hopping", null }, new object[] { board.HopTriggerGpio, start.Text, FrequencyHppingThread.oThread });
            }
            finally
            {
                Variables.Instance.DeviceProgrammed = false;
            }
        }

        [Fact]
        public void GpioCheckShowsTheActivePinsAndProgramSetsThemOnTheBoard()
        {
            ConfigPages view = Open();
            SimulatedBoard board = Board(50202);
            Show(view, "tabGpio");
            foreach (string enable in new[] { "cBRxMgcPinCtrlEnable", "cBGpioInputPinLevelEnable", "cBGpioMonitorEnable" })
            {
                Find<CheckBox>(view, enable).Checked = true;
            }
            Find<CheckBox>(view, "cbMgcRx1").Checked = true;
            // Input pin 2, output pin 3 and monitor pins 4 and 5.
            Find<CheckedListBox>(view, "clbGpioInputs").SetItemChecked(2, true);
            Find<CheckedListBox>(view, "clbGpioOutputs").SetItemChecked(3, true);
            Find<CheckedListBox>(view, "clbMonitorPins").SetItemChecked(4, true);
            Find<CheckedListBox>(view, "clbMonitorPins").SetItemChecked(5, true);
            Find<NumericUpDown>(view, "nudMonitorIndex").Value = 0x12;
            Find<Button>(view, "btnProgramGPIO").PerformClick();

            // The pin boxes of the gpioactive1 group are found by their text, 0 to 6: pins 0 to 2
            // show green, pins 3 to 5 orange and pin 6 grey.
            Control active = Find<Control>(view, "gpioactive1");
            Assert.Equal(new[] { Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.Orange, Color.Orange, Color.Orange, Color.LightGray },
                Enumerable.Range(0, 7).Select(pin => active.Controls.Cast<Control>().First(c => c.Text == pin.ToString()).BackColor));
            RxGainCtrlPin rx1 = board.RxGainCtrlPins[Talise.RxChannel.Rx1];
            // Only Rx1 has MGC pin control enabled. The output enable 0x38 is bits 3, 4 and 5,
            // which is output pin 3 plus the two monitor pins. The monitor mask 0x30 is bits 4 and
            // 5.
            Assert.Equal(new object[] { (byte)1, (byte)0, (byte)1, (byte)0, 0x38u, 0x3u, (byte)0x12, (byte)0x30 },
                new object[] { rx1.Enable, rx1.RxGainIncPin, rx1.RxGainDecPin, board.RxGainCtrlPins[Talise.RxChannel.Rx2].Enable,
                    board.GpioOutputEnable, board.GpioSourceCtrl, board.GpioMonitorIndex, board.GpioMonitorMask });

            // An output in the nibble the monitor outputs use is a conflict.
            Find<CheckedListBox>(view, "clbGpioOutputs").SetItemChecked(6, true);
            // The check reports the conflict in one dialog with this title.
            Assert.Equal(new[] { "GPIO Setup check" }, WithDialogs(() => Find<Button>(view, "btnCheckGPIO").PerformClick()));
        }

        [Fact]
        public void ExportWritesTheFilterResponseOfTheObservationProfile()
        {
            ConfigPages view = Open();
            string file = Path.Combine(folder, "response.txt"), other = Path.Combine(folder, "other.txt");
            ToolStripMenuItem export = (ToolStripMenuItem)Find<TabPage>(view, "ObsSum").ContextMenuStrip.Items[0];
            // The two ORx profiles of this clock: each export writes the response of the profile selected.
            Find<ComboBox>(view, "cbDeviceClock").SelectedItem = "245.76MHz";
            WithDialogs(export.PerformClick, file);
            Find<ComboBox>(view, "cbObsProfileSelect").SelectedIndex = 1;
            WithDialogs(export.PerformClick, other);
            string[] lines = File.ReadAllLines(file);
            // The file has 16385 lines: a header of four tab-separated names, then 16384 rows of
            // four numbers each.
            Assert.Equal(new object[] { 16385, "Composite\tRX TIA\tDigital\tADC STF", 4 }, new object[] { lines.Length, lines[0], lines[1].Split('\t').Length });
            Assert.True(lines.Skip(1).All(l => l.Split('\t').All(v => double.TryParse(v, out double _))));
            Assert.NotEqual(File.ReadAllText(file), File.ReadAllText(other));
        }

        [Fact]
        public void ResponseOfAProfileWithoutRxFirKeepsTheInputRate()
        {
            // The profile names its FIR file alone, so a copy is placed in the temp folder and
            // deleted once the asserts pass.
            string fir = Path.Combine(Path.GetTempPath(), "ORxFIR_200MHz_245p76.txt");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "DigitalFilters", "ORxFIR_200MHz_245p76.txt"), fir, true);
            TaliseProfileData bypass = new TaliseProfileData { IqRate_kHz = 245760, PrimarySigBw_Hz = 200000000, FirFilterFileName = Path.GetFileName(fir),
                FirDecimation = 0, Hb1Decimation = 2, Dec5Int5 = 4, BaseBandFilter3dB_kHz = 200000 };
            DigFilter filter = new DigFilter();
            Assert.True(filter.Rx_OpenFileForData("", bypass, true) && filter.Rx_DigitalFilters("", Path.Combine(folder, "custom.txt")));
            // The response spans the ADC rate that the bypassed FIR hands on unchanged: 245.76 MHz x 2 (RHB1) x 4 (RHB2, RHB3).
            Assert.Equal(-983.04, Math.Round(filter.ResultSampleRate, 2));
            File.Delete(fir);
        }

        [Fact]
        public void ResponseOfAProfileWithoutTxFirKeepsTheInputRateOnEachRun()
        {
            string fir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A one-tap FIR file with 0 dB gain, under a random temp name.
            File.WriteAllText(fir, "TXFIR_GAIN=0dB\nTXFIR\n32768\nTXFIR_END\n");
            TaliseProfileData bypass = new TaliseProfileData { IqRate_kHz = 245760, RfBw_Hz = 200000000, FirFilterFileName = Path.GetFileName(fir),
                FirDecimation = 0, Hb1Decimation = 2, Hb2Interpolation = 2, Hb3Interpolation = 2, Dec5Int5 = 1, BaseBandFilter3dB_kHz = 200000, TxDacFilter3dB_kHz = 400000 };
            DigFilter filter = new DigFilter();
            Assert.True(filter.Tx_OpenFileForData("", bypass, true) && filter.Tx_DigitalFilters());
            // The DAC rate is the input rate the bypassed FIR hands on unchanged: 245.76 MHz x 2 (HB1) x 2 (HB2) x 2 (HB3).
            Assert.Equal(-983.04, Math.Round(filter.ResultSampleRate, 2));
            double[] first = filter.Composite;
            // A second run starts again from the unit impulse and gives the same response.
            Assert.True(filter.Tx_OpenFileForData("", bypass, true) && filter.Tx_DigitalFilters());
            Assert.Equal(first, filter.Composite);
            File.Delete(fir);
        }

        [Fact]
        public void ResponseOfAShippedRxProfileIsTheSameUnderACommaDecimalCulture()
        {
            TaliseProfileData profile = new TaliseProfileData { PrimarySigBw_Hz = 100000000, FirFilterFileName = "RxFIR_100MHz_122p88.txt" };
            DigFilter filter = new DigFilter();
            Assert.True(filter.Rx_OpenFileForData("", profile, false) && filter.Rx_DigitalFilters("ADCcodes_Rx_100MHz_122p88.txt", string.Empty));
            double[] invariant = filter.Composite;
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture writes decimals with a comma, yet the same shipped files must give
            // the same Composite; the original culture comes back in finally even if a run fails.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                filter = new DigFilter();
                Assert.True(filter.Rx_OpenFileForData("", profile, false) && filter.Rx_DigitalFilters("ADCcodes_Rx_100MHz_122p88.txt", string.Empty));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Equal compares every element, so a single coefficient parsed differently fails the
            // test.
            Assert.Equal(invariant, filter.Composite);
        }
    }
}
