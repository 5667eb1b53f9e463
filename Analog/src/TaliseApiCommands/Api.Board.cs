/*
 * Drives the board and the transceiver. Each method forwards a command name and its arguments to
 * Call and casts whatever comes back. A few methods also convert units (dB to milli-dB, Hz to
 * MHz), compute a JESD lane rate, check a PLL lock bit, or store results in the shared Variables
 * instance. The only state the class keeps is tcxoBuffAmp. API_InitClocks sets it and
 * API_InitClocksScript reuses it, so API_InitClocks must run first; otherwise the script sends 0.
 * Non-GPIO frequency hopping runs on the calling thread and blocks it while it hops.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using AdiCmdServerClient;
using Analog.Generic;
using Analog.LogWindow;

namespace TaliseApiCommands
{
    /// <summary>The Api's calls that drive the board.</summary>
    public partial class Api
    {
        /// <summary>
        /// Keeps its default of 0 until API_InitClocks runs.
        /// </summary>
        private byte tcxoBuffAmp;

        #region Board
        /// <summary>
        /// Reads what the board reports of itself, as the daughter card labels name it: PCB name, serial
        /// number, reference clock, FPGA version and command server version. PCB name and board type
        /// go to the shared PcbName and BoardType.
        /// </summary>
        public string[] API_GetBoardInfo()
        {
            // PcbName and BoardType are written to the shared variables as a side effect, before
            // the other queries run, so they keep the new values even if a later query throws.
            Variables.Instance.PcbName = (string)Call("GetPcbName");
            Variables.Instance.BoardType = (string)Call("GetBoardType");
            // The reference clock comes back in Hz and is shown in MHz with an invariant decimal
            // point, so 122880000 becomes "122.88 MHz".
            return new[] { Variables.Instance.PcbName, (string)Call("GetSerialNumber"), ((uint)Call("GetRefClock") / 1e6).ToString(CultureInfo.InvariantCulture) + " MHz",
                (string)Call("GetFpgaVersion"), (string)Call("Version") };
        }
        #endregion

        #region Clocks and PLLs
        public void API_InitAD9528(uint vcxo_Hz, uint refClk_Hz, uint clockOut_Hz)
        {
            Call("InitAd9528", vcxo_Hz, refClk_Hz, clockOut_Hz);
        }

        public void API_InitClocks(uint deviceClock_kHz, uint clkPllVcoFreq_kHz, byte tcxoBuffAmp, Talise.HsDiv clkPllHsDiv)
        {
            // Stored before the call, so the value is kept for API_InitClocksScript even if the
            // InitClocks call throws.
            this.tcxoBuffAmp = tcxoBuffAmp;
            Call("InitClocks", deviceClock_kHz, clkPllVcoFreq_kHz, tcxoBuffAmp, clkPllHsDiv);
        }

        /// <summary>Sets the clocks again together with the RF PLL's external LO and phase sync settings.</summary>
        public void API_InitClocksScript(uint deviceClock_kHz, uint clkPllVcoFreq_kHz, Talise.HsDiv clkPllHsDiv, byte rfPllUseExtLo, Talise.RfPllMcs rfPllMcs)
        {
            // Reuses the buffer amplitude last given to API_InitClocks. The external LO setting is
            // then sent before the phase sync setting.
            Call("InitClocks", deviceClock_kHz, clkPllVcoFreq_kHz, tcxoBuffAmp, clkPllHsDiv);
            API_InitRfPllUserExternalLO(rfPllUseExtLo);
            API_InitRfPLLPhaseSync(rfPllMcs);
        }

        public void API_InitRfPLLPhaseSync(Talise.RfPllMcs rfPllMcs)
        {
            Call("SetRfPllMcs", rfPllMcs);
        }

        public void API_InitRfPllUserExternalLO(byte rfPllUseExtLo)
        {
            Call("SetRfPllExternalLo", rfPllUseExtLo);
        }

        /// <summary>A 300 kHz loop above 3 GHz and 50 kHz below, at stability 6.</summary>
        public void API_SetRfPllLoopFilter(ulong rfPllFrequency_Hz)
        {
            // The comparison is strict: exactly 3 GHz gets the 50 kHz loop, while 3.5 GHz gets
            // 300.
            Call("SetRfPllLoopFilter", (ushort)(rfPllFrequency_Hz > 3000000000UL ? 300 : 50), (byte)6);
        }

        /// <summary>Tunes a PLL; checkLock throws when it does not lock, logResult logs the outcome.</summary>
        public void API_SetRFPLLFrequencyHelper(Talise.PllName pll, ulong frequency_Hz, bool checkLock, bool logResult)
        {
            Call("SetPllFrequency", pll, frequency_Hz);
            // The lock status is queried only when a check or a log entry needs it, so a plain
            // tune costs a single call.
            if (checkLock || logResult)
            {
                // LoPll is tested against bit 1 and any other PLL against bit 2. With a status of
                // 0x05, LoPll reads as not locked and the auxiliary PLL as locked.
                bool locked = (API_GetTalisePllLockStatus() & (pll == Talise.PllName.LoPll ? 0x02 : 0x04)) != 0;
                string result = pll + " at " + frequency_Hz + " Hz " + (locked ? "locked" : "not locked");
                if (logResult)
                {
                    Log.Instance.Write(result);
                }
                // The log entry is written before the throw, so a PLL that fails to lock is still
                // logged when both flags are set.
                if (checkLock && !locked)
                {
                    throw new InvalidOperationException(result);
                }
            }
        }

        /// <summary>Bit 0 clock PLL, bit 1 RF PLL, bit 2 auxiliary PLL locked.</summary>
        public byte API_GetTalisePllLockStatus()
        {
            return (byte)Call("GetPllLockStatus");
        }

        public void API_SetOrxLoCfg(OrxLoCfg cfg)
        {
            Call("SetOrxLoCfg", cfg);
        }

        public void API_SetOrxLoSource(Talise.ObsRxLoSource source)
        {
            Call("SetObsRxLoSource", source);
        }
        #endregion

        #region Channels and profiles
        public void API_ClearProfiles()
        {
            Call("ClearProfiles");
        }

        public void API_InitRxStructure(Talise.RxChannel rxChannel, Talise.FramerSelect framer, TaliseProfileData profile, ushort[] adcProfile, string firFile,
            int bandACenterFreq, int bandASignalBw, int bandANco1, int bandANco2, bool obsFramerSelect)
        {
            Call("InitRx", rxChannel, framer, profile, adcProfile, firFile, bandACenterFreq, bandASignalBw, bandANco1, bandANco2, obsFramerSelect);
        }

        public void API_InitTxStructure(Talise.TxAttenStepSize attStepSize, Talise.TxChannel txChannel, Talise.DeframerSelect deframer,
            ushort tx1Atten_mdB, ushort tx2Atten_mdB, string firFile, ushort[] adcProfile, TaliseProfileData profile)
        {
            Call("InitTx", attStepSize, txChannel, deframer, tx1Atten_mdB, tx2Atten_mdB, firFile, adcProfile, profile);
        }

        public void API_InitObsRxStructure(Talise.ObsRxChannel obsRxChannel, Talise.ObsRxLoSource loSource, Talise.FramerSelect framer, string firFile,
            ushort[] adcProfileRow0, ushort[] adcProfileRow4, TaliseProfileData profile, short[] adcProfileRow5)
        {
            Call("InitObsRx", obsRxChannel, loSource, framer, firFile, adcProfileRow0, adcProfileRow4, profile, adcProfileRow5);
        }

        /// <summary>Band A of the Rx NCO shifter, then band B.</summary>
        public void API_InitNco(int bandASignalBw, int bandACenterFreq, int bandANco1, int bandANco2, int bandBSignalBw, int bandBCenterFreq, int bandBNco1, int bandBNco2)
        {
            // Each band's signal bandwidth is passed before its centre frequency, the reverse of
            // the order API_InitRxStructure uses.
            Call("SetRxNco", bandASignalBw, bandACenterFreq, bandANco1, bandANco2, bandBSignalBw, bandBCenterFreq, bandBNco1, bandBNco2);
        }

        public void API_SetRx1Gain(byte gainIndex)
        {
            Call("SetRxGain", Talise.RxChannel.Rx1, gainIndex);
        }

        public void API_SetRx2Gain(byte gainIndex)
        {
            Call("SetRxGain", Talise.RxChannel.Rx2, gainIndex);
        }

        public void API_SetObsGain(Talise.ObsRxChannel channel, byte gainIndex)
        {
            Call("SetObsRxGain", channel, gainIndex);
        }

        public void API_SetTx1Attenuation(double atten_dB)
        {
            // Milli-dB value: 10.5 dB becomes 10500. Convert.ToUInt16 rounds to the nearest
            // integer and throws OverflowException for a negative attenuation or anything above
            // 65.535 dB.
            Call("SetTxAttenuation", Talise.TxChannel.Tx1, Convert.ToUInt16(atten_dB * 1000));
        }

        public void API_SetTx2Attenuation(double atten_dB)
        {
            Call("SetTxAttenuation", Talise.TxChannel.Tx2, Convert.ToUInt16(atten_dB * 1000));
        }

        public void API_SetFloatingPointFormatter(TaliseRxDataFormat format)
        {
            Call("SetRxDataFormat", format);
        }

        public void API_LoadGainTable(string fileName, Talise.RxChannel channel)
        {
            Call("LoadRxGainTable", fileName, channel);
        }
        #endregion

        #region JESD204
        public void API_InitFramer(Talise.FramerSelect framerId, byte bankId, byte deviceId, byte laneId, byte m, byte k, byte s, byte np, byte scramble,
            byte externalSysref, byte serializerLanesEnabled, byte serializerLaneCrossbar, byte lmfcOffset, byte newSysrefOnRelink,
            byte obsRxSyncbSelect, byte overSample, byte f)
        {
            // Arguments are forwarded in exactly the order of the parameters; the deframer call
            // below orders bankId and np differently, so each caller must follow its own
            // signature.
            Call("InitFramer", framerId, bankId, deviceId, laneId, m, k, s, np, scramble, externalSysref, serializerLanesEnabled,
                serializerLaneCrossbar, lmfcOffset, newSysrefOnRelink, obsRxSyncbSelect, overSample, f);
        }

        public void API_InitDeframer(Talise.DeframerSelect deframerId, byte deviceId, byte laneId, byte bankId, byte m, byte k, byte s, byte scramble,
            byte externalSysref, byte deserializerLanesEnabled, byte deserializerLaneCrossbar, byte lmfcOffset, byte newSysrefOnRelink,
            byte syncbSelect, byte np)
        {
            Call("InitDeframer", deframerId, deviceId, laneId, bankId, m, k, s, scramble, externalSysref, deserializerLanesEnabled,
                deserializerLaneCrossbar, lmfcOffset, newSysrefOnRelink, syncbSelect, np);
        }

        /// <summary>
        /// Counts the set bits of a lane mask: 0b0101 gives 2, and 0 gives 0.
        /// </summary>
        private static int LaneCount(byte lanes)
        {
            int count = 0;
            for (; lanes != 0; lanes >>= 1)
            {
                count += lanes & 1;
            }
            return count;
        }

        /// <summary>
        /// Sets up the FPGA ends of the Rx, Tx and ORx links that have lanes, at the lane rate that
        /// follows from IQ rate, converters and bits: IQ rate * M * Np * 10 / 8 / lanes (8b10b coding).
        /// </summary>
        public void API_SetupJesd(uint deviceClock_kHz, uint rxIqRate_kHz, byte framerAM, byte rxLanes, byte rxK, byte framerAScrambling, byte rxS, byte rxFramerNp,
            uint txIqRate_kHz, byte txM, byte txLanes, byte deframerAK, byte deframerAScrambling, byte txFramerNp,
            uint obsRxIqRate_kHz, byte obsFramerM, byte obsLanes, byte framerBK, byte framerBScrambling, byte obsRxS, byte obsFramerNp,
            FpgaTalise.FpgaFramerSelect txFramer, FpgaTalise.FpgaDeframerSelect rxDeframer, FpgaTalise.FpgaDeframerSelect obsRxDeframer, bool isDualBand)
        {
            // The FPGA reference clock is set before any link so that each link is set up against
            // it.
            Call("FpgaSetReferenceClock", deviceClock_kHz);
            // A link is set up only when it has lanes and a real FPGA end. This also keeps
            // LaneRate from dividing by a zero lane count. Only the Rx link passes isDualBand; ORx
            // always passes false.
            if (rxLanes != 0 && rxDeframer != FpgaTalise.FpgaDeframerSelect.NONE_DEFRAMER)
            {
                Call("FpgaSetupDeframer", rxDeframer, LaneRate(rxIqRate_kHz, framerAM, rxFramerNp, rxLanes), framerAM, rxLanes, rxK, framerAScrambling, rxS, rxFramerNp, isDualBand);
            }
            if (obsLanes != 0 && obsRxDeframer != FpgaTalise.FpgaDeframerSelect.NONE_DEFRAMER)
            {
                Call("FpgaSetupDeframer", obsRxDeframer, LaneRate(obsRxIqRate_kHz, obsFramerM, obsFramerNp, obsLanes), obsFramerM, obsLanes, framerBK, framerBScrambling, obsRxS, obsFramerNp, false);
            }
            if (txLanes != 0 && txFramer != FpgaTalise.FpgaFramerSelect.NONE_FRAMER)
            {
                // The Tx link takes its K and scrambling from deframer A, the device end that
                // receives this FPGA framer's data.
                Call("FpgaSetupFramer", txFramer, LaneRate(txIqRate_kHz, txM, txFramerNp, txLanes), txM, txLanes, deframerAK, deframerAScrambling, txFramerNp);
            }
        }

        private static uint LaneRate(uint iqRate_kHz, byte m, byte np, byte lanes)
        {
            // Works in ulong so the product cannot overflow before dividing, then truncates. For
            // example, 245760 kHz with M 4, Np 16 and lanes 0b0011 gives 245760*4*16*10/8/2 =
            // 9830400 kHz. A zero mask would throw DivideByZeroException.
            return (uint)((ulong)iqRate_kHz * m * np * 10 / 8 / (ulong)LaneCount(lanes));
        }

        public void API_SetupTxCrossbar(FpgaTalise.FpgaFramerSelect framer, byte crossbar)
        {
            Call("FpgaSetTxCrossbar", framer, crossbar);
        }

        /// <summary>True for B0 silicon.</summary>
        public bool API_CheckB0()
        {
            // Any revision byte other than 0xB0 gives false.
            return (byte)Call("GetSiliconRevision") == 0xB0;
        }

        public void API_SetupTalDeframer(Talise.DeframerSelect deframer, FpgaTalise.FpgaFramerSelect fpgaFramer)
        {
            Call("EnableDeframerLink", deframer, fpgaFramer);
        }

        public void API_SetupTalFramer(Talise.FramerSelect framer, FpgaTalise.FpgaDeframerSelect fpgaDeframer)
        {
            Call("EnableFramerLink", framer, fpgaDeframer);
        }

        /// <summary>
        /// Sends the final SYSREF and reads whether the named framer (Rx) and deframer (Tx) links came up;
        /// a null name counts as not synchronised. The results go to the shared RxSyncStatus/TxSyncStatus.
        /// </summary>
        public void API_FinalSysref(string framer, string deframer)
        {
            // SYSREF is sent before the status reads so that they report the links after this
            // SYSREF.
            Call("SendSysref");
            // The && skips the query for a null name, leaving false. A name that is not a
            // FramerSelect member makes Enum.Parse throw ArgumentException before either shared
            // status is written.
            Variables.Instance.RxSyncStatus = framer != null &&
                (bool)Call("GetFramerSyncStatus", Enum.Parse(typeof(Talise.FramerSelect), framer));
            // Written after RxSyncStatus, so a bad deframer name throws with the Rx status already
            // updated.
            Variables.Instance.TxSyncStatus = deframer != null &&
                (bool)Call("GetDeframerSyncStatus", Enum.Parse(typeof(Talise.DeframerSelect), deframer));
        }

        public void API_SetDacXbar(Talise.DeframerSelect deframer)
        {
            Call("SetDacCrossbar", deframer);
        }

        public void API_SetupObsRxOverSampler(FpgaTalise.FpgaSampleDecimation decimation, byte enable)
        {
            Call("FpgaSetObsRxOverSampler", decimation, enable);
        }

        public void API_StopTxData()
        {
            Call("FpgaStopTxData");
        }
        #endregion

        #region Device
        /// <summary>Initialises the device; returns the PLL lock status (bit 0: clock PLL locked).</summary>
        public byte API_InitTalise(bool dacBoost, bool rxOnlyDevice)
        {
            return (byte)Call("InitDevice", dacBoost, rxOnlyDevice);
        }

        /// <summary>Multichip sync status; 11 when it completed.</summary>
        public byte API_MultiChipSync()
        {
            return (byte)Call("MultiChipSync");
        }

        /// <summary>Loads the ARM firmware and the stream; a missing file throws. True when the ARM runs.</summary>
        public bool API_ProgramTalise(string armFirmwareFile, string streamFile)
        {
            // Firmware is loaded before the stream; the running check comes last, so it reflects
            // both loads.
            Call("LoadArmFirmware", armFirmwareFile);
            Call("LoadStream", streamFile);
            return (bool)Call("GetArmRunning");
        }

        /// <summary>The version of the ARM firmware the board runs.</summary>
        public string API_GetArmVersion()
        {
            return (string)Call("GetArmVersion");
        }

        public void API_InitCals(uint initCalMask)
        {
            // The mask is passed unchanged; API_GetInitCals reads the outcome afterwards.
            Call("RunInitCals", initCalMask);
        }

        /// <summary>Why the last init calibrations failed; empty when they ran.</summary>
        public string API_GetInitCals()
        {
            return (string)Call("GetInitCalStatus");
        }

        public void API_TrackingCals(ushort trackingCalMask)
        {
            // The 16-bit mask is passed unchanged.
            Call("EnableTrackingCals", trackingCalMask);
        }

        public void API_HD2PosNeg(bool hd2PosNeg)
        {
            Call("SetHd2Polarity", hd2PosNeg);
        }

        public void API_DacBoost(bool dacBoost)
        {
            Call("SetDacBoost", dacBoost);
        }

        public void API_RadioOn()
        {
            Call("RadioOn");
        }

        public void API_RadioOff()
        {
            Call("RadioOff");
        }
        #endregion

        #region Registers
        public uint API_FpgaRead(ushort address)
        {
            return (uint)Call("FpgaRead", address);
        }

        public void API_FpgaWrite(ushort address, uint data)
        {
            Call("FpgaWrite", address, data);
        }

        /// <summary>Reads a device register; logRead writes the value to the program's log.</summary>
        public byte API_SpiRead(ushort address, bool logRead)
        {
            // The returned object is cast to byte, so a reply of any other type throws
            // InvalidCastException.
            byte value = (byte)Call("SpiRead", address);
            if (logRead)
            {
                // The address is padded to four hex digits and the value to two, so address 0x12
                // is logged as 0x0012.
                Log.Instance.Write("SPI read 0x" + address.ToString("X4") + " = 0x" + value.ToString("X2"));
            }
            return value;
        }

        public void API_SpiWrite(ushort address, byte data)
        {
            Call("SpiWrite", address, data);
        }
        #endregion

        #region AGC, GPIO, frequency hopping
        public void API_SetupRxAgc()
        {
            Call("SetupRxAgc");
        }

        public void API_SetRxGainControlMode(Talise.GainMode mode)
        {
            Call("SetRxGainControlMode", mode);
        }

        public void API_InitAgcCtrlRegisters(RxAgcControlClass ctrl)
        {
            Call("SetAgcControl", ctrl);
        }

        public void API_InitAgcPowerRegisters(RxAgcPowerClass power)
        {
            Call("SetAgcPower", power);
        }

        public void API_InitAgcPeakRegisters(RxAgcPeakClass peak)
        {
            Call("SetAgcPeak", peak);
        }

        public void API_GetAgcCtrlRegisters(ref RxAgcControlClass ctrl)
        {
            // The caller's reference is replaced with the object that comes back, not filled in,
            // so any other references to the old object keep the old values.
            ctrl = (RxAgcControlClass)Call("GetAgcControl");
        }

        public void API_GetAgcPowerRegisters(ref RxAgcPowerClass power)
        {
            power = (RxAgcPowerClass)Call("GetAgcPower");
        }

        public void API_GetAgcPeakRegisters(ref RxAgcPeakClass peak)
        {
            peak = (RxAgcPeakClass)Call("GetAgcPeak");
        }

        public void API_SetRxGainCtrlPin(Talise.RxChannel channel, RxGainCtrlPin pin)
        {
            Call("SetRxGainCtrlPin", channel, pin);
        }

        public void API_GetRxGainCtrlPin(Talise.RxChannel channel, ref RxGainCtrlPin pin)
        {
            pin = (RxGainCtrlPin)Call("GetRxGainCtrlPin", channel);
        }

        public void API_SetGpioOe(uint gpioOutputs, uint gpioOeMask)
        {
            Call("SetGpioOe", gpioOutputs, gpioOeMask);
        }

        public void API_SetGpioSourceCtrl(uint gpioSrcCtrl)
        {
            Call("SetGpioSourceCtrl", gpioSrcCtrl);
        }

        public void API_SetGpioMonitorOut(byte monitorIndex, byte monitorGpioPins)
        {
            Call("SetGpioMonitorOut", monitorIndex, monitorGpioPins);
        }

        /// <summary>Hops through the list on each edge of the trigger GPIO.</summary>
        public void API_SetFhmHopGpioMode(Talise_enum.FH_RUN_MODE mode, List<ulong> hopFrequencies_Hz, byte enable, GpioSel gpio)
        {
            // Passes a dwell time of 0 and returns at once: in this mode the GPIO edges drive the
            // hopping, not this thread.
            Call("StartFrequencyHopping", hopFrequencies_Hz.ToArray(), enable, gpio, mode == Talise_enum.FH_RUN_MODE.FH_RUN_MODE_CONTINUOUS, 0);
        }

        /// <summary>
        /// Hops through the list, tuning the RF PLL to each frequency and dwelling there dwellTime ms;
        /// once, or continuously until the calling thread is aborted.
        /// </summary>
        public void API_SetFhmHopNonGpioMode(Talise_enum.FH_RUN_MODE mode, byte enable, List<ulong> hopFrequencies_Hz, int dwellTime)
        {
            bool continuous = mode == Talise_enum.FH_RUN_MODE.FH_RUN_MODE_CONTINUOUS;
            // The hop list and dwell time are sent first. After that, the loop tunes the LO PLL
            // itself.
            Call("StartFrequencyHopping", hopFrequencies_Hz.ToArray(), enable, GpioSel.GPIO_INVALID, continuous, dwellTime);
            // The do-while makes at least one pass. An empty list makes that pass do nothing and
            // ends the loop even in continuous mode, while a non-empty continuous list never ends
            // it.
            do
            {
                foreach (ulong frequency_Hz in hopFrequencies_Hz)
                {
                    Call("SetPllFrequency", Talise.PllName.LoPll, frequency_Hz);
                    // Each frequency is held for dwellTime ms on the calling thread, so one pass
                    // takes about the list length times dwellTime.
                    Thread.Sleep(dwellTime);
                }
            } while (continuous && hopFrequencies_Hz.Count > 0);
        }
        #endregion
    }
}
