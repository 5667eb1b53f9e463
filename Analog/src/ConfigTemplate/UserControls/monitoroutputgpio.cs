using System.Drawing;
using System.Windows.Forms;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// The device's monitor output: which internal signal group (index) is routed to which of
    /// GPIO 0 to 7.
    /// </summary>
    public class monitoroutputgpio : UserControl
    {
        private readonly NumericUpDown nudIndex = new NumericUpDown { Name = "nudMonitorIndex", Location = new Point(110, 24), Width = 70, Maximum = 255, Hexadecimal = true };
        private readonly CheckedListBox clbPins = gpiooinputs.Pins("clbMonitorPins", 2, 8);
        private bool enabled;

        public monitoroutputgpio()
        {
            Size = new Size(400, 150);
            Controls.Add(new Label { Text = "Monitor outputs", Location = new Point(4, 4), Size = new Size(200, 18) });
            Controls.Add(new Label { Text = "Monitor index", Location = new Point(4, 26), Size = new Size(100, 18) });
            Controls.Add(new Label { Text = "Output pins", Location = new Point(264, 26), Size = new Size(125, 18) });
            Controls.AddRange(new Control[] { nudIndex, clbPins });
            enableGpioMonitor(false, 0);
        }

        public bool getEnableMonitorOutputs() { return enabled; }
        public int getIndex() { return (int)nudIndex.Value; }

        /// <summary>Pins chosen for the monitor output, bit n = GPIO n.</summary>
        public int getSelectedCells() { return (int)gpiooinputs.Mask(clbPins); }

        /// <summary>Turns the panel on or off; gpioSrcCtrl holds the nibbles other panels use.</summary>
        public void enableGpioMonitor(bool enable, int gpioSrcCtrl)
        {
            enabled = enable;
            nudIndex.Enabled = enable;
            clbPins.Enabled = enable;
        }
    }
}
