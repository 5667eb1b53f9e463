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
    }
}
