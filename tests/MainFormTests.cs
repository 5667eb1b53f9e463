using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Analog;
using Xunit;

namespace Tests
{
    [Collection("WinForms")]
    public class MainFormTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        // The script view reads its template and names the client DLL beside the executable; under the test runner
        // that is the runner's host, so the program's files are put there as the build puts them beside Analog.exe.
        internal static void DeployBesideHost()
        {
            foreach (string file in new[] { "tal_python.txt", "AdiCmdServerClient.dll" })
            {
                string target = Path.Combine(Application.StartupPath, file);
                if (!File.Exists(target))
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), target);
            }
        }

        [Fact]
        public void ScriptViewRunsTheTemplateAgainstTheBoard()
        {
            DeployBesideHost();
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Same(form.Controls.OfType<MenuStrip>().Single(), form.MainMenuStrip);
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                TabPage page = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Iron Python Script");
                TextBox editor = Find<TextBox>(page, "editor");
                Assert.Contains("print(Link.Version())", editor.Text);
                Assert.Contains("AdiCmdServerClient.dll", editor.Text);

                editor.Text = editor.Text.Replace("$IP_ADDRESS$", "127.0.0.1").Replace("$PORT_NUM$", "55555");
                Find<Button>(page, "runButton").PerformClick();

                Assert.Contains("Simulated command server 1.0 at 127.0.0.1:55555", Find<TextBox>(page, "output").Text);
            }
        }
    }
}
