namespace Analog.Generic
{
    /// <summary>
    /// State the views share.
    /// </summary>
    public class Variables
    {
        private static Variables instance;

        public static Variables Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Variables();
                }
                return instance;
            }
        }

        /// <summary>True once the script view has been set up.</summary>
        public bool IronPython { get; set; }

        /// <summary>True once the device has been programmed.</summary>
        public bool DeviceProgrammed { get; set; }
        public uint DeviceClock_KHz { get; set; }

        /// <summary>Board description; PcbName empty means no board has been read.</summary>
        public string PcbName { get; set; } = string.Empty;
        public string BoardType { get; set; } = string.Empty;

        /// <summary>Rx primary signal and ORx RF bandwidths in Hz.</summary>
        public uint Bw { get; set; }
        public uint ObsRxbw { get; set; }

        /// <summary>LO frequencies in MHz and IQ sampling rates in MHz.</summary>
        public double RxloFreq { get; set; }
        public double TxloFreq { get; set; }
        public double RxSamplingRate { get; set; }
        public double TxSamplingRate { get; set; }
        public double ObsSamplingRate { get; set; }

        /// <summary>Observation channel: 0 none, 1 ORx1, 2 ORx2, 3 both.</summary>
        public byte Obsch { get; set; }

        /// <summary>Gain indexes and attenuations (dB) applied after programming.</summary>
        public byte Rx1Gain { get; set; } = 255;
        public byte Rx2Gain { get; set; } = 255;
        public byte ObsRx1Gain { get; set; } = 255;
        public byte ObsRx2Gain { get; set; } = 255;
        public double Tx1Attenuation { get; set; }
        public double Tx2Attenuation { get; set; }

        /// <summary>Whether the Rx (framer) and Tx (deframer) links came up at the last final SYSREF.</summary>
        public bool RxSyncStatus { get; set; }

        public bool TxSyncStatus { get; set; }
    }
}
