using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jesd
{
    /// <summary>
    /// One JESD204B link (a framer or a deframer): converters M, frames per multiframe K, samples per
    /// frame S, converter resolution Np, LMFC offset, the lanes it uses, scrambling and relink. F
    /// (octets per frame per lane) and the lane rate follow from these and the link's IQ rate.
    /// </summary>
    public class ucJesdConfig : UserControl
    {
        /// <summary>Highest serial lane rate the device supports, in Mbps.</summary>
        private const double MaxLaneRate_MHz = 12288;

        private readonly GroupBox gbJesd = new GroupBox { Dock = DockStyle.Fill };
        private readonly Label lblM = new Label { Name = "lblM", AutoSize = true };
        private readonly Label lblF = new Label { Name = "lblF", AutoSize = true };
        private readonly Label lblLaneRate = new Label { Name = "lblLaneRate", AutoSize = true };
        private readonly Label lblProfile = new Label { Name = "lblProfile", AutoSize = true };
        private readonly NumericUpDown nudK = Spin("nudK");
        private readonly NumericUpDown nudS = Spin("nudS");
        private readonly NumericUpDown nudNp = Spin("nudNp");
        private readonly NumericUpDown nudLmfcOffset = Spin("nudLmfcOffset");
        public CheckBox cbSelectedFrameLane0 = new CheckBox { Name = "cbSelectedFrameLane0", Text = "Lane 0" };
        public CheckBox cbSelectedFrameLane1 = new CheckBox { Name = "cbSelectedFrameLane1", Text = "Lane 1" };
        public CheckBox cbSelectedFrameLane2 = new CheckBox { Name = "cbSelectedFrameLane2", Text = "Lane 2" };
        public CheckBox cbSelectedFrameLane3 = new CheckBox { Name = "cbSelectedFrameLane3", Text = "Lane 3" };
        public CheckBox cbSelectedFrameScram = new CheckBox { Name = "cbSelectedFrameScram", Text = "Scrambling" };
        public CheckBox cbSelectedFrameRelink = new CheckBox { Name = "cbSelectedFrameRelink", Text = "New SYSREF on relink" };

        private byte m;
        private double iqRate_MHz;
        private bool eventsEnabled = true;

        public ucJesdConfig()
        {
            Size = new Size(300, 200);
            Controls.Add(gbJesd);
            Place("M", lblM, 0, 0);
            Place("K", nudK, 1, 0);
            Place("S", nudS, 0, 1);
            Place("Np", nudNp, 1, 1);
            Place("F", lblF, 0, 2);
            Place("LMFC offset", nudLmfcOffset, 1, 2);
            CheckBox[] lanes = Lanes;
            for (int i = 0; i < lanes.Length; i++)
            {
                lanes[i].SetBounds(8 + i * 70, 96, 68, 22);
            }
            cbSelectedFrameScram.SetBounds(8, 120, 100, 22);
            cbSelectedFrameRelink.SetBounds(110, 120, 180, 22);
            lblLaneRate.Location = new Point(8, 148);
            lblProfile.Location = new Point(8, 170);
            gbJesd.Controls.AddRange(lanes);
            gbJesd.Controls.AddRange(new Control[] { cbSelectedFrameScram, cbSelectedFrameRelink, lblLaneRate, lblProfile });
            foreach (CheckBox lane in lanes)
            {
                lane.CheckedChanged += LinkChanged;
            }
            nudS.ValueChanged += LinkChanged;
            nudNp.ValueChanged += LinkChanged;
            nudK.Value = 32;
            nudS.Value = 1;
            nudNp.Value = 16;
            ShowLink();
        }

        /// <summary>The group box caption, e.g. "Framer A".</summary>
        public override string Text
        {
            get { return gbJesd.Text; }
            set { gbJesd.Text = value; }
        }

        /// <summary>Number of converters: two (I and Q) per channel the link carries.</summary>
        public byte MValue
        {
            get { return m; }
            set { m = value; ShowLink(); }
        }

        /// <summary>IQ rate of the link's data in MHz.</summary>
        public double IqRate_MHz
        {
            get { return iqRate_MHz; }
            set { iqRate_MHz = value; ShowLink(); }
        }

        public byte KValue { get { return (byte)nudK.Value; } set { nudK.Value = value; } }
        public byte SValue { get { return (byte)nudS.Value; } set { nudS.Value = value; } }
        public byte NpValue { get { return (byte)nudNp.Value; } set { nudNp.Value = value; } }
        public byte LmfcOffsetValue { get { return (byte)nudLmfcOffset.Value; } set { nudLmfcOffset.Value = value; } }

        /// <summary>Octets per frame per lane: M * S * Np / (8 * lanes); 0 with no lane.</summary>
        public byte FValue
        {
            get
            {
                int lanes = LaneCount;
                return lanes == 0 ? (byte)0 : (byte)(MValue * SValue * NpValue / (8 * lanes));
            }
        }

        /// <summary>Serial rate of each lane in Mbps (8b/10b coded): IQ rate * M * Np * 10/8 / lanes.</summary>
        public double LaneRateValue_MHz
        {
            get
            {
                int lanes = LaneCount;
                return lanes == 0 ? 0 : iqRate_MHz * MValue * NpValue * 10 / 8 / lanes;
            }
        }

        /// <summary>
        /// Picks the lanes for a link at this IQ rate: the fewest lanes (1, 2 or 4) that keep the lane
        /// rate within the device's maximum and F whole, taken among the lanes the other link does
        /// not use (other may be this link itself, which then has no partner).
        /// </summary>
        public void SetupLanes(double iqRate_MHz, string profileName, ucJesdConfig other)
        {
            this.iqRate_MHz = iqRate_MHz;
            lblProfile.Text = profileName;
            int octets = MValue * SValue * NpValue / 8;
            int count = 4;
            foreach (int lanes in new[] { 1, 2, 4 })
            {
                if (octets % lanes == 0 && iqRate_MHz * MValue * NpValue * 10 / 8 / lanes <= MaxLaneRate_MHz)
                {
                    count = lanes;
                    break;
                }
            }
            CheckBox[] mine = Lanes;
            bool[] taken = new bool[mine.Length];
            if (other != null && other != this)
            {
                CheckBox[] theirs = other.Lanes;
                for (int i = 0; i < theirs.Length; i++)
                {
                    taken[i] = theirs[i].Checked;
                }
            }
            int free = 0;
            foreach (bool t in taken)
            {
                free += t ? 0 : 1;
            }
            bool share = free < count;
            for (int i = 0; i < mine.Length; i++)
            {
                bool use = count > 0 && (!taken[i] || share);
                mine[i].Checked = use;
                count -= use ? 1 : 0;
            }
            ShowLink();
        }

        /// <summary>Lets the user edit the link (or not). other names the link this one is paired with.</summary>
        public void EnableJesdGroupBox(bool enable, ucJesdConfig other)
        {
            gbJesd.Enabled = enable;
        }

        /// <summary>Stops the link's values from being recomputed while its boxes are set from code.</summary>
        public void Jesd204bDisableEvents()
        {
            eventsEnabled = false;
        }

        public void Jesd204bEnableEvents()
        {
            eventsEnabled = true;
            ShowLink();
        }

        private CheckBox[] Lanes
        {
            get { return new[] { cbSelectedFrameLane0, cbSelectedFrameLane1, cbSelectedFrameLane2, cbSelectedFrameLane3 }; }
        }

        private int LaneCount
        {
            get { return Array.FindAll(Lanes, lane => lane.Checked).Length; }
        }

        private void LinkChanged(object sender, EventArgs e)
        {
            if (eventsEnabled)
            {
                ShowLink();
            }
        }

        private void ShowLink()
        {
            lblM.Text = MValue.ToString();
            lblF.Text = FValue.ToString();
            lblLaneRate.Text = "Lane rate: " + LaneRateValue_MHz.ToString("0.###") + " Mbps (IQ " + iqRate_MHz.ToString("0.###") + " MHz)";
        }

        private static NumericUpDown Spin(string name)
        {
            return new NumericUpDown { Name = name, Maximum = 255, Width = 60 };
        }

        private void Place(string caption, Control control, int column, int row)
        {
            Label label = new Label { Text = caption, Location = new Point(8 + column * 145, 22 + row * 24), Size = new Size(75, 20) };
            control.Location = new Point(85 + column * 145, 20 + row * 24);
            gbJesd.Controls.Add(label);
            gbJesd.Controls.Add(control);
        }
    }
}
