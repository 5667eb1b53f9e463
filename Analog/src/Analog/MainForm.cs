/*
 * Builds the main window once: File and Tools menus whose entries act on the view behind the
 * selected tab, and one scrolling panel per composed view. Each tab stores its view in Tag, and
 * Current reads it back when a menu item fires, so commands follow whichever tab is selected at
 * click time.
 */
using System;
using System.Windows.Forms;
using Analog.Views;

namespace Analog
{
    /// <summary>
    /// The main window: a menu and one tab per view that ViewsMEFHandler composed. The menus act on the
    /// view of the selected tab.
    /// </summary>
    public class MainForm : Form
    {
        private readonly MenuStrip menu = new MenuStrip();
        private readonly TabControl tabs = new TabControl();
        private readonly OpenFileDialog customProfileDialog = new OpenFileDialog();

        public MainForm()
        {
            Text = "Transceiver Evaluation Software";
            Width = 1040;
            Height = 840;
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);
            // Adding the menu after the Fill-docked tab control lets the menu take the top edge
            // first, so the tabs fill only what is left.
            Controls.Add(menu);
            MainMenuStrip = menu;

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            // The handlers resolve Current when clicked, not when the menu is built.
            file.DropDownItems.Add("Load Setup File", null, (s, e) => Current.LoadSetupFile());
            file.DropDownItems.Add("Save Setup File", null, (s, e) => Current.SaveSetupFile());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("Save Python Script", null, (s, e) => Current.SavePythonScript());
            file.DropDownItems.Add("Save Matlab Script", null, (s, e) => Current.SaveMatlabScript());
            file.DropDownItems.Add("Save C Script", null, (s, e) => Current.SaveCScript());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("Exit", null, (s, e) => Close());
            ToolStripMenuItem tools = new ToolStripMenuItem("&Tools");
            tools.DropDownItems.Add("Program", null, (s, e) => Current.Program());
            tools.DropDownItems.Add("Memory Dump", null, (s, e) => Current.MemoryDump());
            tools.DropDownItems.Add("Custom Profile Select", null, CustomProfileSelect_Click);
            tools.DropDownItems.Add("Custom Profile Clear", null, (s, e) => Current.CustomProfileClear());
            menu.Items.Add(file);
            menu.Items.Add(tools);

            // Tabs appear in ConfigViews order, and each view builds its own controls into the
            // panel passed to CreateView.
            foreach (IConfigInterface view in ViewsMEFHandler.Instance.ConfigViews)
            {
                TabPage page = new TabPage(view.GetName) { Tag = view };
                Panel panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
                page.Controls.Add(panel);
                tabs.TabPages.Add(page);
                view.CreateView(this, panel);
            }
        }

        private IConfigInterface Current
        {
            // Depends on every tab page carrying its view in Tag, as the constructor sets.
            get { return (IConfigInterface)tabs.SelectedTab.Tag; }
        }

        private void CustomProfileSelect_Click(object sender, EventArgs e)
        {
            // The dialog is kept as a field, so it reopens on the last chosen file; cancelling
            // leaves the current profile untouched.
            if (customProfileDialog.ShowDialog(this) == DialogResult.OK)
            {
                Current.CustomProfileSelect(customProfileDialog.FileName);
            }
        }
    }
}
