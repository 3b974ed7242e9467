using System.Collections;
using System.Configuration;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// A configuration section that holds a list of named values, e.g.
    /// &lt;DataResets&gt;&lt;add name="articles" value="article" /&gt;&lt;/DataResets&gt;
    /// (registered under &lt;configSections&gt; with this type). Enumerating Settings gives the
    /// names, and Settings[name].Value the value.
    /// </summary>
    public class NameValueCollectionConfigurationSection : ConfigurationSection
    {
        private const string SettingsPropertyName = "";

        [ConfigurationProperty(SettingsPropertyName, IsDefaultCollection = true)]
        public NameValueSettingCollection Settings
        {
            get { return (NameValueSettingCollection)base[SettingsPropertyName]; }
        }
    }

    /// <summary>
    /// The add/remove/clear list of a NameValueCollectionConfigurationSection, keyed by name.
    /// </summary>
    [ConfigurationCollection(typeof(NameValueConfigurationElement))]
    public class NameValueSettingCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The element of that name, or null.
        /// </summary>
        public new NameValueConfigurationElement this[string name]
        {
            get { return (NameValueConfigurationElement)BaseGet(name); }
        }

        /// <summary>
        /// Enumerates the names of the settings, in the order of the file.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            return BaseGetAllKeys().GetEnumerator();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new NameValueConfigurationElement(string.Empty, string.Empty);
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((NameValueConfigurationElement)element).Name;
        }
    }
}
