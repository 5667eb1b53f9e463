namespace Analog.Generic
{
    /// <summary>
    /// State the views share.
    /// </summary>
    public class Variables
    {
        private static Variables instance;

        public static Variables Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Variables();
                }
                return instance;
            }
        }

        /// <summary>True once the script view has been set up.</summary>
        public bool IronPython { get; set; }

        /// <summary>Whether the Rx (framer) and Tx (deframer) links came up at the last final SYSREF.</summary>
        public bool RxSyncStatus { get; set; }

        public bool TxSyncStatus { get; set; }
    }
}
