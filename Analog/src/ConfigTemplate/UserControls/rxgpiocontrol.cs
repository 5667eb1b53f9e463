using System.Drawing;
using System.Windows.Forms;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// Rx gain control by GPIO pins (manual gain): the channels that use it, the gain index steps
    /// and the increment/decrement pin of each channel.
    /// </summary>
    public class rxgpiocontrol : UserControl
    {
        private readonly CheckBox cbRx1 = new CheckBox { Name = "cbMgcRx1", Text = "Rx1", Location = new Point(4, 24), Size = new Size(60, 22) };
        private readonly CheckBox cbRx2 = new CheckBox { Name = "cbMgcRx2", Text = "Rx2", Location = new Point(70, 24), Size = new Size(60, 22) };
        private readonly NumericUpDown nudIncStep = new NumericUpDown { Name = "nudMgcIncStep", Location = new Point(110, 50), Width = 60, Maximum = 7, Value = 1 };
        private readonly NumericUpDown nudDecStep = new NumericUpDown { Name = "nudMgcDecStep", Location = new Point(290, 50), Width = 60, Maximum = 7, Value = 1 };
        private readonly ComboBox cbRx1Inc = PinList("cbRx1IncPin", 110, 78, 0);
        private readonly ComboBox cbRx1Dec = PinList("cbRx1DecPin", 290, 78, 1);
        private readonly ComboBox cbRx2Inc = PinList("cbRx2IncPin", 110, 104, 3);
        private readonly ComboBox cbRx2Dec = PinList("cbRx2DecPin", 290, 104, 4);
        private bool enabled;

        public rxgpiocontrol()
        {
            Size = new Size(400, 132);
            Controls.Add(new Label { Text = "Rx gain pin control", Location = new Point(4, 4), Size = new Size(200, 18) });
            string[] captions = { "Inc step", "Dec step", "Rx1 inc pin", "Rx1 dec pin", "Rx2 inc pin", "Rx2 dec pin" };
            for (int i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(4 + (i % 2) * 186, 52 + (i / 2) * 26), Size = new Size(100, 18) });
            }
            Controls.AddRange(new Control[] { cbRx1, cbRx2, nudIncStep, nudDecStep, cbRx1Inc, cbRx1Dec, cbRx2Inc, cbRx2Dec });
            enableGpioRx(false, 0);
        }

        public bool isRxMGCEnable() { return enabled && getChannel() != 0; }

        /// <summary>Bit 0: Rx1 uses pin control, bit 1: Rx2.</summary>
        public int getChannel() { return (cbRx1.Checked ? 1 : 0) | (cbRx2.Checked ? 2 : 0); }

        public byte getIncStep() { return (byte)nudIncStep.Value; }
        public byte getDecStep() { return (byte)nudDecStep.Value; }
        public byte getRx1IncPin() { return (byte)cbRx1Inc.SelectedIndex; }
        public byte getRx1DecPin() { return (byte)cbRx1Dec.SelectedIndex; }
        public byte getRx2IncPin() { return (byte)cbRx2Inc.SelectedIndex; }
        public byte getRx2DecPin() { return (byte)cbRx2Dec.SelectedIndex; }

        /// <summary>Pins of the enabled channels, bit n = GPIO n.</summary>
        public uint getMgcGpioSetupPin()
        {
            uint mask = 0;
            if (cbRx1.Checked)
            {
                mask |= 1u << getRx1IncPin() | 1u << getRx1DecPin();
            }
            if (cbRx2.Checked)
            {
                mask |= 1u << getRx2IncPin() | 1u << getRx2DecPin();
            }
            return mask;
        }

        /// <summary>True when every enabled channel has distinct pins (checkGpio checks them against the other panels).</summary>
        public bool isConfOk()
        {
            int pins = 0;
            int expected = 0;
            if (cbRx1.Checked)
            {
                pins |= 1 << getRx1IncPin() | 1 << getRx1DecPin();
                expected += 2;
            }
            if (cbRx2.Checked)
            {
                pins |= 1 << getRx2IncPin() | 1 << getRx2DecPin();
                expected += 2;
            }
            int count = 0;
            for (int p = pins; p != 0; p >>= 1)
            {
                count += p & 1;
            }
            return count == expected;
        }

        /// <summary>
        /// Turns the panel on or off. usedPins, the pins of the last check, hold this panel's own too,
        /// so they are not kept: checkGpio checks the overlap with the other panels.
        /// </summary>
        public void enableGpioRx(bool enable, int usedPins)
        {
            enabled = enable;
            foreach (Control c in Controls)
            {
                c.Enabled = enable || c is Label;
            }
        }

        private static ComboBox PinList(string name, int x, int y, int pin)
        {
            ComboBox box = new ComboBox { Name = name, Location = new Point(x, y), Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
            for (int i = 0; i < gpiooinputs.PinCount; i++)
            {
                box.Items.Add("GPIO " + i);
            }
            box.SelectedIndex = pin;
            return box;
        }
    }
}
