namespace Analog.Generic
{
    /// <summary>
    /// What the next Program run is for: programming the device, or writing a script of it.
    /// </summary>
    public class PlaceHolder
    {
        public enum UserInstruction
        {
            None,
            Generic,
            Write,
            InitC,
            SPI,
            DoTxandRx,
            DoRxonly,
            DO_NOT_PROGRAM_DEVICE
        }

        private static PlaceHolder instance;

        public static PlaceHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlaceHolder();
                }
                return instance;
            }
        }

        public UserInstruction ProgramDevice { get; set; } = UserInstruction.None;
    }
}
