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
    }
}
