using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    // Makes the test runner's process look like the program's for the views: the domain's base folder ends in a
    // separator (the views build paths as BaseDirectory + "Resources\\"), and the files the script view reads
    // beside the executable stand beside the runner's host, as the build puts them beside Analog.exe. The
    // settings go to a file of the test run, not to the user's. Mono's file dialogs open in the folder they
    // last closed in (kept in ~/.mono/mwf_config) and hang when it is gone, as an earlier run's clone is: such a
    // folder is forgotten.
    internal static class ProgramLayout
    {
        static ProgramLayout()
        {
            ConfigTemplate.Properties.FileSettingsProvider.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "user.config");
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase = baseDirectory + Path.DirectorySeparatorChar;
            }
            Type dialogMemory = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
            if (dialogMemory != null)
            {
                string lastFolder = dialogMemory.GetMethod("GetValue").Invoke(null, new object[] { "FileDialog", "LastFolder" }) as string;
                if (lastFolder != null && !Directory.Exists(lastFolder))
                    dialogMemory.GetMethod("RemoveClassValue").Invoke(null, new object[] { "FileDialog", "LastFolder" });
            }
            foreach (string file in new[] { "tal_python.txt", "AdiCmdServerClient.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            }
        }

        internal static void Ensure()
        {
        }
    }
}
