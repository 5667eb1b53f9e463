using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AdiCmdServerClient;

namespace ProfileLUT
{
    /// <summary>A profile of one direction as the look-up table lists it.</summary>
    public class ProfileItem
    {
        public string Name { get; set; }

        /// <summary>The device clocks (MHz) it is offered at, separated by spaces.</summary>
        public string DeviceClocks { get; set; }

        /// <summary>IQ data rate in MHz.</summary>
        public double IQDataRate { get; set; }
    }

    /// <summary>
    /// The look-up table of the profiles in Resources/Profiles.txt: sections [Rx], [Tx] or [ObsRx] of
    /// Key=Value lines named like the members of TaliseProfileData, plus DeviceClocks.
    /// </summary>
    public class Profile
    {
        public enum DIRECTION { RX, TX, OBS }

        internal const string FileName = "Profiles.txt";
        internal const string KindKey = "";
        private static readonly string[] kinds = { "Rx", "Tx", "ObsRx" };
        private static Profile instance;
        private readonly List<Dictionary<string, string>> sections;

        public static Profile Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Profile();
                }
                return instance;
            }
        }

        /// <summary>For each profile, the device clocks it is offered at, as in the file: "122.88 245.76".</summary>
        public List<string> DeviceClocks { get; private set; }

        /// <summary>The profiles of the last PopulateProfileMembers call of each direction.</summary>
        public List<ProfileItem> RxProfile { get; private set; }
        public List<ProfileItem> TxProfile { get; private set; }
        public List<ProfileItem> ObsRxProfile { get; private set; }

        private Profile()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", FileName);
            sections = File.Exists(file) ? ReadSections(file) : new List<Dictionary<string, string>>();
            DeviceClocks = sections.Select(s => string.Join(" ", DeviceClocksOf(s))).ToList();
            RxProfile = new List<ProfileItem>();
            TxProfile = new List<ProfileItem>();
            ObsRxProfile = new List<ProfileItem>();
        }

        /// <summary>Fills the direction's list (0 Rx, 1 Tx, 2 ORx) with the profile of that name; an unknown name leaves it empty.</summary>
        public void PopulateProfileMembers(string profileName, byte direction)
        {
            List<ProfileItem> list = direction == (byte)DIRECTION.RX ? RxProfile : direction == (byte)DIRECTION.TX ? TxProfile : ObsRxProfile;
            list.Clear();
            list.AddRange(Items(direction).Where(p => p.Name == profileName));
        }

        /// <summary>The names of the direction's profiles offered at a device clock such as "245.76MHz".</summary>
        public List<string> ProfileNames(DIRECTION direction, string deviceClock)
        {
            string mhz = deviceClock.Replace("MHz", string.Empty).Trim();
            return Items((byte)direction).Where(p => p.DeviceClocks.Split(' ').Contains(mhz)).Select(p => p.Name).ToList();
        }

        private IEnumerable<ProfileItem> Items(byte direction)
        {
            return sections.Where(s => s[KindKey] == kinds[direction]).Select(s => new ProfileItem
            {
                Name = s["ProfileName"],
                DeviceClocks = string.Join(" ", DeviceClocksOf(s)),
                IQDataRate = ToProfileData(s).IqRate_kHz / 1000.0
            });
        }

        internal static IEnumerable<string> DeviceClocksOf(Dictionary<string, string> section)
        {
            string clocks;
            return section.TryGetValue("DeviceClocks", out clocks) ? clocks.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        }

        /// <summary>
        /// Reads a profile file: a "[Kind]" line starts a section (its kind is kept under KindKey),
        /// "Key=Value" lines fill it, blank lines and lines starting with '#' are skipped.
        /// </summary>
        internal static List<Dictionary<string, string>> ReadSections(string fileName)
        {
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    result.Add(new Dictionary<string, string> { { KindKey, line.Substring(1, line.Length - 2) } });
                }
                else if (line.Length > 0 && !line.StartsWith("#"))
                {
                    int equals = line.IndexOf('=');
                    if (equals < 0 || result.Count == 0)
                    {
                        throw new FormatException(fileName + ": '" + line + "' is neither a [section] nor a Key=Value line in one");
                    }
                    result[result.Count - 1][line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return result;
        }

        /// <summary>The section's values in a TaliseProfileData; a key that names no member of it throws.</summary>
        internal static TaliseProfileData ToProfileData(Dictionary<string, string> section)
        {
            TaliseProfileData profile = new TaliseProfileData();
            foreach (KeyValuePair<string, string> entry in section.Where(e => e.Key != KindKey && e.Key != "DeviceClocks"))
            {
                var property = typeof(TaliseProfileData).GetProperty(entry.Key);
                if (property == null)
                {
                    throw new FormatException("Unknown profile key " + entry.Key);
                }
                property.SetValue(profile, property.PropertyType.IsEnum
                    ? Enum.Parse(property.PropertyType, entry.Value)
                    : Convert.ChangeType(entry.Value, property.PropertyType, CultureInfo.InvariantCulture));
            }
            return profile;
        }
    }
}
