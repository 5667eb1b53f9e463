// Stand-in: the data types and enums of the evaluation board's command-server client, as the program
// names them. Enums carry every spelling the program uses; spellings of one setting share its value.
using System;

namespace AdiCmdServerClient
{
    /// <summary>Settings of the transceiver device.</summary>
    public static class Talise
    {
        public enum HsDiv { DIV_2, DIV_3, DIV_5, DIV_6, DIV_8, Div2 = DIV_2 }

        /// <summary>Rx DDC mode, cast from TaliseProfileData.DdcMode (0 off, 1 to 7 as DigFilter lists them).</summary>
        public enum RxDdcMode { }

        public enum FramerSelect
        {
            FRAMER_A, FRAMER_B, FRAMER_A_AND_B,
            FrmrA = FRAMER_A, FrmrB = FRAMER_B, FrmrABoth = FRAMER_A_AND_B,
            RX1 = FRAMER_A, RX2 = FRAMER_B
        }

        public enum DeframerSelect
        {
            DEFRAMER_A, DEFRAMER_B, DEFRAMER_A_AND_B,
            DfrmrA = DEFRAMER_A, DfrmrB = DEFRAMER_B, DfrmrAB = DEFRAMER_A_AND_B,
            TX1 = DEFRAMER_A, TX2 = DEFRAMER_B
        }

        public enum RxChannel { RxOff, Rx1, Rx2, Rx1Rx2, RX1 = Rx1, RX2 = Rx2, TALISE_RX1RX2 = Rx1Rx2 }

        public enum TxChannel { TxOff, Tx1, Tx2, Tx1Tx2 }

        public enum ObsRxChannel { ObsRxOff, ObsRx1, ObsRx2, ObsRx1Rx2, OBSRX_CHANNEL_1 = ObsRx1, OBSRX_CHANNEL_2 = ObsRx2 }

        public enum TxAttenStepSize { OneDb }

        /// <summary>ORx LO from the RF PLL, or from the auxiliary PLL (external ORx LO).</summary>
        public enum ObsRxLoSource { ObsRxLo, EXT_ORXLO }

        public enum RfPllMcs { RfPllMcsDisabled, RfPllMcsInitOnly, RfPllMcsInitAndTrackOnce, RfPllMcsInitAndTrackContinuous }

        public enum GainMode { Manual, AGC, MGC_GAIN_MODE = Manual, AGC_SLOW_ATK_GAIN_MODE = AGC }

        public enum PllName { LoPll, AuxPll }
    }

    /// <summary>Settings of the board's FPGA.</summary>
    public static class FpgaTalise
    {
        public enum FpgaFramerSelect
        {
            FRAMER_0, FRAMER_1, NONE_FRAMER = -1,
            FramerB = FRAMER_0, FramerC = FRAMER_1, TX1 = FRAMER_0, TX2 = FRAMER_1
        }

        public enum FpgaDeframerSelect
        {
            DEFRAMER_0, DEFRAMER_1, DEFRAMER_0_AND_1, NONE_DEFRAMER = -1,
            DeframerB = DEFRAMER_0, DeframerC = DEFRAMER_1
        }

        public enum FpgaSampleDecimation { DecimationDisabled }
    }

    /// <summary>GPIO pins 0 to 15 by number, and the two "no pin" choices.</summary>
    public enum GpioSel
    {
        GPIO_0, GPIO_1, GPIO_2, GPIO_3, GPIO_4, GPIO_5, GPIO_6, GPIO_7,
        GPIO_8, GPIO_9, GPIO_10, GPIO_11, GPIO_12, GPIO_13, GPIO_14, GPIO_15,
        Gpio_Disabled, GPIO_INVALID
    }

    /// <summary>One Rx, Tx or ORx profile.</summary>
    public class TaliseProfileData
    {
        public enum ProfileTypes { Lte }

        public ProfileTypes ProfileType { get; set; }
        public string ProfileName { get; set; }
        public uint IqRate_kHz { get; set; }
        public uint PrimarySigBw_Hz { get; set; }
        public uint RfBw_Hz { get; set; }
        public byte DdcMode { get; set; }
        public uint ClkPllFrequency_kHz { get; set; }
        public Talise.HsDiv ClkPllHsDiv { get; set; }
        public string FirFilterFileName { get; set; }
        public string AdcProfileFileName { get; set; }
        public bool AdcStitchingEnabled { get; set; }
        public byte GsmMode { get; set; }
        public byte FirDecimation { get; set; }
        public byte Hb1Decimation { get; set; }
        public byte Hb2Interpolation { get; set; }
        public byte Hb3Interpolation { get; set; }
        public byte Dec5Int5 { get; set; }
        public uint BaseBandFilter3dB_kHz { get; set; }
        public uint TxDacFilter3dB_kHz { get; set; }
        public byte AdcDacDiv { get; set; }
    }

    public class OrxLoCfg
    {
        public byte DisableAuxPllRelocking { get; set; }
        public GpioSel GpioSelect { get; set; }
    }

    public class RxGainCtrlPin
    {
        public byte Enable { get; set; }
        public byte IncStep { get; set; }
        public byte DecStep { get; set; }
        public byte RxGainIncPin { get; set; }
        public byte RxGainDecPin { get; set; }
    }

    [Flags]
    public enum ADI_TALISE_TRACKING_CALS : ushort
    {
        ADI_TALISE_TC_RX1_QEC_TRACKING = 0x0001,
        ADI_TALISE_TC_RX2_QEC_TRACKING = 0x0002,
        ADI_TALISE_TC_ORX1_QEC_TRACKING = 0x0004,
        ADI_TALISE_TC_ORX2_QEC_TRACKING = 0x0008,
        ADI_TALISE_TC_TX1_LOL_TRACKING = 0x0010,
        ADI_TALISE_TC_TX2_LOL_TRACKING = 0x0020,
        ADI_TALISE_TC_TX1_QEC_TRACKING = 0x0040,
        ADI_TALISE_TC_TX2_QEC_TRACKING = 0x0080,
        ADI_TALISE_TC_RX1_HD2_TRACKING = 0x0100,
        ADI_TALISE_TC_RX2_HD2_TRACKING = 0x0200
    }

    [Flags]
    public enum ADI_TALISE_INIT_CALS : uint
    {
        ADI_TALISE_TX_BB_FILTER = 0x00001,
        ADI_TALISE_ADC_TUNER = 0x00002,
        ADI_TALISE_TIA_3DB_CORNER = 0x00004,
        ADI_TALISE_DC_OFFSET = 0x00008,
        ADI_TALISE_TX_ATTEN_DELAY = 0x00010,
        ADI_TALISE_RX_GAIN_DELAY = 0x00020,
        ADI_TALISE_FLASH_CAL = 0x00040,
        ADI_TALISE_PATH_DELAY = 0x00080,
        ADI_TALISE_TX1_LOL = 0x00100,
        ADI_TALISE_TX2_LOL = 0x00200,
        ADI_TALISE_TX_QEC_INIT = 0x00400,
        ADI_TALISE_LOOPBACK_RX_LO_DELAY = 0x00800,
        ADI_TALISE_LOOPBACK_RX_RX_QEC_INIT = 0x01000,
        ADI_TALISE_RX_LO_DELAY = 0x02000,
        ADI_TALISE_RX_QEC_INIT = 0x04000,
        ADI_TALISE_RX_LO_PHASE_INIT = 0x08000,
        ADI_TALISE_ADC_TEMP_COMPENSATION = 0x10000,
        ADI_TALISE_ADC_STITCHING = 0x20000,
        ADI_TALISE_TX_HD2 = 0x40000
    }

    /// <summary>FPGA register addresses.</summary>
    public enum DEVICE_REG_MAP_TALISE : ushort
    {
        TALISE_INPUT_ENABLE_GPIO = 0x0404,
        TALISE_SET_OUTPUT_LEVEL_GPIO = 0x0408
    }

    /// <summary>Rx data format: floating point, integer with slicer bits, or 10-bit IQ.</summary>
    public class TaliseRxDataFormat
    {
        public enum RxDataFormatModes
        {
            TALISE_RX_FORMAT_10_BIT_IQ, TALISE_RX_FORMAT_FLOATING_POINT, TALISE_RX_FORMAT_INTEGER_NO_GPIO,
            TALISE_RX_FORMAT_INTEGER_WITH_GPIO, TALISE_RX_FORMAT_EXT_SLICER
        }

        public enum FpExponentModes { TALISE_FP_2_EXP_BITS, TALISE_FP_3_EXP_BITS, TALISE_FP_4_EXP_BITS, TALISE_FP_5_EXP_BITS }

        public enum FpRoundingModes
        {
            TALISE_FP_ROUND_TO_EVEN, TALISE_FP_ROUND_UP, TALISE_FP_ROUND_DOWN, TALISE_FP_ROUND_TO_ZERO,
            TALISE_FP_ROUND_AWAY_FROM_ZERO
        }

        public enum FpAttenSteps
        {
            TALISE_FP_RXATTEN_24DB_ATTEN, TALISE_FP_RXATTEN_18DB_ATTEN, TALISE_FP_RXATTEN_12DB_ATTEN,
            TALISE_FP_RXATTEN_6DB_ATTEN, TALISE_FP_RXATTEN_0DB_ATTEN, TALISE_FP_RXATTEN_NEG_6DB_ATTEN,
            TALISE_FP_RXATTEN_NEG_12DB_ATTEN, TALISE_FP_RXATTEN_NEG_18DB_ATTEN
        }

        public enum EmbeddedBits
        {
            NO_EMBEDDED_SLICER_BITS, EMBED_1_SLICER_BIT_AT_LSB, EMBED_1_SLICER_BIT_AT_MSB,
            EMBED_2_SLICER_BITS_AT_LSB, EMBED_2_SLICER_BITS_AT_MSB
        }

        public enum IntSampleRes
        {
            INT_12_BIT_2s_COMPLIMENT, INT_12_BIT_SIGNED, INT_16_BIT_2s_COMPLIMENT, INT_16_BIT_SIGNED,
            INT_24_BIT_2s_COMPLIMENT, INT_24_BIT_SIGNED
        }

        public RxDataFormatModes FormatSelect { get; set; }
        public FpExponentModes FpNumExpBits { get; set; }
        public FpRoundingModes FpRoundMode { get; set; }
        public FpAttenSteps FpRx1Atten { get; set; }
        public FpAttenSteps FpRx2Atten { get; set; }
        public byte FpHideLeadingOne { get; set; }
        public EmbeddedBits IntEmbeddedBits { get; set; }
        public IntSampleRes IntSampleResolution { get; set; }
    }

    /// <summary>Rx AGC control registers.</summary>
    public class RxAgcControlClass
    {
        public byte agcPeakWaitTime;
        public byte agcRx1MaxGainIndex;
        public byte agcRx1MinGainIndex;
        public byte agcRx2MaxGainIndex;
        public byte agcRx2MinGainIndex;
        public uint agcGainUpdateCounter_us;
        public byte agcRx1AttackDelay;
        public byte agcRx2AttackDelay;
        public byte agcSlowLoopSettlingDelay;
        public byte agcLowThreshPreventGain;
        public byte agcChangeGainIfThreshHigh;
        public byte agcPeakThreshGainControlMode;
        public byte agcResetOnRxon;
        public byte agcEnableSyncPulseForGainCounter;
        public byte agcEnableIp3OptimizationThresh;
        public byte ip3OverRangeThresh;
        public byte ip3OverRangeThreshIndex;
        public byte ip3PeakExceededCnt;
        public byte agcEnableFastRecoveryLoop;
    }

    /// <summary>Rx AGC power-measurement registers.</summary>
    public class RxAgcPowerClass
    {
        public byte powerEnableMeasurement;
        public byte powerUseRfirOut;
        public byte powerUseBBDC2;
        public byte underRangeHighPowerThresh;
        public byte underRangeLowPowerThresh;
        public byte underRangeHighPowerGainStepRecovery;
        public byte underRangeLowPowerGainStepRecovery;
        public byte powerMeasurementDuration;
        public ushort rx1TddPowerMeasDuration;
        public ushort rx1TddPowerMeasDelay;
        public ushort rx2TddPowerMeasDelay;
        public ushort rx2TddPowerMeasDuration;
        public byte upper0PowerThresh;
        public byte upper1PowerThresh;
        public byte powerLogShift;
        public byte overRangeLowPowerGainStepAttack;
        public byte overRangeHighPowerGainStepAttack;
    }

    /// <summary>Rx AGC peak-detector registers.</summary>
    public class RxAgcPeakClass
    {
        public uint agcUnderRangeLowInterval_ns;
        public byte agcUnderRangeMidInterval;
        public byte agcUnderRangeHighInterval;
        public byte apdHighThresh;
        public byte apdLowGainModeHighThresh;
        public byte apdLowThresh;
        public byte apdLowGainModeLowThresh;
        public byte apdUpperThreshPeakExceededCnt;
        public byte apdLowerThreshPeakExceededCnt;
        public byte apdGainStepAttack;
        public byte apdGainStepRecovery;
        public byte enableHb2Overload;
        public byte hb2OverloadDurationCnt;
        public byte hb2OverloadThreshCnt;
        public byte hb2HighThresh;
        public byte hb2UnderRangeLowThresh;
        public byte hb2UnderRangeMidThresh;
        public byte hb2UnderRangeHighThresh;
        public byte hb2UpperThreshPeakExceededCnt;
        public byte hb2LowerThreshPeakExceededCnt;
        public byte hb2GainStepHighRecovery;
        public byte hb2GainStepLowRecovery;
        public byte hb2GainStepMidRecovery;
        public byte hb2GainStepAttack;
        public byte hb2OverloadPowerMode;
        public byte hb2OvrgSel;
        public byte hb2ThreshConfig;
        public byte hb2UnderRangeLowThreshExceededCnt;
        public byte hb2UnderRangeMidThreshExceededCnt;
    }
}
