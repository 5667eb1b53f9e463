/*
 * Builds three side-by-side checked lists of GPIO 0 to 18, for inputs, outputs and output levels,
 * and turns their checks into bit masks. Pins and Mask are internal helpers also used by the
 * monitor and Rx pin panels. PinCount sets the pin count for gpioactive and for the Rx pin lists
 * as well. getEnableGPIOOIN reports the flag set by enableGpioIO, which is separate from each
 * control's own Enabled state; the panel starts disabled.
 */
using System.Drawing;
using System.Windows.Forms;
using DataClass;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// GPIO pins used as plain inputs or outputs (bit n = GPIO n), with the level set on outputs.
    /// </summary>
    public class gpiooinputs : UserControl
    {
        /// <summary>
        /// Must stay at most 32, since Mask shifts a uint by each checked index.
        /// </summary>
        internal const int PinCount = 19;
        private readonly CheckedListBox clbInputs = Pins("clbGpioInputs", 0);
        private readonly CheckedListBox clbOutputs = Pins("clbGpioOutputs", 1);
        private readonly CheckedListBox clbLevels = Pins("clbGpioLevels", 2);
        private bool enabled;

        public gpiooinputs()
        {
            Size = new Size(400, 150);
            string[] captions = { "Inputs", "Outputs", "Output level high" };
            for (int i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(4 + i * 130, 26), Size = new Size(125, 18) });
            }
            Controls.Add(new Label { Text = "GPIO inputs / outputs", Location = new Point(4, 4), Size = new Size(200, 18) });
            Controls.AddRange(new Control[] { clbInputs, clbOutputs, clbLevels });
            enableGpioIO(false, null);
        }

        public bool getEnableGPIOOIN() { return enabled; }
        public uint getGpioInputs() { return Mask(clbInputs); }
        public uint getGpioOutputs() { return Mask(clbOutputs); }
        /// <summary>
        /// A pin checked in both lists counts once.
        /// </summary>
        public uint getGpioActive() { return getGpioInputs() | getGpioOutputs(); }

        /// <summary>Outputs to be driven high.</summary>
        public uint getGpioPinSet() { return Mask(clbLevels) & getGpioOutputs(); }

        /// <summary>Turns the panel on or off; gpioCtrl is the configuration it joins.</summary>
        public void enableGpioIO(bool enable, GpioClass gpioCtrl)
        {
            // The lists keep their checks while the panel is off, so the mask getters still return
            // them.
            enabled = enable;
            foreach (CheckedListBox list in new[] { clbInputs, clbOutputs, clbLevels })
            {
                list.Enabled = enable;
            }
        }

        /// <summary>
        /// Each column sits 130 pixels right of the one before it. count defaults to PinCount,
        /// while the monitor panel asks for 8.
        /// </summary>
        internal static CheckedListBox Pins(string name, int column, int count = PinCount)
        {
            CheckedListBox list = new CheckedListBox { Name = name, Location = new Point(4 + column * 130, 46), Size = new Size(125, 100), CheckOnClick = true };
            for (int i = 0; i < count; i++)
            {
                list.Items.Add("GPIO " + i);
            }
            return list;
        }

        internal static uint Mask(CheckedListBox list)
        {
            uint mask = 0;
            foreach (int index in list.CheckedIndices)
            {
                // Each checked index becomes one bit: checking GPIO 0 and GPIO 3 gives 0b1001,
                // which is 9.
                mask |= 1u << index;
            }
            return mask;
        }
    }
}
