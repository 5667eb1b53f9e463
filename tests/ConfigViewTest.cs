/*
 * Base for tests of the configuration view. The constructor makes a temporary folder, points the
 * settings file into it and reloads the settings, so each test starts from a settings file of its
 * own. Open builds a form with a panel that fills it, lets ConfigPages build its view there and
 * shows the form. Dispose disposes every form Open made and deletes the folder with its contents.
 * The helpers reach controls by name or by walking the control tree, load XML, and answer modal
 * dialogs from a timer while an action runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Analog.Views;
using ConfigTemplate.Properties;
using Jesd;

namespace Tests
{
    /// <summary>
    /// Opens the configuration view as the main window does, with its settings in a file of a folder of the
    /// test, and answers the view's dialogs as a user would.
    /// </summary>
    public abstract class ConfigViewTest : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly List<Form> forms = new List<Form>();

        protected ConfigViewTest()
        {
            // Touching ProgramLayout runs its static constructor once, before any view is built.
            // That constructor sets its own settings path, which the next lines replace with one
            // inside this test's folder.
            ProgramLayout.Ensure();
            Directory.CreateDirectory(folder);
            FileSettingsProvider.FilePath = Path.Combine(folder, "user.config");
            // Reloading stops the shared Default settings from keeping values read from an earlier
            // test's file.
            Restart();
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            Directory.Delete(folder, true);
        }

        /// <summary>A new start of the program: the settings are read again from their file.</summary>
        protected static void Restart()
        {
            // The settings class is found by its full name in the assembly of ConfigPages. Reload
            // on its Default instance makes the next reads come from the file again.
            Type settings = typeof(ConfigPages).Assembly.GetType("ConfigTemplate.Properties.Settings");
            object instance = settings.GetProperty("Default").GetValue(null);
            settings.GetMethod("Reload").Invoke(instance, null);
        }

        protected ConfigPages Open()
        {
            Form form = new Form { Width = 1100, Height = 800 };
            Panel panel = new Panel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            // Each form is kept so Dispose can release it, even when a test never closes it.
            forms.Add(form);
            ConfigPages view = new ConfigPages();
            view.CreateView(form, panel);
            form.Show();
            return view;
        }

        /// <summary>
        /// Searches every descendant. It returns null when no control has the name, or when the
        /// first match is not a T.
        /// </summary>
        protected static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).FirstOrDefault() as T;
        }

        protected static ucJesdConfig Jesd(ConfigPages view, int link)
        {
            return Find<ucJesdConfig>(view, "ucJesdConfig" + link);
        }

        protected static int Lanes(ucJesdConfig link)
        {
            CheckBox[] lanes = { link.cbSelectedFrameLane0, link.cbSelectedFrameLane1, link.cbSelectedFrameLane2, link.cbSelectedFrameLane3 };
            // Builds a bit mask in which lane i sets bit i. For example, lanes 0 and 2 checked
            // give 1 + 4 = 5.
            return Enumerable.Range(0, 4).Where(i => lanes[i].Checked).Sum(i => 1 << i);
        }

        protected static XmlElement Root(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Runs an action that opens modal windows and answers them as a user would: a file dialog
        /// gets the next file name, a message box is closed. Returns the message boxes' captions.
        /// </summary>
        internal static List<string> WithDialogs(Action action, params string[] fileNames)
        {
            List<string> captions = new List<string>();
            Queue<string> names = new Queue<string>(fileNames);
            // Forms open before the action are marked as handled, so the timer never answers or
            // closes them.
            HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks on the UI thread only while messages are pumped. A modal
            // dialog's loop pumps them, so the tick runs while the action is blocked inside that
            // dialog.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // handled.Add returns false for a form seen before, so each dialog is answered
                    // once. ToList takes a copy because closing a dialog changes OpenForms.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && handled.Add(f)).ToList())
                    {
                        // A dialog with an editable combo box is taken as a file dialog; any other
                        // new form is taken as a message box. Dequeue throws when there are more
                        // file dialogs than names.
                        ComboBox fileName = All(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (fileName != null)
                        {
                            fileName.Text = names.Dequeue();
                            // First throws when the dialog has no button reading Save or Open.
                            All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                        }
                        else
                        {
                            captions.Add(dialog.Text);
                            dialog.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            // Captions are in the order the message boxes appeared.
            return captions;
        }

        /// <summary>
        /// Yields depth-first, each control before its own children.
        /// </summary>
        protected static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
