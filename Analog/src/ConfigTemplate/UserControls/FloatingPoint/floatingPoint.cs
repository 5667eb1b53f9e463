/*
 * Builds a panel of nine captioned rows for choosing the Rx data format, and reports each choice
 * as the text of its list item. The constructor lays out the rows, sets the defaults and hooks the
 * format list to ShowModeOptions. ShowModeOptions then enables only the rows that the selected
 * format uses. Mode and IsInteger both read the format text, so renaming the format items changes
 * which JESD sample width Mode returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TaliseStreamGen;

namespace ConfigTemplate.UserControls.FloatingPoint
{
    /// <summary>
    /// The Rx data format: plain 16-bit samples, floating point (exponent bits, rounding,
    /// attenuation, hidden leading one) or integer with slicer bits (embedded bits, sample
    /// resolution, gain table file). Each choice is returned as the text of its list item.
    /// </summary>
    public class floatingPoint : UserControl
    {
        /// <summary>
        /// Each list is a drop-down list with its first item selected, so the default format is
        /// GainWithNoCompensation. For that format ShowModeOptions disables both the floating-point
        /// rows and the integer rows.
        /// </summary>
        private readonly ComboBox cbFpMode = List("cbFpMode", "GainWithNoCompensation", "FloatingPoint", "IntSlicerNoGpio", "IntSlicer", "ExtSlicer");
        private readonly ComboBox cbExponent = List("cbExponent", "Two Bits", "Three Bits", "Four Bits", "Five Bits");
        private readonly ComboBox cbRound = List("cbRound", "Round To Even", "Round Towards Positive", "Round Towards Negative", "Round Towards Zero", "Round From Even");
        private readonly ComboBox cbRx1Atten = Attenuations("cbRx1Atten");
        private readonly ComboBox cbRx2Atten = Attenuations("cbRx2Atten");
        private readonly ComboBox cbHideLeadingOne = List("cbHideLeadingOne", "Yes", "No");
        private readonly ComboBox cbIntEmbeddedBits = List("cbIntEmbeddedBits", "Embed1SlicerBitAtLsb", "Embed1SlicerBitAtMsb", "Embed2SlicerBitsAtLsb", "Embed2SlicerBitsAtMsb", "NoEmbeddedSlicerBits");
        private readonly ComboBox cbIntSampleResolution = List("cbIntSampleResolution", "Integer12Bit2sComp", "Integer12BitSigned", "Integer16Bit2sComp", "Integer16BitSigned", "Integer24Bit2sComp", "Integer24BitSigned");
        /// <summary>Gain table file loaded for the integer and slicer formats.</summary>
        public TextBox tbLoadFile = new TextBox { Name = "tbLoadFile", Width = 220 };

        public floatingPoint()
        {
            Size = new Size(380, 250);
            // rows and captions are paired by index, so both arrays must keep the same length and
            // order.
            Control[] rows = { cbFpMode, cbExponent, cbRound, cbRx1Atten, cbRx2Atten, cbHideLeadingOne, cbIntEmbeddedBits, cbIntSampleResolution, tbLoadFile };
            string[] captions = { "Format", "Exponent", "Rounding", "Rx1 attenuation", "Rx2 attenuation", "Hide leading one", "Embedded bits", "Sample resolution", "Gain table file" };
            for (int i = 0; i < rows.Length; i++)
            {
                // Each row sits 27 pixels below the one before it, and each label sits 3 pixels
                // lower than its control. The ninth control starts at y 219, inside the 250-pixel
                // height.
                Controls.Add(new Label { Text = captions[i], Location = new Point(4, 6 + i * 27), Size = new Size(120, 20) });
                rows[i].Location = new Point(128, 3 + i * 27);
                Controls.Add(rows[i]);
            }
            // These defaults select 0 dB Attenuation on both channels, No, NoEmbeddedSlicerBits
            // and Integer16Bit2sComp. The indexes follow the item order given to List and
            // Attenuations.
            cbRx1Atten.SelectedIndex = 4;
            cbRx2Atten.SelectedIndex = 4;
            cbHideLeadingOne.SelectedIndex = 1;
            cbIntEmbeddedBits.SelectedIndex = 4;
            cbIntSampleResolution.SelectedIndex = 2;
            // List has already selected index 0 before this handler is attached, so no event fires
            // for the starting selection and ShowModeOptions is called once by hand.
            cbFpMode.SelectedIndexChanged += (s, e) => ShowModeOptions();
            ShowModeOptions();
        }

        /// <summary>
        /// With the DropDownList style, Text is the selected item's text. These getters ignore
        /// Enabled, so they still return options that the current format leaves disabled.
        /// </summary>
        public string FpMode { get { return cbFpMode.Text; } }
        public string Exponent { get { return cbExponent.Text; } }
        public string Round { get { return cbRound.Text; } }
        public string Rx1Atten { get { return cbRx1Atten.Text; } }
        public string Rx2Atten { get { return cbRx2Atten.Text; } }
        public string HideLeadingOne { get { return cbHideLeadingOne.Text; } }
        public string IntEmbeddedBits { get { return cbIntEmbeddedBits.Text; } }
        public string IntSampleResolution { get { return cbIntSampleResolution.Text; } }

        /// <summary>Sample width in the JESD stream that the chosen format gives.</summary>
        public TaliseStreamSettings.DataFormat Mode
        {
            get
            {
                // Only integer formats consult the resolution. For example, IntSlicer with
                // Integer24BitSigned gives B24N32, while FloatingPoint gives B16N16 whatever
                // resolution is still selected.
                if (IsInteger && IntSampleResolution.StartsWith("Integer12"))
                {
                    return TaliseStreamSettings.DataFormat.B12N16;
                }
                if (IsInteger && IntSampleResolution.StartsWith("Integer24"))
                {
                    return TaliseStreamSettings.DataFormat.B24N32;
                }
                return TaliseStreamSettings.DataFormat.B16N16;
            }
        }

        private bool IsInteger
        {
            // True for IntSlicerNoGpio and IntSlicer through the prefix, and for ExtSlicer by its
            // full name.
            get { return FpMode.StartsWith("Int") || FpMode == "ExtSlicer"; }
        }

        private void ShowModeOptions()
        {
            // Both groups are set on every change, so switching formats disables the group that
            // the previous format used.
            bool floating = FpMode == "FloatingPoint";
            foreach (Control c in new Control[] { cbExponent, cbRound, cbRx1Atten, cbRx2Atten, cbHideLeadingOne })
            {
                c.Enabled = floating;
            }
            foreach (Control c in new Control[] { cbIntEmbeddedBits, cbIntSampleResolution, tbLoadFile })
            {
                c.Enabled = IsInteger;
            }
        }

        private static ComboBox Attenuations(string name)
        {
            // Eight settings from 24 dB down to -18 dB in 6 dB steps; index 4 is 0 dB.
            return List(name, "24 dB Attenuation", "18 dB Attenuation", "12 dB Attenuation", "6 dB Attenuation", "0 dB Attenuation", "-6 dB Attenuation", "-12 dB Attenuation", "-18 dB Attenuation");
        }

        private static ComboBox List(string name, params string[] items)
        {
            // DropDownList blocks free typing, so Text can only be one of the items. Selecting
            // index 0 means Text is never empty.
            ComboBox box = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
            box.Items.AddRange(items);
            box.SelectedIndex = 0;
            return box;
        }
    }
}
