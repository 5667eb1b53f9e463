using System.Windows.Forms;

namespace Analog.Views
{
    /// <summary>
    /// Contract under which the views are exported through MEF. The main window creates each view with
    /// CreateView and its menus call the other members.
    /// </summary>
    public interface IConfigInterface
    {
        string GetName { get; }
        bool CreateView(Form owner, Panel panel);
        bool Program();
        void SavePythonScript();
        void SaveMatlabScript();
        void SaveCScript();
        void MemoryDump();
        void SaveSetupFile();
        void LoadSetupFile();
        void CustomProfileSelect(string ProfileSelect);
        void CustomProfileClear();
    }
}
