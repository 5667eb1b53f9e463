using System;
using System.IO;
using System.Linq;
using AdiCmdServerClient;
using Com.Analog.Talise.SaveScript;
using IronPython.Hosting;
using ProfileLUT;
using TaliseApiCommands;
using Xunit;

namespace Tests
{
    // The Api is one instance for the program; the tests of this class use it one after another, each
    // on a board of its own port on this machine.
    public class ApiTests
    {
        private static readonly Api api = Api.Instance;
        private static readonly string resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") + Path.DirectorySeparatorChar;

        [Fact]
        public void ProfileLoadsWithTheValuesOfItsFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Profiles.txt"),
                "# test\n[Tx]\nProfileName=T1\nDeviceClocks=122.88\nIqRate_kHz=245760\nClkPllHsDiv=DIV_5\nAdcStitchingEnabled=true\n"
                + "FirFilterFileName=t.txt\nHb3Interpolation=2\n\n[Rx]\nProfileName=R1\nDeviceClocks=245.76 122.88\nIqRate_kHz=61440\n");

            TaliseProfileData profile = api.API_SetupProfile(folder + Path.DirectorySeparatorChar, "R1", 122880);
            Assert.Equal(61440u, profile.IqRate_kHz);
            profile = api.API_SetupProfile(folder + Path.DirectorySeparatorChar, "T1", 122880);
            Assert.Equal(new object[] { "T1", 245760u, Talise.HsDiv.DIV_5, true, "t.txt", (byte)2 },
                new object[] { profile.ProfileName, profile.IqRate_kHz, profile.ClkPllHsDiv, profile.AdcStitchingEnabled, profile.FirFilterFileName, profile.Hb3Interpolation });
        }

        [Fact]
        public void UnknownProfileOrDeviceClockFails()
        {
            Assert.Throws<ArgumentException>(() => api.API_SetupProfile(resources, "No such profile", 245760));
            // Offered at 245.76 MHz only.
            Assert.Throws<ArgumentException>(() => api.API_SetupProfile(resources, "Rx 200MHz, IQrate 245.76MHz", 122880));

            // The view reads element 0 of the list the look-up fills: an unknown name leaves it empty.
            Profile.Instance.PopulateProfileMembers("No such profile", (byte)Profile.DIRECTION.RX);
            Assert.Empty(Profile.Instance.RxProfile);
        }

        [Fact]
        public void ShippedProfilesLoadAtTheirDeviceClocksWithTheirFiles()
        {
            Profile lut = Profile.Instance;
            foreach (string clock in lut.DeviceClocks.SelectMany(c => c.Split(' ')).Distinct())
            {
                foreach (Profile.DIRECTION direction in Enum.GetValues(typeof(Profile.DIRECTION)))
                {
                    Assert.NotEmpty(lut.ProfileNames(direction, clock + "MHz"));
                    foreach (string name in lut.ProfileNames(direction, clock + "MHz"))
                    {
                        TaliseProfileData profile = api.API_SetupProfile(resources, name, (uint)Math.Round(double.Parse(clock, System.Globalization.CultureInfo.InvariantCulture) * 1000));
                        lut.PopulateProfileMembers(name, (byte)direction);
                        Assert.Equal(profile.IqRate_kHz / 1000.0, (direction == Profile.DIRECTION.RX ? lut.RxProfile : direction == Profile.DIRECTION.TX ? lut.TxProfile : lut.ObsRxProfile)[0].IQDataRate);
                        Assert.True(File.Exists(resources + "DigitalFilters/" + profile.FirFilterFileName), profile.FirFilterFileName);
                        Assert.Equal(42, File.ReadAllLines(resources + "adcProfiles/" + profile.AdcProfileFileName)[0].Split(',').Length);
                    }
                }
            }
        }

        [Fact]
        public void SpiAndFpgaWritesReadBack()
        {
            api.API_StartScript("127.0.0.1", 50001);
            api.API_SpiWrite(0x1234, 0x5A);
            api.API_FpgaWrite(0x100, 0x05000001);
            Assert.Equal(0x5A, api.API_SpiRead(0x1234, false));
            Assert.Equal(0x05000001u, api.API_FpgaRead(0x100));
            Assert.Equal(0x01u, api.API_FpgaRead(36));   // DDR3 calibrated
        }

        [Fact]
        public void ProgrammingNeedsItsFirmwareFileAndALockedClockPll()
        {
            string stream = Path.GetTempFileName();
            api.API_StartScript("127.0.0.1", 50002);
            api.API_InitClocks(245760, 13000000, 2, Talise.HsDiv.DIV_2);
            Assert.Equal(0, api.API_InitTalise(false, false));   // VCO above range: not locked

            api.API_InitClocks(245760, 9830400, 2, Talise.HsDiv.DIV_2);
            Assert.Equal(1, api.API_InitTalise(false, false));
            Assert.Equal(11, api.API_MultiChipSync());
            Assert.Throws<FileNotFoundException>(() => api.API_ProgramTalise(resources + "arm_firmware/Missing.bin", stream));
            Assert.True(api.API_ProgramTalise(resources + "arm_firmware/TaliseTDDArmFirmware.bin", stream));
        }

        [Fact]
        public void RecordedSequenceIsWrittenInOrderAsPythonThatRunsAndAsC()
        {
            string python = Path.GetTempFileName(), c = Path.GetTempFileName();
            api.API_StartScript("127.0.0.1", 50003);
            api.API_AddHeader("InitCals");
            api.API_SpiWrite(0x10, 1);
            api.API_AddHeader("Tracking Cals");
            api.API_SetFloatingPointFormatter(new TaliseRxDataFormat { FpRx1Atten = TaliseRxDataFormat.FpAttenSteps.TALISE_FP_RXATTEN_6DB_ATTEN });
            api.API_SetTx1Attenuation(10.5);
            api.API_StopScript();
            api.API_SpiWrite(0x10, 7);
            SaveScript.Instance.WriteGenericScriptFile(python, true);
            SaveScript.Instance.WriteInitCFile(c);

            string[] py = File.ReadAllLines(python).Select(l => l.Trim()).ToArray();
            int[] order = new[] { "# ---- InitCals ----", "Link.SpiWrite(16, 1)", "# ---- Tracking Cals ----", "Link.SetRxDataFormat(arg1)", "Link.SetTxAttenuation(Talise.TxChannel.Tx1, 10500)" }
                .Select(l => Array.IndexOf(py, l)).ToArray();
            Assert.True(order.All(i => i >= 0) && order.SequenceEqual(order.OrderBy(i => i)), string.Join("\n", py));
            Assert.Single(py, l => l.Contains("SpiWrite"));
            string[] cLines = File.ReadAllLines(c).Select(l => l.Trim()).ToArray();
            Assert.True(Array.IndexOf(cLines, "AdiCmd_SpiWrite(link, 16, 1);") < Array.IndexOf(cLines, "AdiCmd_SetTxAttenuation(link, 1 /* Talise.TxChannel.Tx1 */, 10500);"), string.Join("\n", cLines));
            Assert.Contains("/* ---- Tracking Cals ---- */", cLines);

            // Run on IronPython, the script sets the simulated board back to what it recorded.
            var engine = Python.CreateEngine();
            engine.ExecuteFile(python);
            Assert.Equal(1, api.API_SpiRead(0x10, false));
        }
    }
}
