/*
 * Opens the configuration view as the main window hosts it and checks how its state gets in and
 * out. Saved settings and the board address are read at start from a settings file, setup XML
 * files are written and read back, custom profile files replace the bundled ones, and register
 * values travel over a local connection. Restart is called after the settings file changes or is
 * saved, so the next Open reads it afresh. Device, clock, profile and channel choices drive linked
 * state: the JESD links, calibration boxes and summary pages the view shows. Each test opens its
 * own view.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Analog.Views;
using ConfigTemplate.Properties;
using TaliseApiCommands;
using Xunit;

namespace Tests
{
    // The configuration view's jobs as the main window hosts it, with its settings in a file of the test.
    [Collection("WinForms")]
    public class ConfigPagesTests : ConfigViewTest
    {
        [Fact]
        public void ConfigTabOpensWithAllPagesFromSavedSettings()
        {
            // Settings are stored as named elements read as text into their controls; DeviceClock
            // 1 selects 245.76MHz.
            File.WriteAllText(FileSettingsProvider.FilePath, "<settings><setting name=\"DeviceClock\">1</setting>"
                + "<setting name=\"TxPll\">3000</setting><setting name=\"JesdFramerAK\">20</setting>"
                + "<setting name=\"Rx1QECTracking\">False</setting><setting name=\"RefClk\">40.5</setting>"
                + "<setting name=\"TCPIPAddress\">127.0.0.2</setting><setting name=\"TCPIPPort\">1234</setting></settings>");
            // Restart lets the next Open read the file just written rather than settings already
            // loaded.
            Restart();
            ConfigPages view = Open();

            // All fourteen pages appear in this order at start.
            Assert.Equal(new[] { "tabConfig", "tabJesd", "RxSum", "RxDdcResponse", "TxSum", "ObsSum", "tabCalibrations", "tabDataPath",
                "Clock", "tabAgc", "tabGainTable", "tabGpio", "tabFreqHopping", "tabRegisters" },
                Find<TabControl>(view, "tcConfig").TabPages.Cast<TabPage>().Select(p => p.Name));
            Assert.Equal("245.76MHz", Find<ComboBox>(view, "cbDeviceClock").Text);
            // TxPll lands in the LO grid's first value cell, and JesdFramerAK becomes the K of
            // JESD link 1.
            Assert.Equal("3000", Find<DataGridView>(view, "dgvFreqLO")[1, 0].Value);
            Assert.Equal(20, Jesd(view, 1).KValue);
            Assert.False(Find<CheckBox>(view, "cbRx1QEC").Checked);
            Assert.Equal(40.5m, Find<NumericUpDown>(view, "nudRefClock").Value);
            // The address and port are shown in their boxes and also parsed into TCP_Address and
            // the integer PortNum.
            Assert.Equal(new object[] { "127.0.0.2", "1234", "127.0.0.2", 1234 },
                new object[] { Find<Control>(view, "iptbIPAddress").Text, Find<TextBox>(view, "tbPortNumber").Text, view.TCP_Address, view.PortNum });
            // The AGC page has built its rows by the time the view opens.
            Assert.Contains("AGC Rx1 Max Gain Index", Find<Panel>(view, "pnlRows").Controls.Cast<Control>().Select(c => c.Text));
        }

        [Fact]
        public void ChoosingDeviceClockProfilesAndChannelsUpdatesLinksCalibrationsAndSummaries()
        {
            ConfigPages view = Open();
            ComboBox device = Find<ComboBox>(view, "cbDevice");
            TabControl tabs = Find<TabControl>(view, "tcConfig");

            // Device 0 keeps Rx only: the Rx summary stays, while the Tx summary, Tx profile
            // choice, Tx QEC and JESD link 3 are removed or disabled.
            device.SelectedIndex = 0;
            Assert.Equal(new[] { true, false, false, false, false }, new[] { tabs.TabPages.ContainsKey("RxSum"), tabs.TabPages.ContainsKey("TxSum"),
                Find<ComboBox>(view, "cbTxProfileSelect").Enabled, Find<CheckBox>(view, "cbTx1QEC").Enabled, Jesd(view, 3).Controls[0].Enabled });
            // Device 1 is the reverse: the Rx summary is gone and the Rx profile choice disabled,
            // while Tx calibrations are enabled.
            device.SelectedIndex = 1;
            Assert.Equal(new[] { false, true, false, true, true }, new[] { tabs.TabPages.ContainsKey("RxSum"), tabs.TabPages.ContainsKey("TxSum"),
                Find<ComboBox>(view, "cbRxProfileSelect").Enabled, Find<CheckBox>(view, "cbTx1LOL").Enabled, Find<CheckBox>(view, "cbExtTxLOLInit").Enabled });

            device.SelectedIndex = 2;
            Find<ComboBox>(view, "cbRxChanSel").SelectedIndex = 2;
            Find<ComboBox>(view, "cbDeviceClock").SelectedItem = "245.76MHz";
            // At 245.76MHz the Rx profile list offers two entries.
            Assert.Equal(2, Find<ComboBox>(view, "cbRxProfileSelect").Items.Count);
            Find<ComboBox>(view, "cbRxProfileSelect").SelectedItem = "Rx 200MHz, IQrate 245.76MHz";
            Find<ComboBox>(view, "cbRxChanSel").SelectedIndex = 0;
            // One Rx channel: M 2 at 245.76 MHz, 16 bits, 8b/10b: 9830.4 Mbps on one lane.
            Assert.Equal(new object[] { (byte)2, 245.76, 9830.4 }, new object[] { Jesd(view, 1).MValue, Jesd(view, 1).IqRate_MHz, Math.Round(Jesd(view, 1).LaneRateValue_MHz, 3) });

            // ORx channel choice 2 gives link 2 an M of 4 and enables the ORx2 QEC box.
            Find<ComboBox>(view, "cbObsRxChanSel").SelectedIndex = 2;
            Assert.Equal(new object[] { (byte)4, true }, new object[] { Jesd(view, 2).MValue, Find<CheckBox>(view, "cbOrx2QEC").Enabled });
            // The two links share no lane.
            Assert.Equal(0, Lanes(Jesd(view, 1)) & Lanes(Jesd(view, 2)));
            // Where too few lanes are free, the link shares all it needs rather than taking an odd count above the lane rate limit.
            Jesd(view, 1).cbSelectedFrameLane0.Checked = false;
            Jesd(view, 1).cbSelectedFrameLane2.Checked = true;
            Find<ComboBox>(view, "cbObsProfileSelect").SelectedItem = "ORx 400MHz, IQrate 491.52MHz";
            // The value 15 with 9830.4 per lane fits four lanes: 4 × 491.52 MHz × 16 bits × 10/8
            // is 39321.6 Mbps, split four ways, while link 1 now holds lane 2.
            Assert.Equal(new object[] { 15, 9830.4 }, new object[] { Lanes(Jesd(view, 2)), Math.Round(Jesd(view, 2).LaneRateValue_MHz, 3) });
        }

        [Fact]
        public void SetupFileRestoresEveryControlAndAnotherRootChangesNothing()
        {
            ConfigPages view = Open();
            string file = Path.Combine(folder, "setup.xml");
            Find<ComboBox>(view, "cbDevice").SelectedIndex = 1;
            Find<ComboBox>(view, "cbDeframer").SelectedIndex = 1;
            Jesd(view, 4).KValue = 17;
            Find<DataGridView>(view, "dgvTxAttenuation")[1, 1].Value = "7.5";
            Find<CheckBox>(view, "cbTx2LOL").Checked = false;
            // Saving shows one dialog with this title and writes a GUI_Setup root.
            Assert.Equal(new[] { "Save Settings" }, WithDialogs(view.SaveSetupFile, file));
            Assert.Equal("GUI_Setup", Root(file).Name);

            // Every saved control is changed before loading, so each assert below proves the load.
            Find<ComboBox>(view, "cbDevice").SelectedIndex = 2;
            Find<ComboBox>(view, "cbDeframer").SelectedIndex = 0;
            Jesd(view, 4).KValue = 32;
            Find<CheckBox>(view, "cbTx2LOL").Checked = true;
            Find<DataGridView>(view, "dgvTxAttenuation")[1, 1].Value = "1";
            Assert.Equal(new[] { "Load Settings" }, WithDialogs(view.LoadSetupFile, file));
            // Values come back in each control's own type: the attenuation cell holds the decimal
            // 7.5 after the load, where the string 7.5 was entered.
            Assert.Equal(new object[] { "9378-2", "Deframer B", (byte)17, false, 7.5m },
                new object[] { Find<ComboBox>(view, "cbDevice").Text, Find<ComboBox>(view, "cbDeframer").Text, Jesd(view, 4).KValue,
                    Find<CheckBox>(view, "cbTx2LOL").Checked, Find<DataGridView>(view, "dgvTxAttenuation")[1, 1].Value });

            string other = Path.Combine(folder, "other.xml");
            // Same content under another root name: the load stops with an error before touching
            // any control, so the device chosen just before and the K of 17 stay.
            File.WriteAllText(other, File.ReadAllText(file).Replace("GUI_Setup", "Setup"));
            Find<ComboBox>(view, "cbDevice").SelectedIndex = 0;
            Assert.Equal(new[] { "Error" }, WithDialogs(view.LoadSetupFile, other));
            Assert.Equal(new object[] { "9378-1", (byte)17 }, new object[] { Find<ComboBox>(view, "cbDevice").Text, Jesd(view, 4).KValue });
        }

        [Fact]
        public void SetupFileEntryMissingOrUnreadableFallsBackForItsControlAlone()
        {
            ConfigPages view = Open();
            string file = Path.Combine(folder, "setup.xml");
            Find<ComboBox>(view, "cbDevice").SelectedIndex = 1;
            Jesd(view, 1).KValue = 20;
            Jesd(view, 2).KValue = 21;
            Find<CheckBox>(view, "cbTx1QEC").Checked = true;
            WithDialogs(view.SaveSetupFile, file);
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // Three entries are removed and two made unreadable, yet the load still reports
            // success.
            doc.DocumentElement.RemoveChild(doc.DocumentElement["Device"]);
            doc.DocumentElement.RemoveChild(doc.DocumentElement["FramerAK"]);
            doc.DocumentElement.RemoveChild(doc.DocumentElement["Tx1QECTrack"]);
            doc.DocumentElement["Tx1InitAttenuation"].InnerText = "loud";
            doc.DocumentElement["RxPllFreq"].InnerText = "high";
            doc.Save(file);

            Find<ComboBox>(view, "cbDevice").SelectedIndex = 2;
            Assert.Equal(new[] { "Load Settings" }, WithDialogs(view.LoadSetupFile, file));
            // Each broken entry falls back for its own control only: device 9378-1, K 32 for link
            // 1, Tx1 QEC off, attenuation 0 and LO 1800. Link 2's K of 21 still loads.
            Assert.Equal(new object[] { "9378-1", (byte)32, (byte)21, false, 0m, "1800" },
                new object[] { Find<ComboBox>(view, "cbDevice").Text, Jesd(view, 1).KValue, Jesd(view, 2).KValue, Find<CheckBox>(view, "cbTx1QEC").Checked,
                    Find<DataGridView>(view, "dgvTxAttenuation")[1, 0].Value, Find<DataGridView>(view, "dgvFreqLO")[1, 0].Value });
        }

        [Fact]
        public void SettingsAndBoardAddressSurviveARestartAndABadAddressFallsBack()
        {
            ConfigPages view = Open();
            Jesd(view, 3).LmfcOffsetValue = 9;
            Find<CheckBox>(view, "cbOrx1QEC").Checked = false;
            Find<RadioButton>(view, "rbSlower").Checked = true;
            Find<Control>(view, "iptbIPAddress").Text = "127.0.0.5";
            Find<TextBox>(view, "tbPortNumber").Text = "4321";
            // SaveSettings keeps the page's controls and SaveIPAddress the board address and port;
            // both are needed for everything checked after the restart.
            view.SaveSettings();
            view.SaveIPAddress();

            Restart();
            view = Open();
            // The new view reads every value back, with TCP_Address taken from the saved address.
            Assert.Equal(new object[] { (byte)9, false, true, "127.0.0.5", "4321", "127.0.0.5" },
                new object[] { Jesd(view, 3).LmfcOffsetValue, Find<CheckBox>(view, "cbOrx1QEC").Checked, Find<RadioButton>(view, "rbSlower").Checked,
                    Find<Control>(view, "iptbIPAddress").Text, Find<TextBox>(view, "tbPortNumber").Text, view.TCP_Address });

            // An address with an octet above 255 and an empty port are both replaced by the
            // defaults on the next start.
            Find<Control>(view, "iptbIPAddress").Text = "999.0.0.1";
            Find<TextBox>(view, "tbPortNumber").Text = "";
            view.SaveIPAddress();
            Restart();
            view = Open();
            Assert.Equal(new object[] { "192.168.1.10", "55555" }, new object[] { Find<Control>(view, "iptbIPAddress").Text, Find<TextBox>(view, "tbPortNumber").Text });
        }

        [Fact]
        public void CustomProfileReplacesTheBundledOnesUntilCleared()
        {
            ConfigPages view = Open();
            string resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            string bundled = File.ReadAllText(Path.Combine(resources, "Profiles.txt"));
            // The slices rely on the file's order: rx to tx runs from the Rx 200MHz section up to
            // the first Tx header, tx400 to orx from the Tx 400MHz section up to the first ObsRx
            // header, and orx400 to the end of the file.
            int rx = bundled.IndexOf("[Rx]\nProfileName=Rx 200MHz"), tx = bundled.IndexOf("\n[Tx]"), tx400 = bundled.IndexOf("\n[Tx]\nProfileName=Tx 400MHz");
            int orx = bundled.IndexOf("\n[ObsRx]"), orx400 = bundled.IndexOf("\n[ObsRx]\nProfileName=ORx 400MHz");
            string custom = Path.Combine(folder, "custom.txt");
            // Its Tx and ORx run at 491.52 MHz where the bundled ones of the start's clock run at 245.76 MHz.
            File.WriteAllText(custom, bundled.Substring(rx, tx - rx).Replace("Rx 200MHz, IQrate 245.76MHz", "My Rx") + bundled.Substring(tx400, orx - tx400) + bundled.Substring(orx400));
            // The FIR and ADC code files of the three chosen profiles are copied beside the custom
            // file.
            foreach (string name in new[] { "DigitalFilters/RxFIR_200MHz_245p76.txt", "DigitalFilters/TxFIR_400MHz_491p52.txt", "DigitalFilters/ORxFIR_400MHz_491p52.txt",
                "adcProfiles/ADCcodes_Rx_200MHz_245p76.txt", "adcProfiles/ADCcodes_Tx_400MHz_491p52.txt", "adcProfiles/ADCcodes_ORx_400MHz_491p52.txt" })
            {
                File.Copy(Path.Combine(resources, name), Path.Combine(folder, Path.GetFileName(name)));
            }

            // The custom file disables the Rx profile list and sets link 1's rate and label and
            // the Tx and ORx sample rates from its own sections.
            view.CustomProfileSelect(custom);
            Assert.Equal(new object[] { false, 245.76, "My Rx", 491.52, 491.52 },
                new object[] { Find<ComboBox>(view, "cbRxProfileSelect").Enabled, Jesd(view, 1).IqRate_MHz, Find<Label>(Jesd(view, 1), "lblProfile").Text,
                    Analog.Generic.Variables.Instance.TxSamplingRate, Analog.Generic.Variables.Instance.ObsSamplingRate });
            // Clearing re-enables the list and goes back to the bundled start profile at 122.88
            // MHz.
            view.CustomProfileClear();
            Assert.Equal(new object[] { true, 122.88, "Rx 100MHz, IQrate 122.88MHz" },
                new object[] { Find<ComboBox>(view, "cbRxProfileSelect").Enabled, Jesd(view, 1).IqRate_MHz, Find<Label>(Jesd(view, 1), "lblProfile").Text });

            File.WriteAllText(custom, "[Tx]\nProfileName=Only Tx\n");
            // A file without an Rx section is refused with a dialog, and the bundled lists stay in
            // use.
            Assert.Equal(new[] { "Custom Profile" }, WithDialogs(() => view.CustomProfileSelect(custom)));
            Assert.True(Find<ComboBox>(view, "cbRxProfileSelect").Enabled);
        }

        [Fact]
        public void RegisterButtonsReadBackFromTheBoardAndTxAttenuationRoundsUpTo005dB()
        {
            ConfigPages view = Open();
            // A bare local connection on its own port is enough for register reads to return what
            // was written.
            Api.Instance.API_StartScript("127.0.0.1", 50100);
            Find<TabControl>(view, "tcConfig").SelectedTab = Find<TabPage>(view, "tabRegisters");
            Find<NumericUpDown>(view, "nudWriteAddress").Value = 0x123;
            Find<NumericUpDown>(view, "nudWriteValue").Value = 0x5A;
            Find<Button>(view, "btnWriteSpi").PerformClick();
            Find<NumericUpDown>(view, "nudReadAddress").Value = 0x123;
            Find<Button>(view, "btnReadSpi").PerformClick();
            Find<NumericUpDown>(view, "nudFpgaWriteAddrss").Value = 0x40;
            Find<TextBox>(view, "tbHexValue").Text = "DEADBEEF";
            Find<Button>(view, "btnWriteFPGA").PerformClick();
            Find<NumericUpDown>(view, "nudFpgaReadAddress").Value = 0x40;
            Find<Button>(view, "btnReadFpga").PerformClick();
            // The SPI value 0x5A at 0x123 and the FPGA value DEADBEEF at 0x40 both come back
            // through the read buttons.
            Assert.Equal(new decimal[] { 0x5A, 0xDEADBEEF }, new[] { Find<NumericUpDown>(view, "nudReadValue").Value, Find<NumericUpDown>(view, "nudFpgaReadValue").Value });

            // The hex box takes bare digits only: a 0x prefix raises an error dialog and clears
            // the box.
            Find<TextBox>(view, "tbHexValue").Text = "0x1F";
            Assert.Equal(new[] { "Error" }, WithDialogs(() => Find<Button>(view, "btnWriteFPGA").PerformClick()));
            Assert.Equal("", Find<TextBox>(view, "tbHexValue").Text);

            DataGridView attenuation = Find<DataGridView>(view, "dgvTxAttenuation");
            // Attenuation rounds up to the next 0.05 dB whether the cell gets a string or a
            // double: 10.01 becomes 10.05 and 3.21 becomes 3.25, both stored as decimals.
            attenuation[1, 0].Value = "10.01";
            attenuation[1, 1].Value = 3.21;
            Assert.Equal(new object[] { 10.05m, 3.25m }, new[] { attenuation[1, 0].Value, attenuation[1, 1].Value });
        }
    }
}
