namespace Analog.Views
{
    /// <summary>
    /// Placeholder for a transceiver view (receive, transmit, observation data, TDD/FDD switching). Those
    /// views belong to the larger program and are not part of this one; this keeps only whether the view
    /// is unlocked, which the configuration view sets after programming.
    /// </summary>
    public class TransceiverView : IViewsInterface
    {
        public bool Enabled { get; private set; }

        public void LockDisplay(bool screenEnabled)
        {
            Enabled = screenEnabled;
        }

        public void UpdateFrequencyInfo_AllViews()
        {
        }

        public void Update(object obj)
        {
        }

        public string TCP_Address
        {
            get { return ""; }
        }

        public int PortNum
        {
            get { return 0; }
        }
    }
}
