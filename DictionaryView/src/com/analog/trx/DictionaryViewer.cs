/*
 * Shows a set of key/control pairs as two-column rows inside a scrolling inner panel, with a
 * read-only caption holding the key on the left and the editing control on the right. Callers fill
 * the dictionary through SetDictViewCtrl or a LoadDataTable overload, which builds controls from
 * DataTable rows by type name. BuildControls then recreates the rows, and DictView_Resize
 * positions them; it also runs on every resize. Each row's controls are named with a prefix plus
 * the row's position in dictionary enumeration, and layout finds them by those names. Click and
 * change handlers map a sender back to its key and raise Clicked or ValueChanged with that key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace com.analog.trx
{
    public partial class DictionaryViewer : UserControl, IEnumerable
    {
        /// <summary>
        /// Each prefix is joined with a row index, for example "Ctrl0", "Panel0" and "Tbx0", so
        /// DictView_Resize can find a row's parts by exact name.
        /// </summary>
        private const string CTRL_NAME_PREFIX = "Ctrl";
        private const string PANEL_NAME_PREFIX = "Panel";
        private const string TEXT_NAME_PREFIX = "Tbx";

        /// <summary>
        /// Both events pass the dictionary key of the row involved, not the control.
        /// </summary>
        public event System.Action<string> Clicked;
        public event System.Action<string> ValueChanged;

        /// <summary>
        /// Maps each caption key to its value control, which may be null. Enumeration order here
        /// decides row order and the index used in control names.
        /// </summary>
        private Dictionary<string, Control> _dictionaryToDisplay = new Dictionary<string, Control>();

        /// <summary>
        /// HighLightRow switches a value control between these two colours, and ctrl_TextChanged
        /// applies the second one on every edit.
        /// </summary>
        public Color BackGroundColor { set; get; }
        public Color BackGroundColorOnChanged { set; get; }

        /// <summary>
        /// Reads or writes the inner panel's vertical scroll position directly.
        /// </summary>
        public int VScrollValue
        {
            get
            {
                return this.iPanel.VerticalScroll.Value;
            }
            set
            {
                this.iPanel.VerticalScroll.Value = value;
            }
        }

        /// <summary>
        /// Pixels taken from the usable width when the rows are estimated to overflow the control's
        /// height.
        /// </summary>
        public int ScrollBarWidthAllowance { set; get; }

        /// <summary>
        /// Gap in pixels around and between columns and rows; the constructor sets it to 3.
        /// </summary>
        public int SeperatorDim { set; get; }

        /// <summary>
        /// Estimates content height as one default TextBox height per entry plus one spare. For
        /// example, 5 entries with a 20 px TextBox give 120.
        /// </summary>
        private int CalcHeight
        {
            get
            {
                TextBox dummy = new TextBox();
                int controlHeight = dummy.Height;

                return (this._dictionaryToDisplay.Count + 1) * controlHeight;
            }
        }

        /// <summary>
        /// Percentage of the usable width given to the caption column; the constructor sets it to
        /// 50.
        /// </summary>
        public int SeperatorPosition { get; set; }

        /// <summary>
        /// Recreates every row from the dictionary, reusing the stored value controls, then lays
        /// them out. It must run after dictionary changes for them to appear.
        /// </summary>
        public void BuildControls()
        {
            this.SuspendLayout();
            int i = -1;

            // The previous rows are cleared even when the dictionary is empty. Their captions and
            // panels, and the controls no longer in the dictionary, are disposed once the new rows
            // are built (a kept check box has moved to its new panel by then).
            List<Control> removed = iPanel.Controls.Cast<Control>().Where(c => !this._dictionaryToDisplay.ContainsValue(c)).ToList();
            iPanel.Controls.Clear();
            if (this._dictionaryToDisplay.Count > 0)
            {
                foreach (KeyValuePair<string, Control> keyValue in this._dictionaryToDisplay)
                {
                    i++;
                    TextBox tbx = new TextBox();
                    tbx.Name = TEXT_NAME_PREFIX + i;
                    tbx.Text = keyValue.Key;
                    tbx.ReadOnly = true;
                    tbx.Click += new System.EventHandler(this.ctrl_Click);

                    Control ctrl = keyValue.Value;
                    if (ctrl != null)
                    {
                        tbx.BackColor = ctrl.BackColor;

                        // A check box is placed in a bordered white panel named with the panel
                        // prefix, so the panel takes the row's width while the box sits centred.
                        // The box itself gets no name, Click or change handler here.
                        if (ctrl.GetType() == typeof(CheckBox))
                        {
                            Panel checkBoxPanel = new Panel();
                            checkBoxPanel.Name = PANEL_NAME_PREFIX + i;
                            checkBoxPanel.BackColor = System.Drawing.Color.White;
                            checkBoxPanel.Padding = new System.Windows.Forms.Padding(0);
                            checkBoxPanel.Margin = new System.Windows.Forms.Padding(0);
                            checkBoxPanel.BorderStyle = BorderStyle.FixedSingle;
                            this.iPanel.Controls.Add(checkBoxPanel);

                            ctrl.Padding = new System.Windows.Forms.Padding(0);
                            ctrl.Margin = new System.Windows.Forms.Padding(0);
                            checkBoxPanel.Controls.Add(ctrl);
                        }
                        else if (ctrl.GetType() == typeof(ComboBox)) {
                            ComboBox cmb = (ComboBox)ctrl;
                            cmb.Name = CTRL_NAME_PREFIX + i;
                            // Combo boxes report a change through SelectedIndexChanged rather than
                            // TextChanged. Here and below, a control kept from an earlier build
                            // already has the handlers, so each is removed before it is added.
                            cmb.SelectedIndexChanged -= new System.EventHandler(ctrl_TextChanged);
                            cmb.SelectedIndexChanged += new System.EventHandler(ctrl_TextChanged);
                            cmb.Click -= new System.EventHandler(this.ctrl_Click);
                            cmb.Click += new System.EventHandler(this.ctrl_Click);
                            this.iPanel.Controls.Add(ctrl);
                        }
                        else
                        {
                            ctrl.Name = CTRL_NAME_PREFIX + i;
                            ctrl.TextChanged -= new System.EventHandler(ctrl_TextChanged);
                            ctrl.TextChanged += new System.EventHandler(ctrl_TextChanged);
                            ctrl.Click -= new System.EventHandler(this.ctrl_Click);
                            ctrl.Click += new System.EventHandler(this.ctrl_Click);
                            this.iPanel.Controls.Add(ctrl);
                        }
                    }
                    // The caption goes in after its value control. Its Click handler reports the
                    // key through its text.
                    this.iPanel.Controls.Add(tbx);
                }
            }
            removed.ForEach(c => c.Dispose());
            this.ResumeLayout();
            // Lays the new rows out at once instead of waiting for the next resize.
            DictView_Resize(null, null);
        }

        /// <summary>
        /// Yields the dictionary's KeyValuePair&lt;string, Control&gt; entries as plain objects.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this._dictionaryToDisplay.GetEnumerator();
        }

        /// <summary>
        /// Returns "1" or "0" for a check box and the control's Text for any other type. A missing
        /// key throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public string GetDictViewValue(string key)
        {
            Control ctrl = this._dictionaryToDisplay[key];
            string retVal = null;
            System.Type ctrlType = ctrl.GetType();

            if (ctrlType == typeof(CheckBox))
            {
                retVal = ((CheckBox)ctrl).Checked ? "1" : "0";
            }
            else
            {
                retVal = ctrl.Text;
            }
            return retVal;
        }

        public bool HasKey(string key)
        {
            return this._dictionaryToDisplay.ContainsKey(key);
        }

        public Control GetDictViewCtrl(string key)
        {
            return this._dictionaryToDisplay[key];
        }

        /// <summary>
        /// Adds the key or replaces its control. The rows are not rebuilt until BuildControls runs.
        /// </summary>
        public void SetDictViewCtrl(string key, Control ctrl)
        {
            if (HasKey(key))
            {
                this._dictionaryToDisplay[key] = ctrl;
                return;
            }
            this._dictionaryToDisplay.Add(key, ctrl);
        }

        /// <summary>
        /// Returns the full type name of the key's control, such as "System.Windows.Forms.TextBox".
        /// </summary>
        private string GetType(string key)
        {
            Control ctrl = this._dictionaryToDisplay[key];
            return ctrl.GetType().ToString();
        }

        /// <summary>
        /// Changes only the value control's background; the caption keeps its colour.
        /// </summary>
        public void HighLightRow(string keyName, bool highlight)
        {
            Control ctrl = this._dictionaryToDisplay[keyName];
            if (highlight)
            {
                ctrl.BackColor = this.BackGroundColorOnChanged;
            }
            else
            {
                ctrl.BackColor = this.BackGroundColor;
            }
        }

        public void SetBgColor(string key, Color bgColor)
        {
            Control ctrl = this._dictionaryToDisplay[key];
            ctrl.BackColor = bgColor;
        }

        /// <summary>
		/// Loads Necessary data to create editable and displayable controls in a rows
		/// </summary>
		public void LoadDataTable(DataTable dt, int DisplayCol, int CtrlCol)
        {
            // A null table is ignored and no rebuild happens. This overload keeps existing entries
            // and adds or replaces keys, unlike the string-column overloads, which clear first.
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // The cell holds a bare WinForms type name. GetType with throwOnError true
                    // throws if no such type exists in the WinForms assembly, and the type needs a
                    // public parameterless constructor.
                    string ctrlType = "System.Windows.Forms." + row[CtrlCol].ToString();
                    Control ctrl = (Control)Activator.CreateInstance(typeof(Control).Assembly.GetType(ctrlType, true));
                    SetDictViewCtrl(row[DisplayCol].ToString(), ctrl);
                }
                BuildControls();
            }
        }

        /// <summary>
		/// Loads Necessary data to create editable and displayable controls in a rows
		/// </summary>
		public void LoadDataTable(DataTable dt, string displayCol, string ctrlCol, string ctrlVal, string ctrlDecPl)
        {
            // Null column names make the full overload skip minimum, maximum, background colour
            // and enabled state.
            LoadDataTable(dt, displayCol, ctrlCol, ctrlVal, null, null, ctrlDecPl, null, null);
        }

        /// <summary>
		/// Loads Necessary data to create editable and displayable controls in a rows
		/// </summary>
		public void LoadDataTable(DataTable dt, string displayCol, string ctrlCol, string ctrlVal, string CtrlMin, string CtrlMax, string ctrlDecPl)
        {
            LoadDataTable(dt, displayCol, ctrlCol, ctrlVal, CtrlMin, CtrlMax, ctrlDecPl, null, null);
        }

        /// <summary>
		/// Loads Necessary data to create editable and displayable controls in a rows
		/// </summary>
		public void LoadDataTable(DataTable dt, string displayCol, string ctrlCol, string ctrlVal, string CtrlMin, string CtrlMax, string CtrlDecPl, string CtrlbgColor, string CtrlEnabled)
        {
            // A null table leaves both the dictionary and the rows unchanged.
            if (dt != null)
            {
                //Clean previous entries
                _dictionaryToDisplay.Clear();

                foreach (DataRow row in dt.Rows)
                {
                    // A type name that matches none of the cases below leaves this plain Control
                    // as the row's value.
                    Control ctrl = new Control();
                    string ctrlType = row[ctrlCol].ToString();

                    // This check stands alone. For "TextBox" the chain below matches nothing, so
                    // the text box is kept.
                    if (ctrlType == "TextBox")
                    {
                        TextBox tbx = new TextBox();
                        tbx.Text = row[ctrlVal].ToString();
                        ctrl = tbx;
                    }
                    if (ctrlType == "Label")
                    {
                        Label lbl = new Label();
                        lbl.Text = row[ctrlVal].ToString();
                        ctrl = lbl;
                    }
                    else if (ctrlType == "NumericUpDown")
                    {
                        NumericUpDown nudCtrl = new NumericUpDown();

                        // Minimum and Maximum are set before Value, because a NumericUpDown throws
                        // ArgumentOutOfRangeException for a Value outside its range. All parsing
                        // uses the current culture.
                        if (CtrlMin != null)
                        {
                            nudCtrl.Minimum = decimal.Parse(row[CtrlMin].ToString());
                        }
                        if (CtrlMax != null)
                        {
                            nudCtrl.Maximum = decimal.Parse(row[CtrlMax].ToString());
                        }
                        if (CtrlDecPl != null)
                        {
                            nudCtrl.DecimalPlaces = int.Parse(row[CtrlDecPl].ToString());
                        }

                        nudCtrl.Value = decimal.Parse(row[ctrlVal].ToString());

                        nudCtrl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                        ctrl = nudCtrl;
                    }
                    else if (ctrlType == "CheckBox")
                    {
                        CheckBox cbox = new CheckBox();
                        string checkValue = row[ctrlVal].ToString();
                        bool checkBoxValue = true;
                        // Only "0" or "false" in any case gives unchecked. Any other text, even
                        // empty, gives checked.
                        if (checkValue == "0" || checkValue.ToLower() == "false")
                        {
                            checkBoxValue = false;
                        }
                        cbox.Checked = checkBoxValue;
                        ctrl = cbox;
                    }else if (ctrlType == "ComboBox"){
                        ComboBox cmb = new ComboBox();

                        // Split with no arguments breaks on whitespace, so "Low Mid High" gives
                        // three items wrapped with their positions 0, 1 and 2.
                        string[] items = row[ctrlVal].ToString().Split();
                        for (int i = 0; i < items.Length; i++)
                        {
                            cmb.Items.Add(new ComboBoxItem(items[i],i));
                        }
                        ctrl = cmb;

                    }

                    if (CtrlbgColor != null)
                    {
                        ctrl.BackColor = Color.FromName(row[CtrlbgColor].ToString());
                    }
                    if (CtrlEnabled != null)
                    {
                        // Only the text "true", in any case, enables the control; any other value
                        // disables it.
                        ctrl.Enabled = row[CtrlEnabled].ToString().ToLower() == "true";
                    }
                    SetDictViewCtrl(row[displayCol].ToString(), ctrl);
                }

                BuildControls();
            }
        }

        /// <summary>
        /// Counts the characters after the first '.' or ','. For example, "12.345" gives 3 and "7"
        /// gives 0.
        /// </summary>
        private int GetDecimalPlaces(string value)
        {
            int retVal = 0;

            string[] substrings = value.Split('.', ',');
            if (substrings.Count() > 1)
            {
                retVal = substrings[1].Length;
            }

            return retVal;
        }

        private void ctrl_Click(object sender, System.EventArgs e)
        {
            Control c = (Control)sender;
            string keyName = string.Empty;

            // Value controls carry the "Ctrl" prefix, so their key is found by the position of the
            // reference in Values. Keys and Values enumerate in matching order. Captions hold the
            // key as their text.
            if (c.Name.Contains(CTRL_NAME_PREFIX))
            {
                int pos = this._dictionaryToDisplay.Values.ToList().IndexOf(c);
                keyName = this._dictionaryToDisplay.Keys.ElementAt(pos);
            }
            else
            {
                keyName = c.Text;
            }

            if (Clicked != null)
            {
                Clicked(keyName);
            }
        }

        /// <summary>
        /// Marks the edited control with the changed colour and reports its key. The sender must be
        /// a value stored in the dictionary for the position lookup to find a key.
        /// </summary>
        private void ctrl_TextChanged(object sender, System.EventArgs e)
        {
            Control c = (Control)sender;
            int pos = this._dictionaryToDisplay.Values.ToList().IndexOf(c);
            string keyName = this._dictionaryToDisplay.Keys.ElementAt(pos);
            c.BackColor = this.BackGroundColorOnChanged;

            if (ValueChanged != null)
            {
                ValueChanged(keyName);
            }
        }

        private void DictView_Resize(object sender, System.EventArgs e)
        {
            // The scroll position is reset first because control locations in a scrolled
            // AutoScroll panel are relative to the visible area. Without it, rows would be placed
            // with an offset.
            iPanel.VerticalScroll.Value = 0;
            this.SuspendLayout();
            // With Width 200 and SeperatorDim 3 this gives 191, and 181 after the 10 px margin
            // below.
            int controlWidth = this.Width - 3 * SeperatorDim;

            //Total Width
            controlWidth -= 10;

            //calculate textbox height
            TextBox dummy = new TextBox();
            int controlHeight = dummy.Height;

            //allow for scroll bar
            if (this.CalcHeight > this.Height)
            {
                controlWidth -= ScrollBarWidthAllowance;
            }

            int valueWidth;
            // The caption column takes SeperatorPosition percent of the width and the value column
            // takes the rest, so 181 at 50% gives 90 and 91, with values starting at x = 90 + 6 =
            // 96.
            int titleWidth = valueWidth = (controlWidth * this.SeperatorPosition) / 100;

            valueWidth = controlWidth - titleWidth;

            int location_x = SeperatorDim;
            int vLocation_x = titleWidth + SeperatorDim * 2;

            // Row index runs over the dictionary count, and each row sits (height + gap) * index
            // from the top, so with a 20 px height and gap 3 the third row is at y = 46.
            for (int index = 0; index < this._dictionaryToDisplay.Count; index++)
            {
                foreach (Control ctrl in this.iPanel.Controls)
                {

                    if (ctrl.Name == TEXT_NAME_PREFIX + index)
                    {
                        ctrl.Width = titleWidth;
                        ctrl.Location = new System.Drawing.Point(location_x, (controlHeight + SeperatorDim) * index);
                    }
                    else if (ctrl.Name == PANEL_NAME_PREFIX + index)
                    {
                        Panel chkBoxPanel = (Panel)ctrl;
                        chkBoxPanel.Width = valueWidth;
                        chkBoxPanel.Location = new System.Drawing.Point(vLocation_x, (controlHeight + SeperatorDim) * index);
                        chkBoxPanel.Height = controlHeight;

                        Control ck = null;
                        foreach (Control innerCtrl in chkBoxPanel.Controls)
                        {
                            if (innerCtrl.GetType() == typeof(CheckBox)) {
                                ck = innerCtrl;
                                break;
                            }
                        }
                        if (ck != null) {
                            // Puts the check box roughly in the middle of its panel, 10 px left of
                            // the centre.
                            ck.Location = new System.Drawing.Point(chkBoxPanel.Width / 2-10, 0);
                        }
                    }

                    else if (ctrl.Name == CTRL_NAME_PREFIX + index)
                    {
                        ctrl.Width = valueWidth;
                        ctrl.Location = new System.Drawing.Point(vLocation_x, (controlHeight + SeperatorDim) * index);
                    }
                }
            }

            // Layout is resumed with pending layout performed, then the control is repainted so
            // the new positions show at once.
            this.ResumeLayout(true);
            this.Refresh();
        }
    }
}
