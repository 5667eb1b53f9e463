/*
 * Appends time-stamped lines to one log file through a lazily created shared instance; each Write
 * opens, appends and closes the file, with writers serialized by a lock.
 */
using System;
using System.IO;

namespace Analog.LogWindow
{
    /// <summary>
    /// The program's log: lines are appended, time-stamped, to Analog.log beside the program.
    /// </summary>
    public class Log
    {
        private static Log instance;
        /// <summary>
        /// Writes made through the same instance cannot interleave their lines.
        /// </summary>
        private readonly object sync = new object();

        public static Log Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Log();
                }
                return instance;
            }
        }

        public string FileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Analog.log"); }
        }

        public void Write(string message)
        {
            lock (sync)
            {
                // Each call adds one line: local time to the second, a space, the message, then
                // the platform newline.
                File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
