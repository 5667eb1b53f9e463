using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using AdiCmdServerClient;
using Analog.LogWindow;
using ProfileLUT;

namespace TaliseApiCommands
{
    public class Talise_enum
    {
        public enum FH_RUN_MODE { FH_RUN_MODE_CONTINUOUS, FH_RUN_MODE_SINGLE_SHOT, STEP_LIST, EXTEN_TRIGGER }
    }

    /// <summary>A recorded client call, or a section header when Method is null.</summary>
    internal class ScriptStep
    {
        public string Header;
        public string Method;
        public object[] Args;
    }

    /// <summary>
    /// The program's command layer over the board's command-server client. Between API_StartScript and
    /// API_StopScript every client call is recorded, so that SaveScript can write the sequence out.
    /// </summary>
    public partial class Api
    {
        private static Api instance;
        private readonly object sync = new object();
        private readonly AdiCommandServerClient link = new AdiCommandServerClient();
        private List<ScriptStep> steps = new List<ScriptStep>();
        private bool recording;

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

        /// <summary>The recorded sequence of the last API_StartScript.</summary>
        internal List<ScriptStep> ScriptSteps
        {
            get { lock (sync) { return steps.ToList(); } }
        }

        internal string ScriptAddress { get; private set; }

        internal int ScriptPort { get; private set; }

        /// <summary>Writes an exception the GUI caught to the program's log.</summary>
        public void API_LogGUIException(Exception ex)
        {
            Log.Instance.Write(ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
        }

        #region Script recording
        /// <summary>Connects the client to the board at this address and starts a new recording.</summary>
        public void API_StartScript(string ipAddress, int port)
        {
            lock (sync)
            {
                link.Connect(ipAddress, port);
                ScriptAddress = ipAddress;
                ScriptPort = port;
                steps = new List<ScriptStep>();
                recording = true;
            }
        }

        /// <summary>Ends the recording; the board stays connected.</summary>
        public void API_StopScript()
        {
            lock (sync)
            {
                recording = false;
            }
        }

        /// <summary>Starts a section of the recording under this title.</summary>
        public void API_AddHeader(string header)
        {
            lock (sync)
            {
                if (recording)
                {
                    steps.Add(new ScriptStep { Header = header });
                }
            }
        }

        public bool CheckHeader { get; set; }

        public void API_JesdStartScript()
        {
            API_AddHeader("JESD");
        }

        public void API_JesdEndScript()
        {
            API_AddHeader("End of JESD");
        }

        /// <summary>
        /// Runs a call of the client on the connected board and records it while recording. Calls
        /// before any connection fail.
        /// </summary>
        private object Call(string method, params object[] args)
        {
            lock (sync)
            {
                if (!link.IsConnected)
                {
                    throw new InvalidOperationException("Not connected to the board: " + method + " needs the board, which programming connects to first");
                }
                object result;
                try
                {
                    result = typeof(AdiCommandServerClient).GetMethod(method).Invoke(link, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
                if (recording)
                {
                    steps.Add(new ScriptStep { Method = method, Args = args.Select(Snapshot).ToArray() });
                }
                return result;
            }
        }

        /// <summary>Callers reuse their structures, so the recording keeps copies.</summary>
        private static object Snapshot(object value)
        {
            if (value is Array)
            {
                return ((Array)value).Clone();
            }
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        }
        #endregion

        #region Profiles
        /// <summary>Reads the named profile from Profiles.txt in the resources folder, if offered at this device clock.</summary>
        public TaliseProfileData API_SetupProfile(string resourcesPath, string profileName, uint deviceClock_kHz)
        {
            List<Dictionary<string, string>> sections = Profile.ReadSections(Path.Combine(resourcesPath, Profile.FileName));
            Dictionary<string, string> section = sections.FirstOrDefault(s => s.ContainsKey("ProfileName") && s["ProfileName"] == profileName);
            if (section == null)
            {
                throw new ArgumentException("Unknown profile '" + profileName + "'");
            }
            if (!Profile.DeviceClocksOf(section).Any(mhz => Math.Round(double.Parse(mhz, System.Globalization.CultureInfo.InvariantCulture) * 1000) == deviceClock_kHz))
            {
                throw new ArgumentException("Profile '" + profileName + "' is not offered at a device clock of " + deviceClock_kHz + " kHz");
            }
            return Profile.ToProfileData(section);
        }

        /// <summary>
        /// Reads the [Rx], [Tx] or [ObsRx] section of a custom profile file and copies its FIR and ADC
        /// profile files from beside it into the temp folder, where the view reads them. An invalid
        /// profile clears validCustomProfile, and throws when throwOnError is set.
        /// </summary>
        public TaliseProfileData API_LoadCustomProfile(string customPath, string profileKind, bool throwOnError, ref bool validCustomProfile)
        {
            try
            {
                Dictionary<string, string> section = Profile.ReadSections(customPath).FirstOrDefault(s => s[Profile.KindKey] == profileKind);
                if (section == null)
                {
                    throw new ArgumentException("The custom profile " + customPath + " has no [" + profileKind + "] section");
                }
                TaliseProfileData profile = Profile.ToProfileData(section);
                string folder = Path.GetDirectoryName(Path.GetFullPath(customPath));
                foreach (string file in new[] { profile.FirFilterFileName, profile.AdcProfileFileName })
                {
                    File.Copy(Path.Combine(folder, file), Path.Combine(Path.GetTempPath(), file), true);
                }
                return profile;
            }
            catch (Exception ex)
            {
                validCustomProfile = false;
                if (throwOnError)
                {
                    throw;
                }
                API_LogGUIException(ex);
                return new TaliseProfileData();
            }
        }
        #endregion

        /// <summary>Writes the board's memory image (ARM memory, then stream memory) to the file.</summary>
        public void API_DumpMemory(string fileName)
        {
            File.WriteAllBytes(fileName, (byte[])Call("ReadArmMemory"));
        }
    }
}
