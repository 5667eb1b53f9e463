using static AdiCmdServerClient.Talise;

namespace Analog.Views
{
    /// <summary>
    /// One deframer's link settings, the Tx counterpart of FramerSetup. No ranges are enforced.
    /// </summary>
    public class DeframerSetup
    {
        private DeframerSelect deframerId;
        private byte deviceID;
        private byte laneID;
        private byte bankID;
        private byte m;                         // number of converters per link
        private byte k;                         // frames per multiframe
        private byte s;                         // samples per frame
        private byte np;                        // bits per converter
        private byte scramble;                  // scramble off/on
        private byte externalSysref;            // external SYSREF off/on
        private byte deserializerLanesEnabled;  // bit mask deframer lanes 3..0
        private byte deserializerLaneCrossbar;  // lane crossbar (see API document)
        private byte lmfcOffset;                // LMFC offset
        private byte newSysrefOnRelink;         // new SYSREF on relink off/on
        private byte syncbSelect;               // SYNCB output used by this deframer

        public DeframerSelect DeframerId { get => deframerId; set => deframerId = value; }
        public byte DeviceID { get => deviceID; set => deviceID = value; }
        public byte LaneID { get => laneID; set => laneID = value; }
        public byte BankID { get => bankID; set => bankID = value; }
        public byte M { get => m; set => m = value; }
        public byte K { get => k; set => k = value; }
        public byte S { get => s; set => s = value; }
        public byte Np { get => np; set => np = value; }
        public byte Scramble { get => scramble; set => scramble = value; }
        public byte ExternalSysref { get => externalSysref; set => externalSysref = value; }
        public byte DeserializerLanesEnabled { get => deserializerLanesEnabled; set => deserializerLanesEnabled = value; }
        public byte DeserializerLaneCrossbar { get => deserializerLaneCrossbar; set => deserializerLaneCrossbar = value; }
        public byte LmfcOffset { get => lmfcOffset; set => lmfcOffset = value; }
        public byte NewSysrefOnRelink { get => newSysrefOnRelink; set => newSysrefOnRelink = value; }
        public byte SyncbSelect { get => syncbSelect; set => syncbSelect = value; }

        public DeframerSetup()
        {
            // Every link value starts at zero and the id addresses both deframers, as FramerSetup
            // does for the framers.
            deframerId = DeframerSelect.DEFRAMER_A_AND_B;
        }
    }
}
