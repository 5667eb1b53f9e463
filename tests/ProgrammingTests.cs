/*
 * Tests that drive the composed Config view and a ScriptEditor against the SimulatedBoard found at
 * the view's address and port. They cover programming, saving scripts, a run with missing
 * firmware, the memory dump and the radio buttons. The constructor opens the view, gives its form
 * a main menu, replaces the handler's ConfigViews list with these two views and sets the LO cell
 * to 3000; Dispose puts the list back before the base cleanup. Run starts an operation and pumps
 * messages until the main menu is enabled again, answering dialogs on the way. Each test sets its
 * own port, so it gets the board at that port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AdiCmdServerClient;
using Analog.Views;
using ConfigTemplate.Properties;
using TaliseApiCommands;
using Xunit;

namespace Tests
{
    // Programming, scripts, memory dump and radio as the program joins them: the view is the program's composed
    // "Config" view beside a script view, on a form with a main menu, on a board of its own port.
    [Collection("WinForms")]
    public class ProgrammingTests : ConfigViewTest, IDisposable
    {
        private static readonly string[] transceiverViews = { "Receive Data", "Transmit Data", "ObsRx Data", "TDD/FDD Switching" };
        /// <summary>
        /// The composed list is captured at construction so Dispose can restore it for the other
        /// tests.
        /// </summary>
        private readonly List<IConfigInterface> composed = ViewsMEFHandler.Instance.ConfigViews;
        private readonly ConfigPages view;
        private readonly ScriptEditor script = new ScriptEditor();

        public ProgrammingTests()
        {
            view = Open();
            // Run treats the menu's Enabled state as the sign that a run has ended, so the form
            // needs a main menu.
            view.ParentForm.MainMenuStrip = new MenuStrip();
            // With this list, lookups of the composed views find this test's view and script
            // editor.
            ViewsMEFHandler.Instance.ConfigViews = new List<IConfigInterface> { view, script };
            Panel panel = new Panel();
            view.ParentForm.Controls.Add(panel);
            script.CreateView(view.ParentForm, panel);
            // Column 1 of row 0. The tests expect an RF PLL of 3000000000 Hz and a TxPll setting
            // of "3000", so the cell is in MHz.
            Find<DataGridView>(view, "dgvFreqLO")[1, 0].Value = "3000";
        }

        /// <summary>
        /// Implements IDisposable again, so xUnit's Dispose call lands here. It restores the list
        /// and then calls the base class's public Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            ViewsMEFHandler.Instance.ConfigViews = composed;
            Dispose();
        }

        private SimulatedBoard Board
        {
            // The board is looked up anew on each read, from the view's current address and port.
            get { return SimulatedBoard.At(view.TCP_Address, view.PortNum); }
        }

        /// <summary>Starts a run as the menu does and lets the program work until the run has completed.</summary>
        private List<string> Run(Action start, params string[] fileNames)
        {
            return WithDialogs(() =>
            {
                start();
                // The menu is disabled while a run works. The loop pumps messages every 5 ms and
                // gives up after 60 seconds without failing, which leaves the asserts that follow
                // to fail.
                for (DateTime end = DateTime.Now.AddSeconds(60); !view.ParentForm.MainMenuStrip.Enabled && DateTime.Now < end; Thread.Sleep(5))
                {
                    Application.DoEvents();
                }
            }, fileNames);
        }

        /// <summary>
        /// Each part is searched from where the previous part was found, so a part placed earlier
        /// in the file fails the assert.
        /// </summary>
        private static void InOrder(string file, params string[] parts)
        {
            string text = File.ReadAllText(file);
            int at = 0;
            foreach (string part in parts)
            {
                at = text.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(at >= 0, part + " missing or out of order in " + file);
            }
        }

        /// <summary>
        /// Device 0 unlocks only Receive Data, device 1 Transmit and ObsRx Data, and device 2 all
        /// four views.
        /// </summary>
        [Theory]
        [InlineData(0, "Framer A", "Framer B", 50700, new[] { "Receive Data" })]
        [InlineData(1, "Framer A", "Framer B", 50701, new[] { "Transmit Data", "ObsRx Data" })]
        [InlineData(2, "Framer B", "Framer A", 50702, new[] { "Receive Data", "Transmit Data", "ObsRx Data", "TDD/FDD Switching" })]
        public void ProgramSetsTheBoardUpShowsItsStateAndUnlocksTheViews(int device, string rxFramer, string orxFramer, int port, string[] unlocked)
        {
            Find<ComboBox>(view, "cbFramer").SelectedItem = rxFramer;
            Find<ComboBox>(view, "cbOrxFramer").SelectedItem = orxFramer;
            // Setting -1 first makes the next assignment a real change, even when the box already
            // shows that device.
            Find<ComboBox>(view, "cbDevice").SelectedIndex = -1;
            Find<ComboBox>(view, "cbDevice").SelectedIndex = device;
            Find<TextBox>(view, "tbPortNumber").Text = port.ToString();
            foreach (string name in transceiverViews)
            {
                // Every transceiver view gets LockDisplay(false) before the run. Afterwards, only
                // the views listed for the device are expected to be Enabled.
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews(name).LockDisplay(false);
            }

            // An empty list means the program raised no message box.
            Assert.Empty(Run(() => view.Program()));

            SimulatedBoard board = Board;
            // Deframer sync is expected only for devices other than 0. The last value is the
            // script view's tab control, which must be enabled after programming.
            Assert.Equal(new object[] { "Programmed Successfully", true, true, true, true, device != 0, true, true },
                new object[] { Find<Label>(view, "lblProgress").Text, Find<CheckBox>(view, "cbMcsStatus").Checked, Find<CheckBox>(view, "cbPllStatus").Checked,
                    Find<CheckBox>(view, "cbArmStatus").Checked, Find<CheckBox>(view, "cbFramerSync").Checked, Find<CheckBox>(view, "cbDeframerSync").Checked,
                    board.ArmRunning && board.ClkPllLocked, script.Controls.OfType<TabControl>().Single().Enabled });
            // Rx is on unless the device is 1, and Tx and ObsRx are on unless it is 0. For
            // example, device 1 gives Rx off with Tx and ObsRx on.
            Assert.Equal(new object[] { device != 1, device != 0, device != 0, 3000000000UL },
                new object[] { board.RxChannel != Talise.RxChannel.RxOff, board.TxChannel != Talise.TxChannel.TxOff, board.ObsRxChannel != Talise.ObsRxChannel.ObsRxOff, board.RfPllFrequency_Hz });
            // For device 1 the ObsRx framer is compared with the ORx choice; for the other devices
            // the Rx framer is compared with the Rx choice.
            Talise.FramerSelect framer = device == 1 ? board.ObsRxFramer : board.RxFramer;
            Assert.Equal(device == 1 ? orxFramer : rxFramer, framer == Talise.FramerSelect.FRAMER_A ? "Framer A" : "Framer B");
            Assert.Equal(unlocked, transceiverViews.Where(name => ((TransceiverView)ViewsMEFHandler.Instance.GetViewFromTransceiverViews(name)).Enabled));
            // The LO value of 3000 is written to the settings file as the setting named TxPll.
            Assert.Equal("3000", Root(FileSettingsProvider.FilePath).SelectSingleNode("setting[@name='TxPll']").InnerText);
        }

        [Fact]
        public void ProgrammingClocksTheBoardWithTheClockPllOfTheCustomProfileAsItsFileReadsNow()
        {
            string resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            string custom = Path.Combine(folder, "custom.txt");
            // The profile and the filter and ADC profile files are copied side by side into the
            // test's folder.
            File.Copy(Path.Combine(resources, "Profiles.txt"), custom);
            foreach (string file in Directory.GetFiles(Path.Combine(resources, "DigitalFilters")).Concat(Directory.GetFiles(Path.Combine(resources, "adcProfiles"))))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            Find<ComboBox>(view, "cbDevice").SelectedIndex = 2;
            Find<TextBox>(view, "tbPortNumber").Text = "50740";
            view.CustomProfileSelect(custom);
            // The file is changed after it was selected, and the board then gets 8847360 kHz
            // rather than 9830400. Programming therefore reads the file again when it runs.
            File.WriteAllText(custom, File.ReadAllText(custom).Replace("ClkPllFrequency_kHz=9830400", "ClkPllFrequency_kHz=8847360"));

            Run(() => view.Program());
            Assert.Equal(new object[] { "Programmed Successfully", 8847360u }, new object[] { Find<Label>(view, "lblProgress").Text, Board.ClkPllVcoFreq_kHz });
        }

        [Fact]
        public void ScriptsHoldTheRunsSequenceAndThePythonOneReprogramsTheBoardFromTheScriptView()
        {
            string python = Path.Combine(folder, "init.py"), matlab = Path.Combine(folder, "init.m"), c = Path.Combine(folder, "init.c");
            Find<TextBox>(view, "tbPortNumber").Text = "50710";
            // Each save opens one file dialog, which WithDialogs answers with the given path.
            Run(view.SavePythonScript, python);
            Run(view.SaveMatlabScript, matlab);
            Run(view.SaveCScript, c);

            // The Python script must contain these markers in this order, starting with a connect
            // to the view's address and port.
            InOrder(python, "Link.Connect(\"" + view.TCP_Address + "\", 50710)", "Link.ClearProfiles()", "# ---- JESD ----", "Link.InitDevice(False, False)", "Link.LoadArmFirmware(",
                "Link.SetPllFrequency(Talise.PllName.LoPll, 3000000000)", "# ---- InitCals ----", "Link.RunInitCals(", "# ---- Framer/Deframer ----", "Link.SendSysref()",
                "# ---- Tracking Cals ----", "Link.EnableTrackingCals(", "Link.SetTxAttenuation(Talise.TxChannel.Tx2, 0)");
            InOrder(matlab, "Link.ClearProfiles();", "% ---- JESD ----", "Link.InitDevice(false, false);", "Link.SetPllFrequency(AdiCmdServerClient.Talise+PllName.LoPll, uint64(3000000000));",
                "% ---- InitCals ----", "% ---- Framer/Deframer ----", "% ---- Tracking Cals ----", "Link.Disconnect();");
            InOrder(c, "AdiCmd_InitAd9528(link, ", "AdiCmd_ClearProfiles(link);", "/* ---- JESD ---- */", "AdiCmd_InitDevice(link, 0, 0);", "AdiCmd_SetPllFrequency(link, 0 /* Talise.PllName.LoPll */, 3000000000ULL);",
                "/* ---- InitCals ---- */", "/* ---- Framer/Deframer ---- */", "/* ---- Tracking Cals ---- */", "return 0;");

            SimulatedBoard board = Board;
            // The board's state is cleared, so the run from the script view has to set the ARM and
            // the RF PLL up again.
            board.ArmMemory = null;
            board.RfPllFrequency_Hz = 0;
            Find<TextBox>(script, "editor").Text = File.ReadAllText(python);
            Find<Button>(script, "runButton").PerformClick();
            // Empty output means the script printed nothing while reprogramming the board.
            Assert.Equal(new object[] { "", true, 3000000000UL }, new object[] { Find<TextBox>(script, "output").Text, board.ArmRunning, board.RfPllFrequency_Hz });
        }

        [Fact]
        public void MissingFirmwareStopsTheRunWithItsErrorAndWritesNoScript()
        {
            // Device 0 needs the Rx ARM firmware, and that file is moved away for the run.
            string firmware = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "arm_firmware", "TaliseRxArmFirmware.bin");
            string python = Path.Combine(folder, "init.py");
            Find<ComboBox>(view, "cbDevice").SelectedIndex = 0;
            Find<TextBox>(view, "tbPortNumber").Text = "50720";
            // The finally block moves the file back even when the assert fails, so later tests
            // still find it.
            File.Move(firmware, firmware + ".hidden");
            try
            {
                // The run shows two message boxes, both captioned Error.
                Assert.Equal(new[] { "Error", "Error" }, Run(view.SavePythonScript, python));
            }
            finally
            {
                File.Move(firmware + ".hidden", firmware);
            }
            // After the failure: the label shows the error, no script file exists, the ARM is not
            // running, and the main menu is enabled again.
            Assert.Equal(new object[] { "Error: See Log File for details", false, false, true },
                new object[] { Find<Label>(view, "lblProgress").Text, File.Exists(python), Board.ArmRunning, view.ParentForm.MainMenuStrip.Enabled });
        }

        [Fact]
        public void MemoryDumpWritesTheBoardsMemoryAndRegistersAndTheRadioButtonsSwitchItsRadio()
        {
            string dump = Path.Combine(folder, "dump.bin");
            Find<TextBox>(view, "tbPortNumber").Text = "50730";
            Run(() => view.Program());
            // These writes must appear in the register dumps checked below.
            Api.Instance.API_SpiWrite(0x123, 0x5A);
            Api.Instance.API_FpgaWrite(0x48, 0xDEADBEEF);
            WithDialogs(() => Find<Button>(view, "btMemDump").PerformClick(), dump);

            SimulatedBoard board = Board;
            // dump.bin holds the ARM memory followed by the stream memory.
            Assert.Equal(board.ArmMemory.Concat(board.StreamMemory), File.ReadAllBytes(dump));
            // The register dumps are written beside dump.bin, with names made from its base name.
            string[] talise = File.ReadAllLines(Path.Combine(folder, "dump_TaliseReg.txt"));
            // Row 19 starts at address 0x120 and its column 4 holds 0x5a, the value written to
            // 0x123. The columns after the address therefore hold consecutive registers.
            Assert.Equal(new object[] { 708, "0x120", "0x5a", "0x2c20" }, new object[] { talise.Length, talise[19].Split('\t')[0], talise[19].Split('\t')[4], talise[707].Split('\t')[0] });
            string fpga = File.ReadAllText(Path.Combine(folder, "dump_FpgaReg.txt"));
            string[] rows = fpga.Split('\n');
            // Fields are separated by two tabs, so Split gives an empty field between values.
            // Column 6 is the third 32-bit word of row 0x40, at 0x48. The last row, 0x530, holds
            // two words.
            Assert.Equal(new object[] { 85, "0x40", "0xdeadbeef", "0x530\t\t0x00000000\t\t0x00000000\t\t" }, new object[] { rows.Length, rows[5].Split('\t')[0], rows[5].Split('\t')[6], rows[84] });

            Find<Button>(view, "btRadioOn").PerformClick();
            // The radio buttons take effect at once, with no Run around them.
            Assert.True(board.RadioOn);
            Find<Button>(view, "btRadioOff").PerformClick();
            Assert.False(board.RadioOn);
        }
    }
}
