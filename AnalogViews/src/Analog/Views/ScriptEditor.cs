/*
 * Hosts an IronPython script editor as a WinForms view that is exported through MEF. CreateView
 * builds the controls, marks IronPython as active in the shared variables and docks the view into
 * the caller's panel. It then fills a template file with the program version, connection address,
 * port and command-server DLL path, and hands the result to the editor as the contents of a new
 * script. AddEvent subscribes to the options window so later changes to the Python library path
 * reach the editor, and Dispose removes that subscription. Most other interface members are empty
 * or return fixed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Analog.Generic;
using TaliseApiCommands;
using Analog.Interfaces;
using System.ComponentModel.Composition;
using Views;

namespace Analog.Views
{
    [Export(typeof(IConfigInterface))]
    public class ScriptEditor : UserControl, IConfigInterface, IViewsInterface
    {
        #region Variables
        public bool b_RxTxViewInterfaceSaveOption
        {
            get { return b_SaveOption; }
            set { b_SaveOption = value; }
        }
        string m_viewName = "Iron Python Script";
        /// <summary>
        /// The API, the shared variables and the options window are process-wide singletons, so
        /// this view shares their state with the rest of the program.
        /// </summary>
        Api apiCalls = Api.Instance;
        public int m_AddressDifference = 252;
        Generic.Variables TaliseVariables = Generic.Variables.Instance;
        OptionsWindowClass m_option = OptionsWindowClass.Instance;
        bool b_SaveOption;
        Dictionary<string, int> m_ProfileDic = new Dictionary<string, int>();
        public bool b_SignalFFT { get; set; }

        private IContainer components;
        private TabControl tabCtrlScriptEditor;
        private TabPage IronPython;
        private IronPythonWindow.IronPythonControlWindow ironPythonControlWindow1;
        #endregion
        #region IViewsInterface
        public ScriptEditor()
        {
    
        }
        public ViewType GetViewType
        {
            get { return ViewType.SCRIPTING; }
        }

        public string GetName
        {
            get { return m_viewName; }
        }
        public bool CanLiveAlone
        {
            get { return false; }
        }

        public void UpdateFrequencyInfo_AllViews()
        {
            
        }

        public void DisconnectClicked() { }
        #endregion
        /// <summary>
        /// Any value other than true disables the tab control, which also disables the editor
        /// inside it.
        /// </summary>
        public void LockDisplay(Boolean screenEnabled)
        {
            if (screenEnabled != true)
            {
                tabCtrlScriptEditor.Enabled = false;
            }
            else
            {
                tabCtrlScriptEditor.Enabled = true;
            }
        }

        public bool CreateView(Form owner, Panel panel)
        {
            try
            {
                 // This must come first because it creates ironPythonControlWindow1, which every
                 // later line in this block dereferences.
                 InitializeComponent();
                 // The catch below sets this flag back to false, so it stays true only when the
                 // whole setup succeeds.
                 TaliseVariables.IronPython = true;
                 panel.Controls.Add(this);

                 ironPythonControlWindow1.IronPythonLocation = m_option.PyLibPath;

                 string dllLocation = System.AppDomain.CurrentDomain.BaseDirectory + "AdiCmdServerClient.dll";

                 ironPythonControlWindow1.DllLocation = dllLocation;

                 // The template is read from the application's startup folder.
                 TemplateScripting Ts = new TemplateScripting(System.Windows.Forms.Application.StartupPath + "/tal_python.txt");
                 Ts.SubstituteSymbol("$MAIN$", "print(Link.Version())");

                 Ts.SubstituteSymbol("$VERSION$", AutoUpdate.Instance.VersionStmt);


                 string AdiCmdServerPath = Application.StartupPath + "\\" + "AdiCmdServerClient.dll";
                 // Every backslash is doubled, so C:\App\AdiCmdServerClient.dll becomes
                 // C:\\App\\AdiCmdServerClient.dll before it is substituted into the template.
                 AdiCmdServerPath = AdiCmdServerPath.Replace("\\", "\\\\");
                 IViewsInterface ConfigView = ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                 string m_ipaddress = "192.168.1.10";

                 string m_portnum = "55555";

                 // Without a "Config" view, the default address and port are written into the
                 // template.
                 if (ConfigView != null)
                 {
                     m_ipaddress = ConfigView.TCP_Address;
                     m_portnum = ConfigView.PortNum.ToString();
                 }
                 Ts.SubstituteSymbol("$IP_ADDRESS$", m_ipaddress);
                 Ts.SubstituteSymbol("$PORT_NUM$", m_portnum);
                 // Only this last call's return value is kept as the script text, and the earlier
                 // calls' return values are ignored.
                 string PythonStmt = Ts.SubstituteSymbol("$ADICMDSERVERPATH$", AdiCmdServerPath);
                 ironPythonControlWindow1.NewScriptContents = PythonStmt;
                 AddEvent();
            }
            catch (Exception e)
            {
                // Any failure during setup is logged and reported as false instead of being thrown
                // to the caller.
                apiCalls.API_LogGUIException(e);
                TaliseVariables.IronPython = false;
                return false;
            }
            return true;

        }
        bool m_finalDestroy = false;
        /// <summary>
        /// This only records whether the destroy is final and always reports success. Unsubscribing
        /// from events happens in Dispose.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            m_finalDestroy = final;
            return true;
        }
        /// <summary>
        /// This view supplies no connection details of its own. CreateView reads the port and
        /// address from the "Config" view instead.
        /// </summary>
        public int PortNum
        {
            get
            {
                return 0;
            }
        }
        public string TCP_Address
        {
            get { return ""; }
        }
        public void Update(object obj)
        {

        }
        public void LoadSettings()
        { }

        ClosingView m_closingDelegate;
        ViewsMEFHandler m_views;
        /// <summary>
        /// This is a delegats for the window to listen to close event
        /// </summary>
        public ClosingView ClosingDelegate
        {
            get
            {
                return m_closingDelegate;
            }
            set
            {
                m_closingDelegate = value;
            }
        }
        /// <summary>
        /// This is a handler for the whole view Parser, used for process outside information
        /// </summary>
        public ViewsMEFHandler ViewHandler
        {
            get
            {
                return m_views;
            }
            set
            {
                m_views = value;
            }
        }
        public bool Program()
        {
            return true;
        }
        public void SavePythonScript()
        { }
        public void SaveMatlabScript()
        { }
        public void SaveCScript()
        { }
        public void MemoryDump()
        { }
        public void SaveSetupFile()
        { }


        public void CustomProfileSelect(string ProfileSelect)
        {

        }

        public void CustomProfileClear() { }

        public void LoadSetupFile()
        { }

        /// <summary>
        /// A subscription from an earlier call is replaced, so the handler runs once; Dispose removes it.
        /// </summary>
        public void AddEvent()
        {
            m_option.StatusUpdated -= new EventHandler(AddEventToUdatPythonPath_StatusUpdated);
            m_option.StatusUpdated += new EventHandler(AddEventToUdatPythonPath_StatusUpdated);
        }

        /// <summary>
        /// Copies the current library path into the editor each time the options window raises
        /// StatusUpdated.
        /// </summary>
        public void AddEventToUdatPythonPath_StatusUpdated(object sender, EventArgs e)
        {
            ironPythonControlWindow1.IronPythonLocation = m_option.PyLibPath;
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is removed before disposal so the options singleton no longer holds this
            // control. A new delegate instance still matches because delegate equality compares
            // the target and the method.
            m_option.StatusUpdated -= new EventHandler(AddEventToUdatPythonPath_StatusUpdated);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab control is anchored on all sides, so it resizes with the view. It holds one tab
        /// page, and the editor fills that page.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabCtrlScriptEditor = new TabControl();
            this.IronPython = new TabPage();
            this.ironPythonControlWindow1 = new IronPythonWindow.IronPythonControlWindow();
            this.tabCtrlScriptEditor.SuspendLayout();
            this.IronPython.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlScriptEditor
            // 
            this.tabCtrlScriptEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabCtrlScriptEditor.Controls.Add(this.IronPython);
            this.tabCtrlScriptEditor.Location = new Point(0, 0);
            this.tabCtrlScriptEditor.Margin = new Padding(2);
            this.tabCtrlScriptEditor.Name = "tabCtrlScriptEditor";
            this.tabCtrlScriptEditor.SelectedIndex = 0;
            this.tabCtrlScriptEditor.Size = new Size(1000, 737);
            this.tabCtrlScriptEditor.TabIndex = 1;
            // 
            // IronPython
            // 
            this.IronPython.AutoScroll = true;
            this.IronPython.BackColor = Color.White;
            this.IronPython.Controls.Add(this.ironPythonControlWindow1);
            this.IronPython.Location = new Point(4, 25);
            this.IronPython.Margin = new Padding(5);
            this.IronPython.Name = "IronPython";
            this.IronPython.Padding = new Padding(5);
            this.IronPython.Size = new Size(992, 708);
            this.IronPython.TabIndex = 1;
            this.IronPython.Text = "Iron Python Script";
            this.IronPython.UseVisualStyleBackColor = true;
            // 
            // ironPythonControlWindow1
            // 
            this.ironPythonControlWindow1.Dock = DockStyle.Fill;
            this.ironPythonControlWindow1.IronPythonLocation = "";
            this.ironPythonControlWindow1.Location = new Point(5, 5);
            this.ironPythonControlWindow1.Name = "ironPythonControlWindow1";
            this.ironPythonControlWindow1.Size = new Size(982, 698);
            this.ironPythonControlWindow1.TabIndex = 0;
            // 
            // ScriptEditor
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCtrlScriptEditor);
            this.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "ScriptEditor";
            this.Size = new Size(1013, 750);
            this.tabCtrlScriptEditor.ResumeLayout(false);
            this.IronPython.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public delegate void ConfigUpdateHandler(int channel, double samplingfreq);
    }
}
