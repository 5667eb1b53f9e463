/*
 * Shows the AGC rows in a scrolling panel and moves their values between the controls, an
 * AGCValues object and the device. Choosing a level or mode rebuilds the rows through
 * LoadDefaultDbValues. ReadChipAndUpdateDisplay fills the rows from the device. Update copies them
 * into the fields, writes them, then reads them back. The dictionary of controls keyed by display
 * name, and the snapshot of loaded values, are shared by these paths and by the public accessors.
 * The loading flag keeps rule checks from running while code, not the user, sets the values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Analog.Views
{
    /// <summary>
    /// The Rx AGC settings grid. Its rows come from table AGC of Talise.db for the chosen mode
    /// (manual, peak or power detector) and level (basic or advanced); each row is a named control
    /// tied to one AGCValues field (column DllAccess). Edits are checked by agcExtendedRules.
    /// </summary>
    public class AGC : UserControl
    {
        public enum AgcMode { Manual, Peak, Power }

        public enum AgcLevel { Basic, Advanced }

        /// <summary>
        /// Raised only after the rows of the new selection have been built.
        /// </summary>
        public event Action<AgcMode> ModeChanged;
        public event Action<AgcLevel> LevelChanged;

        public PictureBox pBxDrawing { get; set; }
        public TextBox tbxHelp { get; set; }
        /// <summary>Name of the column that ties each row to its AGCValues field.</summary>
        public string DllAccess { get; set; }
        public AGCExtendedRules agcExtendedRules { get; set; }
        public AGCValues agcValues { get; set; }

        public Button btnUpdate = new Button { Name = "btnUpdate", Size = new Size(80, 40) };
        public Button btnSave = new Button { Name = "btnSave", Size = new Size(80, 40) };
        public Button btnLoad = new Button { Name = "btnLoad", Size = new Size(80, 40) };
        public RadioButton rBtnBasic = new RadioButton { Name = "rBtnBasic", Text = "Basic", Checked = true };
        private readonly RadioButton rBtnAdvanced = new RadioButton { Name = "rBtnAdvanced", Text = "Advanced" };
        private readonly RadioButton rBtnManual = new RadioButton { Name = "rBtnManual", Text = "Manual", Checked = true };
        private readonly RadioButton rBtnPeak = new RadioButton { Name = "rBtnPeak", Text = "Peak" };
        private readonly RadioButton rBtnPower = new RadioButton { Name = "rBtnPower", Text = "Power" };
        private readonly Panel pnlRows = new Panel { Name = "pnlRows", AutoScroll = true, BorderStyle = BorderStyle.FixedSingle };
        /// <summary>
        /// Keyed by the DisplayName column. With a duplicate name, only the last control is kept
        /// here, although both stay in the panel.
        /// </summary>
        private readonly Dictionary<string, Control> dict = new Dictionary<string, Control>();
        /// <summary>
        /// Text of each row as last built or read from the device. HasChanged compares against it,
        /// so it must hold every key that dict holds.
        /// </summary>
        private readonly Dictionary<string, string> loadedValues = new Dictionary<string, string>();
        /// <summary>
        /// While true, ValueEdited skips the rule checks.
        /// </summary>
        private bool loading;

        public AGC()
        {
            Size = new Size(480, 560);
            // Level and mode buttons sit in separate group boxes, so WinForms keeps one button
            // checked in each group independently.
            GroupBox gbLevel = new GroupBox { Text = "Level", Location = new Point(4, 0), Size = new Size(200, 48) };
            GroupBox gbMode = new GroupBox { Text = "Mode", Location = new Point(210, 0), Size = new Size(260, 48) };
            Place(gbLevel, rBtnBasic, rBtnAdvanced);
            Place(gbMode, rBtnManual, rBtnPeak, rBtnPower);
            // The panel fills the height below the group boxes with a 4-pixel margin: 560 - 58
            // gives 502 pixels at start, ending at 556. The bottom anchor lets it grow with the
            // control.
            pnlRows.SetBounds(4, 54, 380, Height - 58);
            pnlRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            btnUpdate.Location = new Point(392, 54);
            btnSave.Location = new Point(392, 100);
            btnLoad.Location = new Point(392, 146);
            Controls.AddRange(new Control[] { gbLevel, gbMode, pnlRows, btnUpdate, btnSave, btnLoad });
            // All five buttons share one handler, which tells level from mode by the sender.
            foreach (RadioButton button in new[] { rBtnBasic, rBtnAdvanced, rBtnManual, rBtnPeak, rBtnPower })
            {
                button.CheckedChanged += Selection_CheckedChanged;
            }
            btnUpdate.Click += btnUpdate_Click;
        }

        public AgcMode Mode
        {
            // With neither Peak nor Power checked, the mode is Manual.
            get { return rBtnPeak.Checked ? AgcMode.Peak : rBtnPower.Checked ? AgcMode.Power : AgcMode.Manual; }
        }

        public AgcLevel Level
        {
            get { return rBtnBasic.Checked ? AgcLevel.Basic : AgcLevel.Advanced; }
        }

        /// <summary>Builds the rows of the current mode and level with the values the database holds.</summary>
        public void LoadDefaultDbValues()
        {
            // Set before the old rows go, so that no value change during the rebuild runs the
            // rules.
            loading = true;
            pnlRows.Controls.Clear();
            dict.Clear();
            loadedValues.Clear();
            DataTable rows = AGC_DAL.SelectData(Mode, Level);
            int y = 4;
            foreach (DataRow row in rows.Rows)
            {
                string key = row["DisplayName"].ToString();
                Control ctrl = Create(row);
                // Rows are 26 pixels apart starting at y 4, so the third row's control sits at y
                // 56, to the right of its label.
                ctrl.SetBounds(250, y, 100, 22);
                // The Enabled and bgColor columns are read together. Enabled must read "True"
                // (bool.ToString) for the control to be enabled; any other text disables it.
                if (rows.Columns.Contains("Enabled"))
                {
                    ctrl.Enabled = row["Enabled"].ToString() == true.ToString();
                    ctrl.BackColor = Color.FromName(row["bgColor"].ToString());
                }
                ctrl.Enter += (s, e) => ShowHelp(key);
                pnlRows.Controls.Add(new Label { Text = key, Location = new Point(4, y + 3), Size = new Size(244, 18) });
                pnlRows.Controls.Add(ctrl);
                dict[key] = ctrl;
                // The snapshot is taken once the control holds its database value, so HasChanged
                // starts false for every row.
                loadedValues[key] = Value(ctrl);
                y += 26;
            }
            loading = false;
        }

        /// <summary>Reads the AGC set-up from the device and shows it.</summary>
        public void ReadChipAndUpdateDisplay()
        {
            // The fields are read first, then ConvertByteToDbfs derives the dBFS fields from the
            // register fields just read.
            agcValues.RdWrInitStructure(false);
            agcValues.ConvertByteToDbfs();
            loading = true;
            foreach (KeyValuePair<string, FieldInfo> row in FieldRows())
            {
                // FieldRows keys come from dict, so this lookup cannot miss.
                Control ctrl = dict[row.Key];
                object value = row.Value.GetValue(agcValues);
                // A combo box takes the field as an index. A spinner takes it as a decimal, and a
                // value outside its Min..Max throws ArgumentOutOfRangeException.
                if (ctrl is ComboBox)
                {
                    ((ComboBox)ctrl).SelectedIndex = Convert.ToInt32(value);
                }
                else
                {
                    ((NumericUpDown)ctrl).Value = Convert.ToDecimal(value);
                }
                // The read value becomes the new baseline for HasChanged.
                loadedValues[row.Key] = Value(ctrl);
                // A yellow row is reset to white once it holds the device value; other colours,
                // such as the database bgColor, stay.
                if (ctrl.BackColor == Color.Yellow)
                {
                    ctrl.BackColor = Color.White;
                }
            }
            loading = false;
        }

        /// <summary>
        /// Update: the shown values go to their AGCValues fields and from there to the device's AGC
        /// registers; the gain control mode follows the chosen mode (Manual or AGC). The display
        /// then shows what the device holds.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (KeyValuePair<string, FieldInfo> row in FieldRows())
                {
                    ComboBox box = dict[row.Key] as ComboBox;
                    // Combo boxes supply their index and spinners their decimal.
                    // Convert.ChangeType fits the value to the field's type and throws on
                    // overflow, for example 300 into a byte field.
                    object value = box != null ? (object)box.SelectedIndex : ((NumericUpDown)dict[row.Key]).Value;
                    row.Value.SetValue(agcValues, Convert.ChangeType(value, row.Value.FieldType));
                }
                // The write rebuilds the registers from the dBFS fields. These first follow the
                // register rows shown; a dBFS row edited or shown without its register row is set
                // again, so of a pair the row the user edited is written.
                agcValues.ConvertByteToDbfs();
                foreach (KeyValuePair<string, FieldInfo> row in FieldRows())
                {
                    // For a key "Gain [dBFS]" this gives "Gain". Keys without the suffix stay
                    // equal to it and are skipped.
                    string register = row.Key.Replace(" [dBFS]", string.Empty);
                    // Example: if "Gain [dBFS]" was edited, its value overwrites the one just
                    // derived from "Gain". If only "Gain" was edited, the derived value stands.
                    if (register != row.Key && (HasChanged(row.Key) || !HasKey(register)))
                    {
                        row.Value.SetValue(agcValues, ((NumericUpDown)dict[row.Key]).Value);
                    }
                }
                agcValues.RdWrInitStructure(true);
                // Runs after the write, so the gain control mode follows the mode shown: Manual,
                // or otherwise AGC.
                agcValues.EnableAGC(Mode != AgcMode.Manual);
                // Reading back resets the baseline and shows the values the device holds after the
                // write.
                ReadChipAndUpdateDisplay();
            }
            catch (Exception ex)
            {
                TaliseApiCommands.Api.Instance.API_LogGUIException(ex);
                MessageBox.Show(ex.Message, "AGC Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>The shown rows tied to an AGCValues field (column DllAccess), with that field.</summary>
        private List<KeyValuePair<string, FieldInfo>> FieldRows()
        {
            List<KeyValuePair<string, FieldInfo>> rows = new List<KeyValuePair<string, FieldInfo>>();
            // Order follows the dictionary. Rows whose name maps to an empty field name are left
            // out.
            foreach (string key in dict.Keys)
            {
                string field = AGC_DAL.GetDllName(key);
                if (field != string.Empty)
                {
                    FieldInfo info = null;
                    // The field is looked up by name and returned through the ref argument.
                    agcValues.GetFieldValue(field, ref info);
                    rows.Add(new KeyValuePair<string, FieldInfo>(key, info));
                }
            }
            return rows;
        }

        public bool HasKey(string key)
        {
            return dict.ContainsKey(key);
        }

        public Control GetDictCtrl(string key)
        {
            Control ctrl;
            // Returns null for an unknown key instead of throwing.
            dict.TryGetValue(key, out ctrl);
            return ctrl;
        }

        /// <summary>
        /// Replaces only the mapping: the panel and loadedValues are untouched, so a new key must
        /// also be in loadedValues before HasChanged is called on it.
        /// </summary>
        public void SetDictCtrl(string key, Control ctrl)
        {
            dict[key] = ctrl;
        }

        /// <summary>The value of the row's control: a number, or the text of the chosen item.</summary>
        public object GetDictValue(string key)
        {
            // Throws KeyNotFoundException for a key that is not among the shown rows.
            return Value(dict[key]);
        }

        /// <summary>True when the row's value differs from the one last loaded or read.</summary>
        public bool HasChanged(string key)
        {
            return Value(dict[key]) != loadedValues[key];
        }

        public void SetBgColor(string key, Color color)
        {
            dict[key].BackColor = color;
        }

        private Control Create(DataRow row)
        {
            string key = row["DisplayName"].ToString();
            if (row["CtrlType"].ToString() == "ComboBox")
            {
                ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                box.SelectedIndexChanged += (s, e) => ValueEdited(key);
                return box;
            }
            NumericUpDown spin = new NumericUpDown
            {
                DecimalPlaces = Convert.ToInt32(row["CtrlDecPL"]),
                Minimum = Convert.ToDecimal(row["Min"]),
                Maximum = Convert.ToDecimal(row["Max"])
            };
            // The step is one unit in the last shown decimal place: 2 places gives 0.01, and 0
            // places gives 1.
            spin.Increment = (decimal)Math.Pow(10, -spin.DecimalPlaces);
            // Set before ValueChanged is subscribed, so the initial value triggers no rule check.
            // A value outside Min..Max throws ArgumentOutOfRangeException.
            spin.Value = Convert.ToDecimal(row["CtrlValue"]);
            spin.ValueChanged += (s, e) => ValueEdited(key);
            return spin;
        }

        private static string Value(Control ctrl)
        {
            NumericUpDown spin = ctrl as NumericUpDown;
            // A combo box yields its text, not its index, so GetDictValue and HasChanged see the
            // item text.
            return spin != null ? spin.Value.ToString() : ((ComboBox)ctrl).Text;
        }

        private void ValueEdited(string key)
        {
            // Without a rules object, edits go unchecked.
            if (!loading && agcExtendedRules != null)
            {
                agcExtendedRules.IsValueOk(key);
            }
        }

        private void ShowHelp(string key)
        {
            if (tbxHelp != null)
            {
                tbxHelp.Text = AGC_DAL.GetHelp(key);
            }
            if (pBxDrawing != null)
            {
                // The image name from the database is taken relative to the program folder; a
                // missing file clears the picture.
                string image = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AGC_DAL.GetImage(key));
                pBxDrawing.Image = File.Exists(image) ? Image.FromFile(image) : null;
            }
        }

        /// <summary>A new level or mode rebuilds the rows, then tells the listeners.</summary>
        private void Selection_CheckedChanged(object sender, EventArgs e)
        {
            // A switch raises CheckedChanged on both the old and the new button. Only the newly
            // checked one continues, so the rows are built once per switch.
            if (!((RadioButton)sender).Checked)
            {
                return;
            }
            bool level = sender == rBtnBasic || sender == rBtnAdvanced;
            // Rows are rebuilt before the listeners are told, so they see the new rows.
            LoadDefaultDbValues();
            if (level && LevelChanged != null)
            {
                LevelChanged(Level);
            }
            if (!level && ModeChanged != null)
            {
                ModeChanged(Mode);
            }
        }

        private static void Place(GroupBox box, params RadioButton[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                // Buttons are 82 pixels wide at 85-pixel steps from x 8, so the third sits at x
                // 178.
                buttons[i].SetBounds(8 + i * 85, 18, 82, 24);
                box.Controls.Add(buttons[i]);
            }
        }
    }
}
