using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Xml;

namespace ConfigTemplate.Properties
{
    /// <summary>
    /// Keeps user settings in an XML file (one element per setting, values in invariant culture),
    /// because user-scoped settings are neither loaded nor saved by Mono's own provider. A setting
    /// the file does not hold takes its default value.
    /// </summary>
    public class FileSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// The settings file; by default user.config in the user's application data folder, under
        /// "Analog". Set it before the settings are first read to keep them elsewhere.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Analog", "user.config");

        public override string ApplicationName
        {
            get { return "Analog"; }
            set { }
        }

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name ?? GetType().Name, config);
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(FilePath))
            {
                doc.Load(FilePath);
            }
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in properties)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                XmlNode node = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode("setting[@name='" + property.Name + "']");
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                try
                {
                    value.PropertyValue = converter.ConvertFromInvariantString(node != null ? node.InnerText : (string)property.DefaultValue);
                }
                catch (Exception)
                {
                    value.PropertyValue = converter.ConvertFromInvariantString((string)property.DefaultValue);
                }
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("settings"));
            foreach (SettingsPropertyValue value in values)
            {
                XmlElement setting = (XmlElement)root.AppendChild(doc.CreateElement("setting"));
                setting.SetAttribute("name", value.Name);
                setting.InnerText = TypeDescriptor.GetConverter(value.Property.PropertyType).ConvertToInvariantString(value.PropertyValue);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            doc.Save(FilePath);
        }
    }
}
