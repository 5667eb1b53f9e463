/*
 * Sends a frequency-hop list to the device and then reports completion through ProgressUpdate. A
 * caller sets the public fields and then runs ThreadProc, using the static oThread field if it
 * holds the thread. The static fields isRunning, oThread and runMode are shared by every instance.
 */
using Analog.LogWindow;
using AdiCmdServerClient;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;  //for thread
using Analog.Generic;
using Analog.Views;

using TaliseApiCommands;

namespace Analog.Views
{
    public class FrequencyHppingThread
    { 
        public static bool isRunning = false;
        public bool isExtenTrigger = false;
        public bool isStepList = true;
        public ulong startFrequencyHz = 0;
        public ulong stopFrequencyHz = 0;
        public uint stepFrequencyHz = 0;
        public ulong calStartFrequencyHz = 0;
        public ulong calStopFrequencyHz = 0;
        public int dwellTime = 0;
        public List<ulong> HopFrequencyList = new List<ulong>();
        public List<ulong> HopFrequencyListStep = new List<ulong>();
        public Api apiCalls = Api.Instance;
        public static Thread oThread = null;
        public static Talise_enum.FH_RUN_MODE runMode = Talise_enum.FH_RUN_MODE.STEP_LIST;
        public GpioSel GpioSelect = GpioSel.GPIO_INVALID;
        public event EventHandler ProgressUpdate;

        public void ThreadProc()
        {
            try
            {
                string strRunning;
                List<ulong> hopFrequencyListUsed;
                // isRunning is only read here, for the console message.
                strRunning = isRunning ? "running" : "not running";
                Console.WriteLine("Thread is " + strRunning);

                // isStepList, which starts true, selects HopFrequencyListStep; otherwise
                // HopFrequencyList is passed.
                hopFrequencyListUsed = isStepList ? HopFrequencyListStep : HopFrequencyList;

                // External trigger uses GPIO mode with GpioSelect, which stays GPIO_INVALID unless
                // a caller sets it. Every other case uses the shared runMode and dwellTime.
                if (isExtenTrigger)
                {
                    apiCalls.API_SetFhmHopGpioMode(Talise_enum.FH_RUN_MODE.EXTEN_TRIGGER, (hopFrequencyListUsed), 1, GpioSelect);
                }
                else
                {
                    apiCalls.API_SetFhmHopNonGpioMode(runMode, 1, (hopFrequencyListUsed), dwellTime);
                }
                // Running 0 signals completion. The event fires on whatever thread runs
                // ThreadProc, so WinForms handlers must marshal to the UI thread. The event is not
                // raised if an API call throws.
                FHEventArgs args = new FHEventArgs();
                args.Running = 0;
                if (ProgressUpdate != null)
                {
                    // Invokes the delegates.
                    ProgressUpdate(this, args);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error running FH thread function: Error detail:" + ex.Message);
            }
        }
    }

    public class FHEventArgs : EventArgs
    {
        public int Running { get; set; }
    }
}
