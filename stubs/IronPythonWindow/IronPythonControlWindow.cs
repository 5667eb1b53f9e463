// Stand-in: the IronPython script editor control that the script view hosts. An editor, a Run button
// and an output pane; Run executes the editor's text on IronPython 3.4 (NuGet).
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace IronPythonWindow
{
    public class IronPythonControlWindow : UserControl
    {
        private readonly TextBox editor;
        private readonly TextBox output;
        private readonly Button runButton;

        /// <summary>Folder of Python libraries, added to the search paths of every run.</summary>
        public string IronPythonLocation { get; set; }

        /// <summary>A DLL the script may load: its folder is added to the search paths.</summary>
        public string DllLocation { get; set; }

        public string NewScriptContents
        {
            get { return editor.Text; }
            set { editor.Text = (value ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine); }
        }

        public IronPythonControlWindow()
        {
            Font font = new Font(FontFamily.GenericMonospace, 9F);
            editor = new TextBox { Name = "editor", Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsTab = true, Dock = DockStyle.Fill, Font = font };
            output = new TextBox { Name = "output", Multiline = true, ScrollBars = ScrollBars.Both, ReadOnly = true, Dock = DockStyle.Bottom, Height = 160, Font = font };
            runButton = new Button { Name = "runButton", Text = "Run", Dock = DockStyle.Top, Height = 28 };
            runButton.Click += delegate { Run(); };
            Controls.Add(editor);
            Controls.Add(new Splitter { Dock = DockStyle.Bottom });
            Controls.Add(output);
            Controls.Add(runButton);
        }

        /// <summary>Runs the editor's script; what it prints, or its error, goes to the output pane.</summary>
        private void Run()
        {
            ScriptEngine engine = Python.CreateEngine();
            var paths = engine.GetSearchPaths();
            if (!string.IsNullOrEmpty(IronPythonLocation))
            {
                paths.Add(IronPythonLocation);
            }
            if (!string.IsNullOrEmpty(DllLocation))
            {
                paths.Add(Path.GetDirectoryName(DllLocation));
            }
            engine.SetSearchPaths(paths);

            MemoryStream stream = new MemoryStream();
            engine.Runtime.IO.SetOutput(stream, Encoding.UTF8);
            engine.Runtime.IO.SetErrorOutput(stream, Encoding.UTF8);
            string result;
            try
            {
                engine.Execute(editor.Text, engine.CreateScope());
                result = Encoding.UTF8.GetString(stream.ToArray());
            }
            catch (Exception ex)
            {
                result = Encoding.UTF8.GetString(stream.ToArray()) + engine.GetService<ExceptionOperations>().FormatException(ex);
            }
            output.Text = result.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }
    }
}
