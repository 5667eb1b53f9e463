/*
 * Fills the configuration page's controls from a GUI setup XML file that the user picks, and
 * declares the fields this part of the partial class keeps. LoadXMLSettings shows a file dialog
 * and loads the document with no XML resolver. It checks the root element name against
 * xmlHeaderString, then reads the root's child elements one at a time into combo boxes, grid
 * cells, four JESD configuration controls and the init and tracking calibration controls. Each
 * element is read in its own try/catch, so a missing or unreadable value gets a fixed default and
 * loading goes on. Only an exception outside those inner blocks ends loading and shows the
 * corrupt-file message.
 */
using AdiCmdServerClient;
using Analog.Generic;
using DataClass;
using DigitalFilter;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using ProfileLUT;
using System.ComponentModel.Composition;
using Analog.Views;

#pragma warning disable

namespace Analog.Views
{
    public partial class ConfigPages : System.Windows.Forms.UserControl, IConfigInterface, IViewsInterface
    {
        //Event delegates to ver MEF
        private ClosingView closingDelegate = null;
        private ViewsMEFHandler views = null;
        private bool finalDestroy = false;
        private bool configThreadNotRunning = true;
        private AutoUpdate au = null;
        /// <summary>
        /// Two separate DigFilter objects are built for each ConfigPages instance when its field
        /// initialisers run, so neither needs to be created before use.
        /// </summary>
        DigitalFilter.DigFilter filter = new DigitalFilter.DigFilter();
        DigitalFilter.DigFilter newfilter = new DigitalFilter.DigFilter();
        //variables to access datacalss  
        private ProfileLUT.Profile taliseProfile = ProfileLUT.Profile.Instance;
        /// <summary>
        /// These three references come from the static Instance properties rather than being
        /// constructed here, so this control works on whatever object those properties return.
        /// </summary>
        private TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;
        private Variables taliseVariables = Variables.Instance;
        private PlaceHolder replaceText = PlaceHolder.Instance;
        private UserControl configctrl = null;
        private bool b0Bug = false;
        private bool validCustomProfile = false;
        private bool isTxOff = false;
        /// <summary>
        /// Public and created per instance, so other code can reach this page's GpioClass object
        /// directly through the field.
        /// </summary>
        public GpioClass gpioCtrlClassIns = new GpioClass();
        private bool customStream = false;
        private string customStreamName = string.Empty;
        private bool customProfile = false;
        private string customPath = string.Empty;
        /// <summary>
        /// Separate TaliseProfileData objects are kept for the Rx, Tx and observation Rx paths,
        /// each created empty when the page is constructed.
        /// </summary>
        private TaliseProfileData RxProfile = new TaliseProfileData();
        private TaliseProfileData TxProfile = new TaliseProfileData();
        private TaliseProfileData ObsRxProfile = new TaliseProfileData();
        private DataTable pTestResults = null;
        private bool enableNco = false;
        /// <summary>
        ///  This is to improve fps  
        /// </summary>
        private Thread workerThread = null;

        private decimal _graphMinValue = 0;

        /// <summary>
        /// Fixed label and choice texts used by this page. Entries are read by position, so
        /// reordering an array changes which text shows at a given index.
        /// </summary>
        string[] rxChip = new string[] { "9378-1" };
        /// <summary>
        /// Holds two entries, the second of which is an empty string, so its length is 2 and not 1.
        /// </summary>
        string[] txChip = new string[] { "9378-2", string.Empty };
        string[] tddChip = new string[] { "9379", "ADRV9009" };
        string[] configYesNo = new string[] { "YES", "NO" };
        string[] rfPllMcs = new string[] { "Disable", "Init & Track Continuously" };
        string[] pllLabels = new string[] { "RF PLL" };
        string[] txAttenuationLabels = new string[] { "Tx1", "Tx2" };
        /// <summary>
        /// Six tracking calibration labels in this order: Rx1 QEC, Rx2 QEC, Tx1 LOL, Tx2 LOL, Tx1
        /// QEC, Tx2 QEC.
        /// </summary>
        string[] trackingCalLabels = new string[] { "Rx1 QEC", "Rx2 QEC", "Tx1 LOL", "Tx2 LOL", "Tx1 QEC", "Tx2 QEC" };
        /// <summary>
        /// Five init calibration labels. Index 2 is the internal Tx LOL entry and index 3 the
        /// external one.
        /// </summary>
        string[] calLabels = new string[] { "Rx QEC", "Tx QEC", "Internal Tx LOL", "External Tx LOL", "Rx Phase Correction" };
        /// <summary>
        /// Five row labels for the daughter card information, from PCB name through command server
        /// version.
        /// </summary>
        string[] daughterCardLabels = new string[] { "PCB NAME", "SERIAL #", "REF CLOCK FREQ.", "FPGA VERSION", "CMD_SERVER VERSION" };

        /// <summary>
        /// Members take the default values 0 to 3 in declaration order, so inserting or reordering
        /// members changes any integer they are cast to or compared with.
        /// </summary>
        private enum InitCalibrations { InitRxQEC, InitTxQEC, InitInternalLO, InitExternalLO };

        /// <summary>
        /// Header is 0 and UserSelection is 1 by default numbering.
        /// </summary>
        private enum CalibrationColumn { Header, UserSelection };

        /// <summary>
        /// Values run 0 to 2 in the order Rx only, Tx only and TDD.
        /// </summary>
        private enum Device { Rx_Only_9378_1, Tx_Only_9378_2, TDD_9379 };

        private enum rxConfig { Rx1Only, Rx2Only, Rx1AndRx2 };

        /// <summary>
        /// TxOff comes last, so its value is 3, after the three channel combinations 0 to 2.
        /// </summary>
        private enum txConfig { Tx1Only, Tx2Only, Tx1AndTx2, TxOff };

        /// <summary>
        /// Delegate shape for a handler that takes a channel number and a sampling frequency.
        /// </summary>
        private delegate void ConfigUpdateHandler(int channel, double samplingfreq);
        /// <summary>
        /// The three callback delegates each take one bool, even though the parameter is named
        /// text.
        /// </summary>
        private delegate void SetARMCheckBoxCallback(bool text);
        private delegate void SetMCSCheckBoxCallback(bool text);
        private delegate void SetPllsCheckBoxCallback(bool text);
        /// <summary>
        /// Public event delegate whose argument carries the observation selection string inside
        /// ValueChangedArgs.
        /// </summary>
        public delegate void ValueChangedEventHandler(object sender, ConfigPages.ValueChangedArgs e);

        /// <summary>
        /// Event arguments holding one string. It is set by the constructor but has a public
        /// setter, so a handler can change it after construction.
        /// </summary>
        public class ValueChangedArgs : EventArgs
        {
            public ValueChangedArgs(string ObsSelection)
            {
                _ObsSelection = ObsSelection;
            }

            public string _ObsSelection { get; set; }
        }

        /// <summary>
        /// Channel enable flags start false, so no Rx or Tx channel counts as selected until code
        /// sets them.
        /// </summary>
        private bool rxChannel1 = false;
        private bool rxChannel2 = false;

        private bool txChannel1 = false;
        private bool txChannel2 = false;

        private byte clkinput = 1;

        private int tabTxPos = 4;
        private int tabObsPos = 5;

        /// <summary>
        /// ulong is needed for an RF frequency in Hz because values above 4,294,967,295 Hz, about
        /// 4.29 GHz, do not fit in a uint. The kHz fields below fit in uint.
        /// </summary>
        private ulong rfPllFrequencyHz = 0;
        private uint deviceClockkHz = 0;
        private uint rxIqRatekHz = 0;
        private uint txIqRatekHz = 0;
        private uint obsRxIqRatekHz = 0;
        /// <summary>
        /// Starts at 1,500,000,000 Hz, which is 1.5 GHz.
        /// </summary>
        private ulong currentFrequencyHz = 1500000000;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both AGC helpers stay null until assigned, so code that uses them must first check that
        /// they exist.
        /// </summary>
        private RxAGCValues rxAGCValues = null;
        private AGCExtendedRules rxExtendedRules = null;

        //IP Address used to get DLL driver instance
        private System.Net.IPAddress tcp_ipAddress = null;

        /// <summary>
        /// The body is empty. The field initialisers above still run first, so the singleton
        /// references, filters and profile data objects exist once construction returns.
        /// </summary>
        public ConfigPages()
        {
        }

        #region xmlSaveLoadFunctions

        
        /// <summary>
        /// Root element name a setup file must carry. LoadXMLSettings compares the document element
        /// name with it before it reads any value.
        /// </summary>
        static string xmlHeaderString = "GUI_Setup";

        /// <summary>
        /// Applies one setup file to the page's controls. Values go into the controls only; this
        /// method keeps no separate copy of them. If it fails partway, controls already set keep
        /// their loaded values, because nothing is rolled back.
        /// </summary>
        private void LoadXMLSettings()
        {
            string fileName = String.Empty;
            string fileLocation = String.Empty;
            string rxSelection = String.Empty;
            string txSelection = String.Empty;

            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entity files that the XML
            // refers to.
            doc.XmlResolver = null;

            OpenFileDialog fileDialog = new OpenFileDialog();

            //Set file type to only load xml documents
            fileDialog.Filter = "xml Files (.xml)|*.xml";
            fileDialog.Title = "Load GUI Setup File";
            // FilterIndex is 1-based, so 1 selects the first and only filter entry, showing just
            // .xml files.
            fileDialog.FilterIndex = 1;
            // With single selection, FileName holds exactly one path.
            fileDialog.Multiselect = false;

            // Cancelling the dialog leaves every control unchanged and shows no message.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // A malformed file or a read error throws here and goes straight to the outer
                    // catch, so no control is changed in that case.
                    doc.Load(fileDialog.FileName);

                    // Check if the xml file is valid.
                    try
                    {
                        // If StringCompare throws, this catch rethrows the exception unchanged. It
                        // then reaches the outer handler and stops loading before any control is
                        // touched.
                        StringCompare(doc.DocumentElement.Name, ConfigPages.xmlHeaderString);
                    }
                    catch
                    {
                        throw ;
                    }

                    try
                    {
                        // SelectSingleNode with a bare name matches only a direct child of the
                        // root. A missing element gives null, so reading InnerText throws and the
                        // catch picks index 0. Text that matches no combo item does not throw, so
                        // it never reaches the fallback.
                        XmlNode device = doc.DocumentElement.SelectSingleNode("Device");
                        cbDevice.SelectedItem = device.InnerText;
                    }
                    catch
                    {
                        // If the combo box has no items, setting index 0 throws
                        // ArgumentOutOfRangeException. That escapes to the outer catch and ends
                        // loading with the corrupt-file message.
                        cbDevice.SelectedIndex = 0;
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("DeviceClock");
                        cbDeviceClock.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbDeviceClock.SelectedIndex = 0;
                    }

                    try
                    {
                        // The same read-or-default pattern repeats for each combo box below. The
                        // local name pllclock is reused for every element and has no link to the
                        // value it holds.
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("TxChannel");
                        cbTxChanSel.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbTxChanSel.SelectedIndex = 0;
                    }


                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("TxProfile");
                        cbTxProfileSelect.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbTxProfileSelect.SelectedIndex = 0;
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("ObsProfile");
                        cbObsProfileSelect.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbObsProfileSelect.SelectedIndex = 0;
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("RxChannel");
                        cbRxChanSel.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbRxChanSel.SelectedIndex = 0;
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("RxProfile");
                        cbRxProfileSelect.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbRxProfileSelect.SelectedIndex = 0;
                    }

                    try
                    {
                        // TryParse only checks that the text is numeric. The original text, not
                        // the parsed number, is stored. For example "2400.5" is kept as is, "abc"
                        // becomes "1800", and "1,800" passes under a culture using comma grouping
                        // and is stored with the comma.
                        XmlNode pllfrequency = doc.DocumentElement.SelectSingleNode("RxPllFreq");
                        double testvar;

                        if (!Double.TryParse(pllfrequency.InnerText, out testvar))
                        {
                            // The DataGridView indexer takes the column first and the row second,
                            // so [1, 0] is column 1 of the first row.
                            dgvFreqLO[1, 0].Value = "1800";
                        }
                        else
                        {
                            dgvFreqLO[1, 0].Value = pllfrequency.InnerText;
                        }

                    }
                    catch
                    {
                        // Reached when the element is missing, because the null node makes
                        // InnerText throw. That gives the same "1800" as non-numeric text.
                        dgvFreqLO[1, 0].Value = "1800";
                    }

                    try
                    {
                        XmlNode pllfrequency = doc.DocumentElement.SelectSingleNode("RxPllExtLo");
                        // This text is stored without any check. "NO" is used only when the
                        // element is absent, not when it holds an unexpected word.
                        dgvFreqLO[2, 0].Value = pllfrequency.InnerText;

                    }
                    catch
                    {
                        dgvFreqLO[2, 0].Value = "NO";
                    }

                    try
                    {
                        // Tx1 goes to row 0 and Tx2 to row 1 of the attenuation grid's column 1.
                        // Non-numeric or missing values become "0", and numeric text is stored
                        // unchanged.
                        XmlNode pllfrequency = doc.DocumentElement.SelectSingleNode("Tx1InitAttenuation");
                        double testvar;

                        if (!Double.TryParse(pllfrequency.InnerText, out testvar))
                        {
                            dgvTxAttenuation[1, 0].Value = "0";
                        }
                        else
                        {
                            dgvTxAttenuation[1, 0].Value = pllfrequency.InnerText;
                        }

                    }
                    catch
                    {
                        dgvTxAttenuation[1, 0].Value = "0";
                    }

                    try
                    {
                        // Same check as for Tx1, applied to row 1.
                        XmlNode pllfrequency = doc.DocumentElement.SelectSingleNode("Tx2InitAttenuation");
                        double testvar;

                        if (!Double.TryParse(pllfrequency.InnerText, out testvar))
                        {
                            dgvTxAttenuation[1, 1].Value = "0";
                        }
                        else
                        {
                            dgvTxAttenuation[1, 1].Value = pllfrequency.InnerText;
                        }

                    }
                    catch
                    {
                        dgvTxAttenuation[1, 1].Value = "0";
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("RxFramerSelection");
                        // The file's Rx and Tx key names differ from the control names:
                        // RxFramerSelection fills cbFramer, TxFramerSelection fills cbDeframer and
                        // ObsRxFramerSelection fills cbOrxFramer.
                        cbFramer.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbFramer.SelectedIndex = 0;
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("TxFramerSelection");
                        cbDeframer.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbDeframer.SelectedIndex = 0;
                    }

                    try
                    {
                        XmlNode pllclock = doc.DocumentElement.SelectSingleNode("ObsRxFramerSelection");
                        cbOrxFramer.SelectedItem = pllclock.InnerText;
                    }
                    catch
                    {
                        cbOrxFramer.SelectedIndex = 0;
                    }

                    #region External Sysref
                    try
                    {
                        XmlNode sysref = doc.DocumentElement.SelectSingleNode("UseExternalSysRef");
                        // Convert.ToBoolean on a string accepts only true or false,
                        // case-insensitive and with surrounding whitespace trimmed. "false"
                        // unchecks the box, while "0", "no" or a missing element throws and the
                        // catch checks it.
                        cbSysRef.Checked = Convert.ToBoolean(sysref.InnerText);
                    }
                    catch
                    {
                        cbSysRef.Checked = true;
                    }
                    #endregion





                    #region Framer Values
                    // Framer A values go into ucJesdConfig1, framer B into ucJesdConfig2, deframer
                    // A into ucJesdConfig3 and deframer B into ucJesdConfig4. In every one, lanes,
                    // scrambling and relink default to checked.
                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerALane0");
                        ucJesdConfig1.cbSelectedFrameLane0.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig1.cbSelectedFrameLane0.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerALane1");
                        ucJesdConfig1.cbSelectedFrameLane1.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig1.cbSelectedFrameLane1.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerALane2");
                        ucJesdConfig1.cbSelectedFrameLane2.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig1.cbSelectedFrameLane2.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerALane3");
                        ucJesdConfig1.cbSelectedFrameLane3.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig1.cbSelectedFrameLane3.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerAScrambling");
                        ucJesdConfig1.cbSelectedFrameScram.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig1.cbSelectedFrameScram.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerARelink");
                        ucJesdConfig1.cbSelectedFrameRelink.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig1.cbSelectedFrameRelink.Checked = true;
                    }

                    try
                    {
                        // The TryParse check lets through text that Convert.ToByte still rejects.
                        // "32.5" throws FormatException, and "300" or "-1" throws
                        // OverflowException. All of these land in the catch and give 32, so only
                        // whole numbers 0 to 255 are kept.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerAK");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            // Non-numeric text gets 32 here, the same value the catch uses, so
                            // every path except a valid byte ends at 32.
                            ucJesdConfig1.KValue = 32;
                        }
                        else
                        {
                            ucJesdConfig1.KValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig1.KValue = 32;
                    }

                    try
                    {
                        // The LMFC offset follows the same rules as K: a whole number from 0 to
                        // 255 is used, and anything else, including a missing element, becomes 32.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerAKOffset");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig1.LmfcOffsetValue = 32;
                        }
                        else
                        {
                            ucJesdConfig1.LmfcOffsetValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig1.LmfcOffsetValue = 32;
                    }

                    try
                    {
                        // Framer B repeats framer A's element set with a B in each name and writes
                        // into ucJesdConfig2.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBLane0");
                        ucJesdConfig2.cbSelectedFrameLane0.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig2.cbSelectedFrameLane0.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBLane1");
                        ucJesdConfig2.cbSelectedFrameLane1.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig2.cbSelectedFrameLane1.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBLane2");
                        ucJesdConfig2.cbSelectedFrameLane2.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig2.cbSelectedFrameLane2.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBLane3");
                        ucJesdConfig2.cbSelectedFrameLane3.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig2.cbSelectedFrameLane3.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBScrambling");
                        ucJesdConfig2.cbSelectedFrameScram.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig2.cbSelectedFrameScram.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBRelink");
                        ucJesdConfig2.cbSelectedFrameRelink.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig2.cbSelectedFrameRelink.Checked = true;
                    }

                    try
                    {
                        // Framer B's K goes through the same byte conversion, so for example "64"
                        // is kept and "64.0" falls back to 32.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBK");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig2.KValue = 32;
                        }
                        else
                        {
                            ucJesdConfig2.KValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig2.KValue = 32;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("FramerBKOffset");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig2.LmfcOffsetValue = 32;
                        }
                        else
                        {
                            ucJesdConfig2.LmfcOffsetValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig2.LmfcOffsetValue = 32;
                    }
                    #endregion


                    #region Deframer Values
                    // Deframer A mirrors the framer blocks and writes into ucJesdConfig3, with the
                    // same checked and 32 defaults.
                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerALane0");
                        ucJesdConfig3.cbSelectedFrameLane0.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig3.cbSelectedFrameLane0.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerALane1");
                        ucJesdConfig3.cbSelectedFrameLane1.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig3.cbSelectedFrameLane1.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerALane2");
                        ucJesdConfig3.cbSelectedFrameLane2.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig3.cbSelectedFrameLane2.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerALane3");
                        ucJesdConfig3.cbSelectedFrameLane3.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig3.cbSelectedFrameLane3.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerAScrambling");
                        ucJesdConfig3.cbSelectedFrameScram.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig3.cbSelectedFrameScram.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerARelink");
                        ucJesdConfig3.cbSelectedFrameRelink.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig3.cbSelectedFrameRelink.Checked = true;
                    }

                    try
                    {
                        // Same K handling as the framers: only text that Convert.ToByte accepts is
                        // used, otherwise 32.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerAK");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig3.KValue = 32;
                        }
                        else
                        {
                            ucJesdConfig3.KValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig3.KValue = 32;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerAKOffset");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig3.LmfcOffsetValue = 32;
                        }
                        else
                        {
                            ucJesdConfig3.LmfcOffsetValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig3.LmfcOffsetValue = 32;
                    }

                    // Deframer B writes into ucJesdConfig4. Its element names differ from deframer
                    // A's only by the letter B.
                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBLane0");
                        ucJesdConfig4.cbSelectedFrameLane0.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig4.cbSelectedFrameLane0.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBLane1");
                        ucJesdConfig4.cbSelectedFrameLane1.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig4.cbSelectedFrameLane1.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBLane2");
                        ucJesdConfig4.cbSelectedFrameLane2.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig4.cbSelectedFrameLane2.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBLane3");
                        ucJesdConfig4.cbSelectedFrameLane3.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig4.cbSelectedFrameLane3.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBScrambling");
                        ucJesdConfig4.cbSelectedFrameScram.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig4.cbSelectedFrameScram.Checked = true;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBRelink");
                        ucJesdConfig4.cbSelectedFrameRelink.Checked = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        ucJesdConfig4.cbSelectedFrameRelink.Checked = true;
                    }

                    try
                    {
                        // Deframer B's K and offset use the same 0 to 255 whole-number rule and
                        // the same default of 32.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBK");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig4.KValue = 32;
                        }
                        else
                        {
                            ucJesdConfig4.KValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig4.KValue = 32;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("DeframerBKOffset");
                        double testvar;

                        if (!Double.TryParse(frame.InnerText, out testvar))
                        {
                            ucJesdConfig4.LmfcOffsetValue = 32;
                        }
                        else
                        {
                            ucJesdConfig4.LmfcOffsetValue = Convert.ToByte(frame.InnerText);
                        }
                    }
                    catch
                    {
                        ucJesdConfig4.LmfcOffsetValue = 32;
                    }
                    #endregion

                    #region Calibrations
                    // Calibration flags default to false when missing or not true/false, unlike
                    // the JESD checkboxes, which default to checked.
                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("RxQECInit");
                        initCals1.InitCalsRxQEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        initCals1.InitCalsRxQEC_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("TxQECInit");
                        initCals1.InitCalsTxQEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        initCals1.InitCalsTxQEC_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("InternalTxLOLInit");
                        initCals1.InitCalsInTxLOL_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        initCals1.InitCalsInTxLOL_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("ExternalTxLOLInit");
                        initCals1.InitCalsExTxLOL_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        initCals1.InitCalsExTxLOL_value = false;
                    }

                    try
                    {
                        // Tracking calibration flags go into trackingCals1 and follow the same
                        // Convert.ToBoolean rule, each falling back to false on its own.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Rx1QECTrack");
                        trackingCals1.TrkCalsRx1QEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsRx1QEC_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Rx2QECTrack");
                        trackingCals1.TrkCalsRx2QEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsRx2QEC_value = false;
                    }

                    try
                    {
                        // The Hd2 flags for Rx1 and Rx2 are read the same way as the QEC flags,
                        // with false as the fallback.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Rx1Hd2Track");
                        trackingCals1.TrkCalsRx1Hd2_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsRx1Hd2_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Rx2Hd2Track");
                        trackingCals1.TrkCalsRx2Hd2_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsRx2Hd2_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Tx1QECTrack");
                        trackingCals1.TrkCalsTx1QEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsTx1QEC_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Tx2QECTrack");
                        trackingCals1.TrkCalsTx2QEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsTx2QEC_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Tx1LOLTrack");
                        trackingCals1.TrkCalsTx1LOL_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsTx1LOL_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Tx2LOLTrack");
                        trackingCals1.TrkCalsTx2LOL_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsTx2LOL_value = false;
                    }


                    try
                    {
                        // The observation Rx QEC tracking flags are the last values read. Each
                        // still falls back to false on its own.
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Orx1QECTrack");
                        trackingCals1.TrkCalsOrx1QEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsOrx1QEC_value = false;
                    }

                    try
                    {
                        XmlNode frame = doc.DocumentElement.SelectSingleNode("Orx2QECTrack");
                        trackingCals1.TrkCalsOrx2QEC_value = Convert.ToBoolean(frame.InnerText);
                    }
                    catch
                    {
                        trackingCals1.TrkCalsOrx2QEC_value = false;
                    }
                    #endregion

                    // Shown whenever the blocks above finish, even if some or every value fell
                    // back to its default. A file with the right root and no children still
                    // reports success.
                    MessageBox.Show("Setup loaded successfully", "Load Settings", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                catch 
                {

                    // Catches a failed load, a rethrown header check or an exception from a
                    // fallback assignment. Controls already filled before the failure keep their
                    // new values.
                    MessageBox.Show("XML Setup File is corrupt", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }

        }

        #endregion

    }
}
