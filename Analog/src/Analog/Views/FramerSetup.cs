/*
 * Holds one framer configuration, as byte fields behind get/set properties, together with the
 * framer it targets. The constructor sets every byte to 0 and targets FRAMER_A_AND_B. Nothing here
 * checks ranges or sends the values anywhere, so callers must fill the fields before using them
 * and read them back themselves.
 */
using AdiCmdServerClient;
using System.ComponentModel.Composition;
using Analog.Views;
using Analog.LogWindow;
using System.Resources;
using Analog.Generic;
using System.Windows.Forms;
using static AdiCmdServerClient.Talise;
using static AdiCmdServerClient.FpgaTalise;
using TaliseApiCommands;

namespace Analog.Views
{
    public class FramerSetup
    {
        /// <summary>
        /// Defaults to FRAMER_A_AND_B, so both framers are addressed until a caller picks one.
        /// </summary>
        private FramerSelect framerId;
        private byte bankID;
        private byte deviceID;
        private byte laneID;
        private byte m;                     // number of converters  per link
        private byte k;                     // frames per multiframe
        private byte s;                     // samples per frame
        private byte np;                    // bits per converter
        private byte scramble;              // scramble off/on
        private byte externalSysref;        // external SYSREF off/on
        /// <summary>
        /// Example: 0x05 sets bits 0 and 2, which enables lanes 0 and 2; per the field's comment,
        /// only bits 3 to 0 name lanes.
        /// </summary>
        private byte serializerLanesEnabled;// bit mask framer lanes 3..0
        private byte serializerLaneCrossbar;// lane crossbar (see API document)
        private byte lmfcOffset;            // LMFC offset
        private byte newSysrefOnRelink;     // new SYSREF on relink off/on
        private byte obsRxSyncbSelect;      // Observation Rx syncb select (0=from RX_ADC, 1=from ORX_ADC)
        private byte overSample;            // oversampling off/on
        private byte f;                     // octets per frame per lane

        /// <summary>
        /// Each property passes straight through to its field with no validation, so any byte value
        /// from 0 to 255 is accepted.
        /// </summary>
        public FramerSelect FramerId { get => framerId; set => framerId = value; }
        public byte BankID { get => bankID; set => bankID = value; }
        public byte DeviceID { get => deviceID; set => deviceID = value; }
        public byte LaneID { get => laneID; set => laneID = value; }
        public byte M { get => m; set => m = value; }
        public byte K { get => k; set => k = value; }
        public byte S { get => s; set => s = value; }
        public byte Np { get => np; set => np = value; }
        public byte Scramble { get => scramble; set => scramble = value; }
        public byte ExternalSysref { get => externalSysref; set => externalSysref = value; }
        public byte SerializerLanesEnabled { get => serializerLanesEnabled; set => serializerLanesEnabled = value; }
        public byte SerializerLaneCrossbar { get => serializerLaneCrossbar; set => serializerLaneCrossbar = value; }
        public byte LmfcOffset { get => lmfcOffset; set => lmfcOffset = value; }
        public byte NewSysrefOnRelink { get => newSysrefOnRelink; set => newSysrefOnRelink = value; }
        public byte ObsRxSyncbSelect { get => obsRxSyncbSelect; set => obsRxSyncbSelect = value; }
        public byte OverSample { get => overSample; set => overSample = value; }
        public byte F { get => f; set => f = value; }

        /// <summary>
        /// Every field starts at 0 except framerId, so a new instance describes nothing until it is
        /// filled.
        /// </summary>
        public FramerSetup()
        {
            framerId = FramerSelect.FRAMER_A_AND_B;
            bankID = 0;
            deviceID = 0;
            laneID = 0;
            // M is set through its property, which writes the same field m that the other lines
            // write directly.
            M = 0;
            k = 0;
            s = 0;
            np = 0;
            scramble = 0;
            externalSysref = 0;
            serializerLanesEnabled = 0;
            serializerLaneCrossbar = 0;
            lmfcOffset = 0;
            newSysrefOnRelink = 0;
            obsRxSyncbSelect = 0;
            overSample = 0;
            f = 0;
        }
    }
}
