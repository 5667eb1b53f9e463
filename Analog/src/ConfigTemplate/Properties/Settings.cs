/*
 * Declares the configuration view's settings as typed properties, each with a default written as
 * invariant text. FileSettingsProvider converts that text, or the text stored under the same name
 * in its file, to the property's type with that type's converter. Stored text that fails to
 * convert gives way to the default. Values come from the provider on the first access to any
 * setting and go back through SetPropertyValues when Save is called on the instance.
 */
using System.Configuration;

namespace ConfigTemplate.Properties
{
    /// <summary>
    /// The configuration view's user settings, kept by FileSettingsProvider so that they survive a restart.
    /// </summary>
    [SettingsProvider(typeof(FileSettingsProvider))]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a wrapper that locks every read and write of a setting, so several
        /// threads can share it; it is built once, when the class is initialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// This is the only instance exposed, so every caller sees the same values and the same
        /// unsaved changes.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The indexer key matches the property name, and the provider finds the value in its file
        /// by that name. Renaming a property leaves its stored value unread, and the property
        /// starts again from its default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool HigherPower { get { return ((bool)(this["HigherPower"])); } set { this["HigherPower"] = value; } }

        /// <summary>
        /// The value is stored as True or False. BooleanConverter reads either without regard to
        /// case; other text such as yes fails to convert and yields the default False.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DacBoost { get { return ((bool)(this["DacBoost"])); } set { this["DacBoost"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Rx1QECTracking { get { return ((bool)(this["Rx1QECTracking"])); } set { this["Rx1QECTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Rx2QECTracking { get { return ((bool)(this["Rx2QECTracking"])); } set { this["Rx2QECTracking"] = value; } }

        /// <summary>
        /// Of the flags whose names end in Tracking, only Rx1Hd2Tracking and Rx2Hd2Tracking start
        /// False.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Rx1Hd2Tracking { get { return ((bool)(this["Rx1Hd2Tracking"])); } set { this["Rx1Hd2Tracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Rx2Hd2Tracking { get { return ((bool)(this["Rx2Hd2Tracking"])); } set { this["Rx2Hd2Tracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Hd2PosNeg { get { return ((bool)(this["Hd2PosNeg"])); } set { this["Hd2PosNeg"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Tx1QECTracking { get { return ((bool)(this["Tx1QECTracking"])); } set { this["Tx1QECTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Tx2QECTracking { get { return ((bool)(this["Tx2QECTracking"])); } set { this["Tx2QECTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Tx1LOLTracking { get { return ((bool)(this["Tx1LOLTracking"])); } set { this["Tx1LOLTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Tx2LOLTracking { get { return ((bool)(this["Tx2LOLTracking"])); } set { this["Tx2LOLTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Orx1QECTracking { get { return ((bool)(this["Orx1QECTracking"])); } set { this["Orx1QECTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Orx2QECTracking { get { return ((bool)(this["Orx2QECTracking"])); } set { this["Orx2QECTracking"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseExtSysref { get { return ((bool)(this["UseExtSysref"])); } set { this["UseExtSysref"] = value; } }

        /// <summary>
        /// Byte settings go through ByteConverter, so a stored 300 or -1 fails to convert and this
        /// setting falls back to 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte DeviceClock { get { return ((byte)(this["DeviceClock"])); } set { this["DeviceClock"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte ObsRxChannel { get { return ((byte)(this["ObsRxChannel"])); } set { this["ObsRxChannel"] = value; } }

        /// <summary>
        /// RxChannel and TxChannel start at 2, while ObsRxChannel starts at 0; any byte in range
        /// loads with no further check.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public byte RxChannel { get { return ((byte)(this["RxChannel"])); } set { this["RxChannel"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2")]
        public byte TxChannel { get { return ((byte)(this["TxChannel"])); } set { this["TxChannel"] = value; } }

        /// <summary>
        /// All three profile selections start at 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte RxProfile { get { return ((byte)(this["RxProfile"])); } set { this["RxProfile"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte TxProfile { get { return ((byte)(this["TxProfile"])); } set { this["TxProfile"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte ObsProfile { get { return ((byte)(this["ObsProfile"])); } set { this["ObsProfile"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte RxFramer { get { return ((byte)(this["RxFramer"])); } set { this["RxFramer"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte TxFramer { get { return ((byte)(this["TxFramer"])); } set { this["TxFramer"] = value; } }

        /// <summary>
        /// OrxFramer alone starts at 1; RxFramer and TxFramer start at 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public byte OrxFramer { get { return ((byte)(this["OrxFramer"])); } set { this["OrxFramer"] = value; } }

        /// <summary>
        /// This value is kept as text, not a number. StringConverter passes any stored text through
        /// unchanged, so abc loads without error and never falls back to 2500.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2500")]
        public string TxPll { get { return ((string)(this["TxPll"])); } set { this["TxPll"] = value; } }

        /// <summary>
        /// This is also free text, loaded exactly as stored, so a stored no stays lower-case while
        /// the default is upper-case NO.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("NO")]
        public string TxPll_ExtLo { get { return ((string)(this["TxPll_ExtLo"])); } set { this["TxPll_ExtLo"] = value; } }

        /// <summary>
        /// Like the other string settings, the default Disable is returned as written.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Disable")]
        public string RfPllSync { get { return ((string)(this["RfPllSync"])); } set { this["RfPllSync"] = value; } }

        /// <summary>
        /// Nothing checks that this text is an address; the default is the IPv4 loopback address.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string TCPIPAddress { get { return ((string)(this["TCPIPAddress"])); } set { this["TCPIPAddress"] = value; } }

        /// <summary>
        /// Int32Converter accepts 70000 even though a TCP port stops at 65535; only text that is
        /// not a 32-bit integer falls back to 55555.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("55555")]
        public int TCPIPPort { get { return ((int)(this["TCPIPPort"])); } set { this["TCPIPPort"] = value; } }

        /// <summary>
        /// Each lane of each framer and deframer is a separate flag. Framer A starts with lanes 0
        /// and 1 on and framer B with lanes 2 and 3, so the two framers start on disjoint lanes.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FramerALane0 { get { return ((bool)(this["FramerALane0"])); } set { this["FramerALane0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FramerALane1 { get { return ((bool)(this["FramerALane1"])); } set { this["FramerALane1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FramerALane2 { get { return ((bool)(this["FramerALane2"])); } set { this["FramerALane2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FramerALane3 { get { return ((bool)(this["FramerALane3"])); } set { this["FramerALane3"] = value; } }

        /// <summary>
        /// Scrambling starts True and relink False for both framers and both deframers.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FramerAScrambling { get { return ((bool)(this["FramerAScrambling"])); } set { this["FramerAScrambling"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FramerARelink { get { return ((bool)(this["FramerARelink"])); } set { this["FramerARelink"] = value; } }

        /// <summary>
        /// K starts at 32 for all four links; being a byte, it cannot exceed 255, and stored text
        /// outside that range reverts to 32.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("32")]
        public byte JesdFramerAK { get { return ((byte)(this["JesdFramerAK"])); } set { this["JesdFramerAK"] = value; } }

        /// <summary>
        /// K offsets start at 0 and load like any byte, with no check against K.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte JesdFramerAKOffset { get { return ((byte)(this["JesdFramerAKOffset"])); } set { this["JesdFramerAKOffset"] = value; } }

        [UserScopedSetting, DefaultSettingValue("1")]
        public byte FramerASValue { get { return ((byte)(this["FramerASValue"])); } set { this["FramerASValue"] = value; } }

        /// <summary>
        /// Np starts at 16 and S at 1 for every link; the provider enforces no relation between
        /// them or with K.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("16")]
        public byte FramerANp { get { return ((byte)(this["FramerANp"])); } set { this["FramerANp"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FramerBLane0 { get { return ((bool)(this["FramerBLane0"])); } set { this["FramerBLane0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FramerBLane1 { get { return ((bool)(this["FramerBLane1"])); } set { this["FramerBLane1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FramerBLane2 { get { return ((bool)(this["FramerBLane2"])); } set { this["FramerBLane2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FramerBLane3 { get { return ((bool)(this["FramerBLane3"])); } set { this["FramerBLane3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FramerBScrambling { get { return ((bool)(this["FramerBScrambling"])); } set { this["FramerBScrambling"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FramerBRelink { get { return ((bool)(this["FramerBRelink"])); } set { this["FramerBRelink"] = value; } }

        [UserScopedSetting, DefaultSettingValue("32")]
        public byte JesdFramerBK { get { return ((byte)(this["JesdFramerBK"])); } set { this["JesdFramerBK"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte JesdFramerBKOffset { get { return ((byte)(this["JesdFramerBKOffset"])); } set { this["JesdFramerBKOffset"] = value; } }

        [UserScopedSetting, DefaultSettingValue("1")]
        public byte FramerBSValue { get { return ((byte)(this["FramerBSValue"])); } set { this["FramerBSValue"] = value; } }

        [UserScopedSetting, DefaultSettingValue("16")]
        public byte FramerBNp { get { return ((byte)(this["FramerBNp"])); } set { this["FramerBNp"] = value; } }

        /// <summary>
        /// Deframer A starts with all four lanes on and deframer B with none, unlike the framers,
        /// which split the lanes two and two.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeframerALane0 { get { return ((bool)(this["DeframerALane0"])); } set { this["DeframerALane0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeframerALane1 { get { return ((bool)(this["DeframerALane1"])); } set { this["DeframerALane1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeframerALane2 { get { return ((bool)(this["DeframerALane2"])); } set { this["DeframerALane2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeframerALane3 { get { return ((bool)(this["DeframerALane3"])); } set { this["DeframerALane3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeframerAScrambling { get { return ((bool)(this["DeframerAScrambling"])); } set { this["DeframerAScrambling"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DeframerARelink { get { return ((bool)(this["DeframerARelink"])); } set { this["DeframerARelink"] = value; } }

        [UserScopedSetting, DefaultSettingValue("32")]
        public byte JesdDeframerAK { get { return ((byte)(this["JesdDeframerAK"])); } set { this["JesdDeframerAK"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte JesdDeframerAKOffset { get { return ((byte)(this["JesdDeframerAKOffset"])); } set { this["JesdDeframerAKOffset"] = value; } }

        [UserScopedSetting, DefaultSettingValue("1")]
        public byte DeframerASValue { get { return ((byte)(this["DeframerASValue"])); } set { this["DeframerASValue"] = value; } }

        [UserScopedSetting, DefaultSettingValue("16")]
        public byte DeframerANp { get { return ((byte)(this["DeframerANp"])); } set { this["DeframerANp"] = value; } }

        /// <summary>
        /// All four deframer B lanes start off, so with the defaults only deframer A has any lane
        /// enabled.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DeframerBLane0 { get { return ((bool)(this["DeframerBLane0"])); } set { this["DeframerBLane0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DeframerBLane1 { get { return ((bool)(this["DeframerBLane1"])); } set { this["DeframerBLane1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DeframerBLane2 { get { return ((bool)(this["DeframerBLane2"])); } set { this["DeframerBLane2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DeframerBLane3 { get { return ((bool)(this["DeframerBLane3"])); } set { this["DeframerBLane3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeframerBScrambling { get { return ((bool)(this["DeframerBScrambling"])); } set { this["DeframerBScrambling"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DeframerBRelink { get { return ((bool)(this["DeframerBRelink"])); } set { this["DeframerBRelink"] = value; } }

        [UserScopedSetting, DefaultSettingValue("32")]
        public byte JesdDeframerBK { get { return ((byte)(this["JesdDeframerBK"])); } set { this["JesdDeframerBK"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public byte JesdDeframerBKOffset { get { return ((byte)(this["JesdDeframerBKOffset"])); } set { this["JesdDeframerBKOffset"] = value; } }

        [UserScopedSetting, DefaultSettingValue("1")]
        public byte DeframerBSValue { get { return ((byte)(this["DeframerBSValue"])); } set { this["DeframerBSValue"] = value; } }

        [UserScopedSetting, DefaultSettingValue("16")]
        public byte DeframerBNp { get { return ((byte)(this["DeframerBNp"])); } set { this["DeframerBNp"] = value; } }

        /// <summary>
        /// DecimalConverter reads invariant text, so the separator is always a dot: 30.72 loads
        /// correctly even where the user's culture writes 30,72, and it is saved back the same way.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("30.72")]
        public decimal RefClk { get { return ((decimal)(this["RefClk"])); } set { this["RefClk"] = value; } }

        /// <summary>
        /// Decimal holds the written digits exactly, so 122.88 round-trips through the file without
        /// the binary rounding a double would bring.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("122.88")]
        public decimal Vcxo { get { return ((decimal)(this["Vcxo"])); } set { this["Vcxo"] = value; } }
    }
}
