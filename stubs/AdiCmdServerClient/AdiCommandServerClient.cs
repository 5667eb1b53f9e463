// Stand-in: the evaluation board's command-server client. The real client talks to a server on the
// board; this one opens no socket and acts on a simulated board kept in memory (SimulatedBoard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using static AdiCmdServerClient.FpgaTalise;
using static AdiCmdServerClient.Talise;

namespace AdiCmdServerClient
{
    public class AdiCommandServerClient
    {
        public SimulatedBoard Board { get; private set; }

        public bool IsConnected
        {
            get { return Board != null; }
        }

        /// <summary>
        /// Attaches to the board at this address. Clients of one address share one board, so a script
        /// sees what the program set.
        /// </summary>
        public void Connect(string ipAddress, int port)
        {
            // This stub opens no connection, unlike the real client, which connects over the
            // network to the command server on the board; it only takes the simulated board
            // returned for this address and port.
            Board = SimulatedBoard.At(ipAddress, port);
        }

        public void Disconnect()
        {
            Board = null;
        }

        public string Version()
        {
            return B.ServerVersion;
        }

        private SimulatedBoard B
        {
            get
            {
                if (Board == null)
                {
                    throw new InvalidOperationException("Not connected to the board");
                }
                return Board;
            }
        }

        #region Board
        public string GetPcbName() { return B.PcbName; }

        public string GetSerialNumber() { return B.SerialNumber; }

        public string GetBoardType() { return B.BoardType; }

        public uint GetRefClock() { return B.RefClock_Hz; }

        public string GetFpgaVersion() { return B.FpgaVersion; }
        #endregion

        #region Registers
        /// <summary>
        /// This stub reads and writes an in-memory byte table instead of the device's SPI registers
        /// through the board.
        /// </summary>
        public byte SpiRead(ushort address) { return B.Spi[address]; }

        public void SpiWrite(ushort address, byte data) { B.Spi[address] = data; }

        public uint FpgaRead(ushort address)
        {
            uint value;
            return B.Fpga.TryGetValue(address, out value) ? value : 0;
        }

        public void FpgaWrite(ushort address, uint data) { B.Fpga[address] = data; }

        public byte GetSiliconRevision() { return B.SiliconRevision; }

        /// <summary>ARM program memory followed by the stream processor's memory.</summary>
        public byte[] ReadArmMemory()
        {
            return (B.ArmMemory ?? new byte[0]).Concat(B.StreamMemory ?? new byte[0]).ToArray();
        }
        #endregion

        #region Clocks and PLLs
        /// <summary>The clock chip locks when its VCO (3.45 to 4.025 GHz) divides down to the output.</summary>
        public void InitAd9528(uint vcxo_Hz, uint refClk_Hz, uint clockOut_Hz)
        {
            bool locks = vcxo_Hz > 0 && refClk_Hz > 0 && clockOut_Hz > 0 &&
                Enumerable.Range(1, 1023).Any(d => (ulong)clockOut_Hz * (ulong)d >= 3450000000UL && (ulong)clockOut_Hz * (ulong)d <= 4025000000UL);
            if (!locks)
            {
                throw new InvalidOperationException("AD9528 does not lock with VCXO " + vcxo_Hz + " Hz, reference " + refClk_Hz + " Hz and output " + clockOut_Hz + " Hz");
            }
            B.Ad9528Vcxo_Hz = vcxo_Hz;
            B.Ad9528RefClk_Hz = refClk_Hz;
            B.Ad9528ClockOut_Hz = clockOut_Hz;
        }

        public void InitClocks(uint deviceClock_kHz, uint clkPllVcoFreq_kHz, byte tcxoBuffAmp, HsDiv clkPllHsDiv)
        {
            B.DeviceClock_kHz = deviceClock_kHz;
            B.ClkPllVcoFreq_kHz = clkPllVcoFreq_kHz;
            B.TcxoBuffAmp = tcxoBuffAmp;
            B.ClkPllHsDiv = clkPllHsDiv;
            B.ClkPllLocked = B.RfPllLocked = B.AuxPllLocked = false;
        }

        public void SetRfPllExternalLo(byte useExternalLo) { B.RfPllUseExternalLo = useExternalLo; }

        public void SetRfPllMcs(RfPllMcs mcs) { B.RfPllMcs = mcs; }

        public void SetRfPllLoopFilter(ushort loopBandwidth_kHz, byte stability)
        {
            B.RfPllLoopBandwidth_kHz = loopBandwidth_kHz;
            B.RfPllLoopStability = stability;
        }

        /// <summary>The RF and auxiliary PLLs lock from 75 MHz to 6 GHz once the clock PLL runs.</summary>
        public void SetPllFrequency(PllName pll, ulong frequency_Hz)
        {
            bool locked = B.DeviceInitialised && B.ClkPllLocked && frequency_Hz >= 75000000UL && frequency_Hz <= 6000000000UL;
            if (pll == PllName.LoPll)
            {
                B.RfPllFrequency_Hz = frequency_Hz;
                B.RfPllLocked = locked;
            }
            else
            {
                B.AuxPllFrequency_Hz = frequency_Hz;
                B.AuxPllLocked = locked;
            }
        }

        /// <summary>Bit 0 clock PLL, bit 1 RF PLL, bit 2 auxiliary PLL locked.</summary>
        public byte GetPllLockStatus()
        {
            return (byte)((B.ClkPllLocked ? 1 : 0) | (B.RfPllLocked ? 2 : 0) | (B.AuxPllLocked ? 4 : 0));
        }
        #endregion

        #region Device
        /// <summary>
        /// Initialises the device from the clock settings; its clock PLL locks with a VCO of 6 to 12 GHz and
        /// a device clock of 10 MHz to 1 GHz. Firmware, calibrations and radio start again. Returns the lock status.
        /// </summary>
        public byte InitDevice(bool dacBoost, bool rxOnly)
        {
            SimulatedBoard b = B;
            b.DacBoost = dacBoost;
            b.RxOnly = rxOnly;
            b.ClkPllLocked = b.ClkPllVcoFreq_kHz >= 6000000 && b.ClkPllVcoFreq_kHz <= 12000000 &&
                b.DeviceClock_kHz >= 10000 && b.DeviceClock_kHz <= 1000000;
            b.RfPllLocked = b.AuxPllLocked = false;
            b.DeviceInitialised = true;
            b.ArmMemory = b.StreamMemory = null;
            b.InitCalMask = 0;
            b.TrackingCalMask = 0;
            b.RadioOn = b.SysrefSent = false;
            return GetPllLockStatus();
        }

        /// <summary>Sync status bits 0, 1 and 3 (11 when complete) once the initialised device's clock PLL runs.</summary>
        public byte MultiChipSync()
        {
            return (byte)(B.DeviceInitialised && B.ClkPllLocked ? 0x0B : 0x00);
        }

        public void SetDacBoost(bool dacBoost) { B.DacBoost = dacBoost; }

        public void LoadArmFirmware(string fileName)
        {
            if (!B.DeviceInitialised)
            {
                throw new InvalidOperationException("The device must be initialised before the ARM firmware is loaded");
            }
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("ARM firmware file not found: " + fileName, fileName);
            }
            // In this stub the firmware bytes are only kept in memory; nothing is sent to the
            // device's ARM.
            B.ArmMemory = File.ReadAllBytes(fileName);
        }

        public void LoadStream(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Stream file not found: " + fileName, fileName);
            }
            B.StreamMemory = File.ReadAllBytes(fileName);
        }

        public bool GetArmRunning() { return B.ArmRunning; }

        /// <summary>The loaded firmware's version: the text its image begins with, up to the first line end.</summary>
        public string GetArmVersion()
        {
            return Encoding.ASCII.GetString(B.ArmMemory ?? new byte[0]).Split('\r', '\n')[0];
        }

        /// <summary>Init calibrations need the running ARM and a locked RF PLL; a failure leaves its reason as status.</summary>
        public void RunInitCals(uint initCalMask)
        {
            SimulatedBoard b = B;
            b.InitCalStatus = !b.ArmRunning ? "ARM is not running" : !b.RfPllLocked ? "RF PLL is not locked" : string.Empty;
            if (b.InitCalStatus.Length > 0)
            {
                throw new InvalidOperationException("Init calibrations 0x" + initCalMask.ToString("X") + " failed: " + b.InitCalStatus);
            }
            b.InitCalMask = initCalMask;
        }

        public string GetInitCalStatus() { return B.InitCalStatus; }

        public void EnableTrackingCals(ushort trackingCalMask)
        {
            RequireArm("Tracking calibrations");
            B.TrackingCalMask = trackingCalMask;
        }

        public void SetHd2Polarity(bool positive) { B.Hd2PosNeg = positive; }

        public void RadioOn()
        {
            RequireArm("Radio on");
            B.RadioOn = true;
        }

        public void RadioOff() { B.RadioOn = false; }

        private void RequireArm(string what)
        {
            if (!B.ArmRunning)
            {
                throw new InvalidOperationException(what + " needs the ARM running: program the device first");
            }
        }
        #endregion

        #region Channels and profiles
        public void ClearProfiles()
        {
            SimulatedBoard b = B;
            b.RxProfile = b.TxProfile = b.ObsRxProfile = null;
            b.RxChannel = RxChannel.RxOff;
            b.TxChannel = TxChannel.TxOff;
            b.ObsRxChannel = ObsRxChannel.ObsRxOff;
            b.RxFirFile = b.TxFirFile = b.ObsRxFirFile = null;
            b.RxAdcProfile = b.TxAdcProfile = b.ObsRxAdcProfile = b.ObsRxAdcRow4 = null;
            b.ObsRxAdcRow5 = null;
        }

        public void InitRx(RxChannel rxChannel, FramerSelect framer, TaliseProfileData profile, ushort[] adcProfile, string firFile,
            int bandACenterFreq, int bandASignalBw, int bandANco1, int bandANco2, bool obsRxSharesFramer)
        {
            SimulatedBoard b = B;
            b.RxFirFile = ExistingFile(firFile);
            b.RxChannel = rxChannel;
            b.RxFramer = framer;
            b.RxProfile = Copy(profile);
            b.RxAdcProfile = Copy(adcProfile);
            b.RxNco = new[] { bandASignalBw, bandACenterFreq, bandANco1, bandANco2, 0, 0, 0, 0 };
            b.ObsRxSharesRxFramer = obsRxSharesFramer;
        }

        public void InitTx(TxAttenStepSize attenStepSize, TxChannel txChannel, DeframerSelect deframer, ushort tx1Atten_mdB, ushort tx2Atten_mdB,
            string firFile, ushort[] adcProfile, TaliseProfileData profile)
        {
            SimulatedBoard b = B;
            b.TxFirFile = ExistingFile(firFile);
            b.TxAttenStepSize = attenStepSize;
            b.TxChannel = txChannel;
            b.TxDeframer = deframer;
            b.Tx1Attenuation_mdB = tx1Atten_mdB;
            b.Tx2Attenuation_mdB = tx2Atten_mdB;
            b.TxAdcProfile = Copy(adcProfile);
            b.TxProfile = Copy(profile);
        }

        public void InitObsRx(ObsRxChannel obsRxChannel, ObsRxLoSource loSource, FramerSelect framer, string firFile,
            ushort[] adcProfileRow0, ushort[] adcProfileRow4, TaliseProfileData profile, short[] adcProfileRow5)
        {
            SimulatedBoard b = B;
            b.ObsRxFirFile = ExistingFile(firFile);
            b.ObsRxChannel = obsRxChannel;
            b.ObsRxLoSource = loSource;
            b.ObsRxFramer = framer;
            b.ObsRxAdcProfile = Copy(adcProfileRow0);
            b.ObsRxAdcRow4 = Copy(adcProfileRow4);
            b.ObsRxAdcRow5 = Copy(adcProfileRow5);
            b.ObsRxProfile = Copy(profile);
        }

        /// <summary>Band A and band B of the Rx NCO shifter: signal bandwidth, centre, NCO 1 and NCO 2 each.</summary>
        public void SetRxNco(int bandASignalBw, int bandACenterFreq, int bandANco1, int bandANco2,
            int bandBSignalBw, int bandBCenterFreq, int bandBNco1, int bandBNco2)
        {
            B.RxNco = new[] { bandASignalBw, bandACenterFreq, bandANco1, bandANco2, bandBSignalBw, bandBCenterFreq, bandBNco1, bandBNco2 };
        }

        public void SetRxGain(RxChannel channel, byte gainIndex)
        {
            if (channel == RxChannel.Rx1 || channel == RxChannel.Rx1Rx2) B.Rx1Gain = gainIndex;
            if (channel == RxChannel.Rx2 || channel == RxChannel.Rx1Rx2) B.Rx2Gain = gainIndex;
        }

        public void SetObsRxGain(ObsRxChannel channel, byte gainIndex)
        {
            if (channel == ObsRxChannel.ObsRx1 || channel == ObsRxChannel.ObsRx1Rx2) B.ObsRx1Gain = gainIndex;
            if (channel == ObsRxChannel.ObsRx2 || channel == ObsRxChannel.ObsRx1Rx2) B.ObsRx2Gain = gainIndex;
        }

        public void SetTxAttenuation(TxChannel channel, ushort attenuation_mdB)
        {
            if (channel == TxChannel.Tx1 || channel == TxChannel.Tx1Tx2) B.Tx1Attenuation_mdB = attenuation_mdB;
            if (channel == TxChannel.Tx2 || channel == TxChannel.Tx1Tx2) B.Tx2Attenuation_mdB = attenuation_mdB;
        }

        public void SetRxDataFormat(TaliseRxDataFormat format) { B.RxDataFormat = Copy(format); }

        /// <summary>A gain table file holds one comma-separated row of integers a line.</summary>
        public void LoadRxGainTable(string fileName, RxChannel channel)
        {
            List<int[]> rows = File.ReadAllLines(ExistingFile(fileName)).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(',').Select(v => int.Parse(v.Trim())).ToArray()).ToList();
            if (channel == RxChannel.Rx1 || channel == RxChannel.Rx1Rx2) B.RxGainTables[RxChannel.Rx1] = rows;
            if (channel == RxChannel.Rx2 || channel == RxChannel.Rx1Rx2) B.RxGainTables[RxChannel.Rx2] = rows;
        }

        public void SetOrxLoCfg(OrxLoCfg cfg) { B.OrxLoCfg = Copy(cfg); }

        public void SetObsRxLoSource(ObsRxLoSource source) { B.ObsRxLoSource = source; }
        #endregion

        #region JESD204
        public void InitFramer(FramerSelect framer, byte bankId, byte deviceId, byte laneId, byte m, byte k, byte s, byte np,
            byte scramble, byte externalSysref, byte serializerLanesEnabled, byte serializerLaneCrossbar, byte lmfcOffset,
            byte newSysrefOnRelink, byte obsRxSyncbSelect, byte overSample, byte f)
        {
            foreach (FramerSelect one in Split(framer))
            {
                B.Framers[one] = new JesdLink { M = m, K = k, S = s, Np = np, F = f, Lanes = serializerLanesEnabled, Scramble = scramble, ExternalSysref = externalSysref, LmfcOffset = lmfcOffset };
            }
            B.SysrefSent = false;
        }

        public void InitDeframer(DeframerSelect deframer, byte deviceId, byte laneId, byte bankId, byte m, byte k, byte s, byte scramble,
            byte externalSysref, byte deserializerLanesEnabled, byte deserializerLaneCrossbar, byte lmfcOffset, byte newSysrefOnRelink,
            byte syncbSelect, byte np)
        {
            foreach (DeframerSelect one in Split(deframer))
            {
                B.Deframers[one] = new JesdLink { M = m, K = k, S = s, Np = np, Lanes = deserializerLanesEnabled, Scramble = scramble, ExternalSysref = externalSysref, LmfcOffset = lmfcOffset };
            }
            B.SysrefSent = false;
        }

        /// <summary>The FPGA's SERDES reference is the device clock.</summary>
        public void FpgaSetReferenceClock(uint deviceClock_kHz) { B.FpgaReferenceClock_kHz = deviceClock_kHz; }

        public void FpgaSetupDeframer(FpgaDeframerSelect deframer, uint laneRate_kHz, byte m, byte lanes, byte k, byte scramble, byte s, byte np, bool dualBand)
        {
            B.FpgaDeframers[deframer] = new JesdLink { LaneRate_kHz = laneRate_kHz, M = m, Lanes = lanes, K = k, Scramble = scramble, S = s, Np = np };
            B.FpgaRxDualBand = dualBand;
        }

        public void FpgaSetupFramer(FpgaFramerSelect framer, uint laneRate_kHz, byte m, byte lanes, byte k, byte scramble, byte np)
        {
            B.FpgaFramers[framer] = new JesdLink { LaneRate_kHz = laneRate_kHz, M = m, Lanes = lanes, K = k, Scramble = scramble, Np = np };
        }

        public void FpgaSetTxCrossbar(FpgaFramerSelect framer, byte crossbar) { B.TxCrossbar[framer] = crossbar; }

        public void FpgaSetObsRxOverSampler(FpgaSampleDecimation decimation, byte enable)
        {
            B.ObsRxDecimation = decimation;
            B.ObsRxOverSamplerEnable = enable;
        }

        public void FpgaStopTxData() { B.TxDataRunning = false; }

        /// <summary>Routes device framer A to FPGA deframer 0 and B to 1 for "A and B"; otherwise one to one.</summary>
        public void EnableFramerLink(FramerSelect framer, FpgaDeframerSelect fpgaDeframer)
        {
            foreach (FramerSelect one in Split(framer))
            {
                B.FramerLinks[one] = fpgaDeframer != FpgaDeframerSelect.DEFRAMER_0_AND_1 ? fpgaDeframer
                    : one == FramerSelect.FRAMER_A ? FpgaDeframerSelect.DEFRAMER_0 : FpgaDeframerSelect.DEFRAMER_1;
            }
        }

        public void EnableDeframerLink(DeframerSelect deframer, FpgaFramerSelect fpgaFramer)
        {
            foreach (DeframerSelect one in Split(deframer))
            {
                B.DeframerLinks[one] = fpgaFramer;
            }
        }

        public void SendSysref() { B.SysrefSent = true; }

        /// <summary>A link syncs after SYSREF when the ARM runs and both of its ends use the same converters and lanes.</summary>
        public bool GetFramerSyncStatus(FramerSelect framer)
        {
            return Split(framer).All(one => B.FramerLinks.ContainsKey(one) &&
                Synced(Find(B.Framers, one), Find(B.FpgaDeframers, B.FramerLinks[one])));
        }

        public bool GetDeframerSyncStatus(DeframerSelect deframer)
        {
            return Split(deframer).All(one => B.DeframerLinks.ContainsKey(one) &&
                Synced(Find(B.Deframers, one), Find(B.FpgaFramers, B.DeframerLinks[one])));
        }

        public void SetDacCrossbar(DeframerSelect deframer) { B.DacCrossbar = deframer; }

        private bool Synced(JesdLink device, JesdLink fpga)
        {
            return B.SysrefSent && B.ArmRunning && device != null && fpga != null &&
                device.Lanes != 0 && device.Lanes == fpga.Lanes && device.M == fpga.M;
        }

        private static JesdLink Find<TKey>(Dictionary<TKey, JesdLink> links, TKey key)
        {
            JesdLink link;
            return links.TryGetValue(key, out link) ? link : null;
        }

        private static IEnumerable<FramerSelect> Split(FramerSelect framer)
        {
            return framer == FramerSelect.FRAMER_A_AND_B ? new[] { FramerSelect.FRAMER_A, FramerSelect.FRAMER_B } : new[] { framer };
        }

        private static IEnumerable<DeframerSelect> Split(DeframerSelect deframer)
        {
            return deframer == DeframerSelect.DEFRAMER_A_AND_B ? new[] { DeframerSelect.DEFRAMER_A, DeframerSelect.DEFRAMER_B } : new[] { deframer };
        }
        #endregion

        #region AGC, GPIO, frequency hopping
        public void SetupRxAgc() { B.RxAgcSetUp = true; }

        public void SetRxGainControlMode(GainMode mode) { B.RxGainMode = mode; }

        public void SetAgcControl(RxAgcControlClass control) { B.AgcControl = Copy(control); }

        public void SetAgcPower(RxAgcPowerClass power) { B.AgcPower = Copy(power); }

        public void SetAgcPeak(RxAgcPeakClass peak) { B.AgcPeak = Copy(peak); }

        public RxAgcControlClass GetAgcControl() { return Copy(B.AgcControl); }

        public RxAgcPowerClass GetAgcPower() { return Copy(B.AgcPower); }

        public RxAgcPeakClass GetAgcPeak() { return Copy(B.AgcPeak); }

        public void SetRxGainCtrlPin(RxChannel channel, RxGainCtrlPin pin) { B.RxGainCtrlPins[channel] = Copy(pin); }

        public RxGainCtrlPin GetRxGainCtrlPin(RxChannel channel)
        {
            RxGainCtrlPin pin;
            return B.RxGainCtrlPins.TryGetValue(channel, out pin) ? Copy(pin) : new RxGainCtrlPin();
        }

        /// <summary>Pins in the mask take their output-enable bit from the outputs; the others keep theirs.</summary>
        public void SetGpioOe(uint gpioOutputs, uint gpioOeMask)
        {
            B.GpioOutputEnable = (B.GpioOutputEnable & ~gpioOeMask) | (gpioOutputs & gpioOeMask);
        }

        public void SetGpioSourceCtrl(uint gpioSrcCtrl) { B.GpioSourceCtrl = gpioSrcCtrl; }

        public void SetGpioMonitorOut(byte monitorIndex, byte monitorMask)
        {
            B.GpioMonitorIndex = monitorIndex;
            B.GpioMonitorMask = monitorMask;
        }

        public void StartFrequencyHopping(ulong[] hopFrequencies_Hz, byte enable, GpioSel triggerGpio, bool continuous, int dwellTime)
        {
            B.HopFrequencies_Hz = Copy(hopFrequencies_Hz);
            B.HoppingEnabled = enable;
            B.HopTriggerGpio = triggerGpio;
            B.HopContinuous = continuous;
            B.HopDwellTime = dwellTime;
        }
        #endregion

        private static string ExistingFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("File not found: " + fileName, fileName);
            }
            return fileName;
        }

        /// <summary>The board keeps its own copy of what it is sent and hands out copies.</summary>
        private static T Copy<T>(T value) where T : class
        {
            if (value == null)
            {
                return null;
            }
            return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        }
    }
}
