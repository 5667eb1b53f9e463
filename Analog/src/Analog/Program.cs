/*
 * Starts the application with the main window. Any exception that reaches the UI thread is logged
 * through the API and shown in a message box instead of ending the program.
 */
using System;
using System.Windows.Forms;
using TaliseApiCommands;

namespace Analog
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (sender, e) =>
            {
                Api.Instance.API_LogGUIException(e.Exception);
                MessageBox.Show(e.Exception.Message);
            };
            Application.Run(new MainForm());
        }
    }
}
