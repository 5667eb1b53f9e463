namespace Analog.Views
{
    /// <summary>
    /// What one view asks of another through ViewsMEFHandler.
    /// </summary>
    public interface IViewsInterface
    {
        void LockDisplay(bool screenEnabled);
        void UpdateFrequencyInfo_AllViews();
        void Update(object obj);
        string TCP_Address { get; }
        int PortNum { get; }
    }

    /// <summary>
    /// Lets a window listen for a view closing.
    /// </summary>
    public delegate void ClosingView(IViewsInterface view);
}
