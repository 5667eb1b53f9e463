/*
 * Draws one bordered label per GPIO pin, gpiooinputs.PinCount of them, and colours each from the
 * two bit masks passed to setActiveGpio. The constructor starts every pin grey.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// Shows which GPIO pins the checked configuration uses: inputs green, outputs orange.
    /// </summary>
    public class gpioactive : UserControl
    {
        private readonly Label[] pins = new Label[gpiooinputs.PinCount];

        public gpioactive()
        {
            Size = new Size(pins.Length * 22 + 8, 44);
            Controls.Add(new Label { Text = "Active GPIO (green in, orange out)", Location = new Point(4, 2), Size = new Size(300, 18) });
            for (int i = 0; i < pins.Length; i++)
            {
                pins[i] = new Label { Text = i.ToString(), Location = new Point(4 + i * 22, 22), Size = new Size(20, 18), TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };
                Controls.Add(pins[i]);
            }
            setActiveGpio(0, 0);
        }

        public void setActiveGpio(uint gpioInputs, uint gpioOutputs)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                // An output wins over an input when a pin is in both masks, and bits at or above
                // the pin count are ignored. For example, inputs 0b101 with outputs 0b100 paint
                // pin 0 green, pin 1 grey and pin 2 orange.
                pins[i].BackColor = (gpioOutputs >> i & 1) != 0 ? Color.Orange : (gpioInputs >> i & 1) != 0 ? Color.LightGreen : Color.LightGray;
            }
        }
    }
}
