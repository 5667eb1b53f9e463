/*
 * Holds the Rx AGC settings as public fields with default values and moves them between those
 * fields and the Talise API's three Rx AGC structures: control, power and peak. RxAGCValues
 * implements the abstract AGCValues. RdWrInitStructure(true) first turns the editable dBFS
 * decimals into register bytes. It then copies each byte field into the structures, writes them,
 * and recomputes the dBFS values from the bytes. RdWrInitStructure(false) reads the three
 * structures back into the fields and then recomputes dBFS. EnableAGC runs the Rx AGC setup call
 * before choosing AGC or manual gain mode, and GetFieldValue reads any public base-class field by
 * name through reflection.
 */
using System;
using AdiCmdServerClient;
using System.Windows.Forms;
using System.Reflection;
using TaliseApiCommands;
using Analog.Generic;
 
namespace Analog.Views
{
    /// <summary>
    /// This class serves as the RX AGC calls.  It inherits from the abstract class AGCValues. 
    /// It contains data and methods for that are needed for AGC but are different in TX and RX so cannot be found in AGCValues.
    /// </summary>
    public class RxAGCValues : AGCValues
    {
        /// <summary>
        /// The three structure objects are created once and reused by every read and write. The
        /// read path passes them by ref, so an API call can replace the instance these fields refer
        /// to.
        /// </summary>
        RxAgcControlClass rxAgcControlClass = new RxAgcControlClass();
        RxAgcPowerClass rxAgcPowerClass = new RxAgcPowerClass();
        RxAgcPeakClass rxAgcPeakClass = new RxAgcPeakClass();

        /// <summary>
        /// Every device call in this class goes through this shared Api instance. AGCValues keeps
        /// its own private reference for exception logging.
        /// </summary>
        Api apiCalls = Api.Instance;

        /// <summary>
        /// Serves as the constructor for RxAGCValues class.  It calls the constructor in the 
        /// base abstract class AGCValues for its variables.
        /// </summary>
        /// <param name="agc">
        /// How AGC is connected to this class.  Used for base class AGCValues.
        /// </param>
        /// <param name="profile">
        /// Talise Profile Data.  Used for AGC methods.  Used for base class AGCValues.
        /// </param>
        public RxAGCValues(AGC agc, TaliseProfileData profile)
            : base(agc, profile)
        {
        }


        /// <summary>
        /// Enables and disables the AGC
        /// </summary>
        /// <param name="enable">
        /// If true AGC is enabled [by Api_SetRxGainControlMode() function].
        /// If false the AGC is disabled [by Api_SetRxGainControlMode() function].
        /// </param>
        /// <seealso cref="AGCValues.EnableAGC"/>
        public override void EnableAGC(bool enable)
        {
            // Setup runs on both enable and disable, so each gain-mode change is preceded by an Rx
            // AGC setup call.
            apiCalls.API_SetupRxAgc();

            // True selects AGC gain mode and false selects manual mode; no other mode is reachable
            // from here.
            if (enable)
                apiCalls.API_SetRxGainControlMode(Talise.GainMode.AGC);
            else
                apiCalls.API_SetRxGainControlMode(Talise.GainMode.Manual);
        }

        /// <summary>
        /// Depending on whether specifying write or read in the parameters
        /// This function reads retrieves from the Talise Api or writes to the Talise Api the Gain Control Fields.
        /// Caller will need to set the variables and call this function
        /// to write or odl which sets the variables (2nd case).
        /// </summary>
        /// <param name="write">
        /// This is a pass by value variable.
        /// If TRUE this method fills in the Rx AGC Api structures with the data from the class variables.
        /// Additionally it calls the Api functions to write their structures.
        /// If FALSE this method calls the Api functions to get the Rx AGC structures' data and
        /// then it copies that data into the class variables.
        /// </param>
        public override void RdWrInitStructure(bool write)
        {
            // dBFS values must become bytes before anything is copied, because only the byte
            // fields go into the structures. Edits made only to the *DBFS decimals reach the
            // device through this conversion and no other way.
            if (write)
            {
                //convert all the voltages to byte for writing
                ConvertDbfsToByte();
                #region fill Control Structure
                // Fields are copied one to one by name. A field added to this block needs the
                // matching line in the read block below, or reads and writes will fall out of
                // step.
                rxAgcControlClass.agcPeakWaitTime = agcPeakWaitTime;
                rxAgcControlClass.agcRx1MaxGainIndex = agcRx1MaxGainIndex;
                rxAgcControlClass.agcRx1MinGainIndex = agcRx1MinGainIndex;
                rxAgcControlClass.agcRx2MaxGainIndex = agcRx2MaxGainIndex;
                rxAgcControlClass.agcRx2MinGainIndex = agcRx2MinGainIndex;
                rxAgcControlClass.agcGainUpdateCounter_us = agcGainUpdateCounter_us;
                rxAgcControlClass.agcRx1AttackDelay = agcRx1AttackDelay;
                rxAgcControlClass.agcRx2AttackDelay = agcRx2AttackDelay;
                rxAgcControlClass.agcSlowLoopSettlingDelay = agcSlowLoopSettlingDelay;
                rxAgcControlClass.agcLowThreshPreventGain = agcLowThreshPreventGain;
                rxAgcControlClass.agcChangeGainIfThreshHigh = agcChangeGainIfThreshHigh;
                rxAgcControlClass.agcPeakThreshGainControlMode = agcPeakThreshGainControlMode;
                rxAgcControlClass.agcResetOnRxon = agcResetOnRxon;
                rxAgcControlClass.agcEnableSyncPulseForGainCounter = agcEnableSyncPulseForGainCounter;
                rxAgcControlClass.agcEnableIp3OptimizationThresh = agcEnableIp3OptimizationThresh;
                rxAgcControlClass.ip3OverRangeThresh = ip3OverRangeThresh;
                rxAgcControlClass.ip3OverRangeThreshIndex = ip3OverRangeThreshIndex;
                rxAgcControlClass.ip3PeakExceededCnt = ip3PeakExceededCnt;
                rxAgcControlClass.agcEnableFastRecoveryLoop = agcEnableFastRecoveryLoop;
                #endregion fill Control Structure
                // Each structure is written as soon as its block is filled. If a later step
                // throws, the earlier structures have already been sent.
                apiCalls.API_InitAgcCtrlRegisters(rxAgcControlClass);//write to structure
                #region fill Power Structure
                // The underRange and upper thresholds copied here are the bytes just produced by
                // ConvertDbfsToByte, not the decimal dB values.
                rxAgcPowerClass.powerEnableMeasurement = powerEnableMeasurement;
                rxAgcPowerClass.powerUseRfirOut = powerUseRfirOut;
                rxAgcPowerClass.powerUseBBDC2 = powerUseBBDC2;
                rxAgcPowerClass.underRangeHighPowerThresh = underRangeHighPowerThresh;
                rxAgcPowerClass.underRangeLowPowerThresh = underRangeLowPowerThresh;
                rxAgcPowerClass.underRangeHighPowerGainStepRecovery = underRangeHighPowerGainStepRecovery;
                rxAgcPowerClass.underRangeLowPowerGainStepRecovery = underRangeLowPowerGainStepRecovery;
                rxAgcPowerClass.powerMeasurementDuration = powerMeasurementDuration;
                rxAgcPowerClass.rx1TddPowerMeasDuration = rx1TddPowerMeasDuration;
                rxAgcPowerClass.rx1TddPowerMeasDelay = rx1TddPowerMeasDelay;
                rxAgcPowerClass.rx2TddPowerMeasDelay = rx2TddPowerMeasDelay;
                rxAgcPowerClass.rx2TddPowerMeasDuration = rx2TddPowerMeasDuration;
                rxAgcPowerClass.upper0PowerThresh = upper0PowerThresh;
                rxAgcPowerClass.upper1PowerThresh = upper1PowerThresh;
                rxAgcPowerClass.powerLogShift = powerLogShift;
                rxAgcPowerClass.overRangeLowPowerGainStepAttack = overRangeLowPowerGainStepAttack;
                rxAgcPowerClass.overRangeHighPowerGainStepAttack = overRangeHighPowerGainStepAttack;
                #endregion fill Power Structure
                // Writes the power structure after the control structure and before the peak
                // structure.
                apiCalls.API_InitAgcPowerRegisters(rxAgcPowerClass);//write to structure
                #region fill Peak Structure
                // The apd and hb2 thresholds copied here are byte codes derived from their *DBFS
                // decimals. The two families use different scales (see APD_ByteToDBFS and
                // HB2_ByteToDBFS).
                rxAgcPeakClass.agcUnderRangeLowInterval_ns = agcUnderRangeLowInterval_ns;
                rxAgcPeakClass.agcUnderRangeMidInterval = agcUnderRangeMidInterval;
                rxAgcPeakClass.agcUnderRangeHighInterval = agcUnderRangeHighInterval;
                rxAgcPeakClass.apdHighThresh = apdHighThresh;
                rxAgcPeakClass.apdLowGainModeHighThresh = apdLowGainModeHighThresh;
                rxAgcPeakClass.apdLowThresh = apdLowThresh;
                rxAgcPeakClass.apdLowGainModeLowThresh = apdLowGainModeLowThresh;
                rxAgcPeakClass.apdUpperThreshPeakExceededCnt = apdUpperThreshPeakExceededCnt;
                rxAgcPeakClass.apdLowerThreshPeakExceededCnt = apdLowerThreshPeakExceededCnt;
                rxAgcPeakClass.apdGainStepAttack = apdGainStepAttack;
                rxAgcPeakClass.apdGainStepRecovery = apdGainStepRecovery;
                rxAgcPeakClass.enableHb2Overload = enableHb2Overload;
                rxAgcPeakClass.hb2OverloadDurationCnt = hb2OverloadDurationCnt;
                rxAgcPeakClass.hb2OverloadThreshCnt = hb2OverloadThreshCnt;
                rxAgcPeakClass.hb2HighThresh = hb2HighThresh;
                rxAgcPeakClass.hb2UnderRangeLowThresh = hb2UnderRangeLowThresh;
                rxAgcPeakClass.hb2UnderRangeMidThresh = hb2UnderRangeMidThresh;
                rxAgcPeakClass.hb2UnderRangeHighThresh = hb2UnderRangeHighThresh;
                rxAgcPeakClass.hb2UpperThreshPeakExceededCnt = hb2UpperThreshPeakExceededCnt;
                rxAgcPeakClass.hb2LowerThreshPeakExceededCnt = hb2LowerThreshPeakExceededCnt;
                rxAgcPeakClass.hb2GainStepHighRecovery = hb2GainStepHighRecovery;
                rxAgcPeakClass.hb2GainStepLowRecovery = hb2GainStepLowRecovery;
                rxAgcPeakClass.hb2GainStepMidRecovery = hb2GainStepMidRecovery;
                rxAgcPeakClass.hb2GainStepAttack = hb2GainStepAttack;
                rxAgcPeakClass.hb2OverloadPowerMode = hb2OverloadPowerMode;
                rxAgcPeakClass.hb2OvrgSel = hb2OvrgSel;
                rxAgcPeakClass.hb2ThreshConfig = hb2ThreshConfig;
                rxAgcPeakClass.hb2UnderRangeLowThreshExceededCnt = hb2UnderRangeLowThreshExceededCnt;
                rxAgcPeakClass.hb2UnderRangeMidThreshExceededCnt = hb2UnderRangeMidThreshExceededCnt;
                #endregion fill Peak Structure
                // Writes the peak structure, the last of the three.
                apiCalls.API_InitAgcPeakRegisters(rxAgcPeakClass);//write to structure
                // Re-derives dBFS from the bytes that were written, so the decimals now show the
                // rounded values. Example: hb2HighThreshDBFS -2 gives 256·10^(-0.1) ≈ 203.4, which
                // rounds to 203, and byte 203 reads back as about -2.015.
                ConvertByteToDbfs();
            }
            // write is a value parameter and is not changed in the first branch, so exactly one of
            // the two blocks runs.
            if (write == false)
            {
                // Each read block fetches its structure from the API first and only then copies it
                // into the fields.
                apiCalls.API_GetAgcCtrlRegisters(ref rxAgcControlClass);
                #region obtain Control Structure Info
                agcPeakWaitTime = rxAgcControlClass.agcPeakWaitTime;
                agcRx1MaxGainIndex = rxAgcControlClass.agcRx1MaxGainIndex;
                agcRx1MinGainIndex = rxAgcControlClass.agcRx1MinGainIndex;
                agcRx2MaxGainIndex = rxAgcControlClass.agcRx2MaxGainIndex;
                agcRx2MinGainIndex = rxAgcControlClass.agcRx2MinGainIndex;
                agcGainUpdateCounter_us = rxAgcControlClass.agcGainUpdateCounter_us;
                agcRx1AttackDelay = rxAgcControlClass.agcRx1AttackDelay;
                agcRx2AttackDelay = rxAgcControlClass.agcRx2AttackDelay;
                agcSlowLoopSettlingDelay = rxAgcControlClass.agcSlowLoopSettlingDelay;
                agcLowThreshPreventGain = rxAgcControlClass.agcLowThreshPreventGain;
                agcChangeGainIfThreshHigh = rxAgcControlClass.agcChangeGainIfThreshHigh;
                agcPeakThreshGainControlMode = rxAgcControlClass.agcPeakThreshGainControlMode;
                agcResetOnRxon = rxAgcControlClass.agcResetOnRxon;
                agcEnableSyncPulseForGainCounter = rxAgcControlClass.agcEnableSyncPulseForGainCounter;
                agcEnableIp3OptimizationThresh = rxAgcControlClass.agcEnableIp3OptimizationThresh;
                ip3OverRangeThresh = rxAgcControlClass.ip3OverRangeThresh;
                ip3OverRangeThreshIndex = rxAgcControlClass.ip3OverRangeThreshIndex;
                ip3PeakExceededCnt = rxAgcControlClass.ip3PeakExceededCnt;
                agcEnableFastRecoveryLoop = rxAgcControlClass.agcEnableFastRecoveryLoop;
                #endregion obtain Control Structure Info
                // Power values are fetched next and copied the same way.
                apiCalls.API_GetAgcPowerRegisters(ref rxAgcPowerClass);
                #region obtain Power Structure Info
                powerEnableMeasurement = rxAgcPowerClass.powerEnableMeasurement;
                powerUseRfirOut = rxAgcPowerClass.powerUseRfirOut;
                powerUseBBDC2 = rxAgcPowerClass.powerUseBBDC2;
                underRangeHighPowerThresh = rxAgcPowerClass.underRangeHighPowerThresh;
                underRangeLowPowerThresh = rxAgcPowerClass.underRangeLowPowerThresh;
                underRangeHighPowerGainStepRecovery = rxAgcPowerClass.underRangeHighPowerGainStepRecovery;
                underRangeLowPowerGainStepRecovery = rxAgcPowerClass.underRangeLowPowerGainStepRecovery;
                powerMeasurementDuration = rxAgcPowerClass.powerMeasurementDuration;
                rx1TddPowerMeasDuration = rxAgcPowerClass.rx1TddPowerMeasDuration;
                rx1TddPowerMeasDelay = rxAgcPowerClass.rx1TddPowerMeasDelay;
                rx2TddPowerMeasDelay = rxAgcPowerClass.rx2TddPowerMeasDelay;
                rx2TddPowerMeasDuration = rxAgcPowerClass.rx2TddPowerMeasDuration;
                upper0PowerThresh = rxAgcPowerClass.upper0PowerThresh;
                upper1PowerThresh = rxAgcPowerClass.upper1PowerThresh;
                powerLogShift = rxAgcPowerClass.powerLogShift;
                overRangeLowPowerGainStepAttack = rxAgcPowerClass.overRangeLowPowerGainStepAttack;
                overRangeHighPowerGainStepAttack = rxAgcPowerClass.overRangeHighPowerGainStepAttack;
                #endregion obtain Power Structure Info
                // Peak values are fetched last and copied the same way.
                apiCalls.API_GetAgcPeakRegisters(ref rxAgcPeakClass);
                #region obtain Peak Structure Info
                agcUnderRangeLowInterval_ns = rxAgcPeakClass.agcUnderRangeLowInterval_ns;
                agcUnderRangeMidInterval = rxAgcPeakClass.agcUnderRangeMidInterval;
                agcUnderRangeHighInterval = rxAgcPeakClass.agcUnderRangeHighInterval;
                apdHighThresh = rxAgcPeakClass.apdHighThresh;
                apdLowGainModeHighThresh = rxAgcPeakClass.apdLowGainModeHighThresh;
                apdLowThresh = rxAgcPeakClass.apdLowThresh;
                apdLowGainModeLowThresh = rxAgcPeakClass.apdLowGainModeLowThresh;
                apdUpperThreshPeakExceededCnt = rxAgcPeakClass.apdUpperThreshPeakExceededCnt;
                apdLowerThreshPeakExceededCnt = rxAgcPeakClass.apdLowerThreshPeakExceededCnt;
                apdGainStepAttack = rxAgcPeakClass.apdGainStepAttack;
                apdGainStepRecovery = rxAgcPeakClass.apdGainStepRecovery;
                enableHb2Overload = rxAgcPeakClass.enableHb2Overload;
                hb2OverloadDurationCnt = rxAgcPeakClass.hb2OverloadDurationCnt;
                hb2OverloadThreshCnt = rxAgcPeakClass.hb2OverloadThreshCnt;
                hb2HighThresh = rxAgcPeakClass.hb2HighThresh;
                hb2UnderRangeLowThresh = rxAgcPeakClass.hb2UnderRangeLowThresh;
                hb2UnderRangeMidThresh = rxAgcPeakClass.hb2UnderRangeMidThresh;
                hb2UnderRangeHighThresh = rxAgcPeakClass.hb2UnderRangeHighThresh;
                hb2UpperThreshPeakExceededCnt = rxAgcPeakClass.hb2UpperThreshPeakExceededCnt;
                hb2LowerThreshPeakExceededCnt = rxAgcPeakClass.hb2LowerThreshPeakExceededCnt;
                hb2GainStepHighRecovery = rxAgcPeakClass.hb2GainStepHighRecovery;
                hb2GainStepLowRecovery = rxAgcPeakClass.hb2GainStepLowRecovery;
                hb2GainStepMidRecovery = rxAgcPeakClass.hb2GainStepMidRecovery;
                hb2GainStepAttack = rxAgcPeakClass.hb2GainStepAttack;
                hb2OverloadPowerMode = rxAgcPeakClass.hb2OverloadPowerMode;
                hb2OvrgSel = rxAgcPeakClass.hb2OvrgSel;
                hb2ThreshConfig = rxAgcPeakClass.hb2ThreshConfig;
                hb2UnderRangeLowThreshExceededCnt = rxAgcPeakClass.hb2UnderRangeLowThreshExceededCnt;
                hb2UnderRangeMidThreshExceededCnt = rxAgcPeakClass.hb2UnderRangeMidThreshExceededCnt;
                #endregion obtain Peak Structure Info
                // The bytes read from the device are the source of truth, and the dBFS decimals
                // are rebuilt from them. A zero hb2 threshold byte cannot be converted (see
                // HB2_ByteToDBFS).
                ConvertByteToDbfs();
            }
        }
    }
    /// <summary>
    /// This class serves as an abstract base class for AGC.
    /// This class contains variables that are STATIC common elements for TX and RX.  
    /// These variables are used mainly for DataGridViews. 
    /// </summary>
	public abstract class AGCValues
	{
		#region data

		/// <summary>
		/// Set by the constructor and replaceable through Profile.
		/// </summary>
		private TaliseProfileData _profile;
        /// <summary>
        /// Set only by the constructor; exposed read-only through AGC.
        /// </summary>
        private AGC _agc;

        /// <summary>
        /// Subclass contract: true pushes the fields to the device and false pulls the device
        /// values into the fields.
        /// </summary>
        public abstract void RdWrInitStructure(bool write);
        /// <summary>
        /// Subclass contract: true turns automatic gain control on and false returns to manual
        /// gain.
        /// </summary>
        public abstract void EnableAGC(bool enable);

        /// <summary>
        /// Used in this class only to log exceptions caught in ConvertDbfsToByte.
        /// </summary>
        Api apiCalls = Api.Instance;

        /// <summary>
        /// Control-structure fields, copied one to one to and from the control structure. Their
        /// types match the structure members they are assigned to.
        /// </summary>
        public byte agcPeakWaitTime = 2;
        public byte agcRx1MaxGainIndex = 255;
        public byte agcRx1MinGainIndex = 0xC3;
        public byte agcRx2MaxGainIndex = 255;
        public byte agcRx2MinGainIndex = 0xC3;
        public UInt32 agcGainUpdateCounter_us = 500;
        public byte agcRx1AttackDelay = 0;
        public byte agcRx2AttackDelay = 0;
        public byte agcSlowLoopSettlingDelay = 0x10;
        public byte agcLowThreshPreventGain = 0;
        public byte agcChangeGainIfThreshHigh = 1;
        public byte agcPeakThreshGainControlMode = 1;
        public byte agcResetOnRxon = 0;
        public byte agcEnableSyncPulseForGainCounter = 0;
        public byte agcEnableIp3OptimizationThresh = 0;
        public byte ip3OverRangeThresh = 0;
        public byte ip3OverRangeThreshIndex = 0;
        public byte ip3PeakExceededCnt = 0;
        public byte agcEnableFastRecoveryLoop = 0;
        /// <summary>
        /// Power-structure fields. The decimal *DBFS members are never sent to the device; they
        /// mirror byte thresholds in dB and are linked to them by the two conversion methods.
        /// </summary>
        public byte powerEnableMeasurement = 1;
        public byte powerUseRfirOut = 1;
        public byte powerUseBBDC2 = 0;
        public byte underRangeHighPowerThresh = 15;
        /// <summary>
        /// Under ConvertByteToDbfs this pair follows high = -byte and low = -(high byte + low
        /// byte). The defaults 15 and 2 give -15 and -17.
        /// </summary>
        public decimal underRangeHighPowerThreshDBFS = -15;
        public byte underRangeLowPowerThresh = 2;
        public decimal underRangeLowPowerThreshDBFS = -17;
        public byte underRangeHighPowerGainStepRecovery = 2;
        public byte underRangeLowPowerGainStepRecovery = 4;
        public byte powerMeasurementDuration = 5;
        public UInt16 rx1TddPowerMeasDuration = 5;
        public UInt16 rx1TddPowerMeasDelay = 1;
        public UInt16 rx2TddPowerMeasDelay = 5;
        public UInt16 rx2TddPowerMeasDuration = 1;
        public byte upper0PowerThresh = 10;
        /// <summary>
        /// upper0 is stored as -byte, and upper1 relative to it as -(upper0 - upper1). The defaults
        /// 10 and 2 give -10 and -8.
        /// </summary>
        public decimal upper0PowerThreshDBFS = -10;
        public byte upper1PowerThresh = 2;
        public decimal upper1PowerThreshDBFS = -8;
        public byte powerLogShift = 1;
        public byte overRangeLowPowerGainStepAttack = 4;
        public byte overRangeHighPowerGainStepAttack = 2;
        /// <summary>
        /// Peak-structure fields. The apd and hb2 thresholds each carry a decimal dBFS mirror.
        /// </summary>
        public UInt32 agcUnderRangeLowInterval_ns = 4000;
        public byte agcUnderRangeMidInterval = 2;
        public byte agcUnderRangeHighInterval = 4;
        public byte apdHighThresh = 37;
        public decimal apdHighThreshDBFS = -0.291M;
        public byte apdLowGainModeHighThresh = 0;
        public byte apdLowThresh = 26;
        public decimal apdLowThreshDBFS = -0.587M;
        public byte apdLowGainModeLowThresh = 0;
        public byte apdUpperThreshPeakExceededCnt = 6;
        public byte apdLowerThreshPeakExceededCnt = 3;
        public byte apdGainStepAttack = 4;
        public byte apdGainStepRecovery = 2;
        public byte enableHb2Overload = 1;
        public byte hb2OverloadDurationCnt = 1;
        public byte hb2OverloadThreshCnt = 1;
        public byte hb2HighThresh = 203;
        /// <summary>
        /// The hb2 mirrors use 20·log10(byte/256): 203 gives about -2.0, 80 gives -10.10, 100 gives
        /// -8.16 and 128 gives -6.02.
        /// </summary>
        public decimal hb2HighThreshDBFS = -2;
        public byte hb2UnderRangeLowThresh = 80;
        public decimal hb2UnderRangeLowThreshDBFS = -10.1M;
        public byte hb2UnderRangeMidThresh = 100;
        public decimal hb2UnderRangeMidThreshDBFS = -8.16M;
        public byte hb2UnderRangeHighThresh = 128;
        public decimal hb2UnderRangeHighThreshDBFS = -6;
        public byte hb2UpperThreshPeakExceededCnt = 6;
        public byte hb2LowerThreshPeakExceededCnt = 3;
        public byte hb2GainStepHighRecovery = 2;
        public byte hb2GainStepLowRecovery = 8;
        public byte hb2GainStepMidRecovery = 4;
        public byte hb2GainStepAttack = 4;
        public byte hb2OverloadPowerMode = 0;
        public byte hb2OvrgSel = 0;
        public byte hb2ThreshConfig = 3;
        public byte hb2UnderRangeLowThreshExceededCnt = 6;
        public byte hb2UnderRangeMidThreshExceededCnt = 6;


		#endregion


		#region constructor

		/// <summary>
		/// Constructor serves as the constructor for AGCValues abstract class. 
        /// Its calls are static elements that do not change for calls in TX and RX.
        /// Its calls are mainly for DataGridViewAGC. 
		/// </summary>
		/// <param name="agc">
        /// How AGC is connected to this class.  Used mainly for TX and RX power controller widget.
        /// </param>
        /// <param name="profile">
        /// Talise Profile Data.  Used for AGC methods.
        /// </param>
        public AGCValues(AGC agc, TaliseProfileData profile)
		{
            // Both references are kept as given; nothing here checks them for null.
            _agc = agc;
            _profile = profile;
        }
		#endregion

		#region properties
		/// <summary>
		/// Exposes the profile passed to the constructor and lets callers replace it.
		/// </summary>
		public TaliseProfileData Profile
		{
            get { return _profile; }
            set { _profile = value; }
		}

        /// <summary>
        /// Read-only access to the AGC passed to the constructor.
        /// </summary>
        public AGC AGC
        {
            get { return _agc; }
        }
		#endregion

		#region methods

        /// <summary>
        /// Converts the register bytes to dB for display. APD thresholds use the ratio
        /// (byte+1)·16/850, hb2 thresholds use byte/256, and the power thresholds are plain negated
        /// byte counts.
        /// </summary>
        public void ConvertByteToDbfs()
        {
            apdHighThreshDBFS = APD_ByteToDBFS(apdHighThresh);
            apdLowThreshDBFS = APD_ByteToDBFS(apdLowThresh);

            hb2UnderRangeHighThreshDBFS = HB2_ByteToDBFS(hb2UnderRangeHighThresh);
            hb2UnderRangeMidThreshDBFS = HB2_ByteToDBFS(hb2UnderRangeMidThresh);
            hb2UnderRangeLowThreshDBFS = HB2_ByteToDBFS(hb2UnderRangeLowThresh);
            hb2HighThreshDBFS = HB2_ByteToDBFS(hb2HighThresh);

            underRangeHighPowerThreshDBFS = APD_ByteToDBFS(underRangeHighPowerThresh);
            underRangeLowPowerThreshDBFS = APD_ByteToDBFS(underRangeLowPowerThresh);

            // upper1 is expressed relative to upper0: bytes 10 and 2 give -10 and -(10 - 2) = -8.
            upper0PowerThreshDBFS = (decimal)(upper0PowerThresh * -1);
            upper1PowerThreshDBFS = (decimal)(-(upper0PowerThresh - upper1PowerThresh));

            // The high under-range threshold is stored as -byte, and the low one as -(high + low).
            // Bytes 15 and 2 give -15 and -17.
            underRangeHighPowerThreshDBFS = (decimal)(underRangeHighPowerThresh * -1);
            underRangeLowPowerThreshDBFS = (decimal)(-(underRangeHighPowerThresh + underRangeLowPowerThresh));
        }
        /// <summary>
        /// Converts dBFS back to bytes. Only values below zero are converted, so a dBFS of 0 or
        /// above leaves its byte unchanged. The whole body is one try block: the first conversion
        /// that throws stops the rest, and assignments already made are kept. The exception is
        /// logged and printed, not rethrown.
        /// </summary>
        public void ConvertDbfsToByte()
        {
            try
            {
                if (apdHighThreshDBFS < 0) apdHighThresh = APD_DBFSToByte(apdHighThreshDBFS);
                if (apdLowThreshDBFS < 0) apdLowThresh = APD_DBFSToByte(apdLowThreshDBFS);

                if (hb2UnderRangeLowThreshDBFS < 0) hb2UnderRangeLowThresh = HB2_DBFSToByte(hb2UnderRangeLowThreshDBFS);
                if (hb2UnderRangeMidThreshDBFS < 0) hb2UnderRangeMidThresh = HB2_DBFSToByte(hb2UnderRangeMidThreshDBFS);
                if (hb2UnderRangeHighThreshDBFS < 0) hb2UnderRangeHighThresh = HB2_DBFSToByte(hb2UnderRangeHighThreshDBFS);
                if (hb2HighThreshDBFS < 0) hb2HighThresh = HB2_DBFSToByte(hb2HighThreshDBFS);


                if (underRangeHighPowerThreshDBFS < 0) underRangeHighPowerThresh = APD_DBFSToByte(underRangeHighPowerThreshDBFS);
                if (underRangeLowPowerThreshDBFS < 0) underRangeLowPowerThresh = APD_DBFSToByte(underRangeLowPowerThreshDBFS);

                // upper1 byte = upper1 dBFS - upper0 dBFS, so -8 - (-10) = 2. Both lines read only
                // the decimals, so their order does not matter. A negative difference makes the
                // explicit decimal-to-byte cast throw OverflowException, which the catch below
                // handles. Fractions are truncated toward zero, so 2.5 becomes 2.
                if (upper1PowerThreshDBFS < 0 & upper0PowerThreshDBFS < 0) upper1PowerThresh = (byte)(upper1PowerThreshDBFS - upper0PowerThreshDBFS);
                if (upper0PowerThreshDBFS < 0) upper0PowerThresh = (byte)(upper0PowerThreshDBFS * -1);

                // This reverses the formulas in ConvertByteToDbfs: low = -15 - (-17) = 2 and high
                // = 15. The non-short-circuit & evaluates both comparisons every time.
                if (underRangeLowPowerThreshDBFS < 0 & underRangeHighPowerThreshDBFS < 0) underRangeLowPowerThresh = (byte)(underRangeHighPowerThreshDBFS - underRangeLowPowerThreshDBFS);
                if (underRangeHighPowerThreshDBFS < 0) underRangeHighPowerThresh = (byte)(underRangeHighPowerThreshDBFS * -1);


            }
            catch (Exception ex)
            {
                // The class name comes from GetType, so the message names the runtime subclass,
                // such as RxAGCValues, rather than AGCValues.
                apiCalls.API_LogGUIException(ex);
                string methodName = MethodInfo.GetCurrentMethod().Name;
                ExceptionPrint.PrintError(this.GetType().Name, methodName, ex.Message, true);
            }
        }



        /// <summary>
        /// Looks up the name on AGCValues with GetField's default binding, which is case-sensitive
        /// and finds public fields only. An unknown name leaves fieldInfo null, and the GetValue
        /// call then throws NullReferenceException. The value comes back boxed, and the FieldInfo
        /// is handed back through ref so the caller can later set the same field.
        /// </summary>
        public object GetFieldValue(string fieldName, ref FieldInfo fieldInfo)
        {
            fieldInfo = typeof(AGCValues).GetField(fieldName);
            return fieldInfo.GetValue(this);
        }

        //RX
        private decimal APD_ByteToDBFS(byte apdValue_byte)
        {
            ///Rx HPF2
            ///                    [(byte+1)*16]
            ///Control in DBFS =  --------------
            ///                        [850]
            double byteToDBFs = (apdValue_byte + 1d) * 16d / 850d;
            // The double is passed through ToString and decimal.Parse. Example: byte 37 gives
            // 38·16/850 ≈ 0.7153, log10 ≈ -0.1455, and times 20 about -2.91 dBFS. Byte 0 gives
            // about -34.5, and byte 52 gives about -0.02.
            return decimal.Parse(((20 * Math.Log10(byteToDBFs)).ToString()));

        }

        private byte APD_DBFSToByte(decimal apdValue_dbfs)
        {
            // Converts the decimal to double through its string form so Math.Pow can be used.
            double doubleValue = double.Parse(apdValue_dbfs.ToString());

            double mvValue = Math.Pow(10, doubleValue / 20);
            // Inverts the APD formula and rounds to the nearest whole number. Example: -2.91 gives
            // 10^(-0.1455) ≈ 0.7153, then 850·0.7153/16 ≈ 38.0, and minus 1 gives 37.
            double byteVal = Math.Round((((850 * mvValue) / 16) - 1), 0);
            // The range check happens after rounding. For the negative inputs ConvertDbfsToByte
            // passes, results stay at or below 52, so only the low end can trip, where dBFS below
            // about -40.5 rounds to -1 or less.
            if (byteVal > 255 || byteVal < 0)
            {
                throw new Exception("Illegal conversion of " + byteVal + " to byte");
            }

            // The rounded whole number is parsed into the byte result.
            return byte.Parse(byteVal.ToString());
        }

        private decimal HB2_ByteToDBFS(byte hb2Value_byte)
        {
            // Computes 20·log10(byte/256), so 128 gives -6.02 and 255 gives about -0.034. A zero
            // byte makes log10 return a non-finite value, which decimal.Parse cannot turn into a
            // decimal, so the byte must be nonzero.
            return decimal.Parse(((Math.Log10(hb2Value_byte / 256d)) * 20).ToString());

        }
        private byte HB2_DBFSToByte(decimal hb2Value_dbfs)
        {
            double doubleValue = double.Parse(hb2Value_dbfs.ToString());


            // Inverts the hb2 formula. Example: -6 dBFS gives 256·10^(-0.3) ≈ 128.3.
            double byteVal = 256 * Math.Pow(10, doubleValue / 20);

            // This check runs before rounding. Negative inputs always give a positive value, but
            // inputs between about -0.034 and 0 give more than 255 and throw.
            if (byteVal > 255 || byteVal < 0)
            {
                throw new Exception("Illegal conversion of " + byteVal + " to byte");
            }
            // Rounds to the nearest whole number and parses the result into the byte.
            return byte.Parse(Math.Round(byteVal, 0).ToString());
        }
        #endregion //methods
    }

}
