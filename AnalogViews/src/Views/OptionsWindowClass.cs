using System;
using System.IO;

namespace Views
{
    /// <summary>
    /// The program's options. StatusUpdated is raised when an option changes.
    /// </summary>
    public class OptionsWindowClass
    {
        private static OptionsWindowClass instance;
        private string pyLibPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lib");

        public event EventHandler StatusUpdated;

        public static OptionsWindowClass Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OptionsWindowClass();
                }
                return instance;
            }
        }

        /// <summary>Folder of the Python libraries that scripts may import.</summary>
        public string PyLibPath
        {
            get { return pyLibPath; }
            set
            {
                pyLibPath = value;
                if (StatusUpdated != null)
                {
                    StatusUpdated(this, EventArgs.Empty);
                }
            }
        }
    }
}
