using System;
using Analog.LogWindow;

namespace TaliseApiCommands
{
    /// <summary>
    /// The program's command layer over the board's command-server client.
    /// </summary>
    public class Api
    {
        private static Api instance;

        public static Api Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Api();
                }
                return instance;
            }
        }

        /// <summary>Writes an exception the GUI caught to the program's log.</summary>
        public void API_LogGUIException(Exception ex)
        {
            Log.Instance.Write(ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
        }
    }
}
