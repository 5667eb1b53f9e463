using System.Reflection;
using TaliseApiCommands;

namespace Analog.Generic
{
    /// <summary>
    /// Version information of the program.
    /// </summary>
    public class AutoUpdate
    {
        private static AutoUpdate instance;

        public static AutoUpdate Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AutoUpdate();
                }
                return instance;
            }
        }

        /// <summary>The line that names the program's version in generated scripts.</summary>
        public string VersionStmt
        {
            get { return "GUI version " + Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>The program's version as major.minor.</summary>
        public string AppVerMajor
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(2); }
        }

        /// <summary>
        /// The version of the ARM firmware being used, as "version" or "version (build note)": what
        /// the board reports once the firmware is loaded.
        /// </summary>
        public string AppArmVersion
        {
            get { return Api.Instance.API_GetArmVersion(); }
        }
    }
}
