/*
 * Picks a library control by the first command-line argument, builds it, docks it to fill a new
 * form and runs that form until it is closed. The dictionary viewer is fed a small in-memory table
 * whose eight string columns are named to LoadDataTable, and every value change is printed to the
 * console. An unknown or absent argument prints the usage and returns 2 without showing a form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using com.analog.trx;

namespace Controls
{
    // Opens a form hosting the library control named on the command line: dictionary | streamproc | notepad
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // With no argument the empty string matches no case, so the usage branch runs.
            string which = args.Length > 0 ? args[0] : "";
            Control ctrl;
            if (which == "dictionary")
            {
                DataTable dt = new DataTable();
                // Column names must match the names passed to LoadDataTable below, in the same
                // roles.
                foreach (string c in new[] { "Name", "Type", "Value", "Min", "Max", "Dec", "Color", "Enabled" })
                    dt.Columns.Add(c);
                dt.Rows.Add("Label", "TextBox", "hello", "0", "0", "0", "White", "true");
                dt.Rows.Add("Gain", "NumericUpDown", "3", "0", "30", "1", "White", "true");
                dt.Rows.Add("Enable", "CheckBox", "1", "0", "0", "0", "White", "true");
                dt.Rows.Add("Mode", "ComboBox", "A B C", "0", "0", "0", "White", "true");
                DictionaryViewer dv = new DictionaryViewer();
                dv.BackGroundColor = System.Drawing.Color.White;
                dv.BackGroundColorOnChanged = System.Drawing.Color.Yellow;
                dv.LoadDataTable(dt, "Name", "Type", "Value", "Min", "Max", "Dec", "Color", "Enabled");
                // Prints the changed key with the value read back from the viewer.
                dv.ValueChanged += key => Console.WriteLine(key + " -> " + dv.GetDictViewValue(key));
                ctrl = dv;
            }
            else if (which == "streamproc")
            {
                ctrl = new StreamProc.StreamProc();
            }
            else if (which == "notepad")
            {
                ctrl = new TaliseStreamGen.Notepad();
            }
            else
            {
                Console.Error.WriteLine("usage: Controls.exe dictionary|streamproc|notepad");
                return 2;
            }
            Form form = new Form { Text = which, Width = 500, Height = 300 };
            // Fill docking makes the control resize with the form.
            ctrl.Dock = DockStyle.Fill;
            form.Controls.Add(ctrl);
            Application.Run(form);
            return 0;
        }
    }
}
