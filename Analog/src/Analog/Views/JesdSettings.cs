/*
 * Holds datapath settings for the Rx, Tx and observation Rx paths. Each path has an IQ rate in
 * kHz, byte link parameters, and the FPGA framer or deframer paired with it. All numbers start at
 * 0 and the FPGA selections start at NONE, and the properties pass values through unchecked.
 * Callers must therefore set every value they later read.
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
    public class JesdSettings
    {
        // Datapath Setting
        private uint rxIqRate_kHz;

        /// <summary>
        /// The Rx group uses the framer A fields and pairs with the FPGA deframer in RxDeframer.
        /// </summary>
        private byte framerAM;
        private byte rxLanes;
        private byte rxK;
        private byte framerAScrambling;
        private byte rxS;
        private byte rxFramerNp;

        /// <summary>
        /// The Tx group is the only group without an S field, and its FPGA counterpart, TxFramer,
        /// is a framer rather than a deframer.
        /// </summary>
        private uint txIqRate_kHz;
        private byte txM;
        private byte txLanes;
        private byte deframerAK;
        private byte deframerAScrambling;
        private byte txFramerNp;

        /// <summary>
        /// The observation Rx group uses the framer B fields and pairs with ObsRxDeframer.
        /// </summary>
        private uint obsRxIqRate_kHz;
        private byte obsFramerM;
        private byte obsLanes;
        private byte framerBK;
        private byte framerBScrambling;
        private byte obsRxS;
        private byte obsFramerNp;

        /// <summary>
        /// With no access modifier these fields are private, as C# defaults to, so code outside
        /// reaches them only through the properties below.
        /// </summary>
        FpgaFramerSelect txFramer;
        FpgaDeframerSelect rxDeframer;
        FpgaDeframerSelect obsRxDeframer;


        /// <summary>
        /// IQ rates are unsigned kHz values; for example 122880 means 122.88 MHz.
        /// </summary>
        public uint RxIqRate_kHz    { get => rxIqRate_kHz; set => rxIqRate_kHz = value; }
        public byte FramerAM        { get => framerAM; set => framerAM = value; }
        public byte RxLanes         { get => rxLanes; set => rxLanes = value; }
        public byte RxK             { get => rxK; set => rxK = value; }
        public byte FramerAScrambling { get => framerAScrambling; set => framerAScrambling = value; }
        public byte RxS             { get => rxS; set => rxS = value; }
        public byte RxFramerNp      { get => rxFramerNp; set => rxFramerNp = value; }
        public uint TxIqRate_kHz    { get => txIqRate_kHz; set => txIqRate_kHz = value; }
        public byte TxM             { get => txM; set => txM = value; }
        public byte TxLanes         { get => txLanes; set => txLanes = value; }
        public byte DeframerAK      { get => deframerAK; set => deframerAK = value; }
        public byte DeframerAScrambling { get => deframerAScrambling; set => deframerAScrambling = value; }
        public byte TxFramerNp      { get => txFramerNp; set => txFramerNp = value; }
        public uint ObsRxIqRate_kHz { get => obsRxIqRate_kHz; set => obsRxIqRate_kHz = value; }
        public byte ObsFramerM      { get => obsFramerM; set => obsFramerM = value; }
        public byte ObsLanes        { get => obsLanes; set => obsLanes = value; }
        public byte FramerBK        { get => framerBK; set => framerBK = value; }
        public byte FramerBScrambling { get => framerBScrambling; set => framerBScrambling = value; }
        public byte ObsRxS          { get => obsRxS; set => obsRxS = value; }
        public byte ObsFramerNp     { get => obsFramerNp; set => obsFramerNp = value; }
        public FpgaFramerSelect TxFramer { get => txFramer; set => txFramer = value; }
        public FpgaDeframerSelect RxDeframer { get => rxDeframer; set => rxDeframer = value; }
        public FpgaDeframerSelect ObsRxDeframer { get => obsRxDeframer; set => obsRxDeframer = value; }

        public JesdSettings()
        {
            // Datapath Setting
            rxIqRate_kHz = 0;
            framerAM = 0;
            rxLanes = 0;
            rxK = 0;
            framerAScrambling = 0;
            rxS = 0;
            rxFramerNp = 0;
            txIqRate_kHz = 0;
            txM = 0;
            txLanes = 0;
            deframerAK = 0;
            deframerAScrambling = 0;
            txFramerNp = 0;
            obsRxIqRate_kHz = 0;
            obsFramerM = 0;
            obsLanes = 0;
            framerBK = 0;
            framerBScrambling = 0;
            obsRxS = 0;
            obsFramerNp = 0;

            // NONE means no FPGA framer or deframer is selected until a caller assigns one.
            txFramer = FpgaFramerSelect.NONE_FRAMER;
            rxDeframer = FpgaDeframerSelect.NONE_DEFRAMER;
            obsRxDeframer = FpgaDeframerSelect.NONE_DEFRAMER;
        }
    }
}
