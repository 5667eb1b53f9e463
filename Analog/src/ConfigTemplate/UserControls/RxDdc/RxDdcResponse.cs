/*
 * Builds the band A editor: four spin boxes for the centre, the signal bandwidth and two NCO
 * frequencies, below a label that shows the profile. Setting the output rate, RF bandwidth or DDC
 * mode stores the value and calls ShowProfile. ShowProfile rewrites the label and narrows the
 * centre and bandwidth ranges from the stored values. enableGraph switches all four spin boxes
 * together and starts false.
 */
using System.Drawing;
using System.Windows.Forms;
using AdiCmdServerClient;

namespace ConfigTemplate.UserControls.RxDdc
{
    /// <summary>
    /// The Rx DDC band A set-up: the user places band A (centre and signal bandwidth, kHz) inside the
    /// profile's output rate and RF bandwidth and chooses the two NCO frequencies (kHz). Editing is
    /// possible only while the profile uses a DDC mode (enableGraph).
    /// </summary>
    public class RxDdcResponse : UserControl
    {
        private readonly Label lblProfile = new Label { Name = "lblDdcProfile", Location = new Point(4, 4), Size = new Size(460, 20) };
        private readonly NumericUpDown nudCenter = Spin("nudBandACenter", 0);
        private readonly NumericUpDown nudSignalBW = Spin("nudBandASignalBW", 1);
        private readonly NumericUpDown nudNco1 = Spin("nudBandANco1", 2);
        private readonly NumericUpDown nudNco2 = Spin("nudBandANco2", 3);
        private uint outputRate_kHz;
        private uint rfBw_kHz;
        private Talise.RxDdcMode ddcMode;

        public RxDdcResponse()
        {
            Size = new Size(470, 140);
            Controls.Add(lblProfile);
            string[] captions = { "Band A centre (kHz)", "Band A signal BW (kHz)", "Band A NCO1 (kHz)", "Band A NCO2 (kHz)" };
            for (int i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(4, 32 + i * 26), Size = new Size(160, 20) });
            }
            Controls.AddRange(new Control[] { nudCenter, nudSignalBW, nudNco1, nudNco2 });
            // Until a profile property is set, the label stays empty and every spin box keeps
            // Spin's range of minus to plus 10,000,000.
            enableGraph = false;
        }

        public uint rxOutputRate_kHz
        {
            get { return outputRate_kHz; }
            set { outputRate_kHz = value; ShowProfile(); }
        }

        public uint rxRfBw_kHz
        {
            get { return rfBw_kHz; }
            set { rfBw_kHz = value; ShowProfile(); }
        }

        public Talise.RxDdcMode rxDdcMode
        {
            get { return ddcMode; }
            set { ddcMode = value; ShowProfile(); }
        }

        /// <summary>Whether band A can be edited.</summary>
        public bool enableGraph
        {
            // Reading nudCenter alone is enough, because the setter always switches all four boxes
            // together.
            get { return nudCenter.Enabled; }
            set
            {
                foreach (NumericUpDown spin in new[] { nudCenter, nudSignalBW, nudNco1, nudNco2 })
                {
                    spin.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Each getter truncates the spin box's decimal Value to an int.
        /// </summary>
        public int BandACenterFreq { get { return (int)nudCenter.Value; } }
        public int BandASignalBW { get { return (int)nudSignalBW.Value; } }
        public int BandANco1 { get { return (int)nudNco1.Value; } }
        public int BandANco2 { get { return (int)nudNco2.Value; } }

        private void ShowProfile()
        {
            lblProfile.Text = "DDC mode " + ddcMode + ", output rate " + outputRate_kHz + " kHz, RF bandwidth " + rfBw_kHz + " kHz";
            // The division is integer division, done before the conversion to decimal. An output
            // rate of 245760 kHz gives a centre range of -122880 to 122880, while an odd rate
            // loses its half: 1 kHz gives 0.
            decimal half = outputRate_kHz / 2;
            nudCenter.Minimum = -half;
            nudCenter.Maximum = half;
            // NumericUpDown clamps its Value into the new range, so a narrower profile can change
            // a centre or bandwidth the user already entered.
            nudSignalBW.Maximum = rfBw_kHz;
        }

        private static NumericUpDown Spin(string name, int row)
        {
            // Row r sits at y 30 + 26r, two pixels above its caption from the constructor.
            return new NumericUpDown { Name = name, Location = new Point(170, 30 + row * 26), Width = 100, Minimum = -10000000, Maximum = 10000000 };
        }
    }
}
