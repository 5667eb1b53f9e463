/*
 * Validates edits on the view held in ucAGC one named control at a time, comparing its value with
 * related controls read through the view's key-value dictionary. The outcome is shown by
 * recoloring controls, writing help text and enabling or disabling the Update and Save buttons.
 * IsValueOk picks the rule for a key and calls IsGreaterThen or IsLessThen, whose booleans go to
 * SetErrVisibility, which drives setError and remError. Those two share the errorKeys list, so the
 * buttons stay off until every flagged key has been cleared. ReCalcPmdMeasDurationUs rebuilds the
 * PMD duration choices from the profile's rates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Analog.LogWindow;
using AdiCmdServerClient;
using TaliseApiCommands;
using Analog.Generic;
using Analog.Views;

namespace Analog.Views
{
    //central for all rules and data checks for AGC Programming
    public class AGCExtendedRules
    {
        /// <summary>
        /// Used here only to log exceptions caught in IsValueOk.
        /// </summary>
        private Api apiCalls = Api.Instance;
        private Log LogErrors = Log.Instance;
        /// <summary>
        /// Supplies the rates and decimations used by CalcPmdMeasDurationInUs, and can be replaced
        /// through Profile.
        /// </summary>
        private TaliseProfileData _profile;
        /// <summary>
        /// Keys currently painted red. Each key appears at most once, and the Update and Save
        /// buttons come back on only when this list is empty.
        /// </summary>
        private List<string> errorKeys = new List<string>();

        /// <summary>
        /// Keys looked up in the view's dictionary. Most limits come as a dBFS name and a plain
        /// name, and each rule below is repeated for both.
        /// </summary>
        private const string APD_HIGH_THRESH_DBFS = "APD High Threshold [dBFS]";
        private const string APD_HIGH_THRESH = "APD High Threshold";
        private const string APD_LOW_THRESH_DBFS = "APD Low Threshold [dBFS]";
        private const string APD_LOW_THRESH = "APD Low Threshold";
        private const string HB2_HIGH_THRESH_DBFS = "HB2 High Thresh [dBFS]";
        private const string HB2_HIGH_THRESH = "HB2 High Thresh";
        private const string HB2_UNDER_RANGE_HIGH_POWER_THRESH_DBFS = "Under Range High Power Threshold [dBFS]";
        private const string HB2_UNDER_RANGE_HIGH_POWER_THRESH = "Under Range High Power Threshold";
        private const string HB2_UNDER_RANGE_LOW_POWER_THRESH_DBFS = "Under Range Low Power Threshold [dBFS]";
        private const string HB2_UNDER_RANGE_LOW_POWER_THRESH = "Under Range Low Power Threshold";
        private const string UNDER_0_POWER_THRESH_DBFS = "Upper 0 Power Thresh [dBFS]";
        private const string UNDER_1_POWER_THRESH_DBFS = "Upper 1 Power Thresh [dBFS]";
        private const string HB2_UNDER_RANGE_HIGH_THRESH_DBFS = "HB2 Under Range High Thresh [dBFS]";
        private const string HB2_UNDER_RANGE_HIGH_THRESH = "HB2 Under Range High Thresh";
        private const string HB2_UNDER_RANGE_MID_THRESH_DBFS = "HB2 Under Range Mid Threshold [dBFS]";
        private const string HB2_UNDER_RANGE_MID_THRESH = "HB2 Under Range Mid Threshold";
        private const string HB2_UNDER_RANGE_LOW_THRESH_DBFS = "HB2 Under Range Low Thresh [dBFS]";
        private const string HB2_UNDER_RANGE_LOW_THRESH = "HB2 Under Range Low Thresh";
        /// <summary>
        /// For each receiver, max gain index must be at least min gain index, and this is checked
        /// from whichever side was edited.
        /// </summary>
        private const string AGC_RX1_MAX_GAIN_INDEX = "AGC Rx1 Max Gain Index";
        private const string AGC_RX1_MIN_GAIN_INDEX = "AGC Rx1 Min Gain Index";
        private const string AGC_RX2_MAX_GAIN_INDEX = "AGC Rx2 Max Gain Index";
        private const string AGC_RX2_MIN_GAIN_INDEX = "AGC Rx2 Min Gain Index";
        /// <summary>
        /// The view whose dictionary, controls, help box and buttons every rule reads and writes.
        /// </summary>
        private AGC ucAGC;

        public AGCExtendedRules(AGC agc, TaliseProfileData profile)
        {
            ucAGC = agc;
            _profile = profile;
        }

        public TaliseProfileData Profile
        {
            get { return _profile; }
            // Replacing the profile changes what the next ReCalcPmdMeasDurationUs produces; it
            // does not rebuild the list by itself.
            set { _profile = value; }
        }

        /// <summary>
        /// Checks the control named keyValue against its paired limits, then recolors it and its
        /// partners. Only the first matching rule runs, except that an HB2 under-range high
        /// threshold not above HB2 High goes on to its order check against mid and low. A key with
        /// no rule falls through to the plain numeric check at the end. The result is shown only
        /// through colors, help text and button state: the method returns true in every path, even
        /// after an exception.
        /// </summary>
        public bool IsValueOk(string keyValue)
        {
            bool retl = true;
            try
            {
                string valueKey, refKeyLow , refKeySecLow;
                // 0 Thresholds
                valueKey = APD_HIGH_THRESH_DBFS;
                // Each branch names the edited key and its partner. HasKey skips a partner that is
                // not on the view, and a skipped partner counts as passing. For high -10 and low
                // -20, IsGreaterThen tests -10 >= -20, so it passes and both controls lose their
                // red.
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = APD_LOW_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }
                valueKey = APD_HIGH_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = APD_LOW_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }

                // Low is checked with IsLessThen against high, so equal values pass from either
                // side.
                valueKey = APD_LOW_THRESH_DBFS;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = APD_HIGH_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }
                valueKey = APD_LOW_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = APD_HIGH_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }

                // 1 Panel HB2 
                valueKey = HB2_HIGH_THRESH_DBFS;
                // HB2 High must be at least the under-range high threshold, and only that one
                // partner is recolored here.
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_HIGH_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }
                valueKey = HB2_HIGH_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_HIGH_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }

                valueKey = HB2_UNDER_RANGE_HIGH_THRESH_DBFS;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_HIGH_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    // On a pass this does not return: control falls through to the three-level
                    // order check below, which recolors the same key a second time.
                    if (!okLow) return true;
                }
                valueKey = HB2_UNDER_RANGE_HIGH_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_HIGH_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    if (!okLow) return true;
                }

                // Three-level order, high >= mid and high >= low, checked once the high threshold
                // is not above HB2 High. With high -6, mid -12, low -18 all pass. Raising mid to
                // -5 turns mid and high red.
                valueKey = HB2_UNDER_RANGE_HIGH_THRESH_DBFS;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_MID_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    refKeySecLow = HB2_UNDER_RANGE_LOW_THRESH_DBFS;
                    bool okLow2 = ucAGC.HasKey(refKeySecLow) ? IsGreaterThen(valueKey, refKeySecLow) : true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, refKeySecLow, okLow2);
                    return true;
                }
                valueKey = HB2_UNDER_RANGE_HIGH_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_MID_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    refKeySecLow = HB2_UNDER_RANGE_LOW_THRESH;
                    bool okLow2 = ucAGC.HasKey(refKeySecLow) ? IsGreaterThen(valueKey, refKeySecLow) : true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, refKeySecLow, okLow2);
                    return true;
                }

                // Mid must lie between low and high: at most high and at least low. A failure on
                // one side turns mid and that one partner red and clears the other partner.
                valueKey = HB2_UNDER_RANGE_MID_THRESH_DBFS;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_HIGH_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    refKeySecLow = HB2_UNDER_RANGE_LOW_THRESH_DBFS;
                    bool okLow2 = ucAGC.HasKey(refKeySecLow) ? IsGreaterThen(valueKey, refKeySecLow) : true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, refKeySecLow, okLow2);
                    return true;
                }
                valueKey = HB2_UNDER_RANGE_MID_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_HIGH_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    refKeySecLow = HB2_UNDER_RANGE_LOW_THRESH;
                    bool okLow2 = ucAGC.HasKey(refKeySecLow) ? IsGreaterThen(valueKey, refKeySecLow) : true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, refKeySecLow, okLow2);
                    return true;
                }

                // Low must be at most both mid and high.
                valueKey = HB2_UNDER_RANGE_LOW_THRESH_DBFS;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_MID_THRESH_DBFS;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    refKeySecLow = HB2_UNDER_RANGE_HIGH_THRESH_DBFS;
                    bool okLow2 = ucAGC.HasKey(refKeySecLow) ? IsLessThen(valueKey, refKeySecLow) : true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, refKeySecLow, okLow2);
                    return true;
                }
                valueKey = HB2_UNDER_RANGE_LOW_THRESH;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = HB2_UNDER_RANGE_MID_THRESH;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    refKeySecLow = HB2_UNDER_RANGE_HIGH_THRESH;
                    bool okLow2 = ucAGC.HasKey(refKeySecLow) ? IsLessThen(valueKey, refKeySecLow) : true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, refKeySecLow, okLow2);
                    return true;
                }


                // 8 Misc
                valueKey = AGC_RX1_MAX_GAIN_INDEX;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = AGC_RX1_MIN_GAIN_INDEX;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }

                valueKey = AGC_RX1_MIN_GAIN_INDEX;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = AGC_RX1_MAX_GAIN_INDEX;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }
                valueKey = AGC_RX2_MAX_GAIN_INDEX;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = AGC_RX2_MIN_GAIN_INDEX;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }
                valueKey = AGC_RX2_MIN_GAIN_INDEX;
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = AGC_RX2_MAX_GAIN_INDEX;
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }


                // PmdMeasDuration
                valueKey = "PMD Meas Duration [us]";
                if (keyValue.Equals(valueKey))
                {
                    // The current text is matched against the combo box items by exact string. It
                    // must therefore equal one of the rounded values that ReCalcPmdMeasDurationUs
                    // wrote.
                    string value = ucAGC.GetDictValue(valueKey).ToString();
                    // The cast expects the control for this key to be a ComboBox that holds
                    // AGCComboboxItem entries.
                    ComboBox cbox = (ComboBox)ucAGC.GetDictCtrl(valueKey);
                    ComboBox.ObjectCollection items = cbox.Items;
                    bool isOk = false;
                    foreach(AGCComboboxItem item in items)
                    {
                        if(item.Text == value)
                        {
                            isOk = true;
                            break;
                        }
                    }
                    // With no match, only this control is flagged: there is no partner and no
                    // change to the help text.
                    if (!isOk)
                        SetErrVisibility(valueKey, null, false, null, true);
                    else
                    {
                        refKeyLow = "AGC Gain Update Counter [us]";
                        // A listed duration must also be at most the AGC gain update counter.
                        bool okLow = ucAGC.HasKey(refKeyLow) ? IsLessThen(valueKey, refKeyLow) : true;
                        bool okLow2 = true;
                        SetErrVisibility(valueKey,refKeyLow , okLow, null, okLow2);
                    }


                    return true;
                }

                // Dynamically callculate PmdMeasDuration depending on Config
                valueKey = "PMD Meas Config";
                // There is no return here, so after the list is rebuilt the config key also goes
                // through the plain numeric check at the end.
                if (keyValue.Equals(valueKey))
                {
                    // Rebuilding selects index 0, so the duration chosen before is replaced
                    // whenever the config changes.
                    ReCalcPmdMeasDurationUs();
                }


                // Gain Timers
                valueKey = "AGC Gain Update Counter [us]";
                // This is the counterpart of the PMD duration rule: the counter must be at least
                // the duration.
                if (keyValue.Equals(valueKey))
                {
                    refKeyLow = "PMD Meas Duration [us]";
                    bool okLow = ucAGC.HasKey(refKeyLow) ? IsGreaterThen(valueKey, refKeyLow) : true;
                    bool okLow2 = true;
                    SetErrVisibility(valueKey, refKeyLow, okLow, null, okLow2);
                    return true;
                }

                // all others : accept only double values
                string newValue = ucAGC.GetDictValue(keyValue).ToString();
                double dNewValue = 0;
                bool isOk2 = double.TryParse(newValue, out dNewValue);
                bool okLow3 = true;
                SetErrVisibility(keyValue, null, isOk2, null, okLow3);
            }
            catch (Exception ex)
            {
                // The exception is logged and printed, and controls keep whatever colors were set
                // before it was thrown.
                apiCalls.API_LogGUIException(ex);
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, true);
            }

            return retl;
        }

        /// <summary>
        /// Refills the PMD Meas Duration combo box with the 16 durations for indexes 0 to 15 under
        /// the current PMD Meas Config, then selects the first one. Nothing happens when the view
        /// has no such control. The config value must parse as an int, or int.Parse throws.
        /// </summary>
        public void ReCalcPmdMeasDurationUs()
        {

            Control ctrl = ucAGC.GetDictCtrl("PMD Meas Duration [us]");
            if (ctrl != null)
            {
                int pmdMeasConfig = int.Parse(ucAGC.GetDictValue("PMD Meas Config").ToString());
                ComboBox cmbBox = (ComboBox)ctrl;
                cmbBox.SuspendLayout();
                cmbBox.Items.Clear();
                // Item text and value are the same rounded number, for example 8.192 for index 10
                // at 250000 kHz with both decimations 2.
                for (int i = 0; i < 16; i++)
                {
                    double res = Math.Round(CalcPmdMeasDurationInUs(i, pmdMeasConfig), 3);
                    cmbBox.Items.Add(new AGCComboboxItem(res.ToString(), res));
                }
                // DropDownList keeps the user from typing a value that is not in the list.
                cmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbBox.FlatStyle = FlatStyle.Flat;
                cmbBox.SelectedIndex = 0;
                cmbBox.ResumeLayout();
                // Stores the refilled box back under its key in the view's dictionary.
                ucAGC.SetDictCtrl("PMD Meas Duration [us]", cmbBox);
            }
        }


        /// <summary>
        /// Returns, in microseconds, the length of 8 times 2^PmdMeasDuration samples at IqRate_kHz
        /// times FirDecimation times Hb1Decimation kHz. A config of 0 or below gives 0. Above 1,
        /// the result is multiplied back by both decimations, which leaves 8 times 2^n times 1000
        /// divided by IqRate_kHz.
        /// </summary>
        public double CalcPmdMeasDurationInUs(int PmdMeasDuration, int pmdMeasConfig)
        {
            double res = 0;
            if (pmdMeasConfig > 0)
            {
                // Example: IqRate_kHz 250000 with both decimations 2 gives a divisor of 1000000,
                // so index 0 is 0.008 us and index 10 is 8192000 / 1000000 = 8.192 us.
                res = 8 * Math.Pow(2, PmdMeasDuration) * 1000 / (Profile.IqRate_kHz * Profile.FirDecimation * Profile.Hb1Decimation);

                if (pmdMeasConfig > 1)
                {
                    // With the same profile, config 2 turns 8.192 into 8.192 times 4 = 32.768 us.
                    res *= Profile.FirDecimation * Profile.Hb1Decimation;
                }

            }

            return res;
        }

        /// <summary>
        /// True when the ValueKey value is greater than or equal to the refKey value, so equal
        /// values pass. A non-numeric ValueKey returns false with no help text. refKey must parse,
        /// or float.Parse throws into the caller's catch.
        /// </summary>
        bool IsGreaterThen(string ValueKey, string refKey)
        {
            bool isGreater = false;
            string value = ucAGC.GetDictValue(ValueKey).ToString();
            float fNewValue = 0;
            if (float.TryParse(value, out fNewValue))
            {
                float fRef = float.Parse(ucAGC.GetDictValue(refKey).ToString());
                isGreater = ((fNewValue) >= fRef);
                if (!isGreater)
                {
                    // Only a failure writes help text; a pass leaves any earlier text in place.
                    ucAGC.tbxHelp.Text = ValueKey + " must be Greater than " + refKey;
                }
            }
            return isGreater;
        }
        /// <summary>
        /// Same test on numbers the caller already has, without reading the dictionary.
        /// </summary>
        bool IsGreaterThen(string ValueKey, double value, string refKey, double refValue)
        {
            bool isGreater = (value >= refValue);
            if (!isGreater)
            {
                ucAGC.tbxHelp.Text = ValueKey + " must be Greater than " + refKey;
            }
            return isGreater;
        }
        /// <summary>
        /// Mirror of IsGreaterThen using &lt;=: true when the value is equal or smaller, and false
        /// with no help text when the value is not a float.
        /// </summary>
        bool IsLessThen(string ValueKey,  string refKey)
        {
            bool isSmaller = false;
            string value = ucAGC.GetDictValue(ValueKey).ToString();
            float fNewValue = 0;
            if (float.TryParse(value, out fNewValue))
            {
                float fRef = float.Parse(ucAGC.GetDictValue(refKey).ToString());
                 isSmaller = ((fNewValue) <= fRef);
                if (!isSmaller)
                {
                    ucAGC.tbxHelp.Text = ValueKey + " must be Less than " + refKey;
                }
            }
            return isSmaller;
        }

        /// <summary>
        /// Double-value mirror of the IsGreaterThen overload above.
        /// </summary>
        bool IsLessThen(string ValueKey, double value, string refKey, double refValue)
        {
            bool isSmaller = (value <= refValue);
            if (!isSmaller)
            {
                ucAGC.tbxHelp.Text = ValueKey + " must be Less than " + refKey;
            }
            return isSmaller;
        }

        /// <summary>
        /// Colors the key from both results and each partner from its own result. The key is
        /// cleared only when both pass and is red otherwise; partners missing from the view are
        /// skipped. Example: mid above high gives refOk false and secOk true, so mid and high turn
        /// red and low is cleared.
        /// </summary>
        private void SetErrVisibility(string key, string refKey, bool refOk, string refKeySec, bool secOk)
        {
            if (refOk & secOk)
            {
                remError(key);
                // refKey may be null here, and remError ignores null.
                remError(refKey);
            }
            else
                setError(key);

            if(refKey != null && ucAGC.HasKey(refKey))
            {
                if (refOk)
                    remError(refKey);
                else
                    setError(refKey);
            }
            if (refKeySec != null && ucAGC.HasKey(refKeySec))
            {
                if (secOk)
                    remError(refKeySec);
                else
                    setError(refKeySec);
            }

        }
        /// <summary>
        /// Records the key once, disables Update and Save, and paints the key red.
        /// </summary>
        private void setError(string key)
        {
            if (key!= null)
            {
                if (!errorKeys.Contains(key))
                    errorKeys.Add(key);
                ucAGC.btnUpdate.Enabled = false;
                ucAGC.btnSave.Enabled = false;
                ucAGC.SetBgColor(key, Color.Red);
            }
        }
        /// <summary>
        /// Drops the key and re-enables the buttons if no key is still flagged. The key is painted
        /// yellow if the view reports it changed, white otherwise.
        /// </summary>
        private void remError(string key)
        {
            if (key != null)
            {
                if (errorKeys.Contains(key))
                    errorKeys.Remove(key);
                // This re-enables the buttons even for a key that was never flagged, as long as
                // the list is empty.
                if (errorKeys.Count == 0)
                {
                    ucAGC.btnUpdate.Enabled = true;
                    ucAGC.btnSave.Enabled = true;
                }
                if (ucAGC.HasChanged(key))
                    ucAGC.SetBgColor(key, Color.Yellow);
                else
                    ucAGC.SetBgColor(key, Color.White);
            }
        }

    }
}
