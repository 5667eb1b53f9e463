-- Table AGC of Talise.db: the rows of the Rx AGC settings grid (see AGC_DAL.cs). The flag
-- columns say in which level/mode a row shows: 1 editable, 2 shown greyed (advanced only), 0 hidden.
-- DllAccess names the AGCValues field a row stands for; Image is a picture file under the program's folder. Built into Talise.db at build time.
DROP TABLE IF EXISTS AGC;
CREATE TABLE AGC (DisplayName TEXT PRIMARY KEY, CtrlType TEXT, CtrlValue REAL, Min REAL, Max REAL, CtrlDecPL INTEGER,
    DispOrder INTEGER, BasicManual INTEGER, BasicPeak INTEGER, BasicPower INTEGER, AdvancedManual INTEGER,
    AdvancedPeak INTEGER, AdvancedPower INTEGER, HelpText TEXT, Image TEXT, DllAccess TEXT);
INSERT INTO AGC VALUES
('AGC Rx1 Max Gain Index', 'NumericUpDown', 255, 0, 255, 0, 1, 1, 1, 1, 1, 1, 1, 'Highest gain index the AGC may use on Rx1.', 'Resources/AGC/gain.png', 'agcRx1MaxGainIndex'),
('AGC Rx1 Min Gain Index', 'NumericUpDown', 195, 0, 255, 0, 2, 1, 1, 1, 1, 1, 1, 'Lowest gain index the AGC may use on Rx1.', 'Resources/AGC/gain.png', 'agcRx1MinGainIndex'),
('AGC Rx2 Max Gain Index', 'NumericUpDown', 255, 0, 255, 0, 3, 1, 1, 1, 1, 1, 1, 'Highest gain index the AGC may use on Rx2.', 'Resources/AGC/gain.png', 'agcRx2MaxGainIndex'),
('AGC Rx2 Min Gain Index', 'NumericUpDown', 195, 0, 255, 0, 4, 1, 1, 1, 1, 1, 1, 'Lowest gain index the AGC may use on Rx2.', 'Resources/AGC/gain.png', 'agcRx2MinGainIndex'),
('AGC ObsRx Max Gain Index', 'NumericUpDown', 255, 0, 255, 0, 5, 1, 1, 1, 1, 1, 1, 'Highest gain index of the observation receiver.', 'Resources/AGC/gain.png', ''),
('AGC ObsRx Min Gain Index', 'NumericUpDown', 128, 0, 255, 0, 6, 1, 1, 1, 1, 1, 1, 'Lowest gain index of the observation receiver.', 'Resources/AGC/gain.png', ''),
('AGC Gain Update Counter [us]', 'NumericUpDown', 500, 1, 4194303, 0, 7, 0, 1, 1, 1, 1, 1, 'Time between gain updates in microseconds; not shorter than the power measurement duration.', '', 'agcGainUpdateCounter_us'),
('AGC Peak Wait Time', 'NumericUpDown', 2, 0, 31, 0, 8, 0, 1, 0, 0, 1, 2, 'AGC clock cycles to wait before a gain change after a peak.', '', 'agcPeakWaitTime'),
('Slow Loop Settling Delay', 'NumericUpDown', 16, 0, 127, 0, 9, 0, 0, 0, 0, 1, 1, 'Settling delay of the slow loop after a gain change.', '', 'agcSlowLoopSettlingDelay'),
('APD High Threshold [dBFS]', 'NumericUpDown', -2.910, -34, 0, 3, 10, 0, 1, 0, 0, 1, 2, 'Analog peak detector upper threshold in dBFS; not below the low threshold.', 'Resources/AGC/apd.png', 'apdHighThreshDBFS'),
('APD High Threshold', 'NumericUpDown', 37, 0, 255, 0, 11, 0, 0, 0, 0, 1, 2, 'Analog peak detector upper threshold (register value).', 'Resources/AGC/apd.png', 'apdHighThresh'),
('APD Low Threshold [dBFS]', 'NumericUpDown', -5.879, -34, 0, 3, 12, 0, 1, 0, 0, 1, 2, 'Analog peak detector lower threshold in dBFS; not above the high threshold.', 'Resources/AGC/apd.png', 'apdLowThreshDBFS'),
('APD Low Threshold', 'NumericUpDown', 26, 0, 255, 0, 13, 0, 0, 0, 0, 1, 2, 'Analog peak detector lower threshold (register value).', 'Resources/AGC/apd.png', 'apdLowThresh'),
('HB2 High Thresh [dBFS]', 'NumericUpDown', -2.01, -50, 0, 2, 14, 0, 1, 0, 0, 1, 2, 'Half-band 2 overload upper threshold in dBFS.', 'Resources/AGC/hb2.png', 'hb2HighThreshDBFS'),
('HB2 High Thresh', 'NumericUpDown', 203, 0, 255, 0, 15, 0, 0, 0, 0, 1, 2, 'Half-band 2 overload upper threshold (register value).', 'Resources/AGC/hb2.png', 'hb2HighThresh'),
('HB2 Under Range High Thresh [dBFS]', 'NumericUpDown', -6.02, -50, 0, 2, 16, 0, 1, 0, 0, 1, 2, 'Half-band 2 under-range high threshold in dBFS.', 'Resources/AGC/hb2.png', 'hb2UnderRangeHighThreshDBFS'),
('HB2 Under Range High Thresh', 'NumericUpDown', 128, 0, 255, 0, 17, 0, 0, 0, 0, 1, 2, 'Half-band 2 under-range high threshold (register value).', 'Resources/AGC/hb2.png', 'hb2UnderRangeHighThresh'),
('HB2 Under Range Mid Threshold [dBFS]', 'NumericUpDown', -8.16, -50, 0, 2, 18, 0, 0, 0, 0, 1, 2, 'Half-band 2 under-range mid threshold in dBFS.', 'Resources/AGC/hb2.png', 'hb2UnderRangeMidThreshDBFS'),
('HB2 Under Range Mid Threshold', 'NumericUpDown', 100, 0, 255, 0, 19, 0, 0, 0, 0, 1, 2, 'Half-band 2 under-range mid threshold (register value).', 'Resources/AGC/hb2.png', 'hb2UnderRangeMidThresh'),
('HB2 Under Range Low Thresh [dBFS]', 'NumericUpDown', -10.1, -50, 0, 2, 20, 0, 1, 0, 0, 1, 2, 'Half-band 2 under-range low threshold in dBFS.', 'Resources/AGC/hb2.png', 'hb2UnderRangeLowThreshDBFS'),
('HB2 Under Range Low Thresh', 'NumericUpDown', 80, 0, 255, 0, 21, 0, 0, 0, 0, 1, 2, 'Half-band 2 under-range low threshold (register value).', 'Resources/AGC/hb2.png', 'hb2UnderRangeLowThresh'),
('PMD Meas Config', 'NumericUpDown', 1, 0, 3, 0, 22, 0, 0, 1, 0, 2, 1, 'Where the power measurement is taken; it sets the durations offered below.', '', ''),
('PMD Meas Duration [us]', 'ComboBox', 0, 0, 15, 0, 23, 0, 0, 1, 0, 2, 1, 'Power measurement duration; not longer than the gain update counter.', '', 'powerMeasurementDuration'),
('Upper 0 Power Thresh [dBFS]', 'NumericUpDown', -10, -50, 0, 0, 24, 0, 0, 1, 0, 2, 1, 'Power detector upper threshold 0 in dBFS.', 'Resources/AGC/power.png', 'upper0PowerThreshDBFS'),
('Upper 1 Power Thresh [dBFS]', 'NumericUpDown', -8, -50, 0, 0, 25, 0, 0, 1, 0, 2, 1, 'Power detector upper threshold 1 in dBFS.', 'Resources/AGC/power.png', 'upper1PowerThreshDBFS'),
('Under Range High Power Threshold [dBFS]', 'NumericUpDown', -15, -50, 0, 0, 26, 0, 0, 1, 0, 2, 1, 'Power detector under-range high threshold in dBFS.', 'Resources/AGC/power.png', 'underRangeHighPowerThreshDBFS'),
('Under Range High Power Threshold', 'NumericUpDown', 15, 0, 255, 0, 27, 0, 0, 0, 0, 2, 1, 'Power detector under-range high threshold (register value).', 'Resources/AGC/power.png', 'underRangeHighPowerThresh'),
('Under Range Low Power Threshold [dBFS]', 'NumericUpDown', -17, -50, 0, 0, 28, 0, 0, 1, 0, 2, 1, 'Power detector under-range low threshold in dBFS.', 'Resources/AGC/power.png', 'underRangeLowPowerThreshDBFS'),
('Under Range Low Power Threshold', 'NumericUpDown', 2, 0, 255, 0, 29, 0, 0, 0, 0, 2, 1, 'Power detector under-range low threshold (register value).', 'Resources/AGC/power.png', 'underRangeLowPowerThresh');
