using System.Drawing;
using System.Windows.Forms;
using AdiCmdServerClient;

namespace ConfigTemplate.UserControls.OrxLoSelect
{
    /// <summary>
    /// The observation receiver's LO: when enabled, ORx runs from the auxiliary PLL (AuxPll, MHz)
    /// instead of the RF PLL (RfPll, MHz), switched by a GPIO or by the streams unless the streams'
    /// ORx LO selection is overridden.
    /// </summary>
    public class orxLoSelect : UserControl
    {
        public CheckBox cbEnableOrxLoSelect = new CheckBox { Name = "cbEnableOrxLoSelect", Text = "Use auxiliary LO for ORx", Location = new Point(4, 4), Size = new Size(250, 22) };
        private readonly CheckBox cbOverride = new CheckBox { Name = "cbOverrideOrxLo", Text = "Override ORx LO select in streams", Location = new Point(4, 28), Size = new Size(250, 22) };
        private readonly NumericUpDown nudAuxPll = new NumericUpDown { Name = "nudAuxPll", Location = new Point(150, 54), Width = 100, Maximum = 6000, DecimalPlaces = 3 };
        private readonly Label lblRfPll = new Label { Name = "lblRfPll", Location = new Point(4, 82), Size = new Size(250, 20) };
        private readonly ComboBox cbGpio = new ComboBox { Name = "cbOrxLoGpio", Location = new Point(150, 104), Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label lblBandwidth = new Label { Name = "lblRfBandwidth", Location = new Point(4, 132), Size = new Size(250, 20) };
        private decimal rfPll;
        private uint rfBandwidth;

        public orxLoSelect()
        {
            Size = new Size(260, 156);
            cbGpio.Items.Add("Disabled");
            for (int i = 0; i <= 15; i++)
            {
                cbGpio.Items.Add("GPIO " + i);
            }
            cbGpio.SelectedIndex = 0;
            Controls.AddRange(new Control[] { cbEnableOrxLoSelect, cbOverride, nudAuxPll, lblRfPll, cbGpio, lblBandwidth,
                new Label { Text = "Aux PLL (MHz)", Location = new Point(4, 56), Size = new Size(140, 20) },
                new Label { Text = "Select GPIO", Location = new Point(4, 106), Size = new Size(140, 20) } });
            RfPll = 0;
            RfBandwidth = 0;
        }

        public decimal AuxPll
        {
            get { return nudAuxPll.Value; }
            set { nudAuxPll.Value = value; }
        }

        public decimal RfPll
        {
            get { return rfPll; }
            set { rfPll = value; lblRfPll.Text = "RF PLL: " + value + " MHz"; }
        }

        /// <summary>The GPIO that switches the ORx LO (0 to 15), or GpioSel.Gpio_Disabled.</summary>
        public int Gpio
        {
            get { return cbGpio.SelectedIndex <= 0 ? (int)GpioSel.Gpio_Disabled : cbGpio.SelectedIndex - 1; }
        }

        public bool overRideOrxLo
        {
            get { return cbOverride.Checked; }
        }

        /// <summary>RF bandwidth in MHz, shown with the LO settings.</summary>
        public uint RfBandwidth
        {
            get { return rfBandwidth; }
            set { rfBandwidth = value; lblBandwidth.Text = "RF bandwidth: " + value + " MHz"; }
        }
    }
}
