using AdiCmdServerClient;
using static AdiCmdServerClient.Talise;
using DigitalFilter;
using System.Linq;
using System.Dynamic;

namespace Analog.Views
{
    /// <summary>
    /// AGC values for this receiver that switch receive gain control between slow-attack automatic
    /// mode and manual mode.
    /// </summary>
    public class SnfAGCValues : AGCValues
    {
        //variables to access the api
        private TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;

        /// <summary>
        /// this constructor sets up the initial values of the cell_out thresholds and peakgainlimits
        /// </summary>
        /// <param name="profile"></param>
        public SnfAGCValues(AGC agc, TaliseProfileData profile) : base(agc, profile)
        {

        }

        #region
        /// <summary>
        /// Enable\Disable AGC function
        /// </summary>
        /// <param name="enable"></param>
        public override void EnableAGC(bool enable)
        {
            //the API call sets up AGC and other necessary structures.
            apiCalls.API_SetupRxAgc();

            //this section can be further changed to allow for the options for the different gain control modes.
            if (enable)
            {
                //set to AGC_FAST_ATK_GAIN_MODE, AGC_SLOW_ATK_GAIN_MODE, 
                apiCalls.API_SetRxGainControlMode(GainMode.AGC_SLOW_ATK_GAIN_MODE);
            }
            else
            {
                //set to MGC gain mode
                apiCalls.API_SetRxGainControlMode(GainMode.MGC_GAIN_MODE);

            }

        }
        #endregion



        #region AGC structure values for AGC configuration
        /// <summary>
        /// Exactly one conversion runs per call: dBFS to bytes before a write, or bytes to dBFS
        /// after a read.
        /// </summary>
        public override void RdWrInitStructure(bool write)
        {
            //converstion to bytes for writing to the AGC structure
            if (write)
                ConvertDbfsToByte();

            //conversion to dbfs for reading from the AGC structure
            if (!write)
                ConvertByteToDbfs();
        }
        #endregion

    }
}
