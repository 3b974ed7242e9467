// Stand-in for Enterprise Library Data Access: the <dataConfiguration> config section read by
// DatabaseFactory. Register it in the config file as
//   <section name="dataConfiguration"
//            type="Microsoft.Practices.EnterpriseLibrary.Data.Configuration.DatabaseSettings, Microsoft.Practices.EnterpriseLibrary.Data"/>
//   <dataConfiguration defaultDatabase="NAME">
//     <providerMappings>   (optional: provider name -> Database type carrying [DatabaseAssembler])
//       <add name="System.Data.SqlClient" databaseType="MelraDex.Core.Data.SqlServerDatabase, MelraDex.Core"/>
//     </providerMappings>
//   </dataConfiguration>
// See README stubs/.
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    public class DatabaseSettings : ConfigurationSection
    {
        public const string SectionName = "dataConfiguration";

        [ConfigurationProperty("defaultDatabase", IsRequired = false)]
        public string DefaultDatabase
        {
            get { return (string)this["defaultDatabase"]; }
            set { this["defaultDatabase"] = value; }
        }

        [ConfigurationProperty("providerMappings", IsRequired = false)]
        public DbProviderMappingCollection ProviderMappings
        {
            get { return (DbProviderMappingCollection)this["providerMappings"]; }
        }
    }

    [ConfigurationCollection(typeof(DbProviderMapping))]
    public class DbProviderMappingCollection : ConfigurationElementCollection
    {
        public DbProviderMapping Get(string name)
        {
            return (DbProviderMapping)BaseGet(name);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new DbProviderMapping();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((DbProviderMapping)element).Name;
        }
    }

    public class DbProviderMapping : ConfigurationElement
    {
        /// <summary>The ADO.NET provider name (a connection string's providerName).</summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>Assembly-qualified name of the Database type built for that provider.</summary>
        [ConfigurationProperty("databaseType", IsRequired = true)]
        public string DatabaseTypeName
        {
            get { return (string)this["databaseType"]; }
            set { this["databaseType"] = value; }
        }
    }
}
