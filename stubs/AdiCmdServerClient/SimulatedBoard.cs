// Stand-in: the state of an evaluation board, simulated in memory. The board is a device and is not
// rebuilt; this keeps what the client's calls set so that reads return it.
using System.Collections.Generic;
using static AdiCmdServerClient.FpgaTalise;
using static AdiCmdServerClient.Talise;

namespace AdiCmdServerClient
{
    /// <summary>One side of a JESD204 link, as a framer or deframer was set up.</summary>
    public class JesdLink
    {
        public byte M, K, S, Np, F, Lanes, Scramble, ExternalSysref, LmfcOffset;
        public uint LaneRate_kHz;
    }

    public class SimulatedBoard
    {
        private static readonly Dictionary<string, SimulatedBoard> boards = new Dictionary<string, SimulatedBoard>();

        public string Address { get; private set; }
        public string ServerVersion { get; private set; }

        // What the daughter card's EEPROM holds (a board with the clock chip is of type "CE"), its
        // reference clock and the FPGA's version.
        public string PcbName = "Simulated evaluation board", SerialNumber = "000001", BoardType = "CE", FpgaVersion = "1.0";
        public uint RefClock_Hz = 30720000;

        // Registers: SPI bytes of the device, 32-bit FPGA words (36 is the DDR3 calibration status).
        public readonly byte[] Spi = new byte[0x10000];
        public readonly Dictionary<ushort, uint> Fpga = new Dictionary<ushort, uint> { { 36, 0x01 } };
        public byte SiliconRevision = 0xC0;

        // Clock chip and device clocks.
        public uint Ad9528Vcxo_Hz, Ad9528RefClk_Hz, Ad9528ClockOut_Hz;
        public uint DeviceClock_kHz, ClkPllVcoFreq_kHz;
        public byte TcxoBuffAmp, RfPllUseExternalLo;
        public HsDiv ClkPllHsDiv;
        public RfPllMcs RfPllMcs;
        public ushort RfPllLoopBandwidth_kHz;
        public byte RfPllLoopStability;
        public ulong RfPllFrequency_Hz, AuxPllFrequency_Hz;
        public bool ClkPllLocked, RfPllLocked, AuxPllLocked;

        // Channels and their profiles.
        public RxChannel RxChannel;
        public TxChannel TxChannel;
        public ObsRxChannel ObsRxChannel;
        public FramerSelect RxFramer, ObsRxFramer;
        public DeframerSelect TxDeframer;
        public bool ObsRxSharesRxFramer;
        public TaliseProfileData RxProfile, TxProfile, ObsRxProfile;
        public string RxFirFile, TxFirFile, ObsRxFirFile;
        public ushort[] RxAdcProfile, TxAdcProfile, ObsRxAdcProfile, ObsRxAdcRow4;
        public short[] ObsRxAdcRow5;
        public TxAttenStepSize TxAttenStepSize;
        public ushort Tx1Attenuation_mdB, Tx2Attenuation_mdB;
        public int[] RxNco = new int[8];

        // JESD204: device framers/deframers, FPGA deframers/framers, the links between them.
        public readonly Dictionary<FramerSelect, JesdLink> Framers = new Dictionary<FramerSelect, JesdLink>();
        public readonly Dictionary<DeframerSelect, JesdLink> Deframers = new Dictionary<DeframerSelect, JesdLink>();
        public readonly Dictionary<FpgaDeframerSelect, JesdLink> FpgaDeframers = new Dictionary<FpgaDeframerSelect, JesdLink>();
        public readonly Dictionary<FpgaFramerSelect, JesdLink> FpgaFramers = new Dictionary<FpgaFramerSelect, JesdLink>();
        public readonly Dictionary<FramerSelect, FpgaDeframerSelect> FramerLinks = new Dictionary<FramerSelect, FpgaDeframerSelect>();
        public readonly Dictionary<DeframerSelect, FpgaFramerSelect> DeframerLinks = new Dictionary<DeframerSelect, FpgaFramerSelect>();
        public readonly Dictionary<FpgaFramerSelect, byte> TxCrossbar = new Dictionary<FpgaFramerSelect, byte>();
        public DeframerSelect DacCrossbar;
        public uint FpgaReferenceClock_kHz;
        public bool SysrefSent, FpgaRxDualBand, TxDataRunning;
        public FpgaSampleDecimation ObsRxDecimation;
        public byte ObsRxOverSamplerEnable;

        // Device, ARM firmware and stream processor.
        public bool DeviceInitialised, RxOnly, DacBoost, RadioOn;
        public byte[] ArmMemory, StreamMemory;
        public uint InitCalMask;
        public string InitCalStatus = string.Empty;
        public ushort TrackingCalMask;
        public bool Hd2PosNeg;

        // Data path, gains, AGC, GPIO, ORx LO, frequency hopping.
        public TaliseRxDataFormat RxDataFormat;
        public readonly Dictionary<RxChannel, List<int[]>> RxGainTables = new Dictionary<RxChannel, List<int[]>>();
        public byte Rx1Gain, Rx2Gain, ObsRx1Gain, ObsRx2Gain;
        public GainMode RxGainMode;
        public bool RxAgcSetUp;
        // The AGC registers start at the chip's power-on values (the program's AGC defaults).
        public RxAgcControlClass AgcControl = new RxAgcControlClass
        {
            agcPeakWaitTime = 2, agcRx1MaxGainIndex = 255, agcRx1MinGainIndex = 195, agcRx2MaxGainIndex = 255, agcRx2MinGainIndex = 195,
            agcGainUpdateCounter_us = 500, agcSlowLoopSettlingDelay = 16, agcChangeGainIfThreshHigh = 1, agcPeakThreshGainControlMode = 1
        };
        public RxAgcPowerClass AgcPower = new RxAgcPowerClass
        {
            powerEnableMeasurement = 1, powerUseRfirOut = 1, underRangeHighPowerThresh = 15, underRangeLowPowerThresh = 2,
            underRangeHighPowerGainStepRecovery = 2, underRangeLowPowerGainStepRecovery = 4, powerMeasurementDuration = 5,
            rx1TddPowerMeasDuration = 5, rx1TddPowerMeasDelay = 1, rx2TddPowerMeasDelay = 5, rx2TddPowerMeasDuration = 1,
            upper0PowerThresh = 10, upper1PowerThresh = 2, powerLogShift = 1, overRangeLowPowerGainStepAttack = 4, overRangeHighPowerGainStepAttack = 2
        };
        public RxAgcPeakClass AgcPeak = new RxAgcPeakClass
        {
            agcUnderRangeLowInterval_ns = 4000, agcUnderRangeMidInterval = 2, agcUnderRangeHighInterval = 4, apdHighThresh = 37, apdLowThresh = 26,
            apdUpperThreshPeakExceededCnt = 6, apdLowerThreshPeakExceededCnt = 3, apdGainStepAttack = 4, apdGainStepRecovery = 2,
            enableHb2Overload = 1, hb2OverloadDurationCnt = 1, hb2OverloadThreshCnt = 1, hb2HighThresh = 203, hb2UnderRangeLowThresh = 80,
            hb2UnderRangeMidThresh = 100, hb2UnderRangeHighThresh = 128, hb2UpperThreshPeakExceededCnt = 6, hb2LowerThreshPeakExceededCnt = 3,
            hb2GainStepHighRecovery = 2, hb2GainStepLowRecovery = 8, hb2GainStepMidRecovery = 4, hb2GainStepAttack = 4, hb2ThreshConfig = 3,
            hb2UnderRangeLowThreshExceededCnt = 6, hb2UnderRangeMidThreshExceededCnt = 6
        };
        public readonly Dictionary<RxChannel, RxGainCtrlPin> RxGainCtrlPins = new Dictionary<RxChannel, RxGainCtrlPin>();
        public uint GpioOutputEnable, GpioSourceCtrl;
        public byte GpioMonitorIndex, GpioMonitorMask;
        public OrxLoCfg OrxLoCfg;
        public ObsRxLoSource ObsRxLoSource;
        public ulong[] HopFrequencies_Hz;
        public byte HoppingEnabled;
        public GpioSel HopTriggerGpio;
        public bool HopContinuous;
        public int HopDwellTime;

        private SimulatedBoard(string address)
        {
            Address = address;
            ServerVersion = "Simulated command server 1.0 at " + address;
        }

        public static SimulatedBoard At(string ipAddress, int port)
        {
            string key = ipAddress + ":" + port;
            lock (boards)
            {
                SimulatedBoard board;
                if (!boards.TryGetValue(key, out board))
                {
                    board = new SimulatedBoard(key);
                    boards[key] = board;
                }
                return board;
            }
        }

        /// <summary>The ARM runs once the device is initialised with its clock PLL locked and firmware and stream are loaded.</summary>
        public bool ArmRunning
        {
            get { return DeviceInitialised && ClkPllLocked && ArmMemory != null && StreamMemory != null; }
        }
    }
}
