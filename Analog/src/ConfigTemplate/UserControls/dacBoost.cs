/*
 * Wraps a single DAC Boost check box in a small panel and exposes its checked state for reading
 * and writing through DAC_BOOST_value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfigTemplate.UserControls
{
    /// <summary>
    /// Whether the DAC full-scale boost is on.
    /// </summary>
    public class dacBoost : UserControl
    {
        private readonly CheckBox cbDacBoost = new CheckBox { Name = "cbDacBoost", Text = "DAC Boost", Location = new Point(8, 4), Size = new Size(120, 24) };

        public dacBoost()
        {
            Size = new Size(140, 30);
            Controls.Add(cbDacBoost);
        }

        /// <summary>
        /// Setting the value updates the check box on screen at once.
        /// </summary>
        public bool DAC_BOOST_value { get { return cbDacBoost.Checked; } set { cbDacBoost.Checked = value; } }
    }
}
