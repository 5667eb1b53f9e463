/*
 * Opens the main window and checks its menu strip and the IronPython script tab. It runs the tab's
 * default template and expects the output to name the address and port of the composed Config
 * view.
 */
using System.Linq;
using System.Windows.Forms;
using Analog;
using Analog.Views;
using Xunit;

namespace Tests
{
    [Collection("WinForms")]
    public class MainFormTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws when the name matches no control or more than one, unlike
            // ConfigViewTest.Find, which returns null.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ScriptViewRunsTheTemplateAgainstTheBoard()
        {
            // Lays the process out as the program expects before MainForm builds its views.
            ProgramLayout.Ensure();
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Same(form.Controls.OfType<MenuStrip>().Single(), form.MainMenuStrip);
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                TabPage page = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Iron Python Script");
                TextBox editor = Find<TextBox>(page, "editor");
                Assert.Contains("print(Link.Version())", editor.Text);
                Assert.Contains("AdiCmdServerClient.dll", editor.Text);

                tabs.SelectedTab = page;
                Find<Button>(page, "runButton").PerformClick();

                // The script connects to the board address of the configuration view.
                IViewsInterface config = ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                // The expected output line is built from the Config view's own address and port,
                // so it holds whatever values that view has.
                Assert.Contains("Simulated command server 1.0 at " + config.TCP_Address + ":" + config.PortNum, Find<TextBox>(page, "output").Text);
            }
        }
    }
}
