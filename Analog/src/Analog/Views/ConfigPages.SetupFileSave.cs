/*
 * Saves the page's current GUI settings to an XML file the user picks, and supplies a
 * string-equality check that throws when two strings differ. SaveXMLSettings shows a save dialog
 * and then builds one flat XmlDocument in memory. Each setting becomes one child element under a
 * single root, taken from combo boxes, grid cells, check boxes, four JESD configuration controls
 * and the init and tracking calibration controls. Nothing touches disk until every value has been
 * read, and any exception along the way is reported through one generic error box. StringCompare
 * returns quietly on a match and leaves the caller to handle the exception otherwise.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;

using AdiCmdServerClient;
using TaliseStreamGen;
using Analog;

namespace Analog.Views
{
    public partial class ConfigPages : UserControl , IConfigInterface, IViewsInterface 
    {
        #region Save Settings function 
        /// <summary>
        /// Returns without writing anything or showing a message when the dialog is not confirmed
        /// with OK; otherwise it either saves every setting or shows the error box.
        /// </summary>
        private void SaveXMLSettings()
        {
            
            try
            {
                SaveFileDialog fileSave = new SaveFileDialog();
                fileSave.Filter = "xml Files (.xml)|*.xml";
                fileSave.Title = "Save GUI Setup To File";

                System.Windows.Forms.DialogResult result = fileSave.ShowDialog();

                if (result == DialogResult.OK)
                {
                    XmlDocument doc = new XmlDocument();
                    // AppendChild returns the node it added, so the cast gives the root element
                    // that every later setting hangs under; its tag name comes from
                    // xmlHeaderString, a member of this partial class.
                    XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement(xmlHeaderString));
                    // Each combo box must have a selection: a null SelectedItem throws here, the
                    // catch shows the error box, and no file is written because Save comes last.
                    root.AppendChild(doc.CreateElement("Device")).InnerText = cbDevice.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("DeviceClock")).InnerText = cbDeviceClock.SelectedItem.ToString();
                   
                    root.AppendChild(doc.CreateElement("TxChannel")).InnerText = cbTxChanSel.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("TxProfile")).InnerText = cbTxProfileSelect.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("ObsProfile")).InnerText = cbObsProfileSelect.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("RxChannel")).InnerText = cbRxChanSel.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("RxProfile")).InnerText = cbRxProfileSelect.SelectedItem.ToString();
                    // DataGridView indexing is [column, row], so both LO values come from the
                    // first row, in columns 1 and 2.
                    root.AppendChild(doc.CreateElement("RxPllFreq")).InnerText = dgvFreqLO[1, 0].Value.ToString();
                    root.AppendChild(doc.CreateElement("RxPllExtLo")).InnerText = dgvFreqLO[2, 0].Value.ToString();

                    // Both attenuations come from column 1, with Tx1 in row 0 and Tx2 in row 1; an
                    // empty cell Value throws and aborts the save like a missing selection.
                    root.AppendChild(doc.CreateElement("Tx1InitAttenuation")).InnerText = dgvTxAttenuation[1, 0].Value.ToString();
                    root.AppendChild(doc.CreateElement("Tx2InitAttenuation")).InnerText = dgvTxAttenuation[1, 1].Value.ToString();
              
                    root.AppendChild(doc.CreateElement("RxFramerSelection")).InnerText = cbFramer.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("TxFramerSelection")).InnerText = cbDeframer.SelectedItem.ToString();
                    root.AppendChild(doc.CreateElement("ObsRxFramerSelection")).InnerText = cbOrxFramer.SelectedItem.ToString();

                    // Boolean.ToString writes "True" or "False", so check-box settings are stored
                    // as those capitalised words.
                    root.AppendChild(doc.CreateElement("UseExternalSysRef")).InnerText = cbSysRef.Checked.ToString();


                    // The four JESD controls map in order: ucJesdConfig1 to FramerA, ucJesdConfig2
                    // to FramerB, ucJesdConfig3 to DeframerA and ucJesdConfig4 to DeframerB. Each
                    // block writes the same eight elements in the same order: four lane flags,
                    // scrambling, relink, K and the K offset.
                    root.AppendChild(doc.CreateElement("FramerALane0")).InnerText = ucJesdConfig1.cbSelectedFrameLane0.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerALane1")).InnerText = ucJesdConfig1.cbSelectedFrameLane1.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerALane2")).InnerText = ucJesdConfig1.cbSelectedFrameLane2.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerALane3")).InnerText = ucJesdConfig1.cbSelectedFrameLane3.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerAScrambling")).InnerText = ucJesdConfig1.cbSelectedFrameScram.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerARelink")).InnerText = ucJesdConfig1.cbSelectedFrameRelink.Checked.ToString();
                    // K and its offset are written with their own types' ToString, so their text
                    // form depends on how KValue and LmfcOffsetValue are declared.
                    root.AppendChild(doc.CreateElement("FramerAK")).InnerText = ucJesdConfig1.KValue.ToString();
                    root.AppendChild(doc.CreateElement("FramerAKOffset")).InnerText = ucJesdConfig1.LmfcOffsetValue.ToString();

                    root.AppendChild(doc.CreateElement("FramerBLane0")).InnerText = ucJesdConfig2.cbSelectedFrameLane0.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerBLane1")).InnerText = ucJesdConfig2.cbSelectedFrameLane1.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerBLane2")).InnerText = ucJesdConfig2.cbSelectedFrameLane2.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerBLane3")).InnerText = ucJesdConfig2.cbSelectedFrameLane3.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerBScrambling")).InnerText = ucJesdConfig2.cbSelectedFrameScram.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerBRelink")).InnerText = ucJesdConfig2.cbSelectedFrameRelink.Checked.ToString();
                    root.AppendChild(doc.CreateElement("FramerBK")).InnerText = ucJesdConfig2.KValue.ToString();
                    root.AppendChild(doc.CreateElement("FramerBKOffset")).InnerText = ucJesdConfig2.LmfcOffsetValue.ToString();
 

                    // Deframer blocks reuse the framer element pattern with a "Deframer" prefix,
                    // read from the third and fourth JESD controls.
                    root.AppendChild(doc.CreateElement("DeframerALane0")).InnerText = ucJesdConfig3.cbSelectedFrameLane0.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerALane1")).InnerText = ucJesdConfig3.cbSelectedFrameLane1.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerALane2")).InnerText = ucJesdConfig3.cbSelectedFrameLane2.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerALane3")).InnerText = ucJesdConfig3.cbSelectedFrameLane3.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerAScrambling")).InnerText = ucJesdConfig3.cbSelectedFrameScram.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerARelink")).InnerText = ucJesdConfig3.cbSelectedFrameRelink.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerAK")).InnerText = ucJesdConfig3.KValue.ToString();
                    root.AppendChild(doc.CreateElement("DeframerAKOffset")).InnerText = ucJesdConfig3.LmfcOffsetValue.ToString();

                    root.AppendChild(doc.CreateElement("DeframerBLane0")).InnerText = ucJesdConfig4.cbSelectedFrameLane0.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBLane1")).InnerText = ucJesdConfig4.cbSelectedFrameLane1.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBLane2")).InnerText = ucJesdConfig4.cbSelectedFrameLane2.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBLane3")).InnerText = ucJesdConfig4.cbSelectedFrameLane3.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBScrambling")).InnerText = ucJesdConfig4.cbSelectedFrameScram.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBRelink")).InnerText = ucJesdConfig4.cbSelectedFrameRelink.Checked.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBK")).InnerText = ucJesdConfig4.KValue.ToString();
                    root.AppendChild(doc.CreateElement("DeframerBKOffset")).InnerText = ucJesdConfig4.LmfcOffsetValue.ToString();

                    // Initial calibration flags all come from the single initCals1 control, one
                    // element per calibration.
                    root.AppendChild(doc.CreateElement("RxQECInit")).InnerText = initCals1.InitCalsRxQEC_value.ToString();
                    root.AppendChild(doc.CreateElement("TxQECInit")).InnerText = initCals1.InitCalsTxQEC_value.ToString();
                    root.AppendChild(doc.CreateElement("InternalTxLOLInit")).InnerText = initCals1.InitCalsInTxLOL_value.ToString();
                    root.AppendChild(doc.CreateElement("ExternalTxLOLInit")).InnerText = initCals1.InitCalsExTxLOL_value.ToString();

                    // Tracking calibrations all come from trackingCals1, with separate elements
                    // per channel: Rx1/Rx2, Tx1/Tx2 and Orx1/Orx2.
                    root.AppendChild(doc.CreateElement("Rx1QECTrack")).InnerText = trackingCals1.TrkCalsRx1QEC_value.ToString();
                    root.AppendChild(doc.CreateElement("Rx2QECTrack")).InnerText = trackingCals1.TrkCalsRx2QEC_value.ToString();
                    root.AppendChild(doc.CreateElement("Rx1Hd2Track")).InnerText = trackingCals1.TrkCalsRx1Hd2_value.ToString();
                    root.AppendChild(doc.CreateElement("Rx2Hd2Track")).InnerText = trackingCals1.TrkCalsRx2Hd2_value.ToString();

                    root.AppendChild(doc.CreateElement("Tx1QECTrack")).InnerText = trackingCals1.TrkCalsTx1QEC_value.ToString();
                    root.AppendChild(doc.CreateElement("Tx2QECTrack")).InnerText = trackingCals1.TrkCalsTx2QEC_value.ToString();
                    root.AppendChild(doc.CreateElement("Tx1LOLTrack")).InnerText = trackingCals1.TrkCalsTx1LOL_value.ToString();
                    root.AppendChild(doc.CreateElement("Tx2LOLTrack")).InnerText = trackingCals1.TrkCalsTx2LOL_value.ToString();
                    root.AppendChild(doc.CreateElement("Orx1QECTrack")).InnerText = trackingCals1.TrkCalsOrx1QEC_value.ToString();
                    root.AppendChild(doc.CreateElement("Orx2QECTrack")).InnerText = trackingCals1.TrkCalsOrx2QEC_value.ToString();

                    // Saving to the chosen path replaces an existing file of that name; the
                    // dialog's overwrite prompt is the only confirmation the user gets.
                    doc.Save(fileSave.FileName);


                    // Shown only after Save returns, so this message means the whole document
                    // reached disk.
                    MessageBox.Show("Setup saved successfully", "Save Settings", MessageBoxButtons.OK, MessageBoxIcon.None);
                }

            }
            catch
            {
                // The bare catch takes every exception type, from the dialog, a null control value
                // or the file write, and drops its details, so the user sees the same text
                // whatever failed.
                MessageBox.Show("Error Saving Setup file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion


        /// <summary>
        /// Compares the two strings with the == operator, which is ordinal and case-sensitive:
        /// "True" against "true" throws, while two nulls or two equal strings return without
        /// effect. It produces no result, so callers learn of a mismatch only through the
        /// ArgumentException.
        /// </summary>
        private void StringCompare(string fromFile, string wantedString)
        {
            if (fromFile != wantedString)
            {
                throw new ArgumentException("the first argument cannot be less than the second");
            }
        }
    }
}
