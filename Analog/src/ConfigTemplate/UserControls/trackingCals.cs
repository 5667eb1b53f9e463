/*
 * Builds a panel of eleven tracking-calibration check boxes. They are laid out by Box on a grid
 * with one column each for Rx, Tx and ORx. Each box is reached only through a pair of bool
 * properties: the _value one reads or writes Checked, and the _enable one reads or writes Enabled.
 * No events are wired, so the control only holds state for callers to set and read. The QEC enable
 * properties put the channel number after QEC (TrkCalsRxQEC1_enable, TrkCalsTxQEC2_enable), unlike
 * their _value partners, so callers must use each name exactly as written.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// Tracking calibration choices: each *_value is whether that calibration is selected and each
    /// *_enable whether the user may change it (it does not apply to the chosen device or channels).
    /// </summary>
    public class trackingCals : UserControl
    {
        /// <summary>
        /// Column 0 holds the five Rx boxes in rows 0 to 4, column 1 the four Tx boxes and column 2
        /// the two ORx boxes.
        /// </summary>
        private readonly CheckBox cbRx1QEC = Box("cbRx1QEC", "Rx1 QEC", 0, 0);
        private readonly CheckBox cbRx2QEC = Box("cbRx2QEC", "Rx2 QEC", 0, 1);
        private readonly CheckBox cbRx1Hd2 = Box("cbRx1Hd2", "Rx1 HD2", 0, 2);
        private readonly CheckBox cbRx2Hd2 = Box("cbRx2Hd2", "Rx2 HD2", 0, 3);
        private readonly CheckBox cbHd2PosNeg = Box("cbHd2PosNeg", "HD2 Pos/Neg", 0, 4);
        private readonly CheckBox cbTx1QEC = Box("cbTx1QEC", "Tx1 QEC", 1, 0);
        private readonly CheckBox cbTx2QEC = Box("cbTx2QEC", "Tx2 QEC", 1, 1);
        private readonly CheckBox cbTx1LOL = Box("cbTx1LOL", "Tx1 LOL", 1, 2);
        private readonly CheckBox cbTx2LOL = Box("cbTx2LOL", "Tx2 LOL", 1, 3);
        private readonly CheckBox cbOrx1QEC = Box("cbOrx1QEC", "ORx1 QEC", 2, 0);
        private readonly CheckBox cbOrx2QEC = Box("cbOrx2QEC", "ORx2 QEC", 2, 1);

        /// <summary>
        /// The fixed size fits the grid that Box builds: column 2 starts at x 258 and ends at 378,
        /// and row 4 starts at y 108 and ends at 132, inside 390 by 140.
        /// </summary>
        public trackingCals()
        {
            Size = new Size(390, 140);
            // A box left out of this list would still back its properties but would never be
            // shown.
            Controls.AddRange(new Control[] { cbRx1QEC, cbRx2QEC, cbRx1Hd2, cbRx2Hd2, cbHd2PosNeg, cbTx1QEC, cbTx2QEC, cbTx1LOL, cbTx2LOL, cbOrx1QEC, cbOrx2QEC });
        }

        /// <summary>
        /// Each column is 125 pixels wide and each row 26 pixels high, from an 8, 4 margin; column
        /// 1, row 2 lands at (133, 56). Boxes are 120 by 24, so neighbours never overlap.
        /// </summary>
        internal static CheckBox Box(string name, string text, int column, int row)
        {
            return new CheckBox { Name = name, Text = text, Location = new Point(8 + column * 125, 4 + row * 26), Size = new Size(120, 24) };
        }

        /// <summary>
        /// Getters read the box itself rather than a cached copy, so they reflect the user's clicks
        /// at the moment of reading.
        /// </summary>
        public bool TrkCalsRx1QEC_value { get { return cbRx1QEC.Checked; } set { cbRx1QEC.Checked = value; } }
        public bool TrkCalsRx2QEC_value { get { return cbRx2QEC.Checked; } set { cbRx2QEC.Checked = value; } }
        public bool TrkCalsRx1Hd2_value { get { return cbRx1Hd2.Checked; } set { cbRx1Hd2.Checked = value; } }
        public bool TrkCalsRx2Hd2_value { get { return cbRx2Hd2.Checked; } set { cbRx2Hd2.Checked = value; } }
        public bool TrkCalsHd2PosNeg_value { get { return cbHd2PosNeg.Checked; } set { cbHd2PosNeg.Checked = value; } }
        public bool TrkCalsTx1QEC_value { get { return cbTx1QEC.Checked; } set { cbTx1QEC.Checked = value; } }
        public bool TrkCalsTx2QEC_value { get { return cbTx2QEC.Checked; } set { cbTx2QEC.Checked = value; } }
        public bool TrkCalsTx1LOL_value { get { return cbTx1LOL.Checked; } set { cbTx1LOL.Checked = value; } }
        public bool TrkCalsTx2LOL_value { get { return cbTx2LOL.Checked; } set { cbTx2LOL.Checked = value; } }
        public bool TrkCalsOrx1QEC_value { get { return cbOrx1QEC.Checked; } set { cbOrx1QEC.Checked = value; } }
        public bool TrkCalsOrx2QEC_value { get { return cbOrx2QEC.Checked; } set { cbOrx2QEC.Checked = value; } }

        /// <summary>
        /// Disabling only greys the box out: its Checked state is kept, is still returned by the
        /// matching _value property and can still be set from code.
        /// </summary>
        public bool TrkCalsRxQEC1_enable { get { return cbRx1QEC.Enabled; } set { cbRx1QEC.Enabled = value; } }
        public bool TrkCalsRxQEC2_enable { get { return cbRx2QEC.Enabled; } set { cbRx2QEC.Enabled = value; } }
        public bool TrkCalsRx1Hd2_enable { get { return cbRx1Hd2.Enabled; } set { cbRx1Hd2.Enabled = value; } }
        public bool TrkCalsRx2Hd2_enable { get { return cbRx2Hd2.Enabled; } set { cbRx2Hd2.Enabled = value; } }
        public bool TrkCalsHd2PosNeg_enable { get { return cbHd2PosNeg.Enabled; } set { cbHd2PosNeg.Enabled = value; } }
        public bool TrkCalsTxQEC1_enable { get { return cbTx1QEC.Enabled; } set { cbTx1QEC.Enabled = value; } }
        public bool TrkCalsTxQEC2_enable { get { return cbTx2QEC.Enabled; } set { cbTx2QEC.Enabled = value; } }
        public bool TrkCalsTx1LOL_enable { get { return cbTx1LOL.Enabled; } set { cbTx1LOL.Enabled = value; } }
        public bool TrkCalsTx2LOL_enable { get { return cbTx2LOL.Enabled; } set { cbTx2LOL.Enabled = value; } }
        public bool TrkCalsOrx1QEC_enable { get { return cbOrx1QEC.Enabled; } set { cbOrx1QEC.Enabled = value; } }
        public bool TrkCalsOrx2QEC_enable { get { return cbOrx2QEC.Enabled; } set { cbOrx2QEC.Enabled = value; } }
    }
}
