using System.Drawing;
using System.Windows.Forms;

namespace TaliseStreamGen
{
    /// <summary>
    /// Edits a copy of the stream settings before a build. After OK, streamSettings holds the edited
    /// copy; the settings passed in are never changed, so Cancel leaves them as they were.
    /// </summary>
    public class TaliseStreamSettingsDialog : Form
    {
        public TaliseStreamSettings streamSettings;

        public TaliseStreamSettingsDialog(TaliseStreamSettings settings)
        {
            streamSettings = settings.Clone();

            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.SelectedObject = streamSettings;

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Height = 34;
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(okButton);

            this.Controls.Add(grid);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Text = "Stream Settings";
            this.Size = new Size(400, 420);
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
