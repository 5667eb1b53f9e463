using System.Configuration;
using System.Reflection;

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
        /// The ARM firmware version the program runs, as "version" or "version (build note)". The
        /// board's client does not report one, so it is the version the program's config names
        /// (ARM_VERSION); empty when the config names none.
        /// </summary>
        public string AppArmVersion
        {
            get { return ConfigurationManager.AppSettings["ARM_VERSION"] ?? string.Empty; }
        }
    }
}
