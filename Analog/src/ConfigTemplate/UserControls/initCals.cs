/*
 * Lays out five init calibration check boxes from trackingCals.Box, each placed by a column and
 * row. Each box's Checked state is exposed as a *_value property. Four of the boxes also expose
 * their Enabled state as a Cals*_Enable property. The Rx phase correction box is widened after it
 * is created.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// Init calibration choices: each *_value is whether that calibration runs at programming and
    /// each Cals*_Enable whether the user may change it.
    /// </summary>
    public class initCals : UserControl
    {
        private readonly CheckBox cbRxQEC = trackingCals.Box("cbRxQECInit", "Rx QEC", 0, 0);
        private readonly CheckBox cbTxQEC = trackingCals.Box("cbTxQECInit", "Tx QEC", 0, 1);
        private readonly CheckBox cbIntTxLOL = trackingCals.Box("cbIntTxLOLInit", "Internal Tx LOL", 1, 0);
        private readonly CheckBox cbExtTxLOL = trackingCals.Box("cbExtTxLOLInit", "External Tx LOL", 1, 1);
        private readonly CheckBox cbRxPhaseCor = trackingCals.Box("cbRxPhaseCorInit", "Rx Phase Correction", 2, 0);

        public initCals()
        {
            Size = new Size(390, 60);
            // Only this box is resized after trackingCals.Box creates it.
            cbRxPhaseCor.Width = 140;
            Controls.AddRange(new Control[] { cbRxQEC, cbTxQEC, cbIntTxLOL, cbExtTxLOL, cbRxPhaseCor });
        }

        /// <summary>
        /// Checked is read straight from the box, so a box disabled through its Cals*_Enable
        /// property still reports and accepts its value.
        /// </summary>
        public bool InitCalsRxQEC_value { get { return cbRxQEC.Checked; } set { cbRxQEC.Checked = value; } }
        public bool InitCalsTxQEC_value { get { return cbTxQEC.Checked; } set { cbTxQEC.Checked = value; } }
        public bool InitCalsInTxLOL_value { get { return cbIntTxLOL.Checked; } set { cbIntTxLOL.Checked = value; } }
        public bool InitCalsExTxLOL_value { get { return cbExtTxLOL.Checked; } set { cbExtTxLOL.Checked = value; } }
        public bool InitCalsRxPhaseCor_value { get { return cbRxPhaseCor.Checked; } set { cbRxPhaseCor.Checked = value; } }

        /// <summary>
        /// Disabling a box only stops the user from changing it and leaves Checked as it was.
        /// </summary>
        public bool CalsRxQEC_Enable { get { return cbRxQEC.Enabled; } set { cbRxQEC.Enabled = value; } }
        public bool CalsTxQEC_Enable { get { return cbTxQEC.Enabled; } set { cbTxQEC.Enabled = value; } }
        public bool CalsIntTx_Enable { get { return cbIntTxLOL.Enabled; } set { cbIntTxLOL.Enabled = value; } }
        public bool CalsExtTx_Enable { get { return cbExtTxLOL.Enabled; } set { cbExtTxLOL.Enabled = value; } }
    }
}
